/*
 * Runs the AddParameter command against small projects and answers its dialog with Fill or a
 * cancel click. It then checks what was written to project information, to each space and to the
 * 周波数 global parameter. Fill sets the building text boxes, the top and bottom floor counts and the
 * frequency choice, then presses OK. Frequency reads that global parameter by name as a double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ModelAutoPlacement;
using Xunit;

namespace Tests
{
    public class AddParameterTests
    {
        /// <summary>
        /// Files.AddinRoot runs before each test and its return value is discarded.
        /// </summary>
        public AddParameterTests() { Files.AddinRoot(); }

        static Action<Form> Fill(string name, int top, int bottom, int frequencyIndex) => form =>
        {
            Ui.Find<TextBox>(form, "textBoxBuildingName").Text = name;
            Ui.Find<TextBox>(form, "textBoxBuildingAddress").Text = "東京都千代田区";
            Ui.Find<TextBox>(form, "textBoxBuildingUse").Text = "事務所";
            Ui.Find<NumericUpDown>(form, "numericUpDownTopFloor").Value = top;
            Ui.Find<NumericUpDown>(form, "numericUpDownBottomFloor").Value = bottom;
            // The values read back in these tests show that index 1 gives 60 and index 0 gives 50.
            Ui.Find<ComboBox>(form, "comboBoxFrequency").SelectedIndex = frequencyIndex;
            Ui.Click("OK")(form);
        };

        static (Result, List<string>) Run(UIApplication uiapp, params Action<Form>[] answers) => Ui.Execute(new AddParameter(), uiapp, answers);

        /// <summary>
        /// The two casts throw if the element is not a global parameter or if its value is not a
        /// double.
        /// </summary>
        static double Frequency(Document doc) =>
            ((DoubleParameterValue)((GlobalParameter)doc.GetElement(GlobalParametersManager.FindByName(doc, "周波数"))).GetValue()).Value;

        [Fact]
        public void The_dialogs_values_and_the_presets_go_into_project_information_spaces_and_the_frequency()
        {
            UIApplication uiapp = Files.Host("p.rvt", Files.Project(Files.Space("s1", "101"), Files.Space("s2", "102")));
            Document doc = uiapp.ActiveUIDocument.Document;
            var (result, messages) = Run(uiapp, Fill("本社ビル", 5, 1, 1));
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "完了: パラメータの設定が完了しました。\r\n" }, messages);
            ProjectInfo info = doc.ProjectInformation;
            Assert.Equal("本社ビル", info.LookupParameter("建物名").AsString());
            Assert.Equal("東京都千代田区", info.LookupParameter("計画地住所").AsString());
            Assert.Equal("事務所", info.LookupParameter("建物用途").AsString());
            Assert.Equal("地上5階　地下1階", info.LookupParameter("階数").AsString());
            Assert.Equal("1:全熱負荷", info.LookupParameter("選定基準").AsString());
            // Items that the dialog does not ask for receive zero presets. One of them is reached
            // by its shared-parameter GUID instead of its name.
            Assert.Equal("0 °C", info.LookupParameter("夏期外気乾球温度").AsValueString());
            Assert.Equal("0 m²", info.get_Parameter(new Guid("2e0f4b6c-323f-47da-9698-2a375a150222")).AsValueString());
            // After one run, project information holds 22 parameters and each space holds 26.
            Assert.Equal(22, info.Parameters.Size);
            foreach (var space in new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MEPSpaces))
            {
                Assert.Equal(26, space.Parameters.Size);
                Assert.Equal("0 mm", space.get_Parameter(new Guid("b0097c00-2b72-4448-ac70-f98e0e2c9629")).AsValueString());
            }
            Assert.Equal(60, Frequency(doc));

            // A second run sets the values again without a second binding.
            Assert.Equal(Result.Succeeded, Run(uiapp, Fill("新館", 3, 0, 0)).Item1);
            // The new values replace the old ones. The binding count is 48, and frequency index 0
            // now gives 50.
            Assert.Equal("新館", info.LookupParameter("建物名").AsString());
            Assert.Equal("地上3階　地下0階", info.LookupParameter("階数").AsString());
            Assert.Equal(48, doc.ParameterBindings.Size);
            Assert.Equal(50, Frequency(doc));
        }

        [Fact]
        public void Cancel_writes_nothing_and_a_family_file_is_refused()
        {
            UIApplication uiapp = Files.Host("p.rvt", Files.Project(Files.Space("s1", "101")));
            // Cancel returns Cancelled with a single information message and leaves no parameter
            // bindings.
            var (result, messages) = Run(uiapp, Ui.Click("キャンセル"));
            Assert.Equal(Result.Cancelled, result);
            Assert.Equal(new[] { "情報: キャンセルしました。\r\n" }, messages);
            Assert.Equal(0, uiapp.ActiveUIDocument.Document.ParameterBindings.Size);

            // A family document is refused before any dialog appears, so no answers are passed.
            UIApplication family = Files.Host("f.rfa", "<Family><Type name='T' /></Family>");
            (result, messages) = Run(family);
            Assert.Equal(Result.Failed, result);
            Assert.StartsWith("ファイル読み込みエラー: 本アドインはRevitプロジェクトに対して", messages.Single());
        }

        [Fact]
        public void A_project_without_spaces_shows_the_space_message_and_still_sets_the_rest()
        {
            // With no spaces, the space step reports its failure as the first of two messages. The
            // command still succeeds and still writes project information and the frequency.
            UIApplication uiapp = Files.Host("p.rvt", Files.Project());
            var (result, messages) = Run(uiapp, Fill("本社ビル", 2, 0, 0));
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(2, messages.Count);
            Assert.StartsWith("ファイル読み込みエラー: スペースパラメータの設定に失敗しました。", messages[0]);
            Assert.Equal("本社ビル", uiapp.ActiveUIDocument.Document.ProjectInformation.LookupParameter("建物名").AsString());
            Assert.Equal(50, Frequency(uiapp.ActiveUIDocument.Document));
        }
    }
}
