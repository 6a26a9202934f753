/*
 * Checks the add-in's entry points. App registers one ribbon button per command, and each button
 * points at a command class in the add-in assembly. The sample Command runs without changing the
 * saved document. FormModelSelect turns ticked grid rows into parallel index and flag lists.
 * ExcelApi writes values through its addressing into the template workbook, which NPOI then reads
 * back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ModelAutoPlacement;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class AddInTests
    {
        [Fact]
        public void OnStartup_puts_a_button_per_command_naming_a_command_class_of_the_add_in()
        {
            var ui = new UIControlledApplication();
            var app = new App();
            Assert.Equal(Result.Succeeded, app.OnStartup(ui));
            // Buttons are gathered from every item on every panel, in order. The cast to
            // PushButton makes any other kind of ribbon item fail the test.
            List<PushButton> buttons = ui.GetRibbonPanels().SelectMany(p => p.GetItems()).Cast<PushButton>().ToList();
            // The sequence comparison is order-sensitive, so the buttons must appear in this order
            // as well as with these names.
            Assert.Equal(new[] { "AddParameter", "Extract_main", "Build_main" }, buttons.Select(b => b.Name));
            Assert.All(buttons, b =>
            {
                Assert.EndsWith(@"\Autodesk\Revit\Addins\2023\ModelAutoPlacement.dll", b.AssemblyName);
                // GetType is called with throwOnError true, so a class name that is not in the
                // add-in assembly throws here instead of yielding null.
                Assert.True(typeof(IExternalCommand).IsAssignableFrom(typeof(App).Assembly.GetType(b.ClassName, true)));
            });
            Assert.Equal(Result.Succeeded, app.OnShutdown(ui));
        }

        [Fact]
        public void The_sample_command_succeeds_and_leaves_the_document_as_it_was()
        {
            UIApplication uiapp = Files.Host("p.rvt", Files.Project("<Element class='Wall' category='Walls' name='W1' />", Files.Space("s1", "101")));
            Document doc = uiapp.ActiveUIDocument.Document;
            // Saving before and after the command and comparing the two files' text is how an
            // unchanged document is detected.
            string before = Path.Combine(Files.Dir(), "before.rvt"), after = Path.Combine(Files.Dir(), "after.rvt");
            doc.SaveAs(before);
            string message = "";
            Assert.Equal(Result.Succeeded, new Command().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            doc.SaveAs(after);
            Assert.Equal(File.ReadAllText(before), File.ReadAllText(after));
            // IsModifiable being false shows that the command left no transaction open.
            Assert.False(doc.IsModifiable);
        }

        [Fact]
        public void FormModelSelect_gives_the_chosen_rows_and_their_generic_use_as_parallel_lists()
        {
            var ac = Enumerable.Range(1, 3).Select(i => new AirConditionerSpec { ModelName = "AC" + i, Units = "1" }).ToList();
            var vent = Enumerable.Range(1, 2).Select(i => new VentilationSpec { ModelName = "V" + i, Units = "1" }).ToList();
            using (var form = new FormModelSelect(ac, vent))
            {
                DialogResult result = DialogResult.None;
                Ui.Run(() => result = form.ShowDialog(), f =>
                {
                    DataGridView acGrid = Ui.Find<DataGridView>(f, "dataGridViewAC"), ventGrid = Ui.Find<DataGridView>(f, "dataGridViewVent");
                    // Column 6 of the air-conditioner grid shows the model name, so data row 1
                    // reads AC2.
                    Assert.Equal("AC2", acGrid.Rows[1].Cells[6].Value);
                    // Column 0 chooses a row and column 1 marks it for generic use. Row 1 only has
                    // column 1 set, so it is not chosen and its flag is dropped. Rows 0 and 2 give
                    // indexes {0, 2} and flags {false, true}. The flags follow row order, not the
                    // order in which the cells were ticked.
                    acGrid.Rows[0].Cells[0].Value = true;
                    acGrid.Rows[2].Cells[0].Value = true;
                    acGrid.Rows[2].Cells[1].Value = true;
                    acGrid.Rows[1].Cells[1].Value = true;
                    ventGrid.Rows[1].Cells[0].Value = true;
                    Ui.Click("OK")(f);
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { 0, 2 }, form.list_CreateNoAC);
                Assert.Equal(new[] { false, true }, form.list_G_ModelUseAC);
                Assert.Equal(new[] { 1 }, form.list_CreateNoVent);
                Assert.Equal(new[] { false }, form.list_G_ModelUseVent);
            }
        }

        [Fact]
        public void ExcelApi_addresses_cells_from_zero_and_writes_values_and_arrays()
        {
            // The shipped template under the add-in root is written in place, so every run changes
            // that file.
            string path = Path.Combine(Files.AddinRoot(), "resource", "OutputTemplate.xlsm");
            bool badAddress = false, underline = true;
            List<string> messages = Ui.Run(() =>
            {
                var array = new ExcelApi(path);
                array.Sheet_Select("空調-室情報");
                // String addresses count from one, as in Excel: B5 to C6 lands on NPOI rows 4–5
                // and cells 1–2. The null element reads back as an empty cell.
                array.Cell_SetRange("B5", "C6");
                array.Cell_SetValue(new object[,] { { "a", "b" }, { null, "d" } });
                array.Save_Book();
                var cell = new ExcelApi(path);
                cell.Sheet_Select("建物情報");
                // The numeric form takes the column and then the row, both counted from zero: (27,
                // 4) is read back as row 4, cell 27.
                cell.Cell_SetRange(27, 4);
                underline = cell.Cell_FontUnderLine;
                cell.Cell_SetValue("x");
                cell.Save_Book();
                var bad = new ExcelApi(path);
                bad.Sheet_Select("建物情報");
                // A0 has no row, so the address is refused. ErrorFlag is set, and this produces
                // the only message collected during the run.
                bad.Cell_SetRange("A0");
                badAddress = bad.ErrorFlag;
            });
            Assert.True(badAddress);
            Assert.False(underline);
            Assert.Equal(new[] { "エラー: Cellの位置指定でエラーが発生しました。[1]" }, messages);
            IWorkbook book = WorkbookFactory.Create(path);
            Assert.Equal("x", book.GetSheet("建物情報").GetRow(4).GetCell(27).StringCellValue);
            ISheet room = book.GetSheet("空調-室情報");
            Assert.Equal(new[] { "a", "b", "", "d" }, new[] { room.GetRow(4).GetCell(1), room.GetRow(4).GetCell(2), room.GetRow(5).GetCell(1), room.GetRow(5).GetCell(2) }.Select(c => c.ToString()));
        }
    }
}
