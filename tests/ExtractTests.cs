/*
 * Runs the extraction command end to end against projects built from XML, then checks the workbook
 * it writes. The constructor gives each test a new output path and a freshly copied data folder.
 * Each test builds a host with Files.Host, answers the dialogs through Ui, and reads the cells
 * back with NPOI. Readings are written in internal units (kelvin, square feet, feet), so the
 * expected sheet text shows the command converting and rounding them back to °C, m² and m. The
 * last test calls the rounding helpers directly through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using ModelAutoPlacement;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class ExtractTests
    {
        /// <summary>
        /// GUID strings written into the guid attribute of the room parameters, so each reading
        /// carries both its Japanese name and one of these GUIDs.
        /// </summary>
        const string Area = "bd086e0a-48d2-4769-baa7-da2b9f0ad4b0", Height = "b0097c00-2b72-4448-ac70-f98e0e2c9629";
        const string CoolSet = "a02aa748-5c14-45dd-a045-7c7211b25b71", HeatSet = "b36ed147-4837-4bae-a1ca-6e98a98f5c66";
        const string OutsideAir = "4d1d2a00-48a3-4824-86f1-28832ba6662c", AirChanges = "421388ac-b56c-4af8-bbf2-7413e6a5f80b";

        /// <summary>
        /// This is an instance field and xUnit makes a new class instance per test, so each test
        /// writes to its own new temporary folder.
        /// </summary>
        readonly string output = Path.Combine(Files.Dir(), "out.xlsm");

        /// <summary>
        /// Copies the shipped data folder and rewrites the add-in config before every test, which
        /// also undoes the config deletion in the error-message test.
        /// </summary>
        public ExtractTests() { Files.AddinRoot(); }

        /// <summary>
        /// The spec and guid attributes are left out entirely when null, so text parameters can
        /// carry just a name, storage and value.
        /// </summary>
        static string P(string name, string storage, string value, string spec = null, string guid = null) =>
            $"<Parameter name='{name}' storage='{storage}' value='{value}'" + (spec == null ? "" : $" spec='{spec}'") + (guid == null ? "" : $" guid='{guid}'") + " />";

        /// <summary>
        /// Every space gets level 1F, its number and its name as text parameters ahead of the extra
        /// ones. Its unique id is "u-" plus the number, and the sheets echo it in their last
        /// column, for example u-101.
        /// </summary>
        static string Room(string number, string name, params string[] parameters) =>
            Files.Space("u-" + number, number + " " + name, 0, 0, P("レベル", "String", "1F") + P("番号", "String", number) + P("名前", "String", name) + string.Concat(parameters));

        /// <summary>Kelvin for a temperature in °C, square feet for m², feet for mm.</summary>
        static string K(double c) => (c + 273.15).ToString("R");
        /// <summary>
        /// The "R" format writes a double that parses back to the same value. Example: SqFt(20) is
        /// 20 / 0.09290304, about 215.28, which the command must turn back into the 20.00 in the
        /// air-conditioning sheet.
        /// </summary>
        static string SqFt(double m2) => (m2 / 0.09290304).ToString("R");
        /// <summary>
        /// Example: Ft(2500) is about 8.2021 feet, which comes back as 2.50 in column 5 of the
        /// ventilation sheet.
        /// </summary>
        static string Ft(double mm) => (mm / 304.8).ToString("R");

        /// <summary>
        /// Built once for the class from a frequency global parameter of 60 (read back in row 10 of
        /// 建物情報), two spaces and a filled project information element. The Replace must match
        /// Files.Project's ProjectInfo text exactly, or it changes nothing and the building rows
        /// come out blank. The building name gets a new random GUID each run, so its row cannot
        /// depend on a fixed GUID; the site address has no GUID at all.
        /// </summary>
        static readonly string Project = Files.Project(
            "<Element class='GlobalParameter' name='周波数' spec='frequency' value='60' />",
            Room("101", "事務室", P("単位面積あたりの冷房負荷算定値", "Double", "80", "number"), P("床面積", "Double", SqFt(20), "area", Area),
                P("天井高_長さ", "Double", Ft(2500), "length", Height), P("設計冷房温度", "Double", K(26), "temperature", CoolSet),
                P("設計暖房温度", "Double", K(-3), "temperature", HeatSet), P("外気量", "Double", "150", "number", OutsideAir), P("換気回数", "Double", "5", "number", AirChanges)),
            Room("102", "会議室", P("天井高_長さ", "Double", Ft(3000), "length", Height), P("床面積", "Double", SqFt(12.5), "area", Area),
                P("設計冷房温度", "Double", K(35.1), "temperature", CoolSet), P("設計暖房温度", "Double", K(-3.1), "temperature", HeatSet), P("換気回数", "Double", "0", "number", AirChanges)))
            .Replace("<Element class=\"ProjectInfo\" name=\"Project Information\" />", "<Element class='ProjectInfo' name='PI'>" +
                P("建物名", "String", "本社ビル", null, Guid.NewGuid().ToString()) + P("計画地住所", "String", "東京都") + P("申請者名", "String", "山田", null, "4e24c6fa-4d6d-4359-9297-913313ea2d0a") +
                P("申請者住所", "String", "大阪府", null, "63a6c41f-cc98-4cdc-9163-38eb0ec73e23") + P("延床面積", "Double", SqFt(1234.56), "area", "2e0f4b6c-323f-47da-9698-2a375a150222") + "</Element>");

        /// <summary>
        /// The command must return Succeeded even when it reports an error or a cancellation,
        /// because the error-message test also goes through here.
        /// </summary>
        static List<string> Run(UIApplication uiapp, params Action<Form>[] answers)
        {
            var (result, messages) = Ui.Execute(new Extract_main(), uiapp, answers);
            Assert.Equal(Result.Succeeded, result);
            return messages;
        }

        /// <summary>
        /// Missing rows and cells read as empty text, so a blank assertion passes whether the cell
        /// was never created or holds nothing.
        /// </summary>
        static string Cell(ISheet sheet, int row, int col) => sheet.GetRow(row)?.GetCell(col)?.ToString() ?? "";

        [Fact]
        public void The_spaces_and_the_building_go_into_a_copy_of_the_template()
        {
            // The single answer types the output path into the save dialog and presses its button.
            List<string> messages = Run(Files.Host("p.rvt", Project), Ui.FileDialog(output));
            Assert.Equal(new[] { "情報: パラメータ抜き出し処理が完了しました。" }, messages);
            IWorkbook book = WorkbookFactory.Create(output);
            ISheet building = book.GetSheet("建物情報"), ac = book.GetSheet("空調-室情報"), vent = book.GetSheet("換気-室情報");
            Assert.Equal(new[] { "本社ビル", "東京都", "山田", "大阪府", "1234.56" }, new[] { 1, 2, 3, 4, 5 }.Select(r => Cell(building, r, 2)));
            Assert.Equal("60", Cell(building, 10, 2));
            Assert.Equal("Revit", Cell(ac, 0, 18));
            Assert.Equal("Revit", Cell(vent, 0, 19));

            // Row 4 is the first data row of both room sheets. Values come back converted and
            // rounded: 299.15 K shows as 26.0, and the load of 80 as 80.0.
            Assert.Equal(new[] { "1F", "101", "事務室", "20.00", "80.0", "26.0", "-3.0", "u-101" }, new[] { 1, 2, 3, 4, 5, 11, 14, 18 }.Select(c => Cell(ac, 4, c)));
            // Column 6 is area times height: 20.00 × 2.50 = 50.00, and for room 102 below, 12.50 ×
            // 3.00 = 37.50.
            Assert.Equal(new[] { "101", "20.00", "2.50", "50.00", "150", "5", "u-101" }, new[] { 2, 4, 5, 6, 9, 15, 19 }.Select(c => Cell(vent, 4, c)));
            // Out of range values stay blank; area and height come in the other order here.
            Assert.Equal(new[] { "102", "12.50", "", "", "u-102" }, new[] { 2, 4, 11, 14, 18 }.Select(c => Cell(ac, 5, c)));
            // Room 102's air-change count is 0, and its column 15 comes out blank as well.
            Assert.Equal(new[] { "3.00", "37.50", "" }, new[] { 5, 6, 15 }.Select(c => Cell(vent, 5, c)));
        }

        [Fact]
        public void Blank_project_information_leaves_its_cells_blank()
        {
            // Only three project-information parameters exist and none has a value; 申請者名 is absent
            // altogether, yet rows 1 to 4 must all be blank.
            string blank = Files.Project().Replace("<Element class=\"ProjectInfo\" name=\"Project Information\" />", "<Element class='ProjectInfo' name='PI'>" +
                "<Parameter name='建物名' storage='String' /><Parameter name='計画地住所' storage='String' /><Parameter name='申請者住所' storage='String' guid='63a6c41f-cc98-4cdc-9163-38eb0ec73e23' /></Element>");
            Assert.Equal(new[] { "情報: パラメータ抜き出し処理が完了しました。" }, Run(Files.Host("p.rvt", blank), Ui.FileDialog(output)));
            ISheet building = WorkbookFactory.Create(output).GetSheet("建物情報");
            Assert.Equal(new[] { "", "", "", "" }, new[] { 1, 2, 3, 4 }.Select(r => Cell(building, r, 2)));
        }

        [Fact]
        public void Cancel_an_output_held_open_an_unsaved_project_and_a_missing_config_each_show_their_message()
        {
            // One host is shared by the cancel, locked-output and missing-config cases, while the
            // unsaved case builds its own.
            UIApplication uiapp = Files.Host("p.rvt", Project);
            Assert.Equal(new[] { "情報: キャンセルしました。" }, Run(uiapp, Ui.Click("Cancel")));
            // Opening the output with FileShare.None keeps every other writer out until the using
            // block ends, which produces the open-file error.
            File.WriteAllText(output, "");
            using (new FileStream(output, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Equal("エラー: パラメータ出力ファイルを開いているため、パラメータ抜き出し処理に失敗しました。", Run(uiapp, Ui.FileDialog(output)).Last());
            }
            // The only difference from the other hosts is a document name without an extension,
            // which leads to the unknown-file-type error.
            Assert.StartsWith("エラー: 開いているファイルの種類を判別できませんでした。", Run(Files.Host("unsaved", Project))[0]);
            // Removes the config beside the add-in assembly. AddinRoot below writes it back, and
            // the constructor writes it again for every later test even if an assertion here fails
            // first.
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "ModelAutoPlacementTool.config"));
            Assert.Equal(new[] { "エラー: ModelAutoPlacementTool.configが存在しません。" }, Run(uiapp));
            Files.AddinRoot();
        }

        [Fact]
        public void Rounding_takes_the_leading_number_and_marks_text_that_does_not_parse()
        {
            var extract = new Extract_main();
            // Private.Call matches on runtime argument types, so these calls reach a MathRound
            // taking a string and an int. 12.25 becomes 12.3, so a midpoint is not rounded to
            // even, and the unit text after the number is ignored.
            Assert.Equal(12.3, Private.Call(extract, "MathRound", "12.25 m²", 1));
            Assert.Equal(-2.5, Private.Call(extract, "MathRound", "-2.45 °C", 1));
            // Text with no leading number gives -9.9999999E+06 rather than an exception.
            Assert.Equal(-9.9999999E+06, Private.Call(extract, "MathRound", "abc", 1));
            // MathRoundUp rounds up to a whole number: 4.01 becomes 5, an exact 4 stays 4, and
            // text that does not parse gives -1.
            Assert.Equal(5, Private.Call(extract, "MathRoundUp", "4.01 kW"));
            Assert.Equal(4, Private.Call(extract, "MathRoundUp", "4"));
            Assert.Equal(-1, Private.Call(extract, "MathRoundUp", "n/a"));
        }
    }
}
