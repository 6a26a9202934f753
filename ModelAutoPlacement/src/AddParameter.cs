/*
 * Implements a Revit command that creates or fills a fixed set of project-information, space and
 * global parameters in an open project. Execute first rejects family documents. It then shows
 * FormParamsInput and copies the answers into the setting dictionaries. After that it runs three
 * loops in order: project information, then spaces, then global parameters. Each entry of a value
 * dictionary is matched by key to its companion dictionaries of parameter group, category or spec
 * text, and is handed to the shared ProjectControl together with the shared parameter file path. A
 * failed item shows an error and ends only its own loop; the completion message still follows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ControlRevit;

namespace ModelAutoPlacement
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command, so any document change made
    /// during Execute must run inside a transaction started by the code that makes it.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    class AddParameter : IExternalCommand
    {
        protected UIApplication uiapp;
        protected UIDocument uidoc;
        protected Document modDoc;
        protected Document pstDoc;
        protected Document prjDoc;
        /// <summary>
        /// One ProjectControl instance serves all three loops in Execute.
        /// </summary>
        private ProjectControl prjCtrl = new ProjectControl();
        private Logger logger = new Logger($@"C:\ModelAutoPlacementTool\log\{DateTime.Now.ToString("yyyyMMdd")}.log");
        /// <summary>
        /// Read once when the command object is built; the global parameter loop searches this list
        /// for a spec whose type id contains a given text.
        /// </summary>
        private IList<ForgeTypeId> forgeTypeIds = UnitUtils.GetAllMeasurableSpecs();
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            uiapp = commandData.Application;
            uidoc = uiapp.ActiveUIDocument;
            // prjDoc is the document that every ProjectControl call below works on.
            prjDoc = uidoc.Document;

			// A family document ends the command with an error dialog and Failed before the form
			// is ever shown.
			if (prjDoc.IsFamilyDocument)
			{
                MessageBox.Show($"本アドインはRevitプロジェクトに対して" +
                    $"処理を実施します。\r\n現在開かれているファイルはファミリデータのため処" +
                    $"理を実行できません。\r\nRevitプロジェクト(.rvtファイル)を開いてから" +
                    $"再度実行してください。", "ファイル読み込みエラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
				return Result.Failed;
			}

			// 設定画面を描画
			using (FormParamsInput form = new FormParamsInput())
            {
                // Only an OK result writes form values; any other result returns Cancelled before
                // anything is written to the model.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Form answers replace the empty defaults of these four project keys; every
                    // other key keeps its dictionary default.
                    PrjInfoSettingValue["建物名"] = form.BuildingName;
                    PrjInfoSettingValue["計画地住所"] = form.BuildingAddress;
                    PrjInfoSettingValue["建物用途"] = form.BuildingUse;
                    PrjInfoSettingValue["階数"] = $"地上{form.TopFloor}階　地下{form.BottomFloor}階";
                    // Replaces the default 50.0 of the only global parameter.
                    GParamsSettingName["周波数"] = form.Frequency;
                }
                else
                {
                    MessageBox.Show($"キャンセルしました。\r\n", "情報",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Cancelled;
                }
            }

            // For each project key, filling an existing item is tried first, and creation is
            // attempted only when SetProjectInfoItem returns false.
            foreach (var obj in PrjInfoSettingValue)
            {
                // 設定値を空欄から上書きする
                if (prjCtrl.SetProjectInfoItem(prjDoc, obj.Key, obj.Value))
                {
                    // The value was set, so creation is skipped for this key.
                    continue;
                }
                // プロジェクト情報に設定項目を作成する
                if (!prjCtrl.CreateProjectInfoItem(prjDoc, obj.Key, obj.Value, PrjInfoSettingPGCategory[obj.Key], PrjInfoSettingOSTCategory[obj.Key], Utils.GetInstance().SharedParameterFilePath()))
                {
                    MessageBox.Show($"プロジェクトパラメータの設定に失敗しました。\r\n" +
                    $"設定値が規則に従っているかご確認ください。\r\n", "ファイル読み込みエラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // break skips the remaining project items, but the space and global loops
                    // still run afterwards.
                    break;
                }
            }

            // Space items are created for every key with no set attempt first, always under
            // OST_MEPSpaces. Each group is looked up by the same key in
            // SpacePramsSettingPGCategory, so that dictionary must hold every key listed here.
            foreach (var obj in SpacePramsSettingValue)
            {
                // スペースに設定項目を作成する
                if (!prjCtrl.CreateSpaceItem(prjDoc, obj.Key, obj.Value, SpacePramsSettingPGCategory[obj.Key], BuiltInCategory.OST_MEPSpaces, Utils.GetInstance().SharedParameterFilePath()))
                {
                    MessageBox.Show($"スペースパラメータの設定に失敗しました。\r\n" +
                    $"プロジェクト内にスペースを作成していない場合は、作成してから" +
                    $"\r\n再度実行してください。", "ファイル読み込みエラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Ends only the space loop; the global parameter loop still runs.
                    break;
                }
            }

            foreach (var obj in GParamsSettingName)
            {
                ForgeTypeId tmpId = null;
                // There is no break, so when several specs match, the last match in the list wins.
                // When none matches, tmpId stays null and null is passed to CreateGlobalParameter.
                foreach (var i in forgeTypeIds)
                {
                    // A substring test on the spec's TypeId, using the text from
                    // GParamsSettingType; for the key 周波数 that text is "frequency".
                    if (i.TypeId.Contains(GParamsSettingType[obj.Key]))
                    {
                        tmpId = i;
                    }
                }

                // グローバルパラメータを作成する
                if (!prjCtrl.CreateGlobalParameter(prjDoc, obj.Key, obj.Value, tmpId))
                {
                    MessageBox.Show($"グローバルパラメータの設定に失敗しました。\r\n" +
                    $"設定値が規則に従っているかご確認ください。\r\n", "ファイル読み込みエラー",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Ends the global loop; the completion dialog follows regardless.
                    break;
                }
            }
            // Reached even after any of the breaks above, so Succeeded is returned whenever the
            // form was confirmed in a project document.
            MessageBox.Show($"パラメータの設定が完了しました。\r\n",
                "完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return Result.Succeeded;
        }
        // プロジェクト情報
        private Dictionary<string, string> PrjInfoSettingValue = new Dictionary<string, string>()
        {
            { "建物名", "" },
            { "計画地住所", "" },
            { "建物用途", "" },
            { "構造", "" },
            { "延床面積", "0.0" },
            { "階数", "" },
            { "地域", "" },
            { "夏期外気乾球温度", "273.15" },
            { "夏期外気相対湿度", "0.0" },
            { "夏期外気湿球温度", "273.15" },
            { "冬期外気乾球温度", "273.15" },
            { "冬期外気相対湿度", "0.0" },
            { "冬期外気湿球温度", "273.15" },
            { "経年係数", "1.00" },
            { "熱源ユニット入口水温冷房", "283.15" },
            { "熱源ユニット入口水温暖房", "283.15" },
            { "接続可能容量 標準室外機容量比", "50.0" },
            { "選定基準", "1:全熱負荷" },
            { "顕熱比", "1:メーカー値(定格冷房時)" },
            { "ユーザー設定値", "0.01" },
            { "室内機選定基準負荷", "1:全熱負荷" },
            { "室外機選定対象", "1:要求負荷(各室最大負荷)" },
        };

        // プロジェクトパラメータグループ指定(BIPG:Built-In Parameter Group)
        private Dictionary<string, BuiltInParameterGroup> PrjInfoSettingPGCategory = new Dictionary<string, BuiltInParameterGroup>()
        {
            { "建物名", BuiltInParameterGroup.PG_DATA },
            { "計画地住所", BuiltInParameterGroup.PG_DATA },
            { "建物用途", BuiltInParameterGroup.PG_DATA },
            { "構造", BuiltInParameterGroup.PG_DATA },
            { "延床面積", BuiltInParameterGroup.PG_DATA },
            { "階数", BuiltInParameterGroup.PG_DATA },
            { "地域", BuiltInParameterGroup.PG_DATA },
            { "夏期外気乾球温度", BuiltInParameterGroup.PG_TEXT },
            { "夏期外気相対湿度", BuiltInParameterGroup.PG_TEXT },
            { "夏期外気湿球温度", BuiltInParameterGroup.PG_TEXT },
            { "冬期外気乾球温度", BuiltInParameterGroup.PG_TEXT },
            { "冬期外気相対湿度", BuiltInParameterGroup.PG_TEXT },
            { "冬期外気湿球温度", BuiltInParameterGroup.PG_TEXT },
            { "経年係数", BuiltInParameterGroup.INVALID },
            { "熱源ユニット入口水温冷房", BuiltInParameterGroup.INVALID },
            { "熱源ユニット入口水温暖房", BuiltInParameterGroup.INVALID },
            { "接続可能容量 標準室外機容量比", BuiltInParameterGroup.INVALID },
            { "選定基準", BuiltInParameterGroup.INVALID },
            { "顕熱比", BuiltInParameterGroup.INVALID },
            { "ユーザー設定値", BuiltInParameterGroup.INVALID },
            { "室内機選定基準負荷", BuiltInParameterGroup.INVALID },
            { "室外機選定対象", BuiltInParameterGroup.INVALID },
        };
        // プロジェクトパラメータカテゴリ指定
        private Dictionary<string, BuiltInCategory> PrjInfoSettingOSTCategory = new Dictionary<string, BuiltInCategory>()
        {
            { "建物名", BuiltInCategory.OST_ProjectInformation },
            { "計画地住所", BuiltInCategory.OST_ProjectInformation },
            { "建物用途", BuiltInCategory.OST_ProjectInformation },
            { "構造", BuiltInCategory.OST_ProjectInformation },
            { "延床面積", BuiltInCategory.OST_ProjectInformation },
            { "階数", BuiltInCategory.OST_ProjectInformation },
            { "地域", BuiltInCategory.OST_ProjectInformation },
            { "夏期外気乾球温度", BuiltInCategory.OST_SharedParameters },
            { "夏期外気相対湿度", BuiltInCategory.OST_SharedParameters },
            { "夏期外気湿球温度", BuiltInCategory.OST_SharedParameters },
            { "冬期外気乾球温度", BuiltInCategory.OST_SharedParameters },
            { "冬期外気相対湿度", BuiltInCategory.OST_SharedParameters },
            { "冬期外気湿球温度", BuiltInCategory.OST_SharedParameters },
            { "経年係数", BuiltInCategory.INVALID },
            { "熱源ユニット入口水温冷房", BuiltInCategory.INVALID },
            { "熱源ユニット入口水温暖房", BuiltInCategory.INVALID },
            { "接続可能容量 標準室外機容量比", BuiltInCategory.INVALID },
            { "選定基準", BuiltInCategory.INVALID },
            { "顕熱比", BuiltInCategory.INVALID },
            { "ユーザー設定値", BuiltInCategory.INVALID },
            { "室内機選定基準負荷", BuiltInCategory.INVALID },
            { "室外機選定対象", BuiltInCategory.INVALID },
        };

        // グローバルパラメータ
        private Dictionary<string, double> GParamsSettingName = new Dictionary<string, double>()
        {
            { "周波数", 50.0 },
        };

        /// <summary>
        /// Maps each global parameter key to the text searched for in spec type ids. Every key in
        /// GParamsSettingName needs an entry here, or the lookup throws.
        /// </summary>
        private Dictionary<string, string> GParamsSettingType = new Dictionary<string, string>()
        {
            { "周波数", "frequency" },
        };

        // スペースパラメータ
        private Dictionary<string, string> SpacePramsSettingValue = new Dictionary<string, string>()
        {
            { "床面積", "0.0" },
            { "冷房SH", "0.0" },
            { "冷房LH", "0.0" },
            { "冷房TH", "0.0" },
            { "暖房TH", "0.0" },
            { "設計冷房温度", "273.15" },
            { "設計冷房湿度", "0.0" },
            { "設計冷房湿球温度", "273.15" },
            { "設計暖房温度", "273.15" },
            { "室内機タイプ", "" },
            { "台数", "0" },
            { "系統", "" },
            { "天井高_長さ", "0.0" },
            { "室容積", "0.0" },
            { "人員密度", "0.0" },
            { "N値", "0.0" },
            { "人数", "0" },
            { "外気量", "0.0" },
            { "必要外気量", "0.0" },
            { "シックハウス", "0.0" },
            { "換気回数", "0.0" },
            { "換気風量", "0.0" },
            { "設計換気量", "0.0" },
            { "給気", "" },
            { "排気", "" },
            { "給排同時", "" },
        };

        // スペースパラメータグループ指定(BIPG:Built-In Parameter Group)
        private Dictionary<string, BuiltInParameterGroup> SpacePramsSettingPGCategory = new Dictionary<string, BuiltInParameterGroup>()
        {
            { "床面積", BuiltInParameterGroup.PG_DATA },
            { "冷房SH", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "冷房LH", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "冷房TH", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "暖房TH", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "設計冷房温度", BuiltInParameterGroup.PG_TEXT },
            { "設計冷房湿度", BuiltInParameterGroup.PG_TEXT },
            { "設計冷房湿球温度", BuiltInParameterGroup.PG_TEXT },
            { "設計暖房温度", BuiltInParameterGroup.PG_TEXT },
            { "室内機タイプ", BuiltInParameterGroup.INVALID },
            { "台数", BuiltInParameterGroup.INVALID },
            { "系統", BuiltInParameterGroup.PG_MECHANICAL_HVAC },
            { "天井高_長さ", BuiltInParameterGroup.PG_DATA },
            { "室容積", BuiltInParameterGroup.PG_DATA },
            { "人員密度", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "N値", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "人数", BuiltInParameterGroup.PG_ENERGY_ANALYSIS },
            { "外気量", BuiltInParameterGroup.PG_FLOW },
            { "必要外気量", BuiltInParameterGroup.PG_FLOW },
            { "シックハウス", BuiltInParameterGroup.INVALID },
            { "換気回数", BuiltInParameterGroup.INVALID },
            { "換気風量", BuiltInParameterGroup.PG_FLOW },
            { "設計換気量", BuiltInParameterGroup.PG_FLOW },
            { "給気", BuiltInParameterGroup.INVALID },
            { "排気", BuiltInParameterGroup.INVALID },
            { "給排同時", BuiltInParameterGroup.INVALID },
        };
    }
}
