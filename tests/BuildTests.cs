/*
 * Drives the Build_main command from end to end. Each test writes family files and an NPOI result
 * workbook under the add-in root, hosts a small project with three spaces and three views, answers
 * the file dialog and the selection form, and then checks what was placed and where. Workbook
 * writes a title row above the given rows, so every given row moves down by one. Positions are
 * compared in feet: Ft and the divisions by 304.8 turn millimetres into feet. ReadResult,
 * CalcOffset, PrimeFactors and IsPrime are also tested on their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ModelAutoPlacement;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests
{
    public class BuildTests
    {
        /// <summary>
        /// GUID of the ceiling-height parameter. In the placement test, a unit's height follows
        /// this value when its space carries it, and is 0 when the space lacks it.
        /// </summary>
        const string Height = "b0097c00-2b72-4448-ac70-f98e0e2c9629";
        /// <summary>
        /// Header names of the two sheet kinds. ReadResult matches columns by name, since a later
        /// test reads sheets whose headers are a subset of these names and in another order.
        /// </summary>
        static readonly string[] AcHeader = { "記号", "系統", "階", "室名称", "RoomGUID", "形名", "台数", "周波数(Hz)", "タイプ", "機器種別", "型式", "設置基準からの高さ(mm)", "冷房能力(kW)", "風量(m3/h)", "電圧(V)" };
        static readonly string[] VentHeader = { "系統", "階", "室名称", "RoomGUID", "形名", "台数", "周波数(Hz)", "分類1", "分類2", "分類3", "設置基準からの高さ(mm)" };

        readonly string root = Files.AddinRoot();
        readonly string dir = Files.Dir();

        /// <summary>
        /// Five type parameters and two instance parameters, 記号 and 系統, plus one family type per
        /// name given. The type names decide which symbol a row ends up using.
        /// </summary>
        static string Family(params string[] types) =>
            "<Family><Parameter name='モデル' storage='String' /><Parameter name='周波数' storage='String' /><Parameter name='冷房能力' storage='Double' unit='kW' />" +
            "<Parameter name='風量' storage='Double' unit='m3/h' /><Parameter name='電圧' storage='Double' unit='V' />" +
            "<Parameter name='記号' storage='String' instance='true' /><Parameter name='系統' storage='String' instance='true' />" +
            string.Concat(types.Select(t => $"<Type name='{t}' />")) + "</Family>";

        /// <summary>
        /// Millimetres to feet as a round-trip string: 2700 gives about 8.858.
        /// </summary>
        static string Ft(double mm) => (mm / 304.8).ToString("R");

        /// <summary>A workbook of sheets, each a title row, then the rows given (null for a missing row).</summary>
        string Workbook(params (string Name, string[][] Rows)[] sheets)
        {
            var book = new XSSFWorkbook();
            foreach (var (name, rows) in sheets)
            {
                var sheet = book.CreateSheet(name);
                sheet.CreateRow(0).CreateCell(0).SetCellValue(name + " 一覧");
                for (int i = 0; i < rows.Length; i++)
                {
                    // A null row is never created, which leaves a gap in the sheet for ReadResult
                    // to skip.
                    if (rows[i] == null) { continue; }
                    var row = sheet.CreateRow(i + 1);
                    for (int j = 0; j < rows[i].Length; j++) { row.CreateCell(j).SetCellValue(rows[i][j]); }
                }
            }
            // Every call in a test writes the same path, so a later workbook overwrites an earlier
            // one.
            string path = Path.Combine(dir, "result.xlsm");
            using (var stream = File.Create(path)) { book.Write(stream); }
            return path;
        }

        /// <summary>
        /// The three spaces sit at x 10, 40 and 70. The first two carry ceiling heights of 2700 mm
        /// and 2500 mm; the third has none. The RF plan is at z 30.
        /// </summary>
        UIApplication Project() => Files.Host("p.rvt", Files.Project(
            "<Element class='ViewPlan' name='{3D}' viewType='ThreeD' /><Element class='ViewPlan' name='1F' viewType='FloorPlan' /><Element class='ViewPlan' name='RF' viewType='FloorPlan' z='30' />",
            Files.Space("s-101", "101", 10, 10, $"<Parameter name='天井高_長さ' storage='Double' spec='length' guid='{Height}' value='{Ft(2700)}' />"),
            Files.Space("s-102", "102", 40, 10, $"<Parameter name='天井高_長さ' storage='Double' spec='length' guid='{Height}' value='{Ft(2500)}' />"),
            Files.Space("s-103", "103", 70, 10)));

        static (Result, List<string>) Run(UIApplication uiapp, params Action<Form>[] answers) => Ui.Execute(new Build_main(), uiapp, answers);

        /// <summary>
        /// Ticks column 0 for chosen rows and column 1 for generic use, both by data-row index,
        /// then presses OK.
        /// </summary>
        static Action<Form> Choose(int[] ac, int[] generic, int[] vent) => form =>
        {
            DataGridView acGrid = Ui.Find<DataGridView>(form, "dataGridViewAC"), ventGrid = Ui.Find<DataGridView>(form, "dataGridViewVent");
            foreach (int i in ac) { acGrid.Rows[i].Cells[0].Value = true; }
            foreach (int i in generic) { acGrid.Rows[i].Cells[1].Value = true; }
            foreach (int i in vent) { ventGrid.Rows[i].Cells[0].Value = true; }
            Ui.Click("OK")(form);
        };

        /// <summary>
        /// Compares to six decimal places, because values divided by 304.8 are not exact.
        /// </summary>
        static void Near(double x, double y, double z, XYZ p)
        {
            Assert.Equal(x, p.X, 6);
            Assert.Equal(y, p.Y, 6);
            Assert.Equal(z, p.Z, 6);
        }

        [Fact]
        public void Chosen_rows_are_placed_in_their_rooms_with_offsets_and_the_generic_model_is_filled_in()
        {
            // Model files are named after the model and the frequency. The 50 Hz file is not used
            // by these 60 Hz rows. The file in the sub folder is still found for VD-15ZC.
            Files.Write(root, "Model/PLFY-P56_60hz.rfa", Family("PLFY-P56", "PLFY-P56-S"));
            Files.Write(root, "Model/PLFY-P56_50hz.rfa", Family("50HZ"));
            Files.Write(root, "Model/PKFY-P80_60hz.rfa", Family("PKFY-P80"));
            Files.Write(root, "Model/sub/VD-15ZC_60hz.rfa", Family("VD-15ZC"));
            Files.Write(root, "GenericModel/generic_wall.rfa", Family("Type 1", "Type 2"));
            // A single CSV row maps type 壁掛, kind 室内機 and form 壁掛形 to generic_wall.rfa. Rows AC-3
            // and AC-4 both match this row.
            Files.Write(root, "resource/GenericModel.csv", "壁掛,室内機,壁掛形,generic_wall.rfa\n");
            string workbook = Workbook(
                ("空調", new[] {
                    AcHeader,
                    new[] { "AC-1", "系統1", "1F", "事務室", "s-101", "PLFY-P56", "1", "60", "天井カセット", "室内機", "4方向", "0", "5.6", "900", "200" },
                    new[] { "AC-2", "系統2", "1F", "会議室", "s-102", "PKFY-P80", "2", "60", "天井カセット", "室内機", "4方向", "100", "8", "1200", "200" },
                    new[] { "AC-3", "系統3", "1F", "倉庫", "s-103", "XYZ(100)", "1", "60", "壁掛", "室内機", "壁掛形", "0", "2.8", "600", "200" },
                    new[] { "AC-4", "系統4", "1F", "倉庫", "s-103", "NOPE-1", "1", "60", "壁掛", "室内機", "壁掛形", "0", "1", "1", "1" } }),
                ("換気", new[] {
                    VentHeader,
                    new[] { "V-1", "RF", "屋上", "", "VD-15ZC", "3", "60", "換気扇", "天井", "天井埋込", "0" } }));

            UIApplication uiapp = Project();
            Document doc = uiapp.ActiveUIDocument.Document;
            // Rows 0 to 3 are chosen, with rows 2 and 3 marked for generic use, plus the only
            // ventilation row.
            var (result, messages) = Run(uiapp, Ui.FileDialog(workbook), Choose(new[] { 0, 1, 2, 3 }, new[] { 2, 3 }, new[] { 0 }));
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "完了: MEL-BIMからの読み込みが完了しました。" }, messages);
            // The command also switches the active view to the 1F plan.
            Assert.Equal("1F", uiapp.ActiveUIDocument.ActiveView.Name);

            var placed = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .ToLookup(i => i.Symbol.Family.Name, i => i);
            FamilyInstance ac1 = placed["PLFY-P56_60hz"].Single();
            Assert.Equal("PLFY-P56", ac1.Symbol.Name);
            // A single unit sits on the space's point, raised to its 2700 mm ceiling height.
            Near(10, 10, 2700 / 304.8, ((LocationPoint)ac1.Location).Point);
            Assert.Equal(new[] { "AC-1", "系統1" }, new[] { "記号", "系統" }.Select(n => ac1.LookupParameter(n).AsString()));

            List<FamilyInstance> ac2 = placed["PKFY-P80_60hz"].ToList();
            // The two units of AC-2 sit 1600 mm either side of the space in x, at the 2500 mm
            // ceiling plus the row's 100 mm height.
            Near(40 + 1600 / 304.8, 10, 2600 / 304.8, ((LocationPoint)ac2[0].Location).Point);
            Near(40 - 1600 / 304.8, 10, 2600 / 304.8, ((LocationPoint)ac2[1].Location).Point);

            // The generic family is copied under the model name with its brackets removed, so
            // XYZ(100) becomes XYZ100. Space s-103 has no ceiling height, so the copy sits at z 0.
            FamilyInstance generic = placed["XYZ100"].Single();
            Assert.Equal("XYZ100", generic.Symbol.Name);
            Near(70 + 1600 / 304.8, 10, 0, ((LocationPoint)generic.Location).Point);
            // A second generic row in the same run gets its own filled-in copy.
            Assert.Equal("NOPE-1", placed["NOPE-1"].Single().Symbol.Name);
            // The two generic rows share s-103 and land 1600 mm either side of its point, the same
            // spread that two units of one row get.
            Near(70 - 1600 / 304.8, 10, 0, ((LocationPoint)placed["NOPE-1"].Single().Location).Point);
            // The CSV has no row matching these values, so the lookup returns nothing.
            Assert.Empty(Utils.GetInstance().GetGenericBimFileList("天井", "室内機", "無い"));
            // The filled-in copy is saved under tmp with a single type named after the model.
            Document saved = doc.Application.OpenDocumentFile(Path.Combine(root, "tmp", "XYZ100.rfa"));
            FamilyType type = saved.FamilyManager.Types.Single();
            Assert.Equal("XYZ100", type.Name);
            Assert.Equal("60", type.AsString(saved.FamilyManager.get_Parameter("周波数")));
            // 2.8 kW is 2800 W, stored at 10.76391 per watt, which is the
            // square-feet-per-square-metre factor.
            Assert.Equal(2.8 * 10.76391 * 1000, type.AsDouble(saved.FamilyManager.get_Parameter("冷房能力")).Value, 6);
            // 600 m³/h times 0.00980963 gives cubic feet per second.
            Assert.Equal(600 * 0.00980963, type.AsDouble(saved.FamilyManager.get_Parameter("風量")).Value, 6);

            // The ventilation row has no RoomGUID, so its three units are laid out around the
            // origin, 3200 mm apart, at the RF plan's height of 30.
            List<FamilyInstance> vent = placed["VD-15ZC_60hz"].ToList();
            Assert.Equal(3, vent.Count);
            Near(0, 0, 30, ((LocationPoint)vent[0].Location).Point);
            Near(3200 / 304.8, 0, 30, ((LocationPoint)vent[1].Location).Point);
            // 系統 takes the first column's value, and 記号 stays unset because the ventilation sheet
            // has no such column.
            Assert.Equal("V-1", vent[2].LookupParameter("系統").AsString());
            Assert.Null(vent[2].LookupParameter("記号").AsString());

            // Eight instances are placed in all: 1 + 2 + 1 + 1 + 3. A reload of the current model
            // is posted to the host.
            Assert.Equal(8, placed.Sum(g => g.Count()));
            Assert.Equal("ReloadCurrentModel", uiapp.PostedCommand.Name);
        }

        [Fact]
        public void Cancel_in_either_dialog_places_nothing_and_a_family_file_is_refused()
        {
            // A workbook whose only data row has just a 記号 value.
            string workbook = Workbook(("空調", new[] { AcHeader, new[] { "AC-1" } }));
            UIApplication uiapp = Project();
            // Cancelling the file dialog still returns Succeeded.
            Assert.Equal(Result.Succeeded, Run(uiapp, Ui.Click("Cancel")).Item1);
            // Cancelling the selection form shows the information message without the trailing
            // line break that AddParameter adds. Nothing is placed and no command is posted.
            var (result, messages) = Run(uiapp, Ui.FileDialog(workbook), Ui.Click("キャンセル"));
            Assert.Equal(new[] { "情報: キャンセルしました。" }, messages);
            Assert.Empty(new FilteredElementCollector(uiapp.ActiveUIDocument.Document).OfClass(typeof(FamilyInstance)));
            Assert.Null(uiapp.PostedCommand);

            (result, messages) = Run(Files.Host("f.rfa", Family("T")));
            Assert.Equal(Result.Failed, result);
            Assert.StartsWith("ファイル読み込みエラー: 本アドインはRevitプロジェクトに対して", messages.Single());
        }

        [Fact]
        public void A_workbook_that_is_not_the_tools_output_shows_its_message_and_writes_the_log()
        {
            // A single header and twelve cells leave eleven cells with no header. Reading stops,
            // so the workbook is rejected as not being the tool's output.
            string bad = Workbook(("空調", new[] { new[] { "記号" }, Enumerable.Repeat("x", 12).ToArray() }));
            // The log is a dated file under a fixed folder. Only the text added during this run is
            // searched, from the earlier length onward.
            string log = $@"C:\ModelAutoPlacementTool\log\{DateTime.Now:yyyyMMdd}.log";
            int before = File.Exists(log) ? File.ReadAllText(log).Length : 0;
            var (result, messages) = Run(Project(), Ui.FileDialog(bad));
            Assert.Equal(Result.Failed, result);
            Assert.StartsWith("ファイル読み込みエラー: MEL-BIMからの出力の読み込みに失敗しました。", messages.Single());
            Assert.Contains("[ERROR]", File.ReadAllText(log).Substring(before));
        }

        [Fact]
        public void ReadResult_maps_headers_skips_rows_and_stops_at_ten_failures_in_a_row()
        {
            // Header 未知 maps to no field, and the missing row is skipped. Brackets are stripped
            // from model names, whether ASCII or full-width: AB(C) gives ABC and DE（F） gives DEF.
            var read = new ReadResult(Workbook(
                ("空調", new[] { new[] { "記号", "形名", "台数", "未知" }, new[] { "AC-1", "AB(C)", "2", "?" }, null, new[] { "AC-2", "DE（F）", "1" } }),
                ("換気", new[] { new[] { "系統", "分類3" }, new[] { "V-1", "床置" } })));
            Assert.True(read.ReadFile());
            Assert.Equal(new[] { "AC-1:ABC:2", "AC-2:DEF:1" }, read.airConInfo.Select(a => $"{a.Symbol}:{a.ModelName}:{a.Units}"));
            Assert.Equal("床置", read.ventInfo.Single().Category3);

            // A second sheet of each kind adds its columns to the first sheet's records, row by row.
            var twoEach = new ReadResult(Workbook(
                ("空調1", new[] { new[] { "記号" }, new[] { "AC-1" }, new[] { "AC-2" } }), ("空調2", new[] { new[] { "台数" }, new[] { "1" }, new[] { "2" } }),
                ("換気1", new[] { new[] { "系統" }, new[] { "V-1" }, new[] { "V-2" } }), ("換気2", new[] { new[] { "分類3" }, new[] { "床置" }, new[] { "天井" } })));
            Assert.True(twoEach.ReadFile());
            Assert.Equal(new[] { "AC-1:1", "AC-2:2" }, twoEach.airConInfo.Select(a => $"{a.Symbol}:{a.Units}"));
            Assert.Equal(new[] { "V-1:床置", "V-2:天井" }, twoEach.ventInfo.Select(v => $"{v.Family}:{v.Category3}"));

            // With one header, a ten-cell row leaves nine cells unmapped in a row. That is below
            // the limit, so ReadFile returns true but sets ErrorMessage and keeps both rows.
            var nineInARow = new ReadResult(Workbook(("空調", new[] { new[] { "記号" }, Enumerable.Repeat("x", 10).ToArray(), Enumerable.Repeat("y", 10).ToArray() })));
            Assert.True(nineInARow.ReadFile());
            Assert.NotNull(nineInARow.ErrorMessage);
            Assert.Equal(2, nineInARow.airConInfo.Count);
            // Eleven cells leave ten cells unmapped in a row, so ReadFile returns false.
            Assert.False(new ReadResult(Workbook(("換気", new[] { new[] { "系統" }, Enumerable.Repeat("x", 11).ToArray() }))).ReadFile());
        }

        /// <summary>
        /// Millimetre offsets in the evenly mode, 3200 mm apart and centred on the point. Two units
        /// give ±1600. Five units form a row of three at y −1600 and a row of two at y +1600, both
        /// starting at x −3200. Eight units form two rows of four.
        /// </summary>
        [Theory]
        [InlineData(1, "0,0")]
        [InlineData(2, "1600,0 -1600,0")]
        [InlineData(3, "0,0 3200,0 -3200,0")]
        [InlineData(5, "-3200,-1600 0,-1600 3200,-1600 -3200,1600 0,1600")]
        [InlineData(8, "-4800,-1600 -1600,-1600 1600,-1600 4800,-1600 -4800,1600 -1600,1600 1600,1600 4800,1600")]
        public void CalcOffset_lays_units_out_evenly(int units, string expected)
        {
            // CalcOffset is private and is reached by reflection with the mode, the unit count and
            // two zero doubles.
            var offsets = (List<double[]>)Private.Call(new Build_main(), "CalcOffset", Build_main.InstTypeXY.evenly, units, 0.0, 0.0);
            Assert.Equal(expected, string.Join(" ", offsets.Select(o => o[0] + "," + o[1])));
        }

        [Fact]
        public void PrimeFactors_and_IsPrime()
        {
            // Factors come in ascending order with repeats. Over 0 to 15, IsPrime picks only 2, 3,
            // 5, 7, 11 and 13, so 0 and 1 count as not prime.
            Assert.Equal(new[] { 2, 2, 3 }, Build_main.PrimeFactors(12));
            Assert.Equal(new[] { 2, 2, 2 }, Build_main.PrimeFactors(8));
            Assert.Equal(new[] { 3, 3 }, Build_main.PrimeFactors(9));
            Assert.Equal(new[] { 2, 3, 5, 7, 11, 13 }, Enumerable.Range(0, 16).Where(Build_main.IsPrime));
        }
    }
}
