/*
 * Reads a user-selected .xlsm export, lets the user choose air-conditioning and ventilation rows,
 * and places one family instance per chosen unit in the active project. Execute maps each row to a
 * family file, either a catalog file matched by frequency or a generic file that
 * FamilyModel_Modify fills with the row's values and saves under tmp, and groups the entries by
 * the row's GUID. CalcOffset spreads each group around a point, and CreateFamilyInstance turns
 * each offset into a position, creates the instance and copies spec properties into its
 * parameters. pstDoc carries the last opened family document between FamilyModel_Modify calls and
 * into Execute's final reload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using ControlRevit;
using System.Reflection;
namespace ModelAutoPlacement
{
    /// <summary>
    /// 【設備配置】
    /// </summary>
	[Transaction(TransactionMode.Manual)]
	class Build_main : IExternalCommand
    {
        /// <summary>
        /// Set at the start of Execute; FamilyModel_Modify opens family files through it and
        /// Execute posts the reload command through it.
        /// </summary>
        protected UIApplication uiapp;
        /// <summary>
        /// Passed to prjCtrl for the view switch and for plan-height lookups during placement.
        /// </summary>
        protected UIDocument uidoc;
        /// <summary>
        /// Reassigned on every FamilyModel_Modify call to the family document just opened, then
        /// copied into pstDoc.
        /// </summary>
        protected Document modDoc;//モデル編集データ
        /// <summary>
        /// Holds the family document from the previous FamilyModel_Modify call; the next call
        /// closes it, and a non-null value at the end of Execute triggers the reload command.
        /// </summary>
        protected Document pstDoc;//同じデータを管理するための変数
        /// <summary>
        /// Project document that receives every placed instance; Execute rejects it when it is a
        /// family document.
        /// </summary>
        protected Document prjDoc;
        /// <summary>
        /// Shared project helper; its ErrorMessage is what gets logged after a failed view switch
        /// or placement.
        /// </summary>
        private ProjectControl prjCtrl = new ProjectControl();
        /// <summary>
        /// The log file name comes from the date when this command object is constructed, so runs
        /// on different days write to different files.
        /// </summary>
        private Logger logger = new Logger($@"C:\ModelAutoPlacementTool\log\{DateTime.Now.ToString("yyyyMMdd")}.log");

        #region 設置位置を計算するための定義
        /// <summary>
        /// Horizontal layout mode stored in InstanceInfo; Execute always asks CalcOffset for
        /// evenly, and CalcOffset returns no offsets for wallside.
        /// </summary>
        public enum InstTypeXY
        {
            evenly =0,//等間隔で配置
            wallside //両脇に配置
        }
        /// <summary>
        /// Vertical reference for placement; only ceiling changes the height, by adding a shared
        /// parameter of the space in LocationAdjust.
        /// </summary>
        public enum InstTypeZ
        {
            ceiling = 10, //天井面に配置
            floor =11 //床面に配置
        }
        /// <summary>
        /// One unit to place; Execute adds the same object once per unit count, so the entries in a
        /// group can all be the same reference.
        /// </summary>
        public class InstanceInfo
        {
            public string FamilyFilepath { get; set; }
            public InstTypeXY InstPosXY { get; set; }
            public InstTypeZ InstPosZ { get; set; }
            public string ModelName { get; set; }
            public string Floor { get; set; }
            /// <summary>
            /// Holds the source AirConditionerSpec or VentilationSpec row; CreateFamilyInstance
            /// branches on its runtime type to read HeightFromRef and pick the parameter map.
            /// </summary>
            public object WriteParams { get; set; }
        }
        #endregion

        //プロジェクトファイルにファミリを読み込んで配置する
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Cached in fields so the private helpers reach the application and documents without
            // extra parameters.
            this.uiapp = commandData.Application;//アプリケーションクラス
            this.uidoc = this.uiapp.ActiveUIDocument;//アクティブドキュメントクラス
            prjDoc = uidoc.Document;//データクラス

            //ファイル必要最低限のチェック
            if (prjDoc.IsFamilyDocument)
            {
                // Placement needs a project, so a family document stops the command before any
                // dialog opens.
                MessageBox.Show("本アドインはRevitプロジェクトに対して処理を実施します。\r\n現在開かれているファイルはファミリデータのため処理を実行できません。\r\nRevitプロジェクト(.rvtファイル)を開いてから再度実行してください。", "ファイル読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return Result.Failed;
            }
            //設備図示設定ツールの出力ファイルを選択
            OpenFileDialog openFileDlg = new OpenFileDialog
            {
                InitialDirectory = @"%userprofile%",
                Filter = "excelファイル(*.xlsm)|*.xlsm",
                FilterIndex = 1,
                Title = "空調・換気機器設備設計 支援アプリケーションの出力ファイルを選択してください",
                RestoreDirectory = true
            };
            // When the dialog is cancelled nothing is read, and the command still reaches the
            // reload check and returns Succeeded.
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                //Mel-Bimからの出力ファイルを読み込む
                var readResult = new ReadResult(openFileDlg.FileName);
                // ReadFile fills airConInfo and ventInfo; on failure its ErrorMessage is logged
                // and nothing is placed.
                if (!readResult.ReadFile())
                {
                    MessageBox.Show("MEL-BIMからの出力の読み込みに失敗しました。\r\n選択したファイルがMEL-BIMから出力されたファイルかご確認ください。", "ファイル読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    logger.Error(readResult.ErrorMessage);
                    return Result.Failed;
                }
                else
                {
                    // The form receives both row collections and exposes the chosen row indices
                    // and the per-row generic-model flags as parallel lists.
                    using (FormModelSelect form = new FormModelSelect(readResult.airConInfo, readResult.ventInfo))
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            List<Family> list_family = new List<Family>();
                            List<string> list_symbolName = new List<string>();

                            //プロジェクトモデルの情報を取得
                            if (!prjCtrl.SwitchViewPlan(uidoc, prjDoc))
                            {
                                // A plan view must be active before anything is placed; a failed
                                // switch ends the command with no instance created.
                                MessageBox.Show("ビューの切換に失敗しました。\r\n機器配置のためのビューが作成されているかご確認ください。", "RevitAPIオペレーションエラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                logger.Error(prjCtrl.ErrorMessage);
                                return Result.Failed;
                            }

                            // Groups units by row GUID, which later serves as the UniqueId of the
                            // target space; rows with equal GUIDs, AC and ventilation alike, share
                            // one group and therefore one offset layout.
                            var list_multi = new Dictionary<string, List<InstanceInfo>>();
                            InstanceInfo instance;
                            // Each i addresses both list_CreateNoAC (the row index into
                            // airConInfo) and list_G_ModelUseAC (whether to use a generic model),
                            // so the two lists must have the same length and order.
                            for (int i=0;i< form.list_CreateNoAC.Count;i++)
                            {
                                var filepath = "";
                                //定型データの場合は、データを編集して保存してから
                                if (form.list_G_ModelUseAC[i])
                                {
                                    // Only the last path returned is kept, so when several generic
                                    // files match the type, category and system the final one
                                    // wins; an empty result skips the row.
                                    foreach (string item in Utils.GetInstance().GetGenericBimFileList(readResult.airConInfo[form.list_CreateNoAC[i]].ModelType, readResult.airConInfo[form.list_CreateNoAC[i]].ModelCategory, readResult.airConInfo[form.list_CreateNoAC[i]].ModelSystem))
                                    {
                                        filepath = item;
                                    }
                                    if (filepath == "")
                                    {
                                        continue;//見つからない時は次のデータ
                                    }
                                    // The generic file is filled with this row's values and saved
                                    // as tmp\ModelName.rfa under RootFolder; a failed save skips
                                    // the row, and a later row with the same ModelName overwrites
                                    // the file.
                                    if (!FamilyModel_Modify(filepath, readResult.airConInfo[form.list_CreateNoAC[i]], Path.Combine(AppConfig.GetInstance().RootFolder, "tmp", readResult.airConInfo[form.list_CreateNoAC[i]].ModelName + ".rfa")))
                                    {
                                        continue;//保存できない時は次のデータ
                                    }
                                    // The saved copy is what gets loaded, so its file name, the
                                    // ModelName, is also the family name searched for during
                                    // placement.
                                    filepath = Path.Combine(AppConfig.GetInstance().RootFolder, "tmp", readResult.airConInfo[form.list_CreateNoAC[i]].ModelName + ".rfa");
                                }
                                else
                                {
                                    // Catalog files for the model name are scanned for one
                                    // containing Frequency plus hz; with several matches the last
                                    // is used, e.g. Frequency 60 picks a path containing 60hz.
                                    foreach (string item in Utils.GetInstance().GetBimFileList(readResult.airConInfo[form.list_CreateNoAC[i]].ModelName))
                                    {
                                        if (item.Contains(readResult.airConInfo[form.list_CreateNoAC[i]].Frequency + "hz"))
                                        {
                                            filepath = item;
                                        }
                                    }
                                    if (filepath == "")
                                    {
                                        continue;//見つからない時は次のデータ
                                    }
                                }
                                //ファイルパスを格納
                                if (filepath != "")
                                {
                                    // Built once per row: a ModelSystem containing 床置 selects
                                    // wall-side layout and floor height, while the 室外機 and マルチ
                                    // categories select floor height but keep the even layout.
                                    instance = new InstanceInfo();
                                    instance.FamilyFilepath = filepath;
                                    //配置位置の設定
                                    if (readResult.airConInfo[form.list_CreateNoAC[i]].ModelSystem.Contains("床置"))
                                    {
                                        instance.InstPosXY = InstTypeXY.wallside;
                                    }
                                    else
                                    {
                                        instance.InstPosXY = InstTypeXY.evenly;
                                    }
                                    //設置高さの設定
                                    if (readResult.airConInfo[form.list_CreateNoAC[i]].ModelSystem.Contains("床置") || readResult.airConInfo[form.list_CreateNoAC[i]].ModelCategory == "室外機" || readResult.airConInfo[form.list_CreateNoAC[i]].ModelCategory == "マルチ")
                                    {
                                        instance.InstPosZ = InstTypeZ.floor;
                                    }
                                    else
                                    {
                                        instance.InstPosZ = InstTypeZ.ceiling;
                                    }
                                    // ModelName is later passed to CreateInstance as the family
                                    // type name.
                                    instance.ModelName = readResult.airConInfo[form.list_CreateNoAC[i]].ModelName;
                                    instance.Floor = readResult.airConInfo[form.list_CreateNoAC[i]].Floor;
                                    instance.WriteParams = readResult.airConInfo[form.list_CreateNoAC[i]];
                                    // Units goes through int.Parse, so non-numeric text throws out
                                    // of Execute and 0 adds nothing for this row; e.g. Units 3
                                    // appends the same InstanceInfo three times under the GUID.
                                    for (int unit = 0; unit < int.Parse(readResult.airConInfo[form.list_CreateNoAC[i]].Units); unit++)
                                    {
                                        if (list_multi.ContainsKey(readResult.airConInfo[form.list_CreateNoAC[i]].GUID))
                                        {
                                            list_multi[readResult.airConInfo[form.list_CreateNoAC[i]].GUID].Add(instance);
                                        }
                                        else
                                        {
                                            list_multi.Add(readResult.airConInfo[form.list_CreateNoAC[i]].GUID, new List<InstanceInfo>());
                                            list_multi[readResult.airConInfo[form.list_CreateNoAC[i]].GUID].Add(instance);
                                        }
                                    }
                                }
                            }
                            // Ventilation rows follow the same steps, using Category1 to Category3
                            // for the generic lookup and only Category3 containing 床置 to choose
                            // both layout and height.
                            for (int i = 0; i < form.list_CreateNoVent.Count; i++)
                            {
                                var filepath = "";
                                //定型データの場合は、データを編集して保存してから
                                if (form.list_G_ModelUseVent[i])
                                {
                                    foreach (string item in Utils.GetInstance().GetGenericBimFileList(readResult.ventInfo[form.list_CreateNoVent[i]].Category1, readResult.ventInfo[form.list_CreateNoVent[i]].Category2, readResult.ventInfo[form.list_CreateNoVent[i]].Category3))
                                    {
                                        filepath = item;
                                    }
                                    if (filepath == "")
                                    {
                                        continue;//見つからない時は次のデータ
                                    }
                                    if (!FamilyModel_Modify(filepath, readResult.ventInfo[form.list_CreateNoVent[i]], Path.Combine(AppConfig.GetInstance().RootFolder, "tmp", readResult.ventInfo[form.list_CreateNoVent[i]].ModelName + ".rfa")))
                                    {
                                        continue;//保存できない時は次のデータ
                                    }
                                    filepath = Path.Combine(AppConfig.GetInstance().RootFolder, "tmp", readResult.ventInfo[form.list_CreateNoVent[i]].ModelName + ".rfa");
                                }
                                else
                                {
                                    foreach (string item in Utils.GetInstance().GetBimFileList(readResult.ventInfo[form.list_CreateNoVent[i]].ModelName))
                                    {
                                        if (item.Contains(readResult.ventInfo[form.list_CreateNoVent[i]].Frequency + "hz"))
                                        {
                                            filepath = item;
                                        }
                                    }
                                    if (filepath == "")
                                    {
                                        continue;//見つからない時は次のデータ
                                    }
                                }
                                //ファイルパスを格納
                                if (filepath != "")
                                {
                                    instance = new InstanceInfo();
                                    instance.FamilyFilepath = filepath;
                                    //配置位置の設定
                                    if (readResult.ventInfo[form.list_CreateNoVent[i]].Category3.Contains("床置"))
                                    {
                                        instance.InstPosXY = InstTypeXY.wallside;
                                    }
                                    else
                                    {
                                        instance.InstPosXY = InstTypeXY.evenly;
                                    }
                                    //設置高さの設定
                                    if (readResult.ventInfo[form.list_CreateNoVent[i]].Category3.Contains("床置"))
                                    {
                                        instance.InstPosZ = InstTypeZ.floor;
                                    }
                                    else
                                    {
                                        instance.InstPosZ = InstTypeZ.ceiling;
                                    }
                                    instance.ModelName = readResult.ventInfo[form.list_CreateNoVent[i]].ModelName;
                                    instance.Floor = readResult.ventInfo[form.list_CreateNoVent[i]].Floor;

                                    instance.WriteParams = readResult.ventInfo[form.list_CreateNoVent[i]];
                                    for (int unit = 0; unit < int.Parse(readResult.ventInfo[form.list_CreateNoVent[i]].Units); unit++)
                                    {
                                        if (list_multi.ContainsKey(readResult.ventInfo[form.list_CreateNoVent[i]].GUID))
                                        {
                                            list_multi[readResult.ventInfo[form.list_CreateNoVent[i]].GUID].Add(instance);
                                        }
                                        else
                                        {
                                            list_multi.Add(readResult.ventInfo[form.list_CreateNoVent[i]].GUID, new List<InstanceInfo>());
                                            list_multi[readResult.ventInfo[form.list_CreateNoVent[i]].GUID].Add(instance);
                                        }
                                    }
                                }
                            }
                            foreach (var infos in list_multi)
                            {
                                // size_x and size_y are 0 here, so spacing comes only from
                                // CalcOffset's fixed constants; for the even layout the list
                                // length equals the group size, which keeps idx within
                                // infos.Value.
                                var offsetList = CalcOffset(InstTypeXY.evenly, infos.Value.Count, 0, 0);
                                //同じファイルを配置するときのオフセットの計算
                                //同じデータ(同じ型番/同じ部屋/同じ系統 & 同じ室内室外機が一緒であるデータ)を部屋の中に配置するときはこの計算は必要ない
                                //マルチの室外機は、複数系統に対応できるようにしているので、この場合は室外機が複数配置することになるので、この計算が必要
                                var idx = 0;
                                foreach (var os in offsetList)
                                {
                                    Family family = null;
                                    // A family already in the project is reused when its name
                                    // equals the file name without extension; otherwise the file
                                    // is loaded, so later units of the same model do not load it
                                    // again.
                                    family = (new FilteredElementCollector(prjDoc).OfClass(typeof(Family))
                                              .FirstOrDefault(e => (e.Name.Equals(Path.GetFileNameWithoutExtension(infos.Value[idx].FamilyFilepath)))) as Family);
                                    if (family == null)
                                    {
                                        family = prjCtrl.LoadFamily(prjDoc, infos.Value[idx].FamilyFilepath);
                                    }
                                    // The group key goes in as the space id and ModelName as the
                                    // type name; the first failed placement logs prjCtrl's error
                                    // and ends with Failed, and instances placed before it are not
                                    // removed here.
                                    if (!CreateFamilyInstance(prjDoc, family, infos.Key, infos.Value[idx].ModelName, os[0], os[1], infos.Value[idx].InstPosZ, infos.Value[idx].Floor, infos.Value[idx].WriteParams))
                                    {
                                        logger.Error(prjCtrl.ErrorMessage);
                                        return Result.Failed;
                                    }
                                    idx++;
                                }
                            }
                            MessageBox.Show("MEL-BIMからの読み込みが完了しました。", "完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("キャンセルしました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }

            if (this.pstDoc != null)//ファイル変更保存のため再度ファミリを開くとき
            {
                // A posted command runs only after this command returns, so the reload starts once
                // Execute has finished.
                RevitCommandId postCmdId = RevitCommandId.LookupPostableCommandId(PostableCommand.ReloadCurrentModel);
                this.uiapp.PostCommand(postCmdId);//RevitAPIからRevitのコマンドを実行
            }
            return Result.Succeeded;
        }

        //設置位置が確定した後、ファミリインスタンスを配置する
        private bool CreateFamilyInstance(Document doc, Family family, string id, string symbolName,double offset_x,double offset_y, InstTypeZ instZ, string floor, object writeInfos)
        {
            // Returns true once the instance exists, even when some parameter writes fail; false
            // means prjCtrl.CreateInstance returned null.
            var bIsSuccess = false;

            Element space = null;
            XYZ instPos = new XYZ(0, 0, 0);

            // A non-empty id is resolved with GetElement(string), which looks elements up by
            // UniqueId; only an empty id with an empty floor falls back to a roof space.
            if (id != "")
            {
                space = doc.GetElement(id);
            }
            else if (floor == "")
            {
                //屋上かどうか判断を追加
                var cate = new ElementCategoryFilter(BuiltInCategory.OST_MEPSpaces);
                // Every MEP space is scanned and the last one whose name contains 屋上 or RF is
                // kept; with none, space stays null and the RF plan height is used below.
                IList<Element> col00 = new FilteredElementCollector(doc).WherePasses(cate).WhereElementIsNotElementType().ToElements();
                if (floor == "")
                {
                    foreach (var sp in col00)
                    {
                        if (sp.Name.Contains("屋上") || sp.Name.Contains("RF"))
                        {
                            space = sp;
                        }
                    }
                }
            }
            //機器の高さを取得
            double height;
            // HeightFromRef is added to the base Z after conversion; text that does not parse
            // gives 0, e.g. 2500 becomes UnitConvert_mmtofeet(2500).
            if (writeInfos.GetType() == typeof(AirConditionerSpec))
            {
                if (double.TryParse((writeInfos as AirConditionerSpec).HeightFromRef, out height))
                {
                    height = Utils.GetInstance().UnitConvert_mmtofeet(height);
                }
                else
                {
                    height = 0;
                }
            }
            else
            {
                // Any writeInfos that is not an AirConditionerSpec is read as a VentilationSpec.
                if (double.TryParse((writeInfos as VentilationSpec).HeightFromRef, out height))
                {
                    height = Utils.GetInstance().UnitConvert_mmtofeet(height);
                }
                else
                {
                    height = 0;
                }
            }
            // Position priority: the space's location plus offsets, then the named floor's plan
            // height, then the RF plan height; in the last two cases the offsets are absolute X
            // and Y in model coordinates.
            if (space != null && space.Location != null)
            {
                //オフセットをファミリ挿入位置に追加
                instPos = LocationAdjust(space, Utils.GetInstance().UnitConvert_mmtofeet(offset_x), Utils.GetInstance().UnitConvert_mmtofeet(offset_y), height, instZ);
            }
            else if (floor != "")
            {
                // The floor's plan height is the base Z here, with HeightFromRef added on top.
                instPos = new XYZ(Utils.GetInstance().UnitConvert_mmtofeet(offset_x), Utils.GetInstance().UnitConvert_mmtofeet(offset_y), prjCtrl.GetViewPlanHeight(uidoc,doc,floor) + height);
            }
            else
            {
                instPos = new XYZ(Utils.GetInstance().UnitConvert_mmtofeet(offset_x), Utils.GetInstance().UnitConvert_mmtofeet(offset_y), prjCtrl.GetViewPlanHeight(uidoc, doc, "RF") + height);
            }

            //ファミリ挿入
            FamilyInstance ins = prjCtrl.CreateInstance(doc, family, symbolName, instPos);

            //プロパティを書いていく
            if (ins != null)
            {
                // The property-to-parameter map is chosen by the same runtime type test used for
                // the height.
                var writeNames = new Dictionary<string, string>();
                if (writeInfos.GetType() == typeof(AirConditionerSpec))
                {
                    writeNames = Utils.GetInstance().WriteNames4Instance;
                }
                else
                {//ventの場合
                    writeNames = Utils.GetInstance().WriteNames4InstanceVent;
                }
                // Only public properties named in the map are written, as ToString text; a null
                // value or failed write throws inside the try and is ignored, leaving that
                // parameter unchanged.
                foreach (PropertyInfo pInfo in writeInfos.GetType().GetProperties())
                {
                    string value = string.Empty;
                    try
                    {
                        if (writeNames.ContainsKey(pInfo.Name))
                        {
                            value = pInfo.GetValue(writeInfos).ToString();
                        }
                        else { continue; }
                        prjCtrl.ChangeInstanceParameter(doc, ins, writeNames[pInfo.Name], value);
                    }
                    catch { }
                }
                bIsSuccess = true;
            }
            return bIsSuccess;
        }

        //オフセット計算関係
        private XYZ LocationAdjust(Element space, double offset_x, double offset_y, double offset_z, InstTypeZ instZ)
        {
            // Starts at 0, so a floor placement, or a ceiling placement in a space without the
            // matching shared parameter, adds only offset_z.
            double Run_Cei_Off_Value = 0;
            double pos_x = 0;
            double pos_y = 0;
            double pos_z = 0;

            //空調機の設置高さの取得
            LocationPoint loc = space.Location as LocationPoint;
            switch (instZ)
            {
                case InstTypeZ.ceiling:
                    // Shared parameters are matched by their GUID rather than by name, so renaming
                    // the parameter does not affect the lookup.
                    foreach (Parameter p in space.Parameters)
                    {
                        if (p.IsShared)
                        {
                            //部屋仕上高さ
                            if (p.GUID.ToString() == "b0097c00-2b72-4448-ac70-f98e0e2c9629")
                            {
                                Run_Cei_Off_Value = p.AsDouble();
                            }
                        }
                    }
                    break;
            }

            pos_x = loc.Point.X + offset_x;
            pos_y = loc.Point.Y + offset_y;
            // All terms are internal units; e.g. a point at Z 10, a parameter value of 9 and
            // offset_z 1 give Z 20.
            pos_z = loc.Point.Z + Run_Cei_Off_Value + offset_z;

            XYZ instPos = new XYZ(pos_x, pos_y, pos_z);
            return instPos;
        }

        //オフセット計算方法(ファミリ設置位置補正)
        private List<double[]> CalcOffset(InstTypeXY instXY,int units,double size_x, double size_y)
        {
            // set_x1 and set_y1 hold the spacing between units, set_x2 and set_y2 the first column
            // and row position, so each layout is centred on 0.
            double set_x1 = 0, set_x2 = 0, set_y1 = 0, set_y2 = 0;
            var offset = new List<double[]>();

            //各ファミリデータの位置調整に使用(主にパッケージ型)
            switch (instXY)
            {
                case InstTypeXY.evenly:
                    //Modelファイルの差し込み・配置位置 
                    //奇数はそのまま、偶数はX方向にずらす
                    //3台を超えるときは、マルチのような複数配置のあるデータのときなので、格子状に配置する
                    //ただし、3台のときは、配置位置に直接配置する必要があるので注意
                    if (units <= 1)
                    {
                        //設置台数が１のとき
                        offset.Add(new double[2]);
                    }
                    else if (units == 2)
                    {
                        //設置台数が２のとき
                        set_x1 = size_x / 2 + 1600;
                        // Two units sit half a size plus 1600 to either side of the centre; with
                        // size_x 0 they land at 1600 and -1600.
                        offset.Add(new double[] { set_x1, 0 });
                        offset.Add(new double[] { set_x1 * -1,0 });
                    }
                    else if (units == 3)
                    {
                        //設置台数が３のとき
                        set_x1 = size_x + 3200;
                        // Three units keep the middle one on the point and the others a full size
                        // plus 3200 away, e.g. 0, 3200 and -3200.
                        offset.Add(new double[2]);
                        offset.Add(new double[] { set_x1, 0 });
                        offset.Add(new double[] { set_x1 * -1, 0 });
                    }
                    else if (units > 3)
                    {
                        //台数が４以上
                        int instUnits = 0;
                        int target;
                        // An odd prime count has no two factors above 1, so it is rounded up by
                        // one; e.g. 5 becomes 6 and the break below leaves the sixth cell empty.
                        if (units % 2 == 1 && IsPrime(units))
                        {
                            target = units + 1;
                        }
                        else
                        {
                            target = units;
                        }
                        // Prime factors are dealt alternately to two products that become the grid
                        // sides; e.g. 8 yields 2, 2, 2 giving {4, 2}, and 12 yields 2, 2, 3 giving
                        // {6, 2}; the product always equals target.
                        var n = PrimeFactors(target);
                        var value = new int[] { 0, 0 };
                        int idx = 0;
                        foreach (var x in n)
                        {
                            if (value[idx] == 0)
                            {
                                value[idx] = x;
                            }
                            else
                            {
                                value[idx] *= x;
                            }
                            idx++;
                            if (idx > 1)
                            {
                                idx = 0;
                            }
                        }
                        // The larger side becomes the column count, so grids are at least as wide
                        // along X as along Y.
                        int set_col;
                        int set_row;
                        //どちらが大きいか判定
                        if (value[0] < value[1])
                        {
                            set_col = value[1];//列数
                            set_row = value[0];//行数
                        }
                        else
                        {
                            set_col = value[0];//列数
                            set_row = value[1];//行数
                        }
                        // An odd column count puts the middle column on 0, e.g. 3 columns start at
                        // -3200; an even count straddles 0, e.g. 4 columns start at -(1600 + 3200)
                        // = -4800 and step to -1600, 1600, 4800.
                        set_x1 = size_x + 3200;
                        set_y1 = size_y + 3200;
                        //列数からのオフセット値を決める
                        if (set_col % 2 == 1)
                        {
                            set_x2 = set_x1 * (set_col / 2) * -1;
                        }
                        else
                        {
                            set_x2 = (size_x / 2 + 1600 + set_x1 * ((set_col / 2) - 1)) * -1;
                        }
                        //行数からのオフセット値を決める
                        if (set_row % 2 == 1)
                        {
                            // Rows use the same rule along Y, e.g. 2 rows sit at -1600 and 1600.
                            set_y2 = set_y1 * (set_row / 2) * -1;
                        }
                        else
                        {
                            set_y2 = (size_y / 2 + 1600 + set_y1 * ((set_row / 2) - 1)) * -1;
                        }
                        // Cells fill row by row from the lowest X and Y, and both breaks stop
                        // after exactly units entries; e.g. 6 units give (-3200,-1600), (0,-1600),
                        // (3200,-1600), then the same X values at Y 1600.
                        for (int row = 0; row < set_row; row++)
                        {
                            for (int col = 0; col < set_col; col++)
                            {
                                offset.Add(new double[] { set_x2 + set_x1 * col, set_y2 + set_y1 * row });
                                instUnits++;
                                if (instUnits > (units - 1))
                                {
                                    break;
                                }
                            }
                            if (instUnits > (units - 1))
                            {
                                break;
                            }
                        }
                    }
                    break;
                // The wall-side layout yields an empty list, so a caller iterating it places
                // nothing.
                case InstTypeXY.wallside:
                    break;
            }
            return offset;
        }
        private List<double[]> CalcOffset(int units)
        {
            // Uses fixed 1800 by 1200 spacing with no size inputs; the odd-prime rounding and
            // factor dealing match the other overload, but units sit one base size apart instead
            // of with a 3200 gap.
            var offset = new List<double[]>();
            double base_size_x = 1800;
            double base_size_y = 1200;
            //奇数はそのまま、偶数はX方向にずらす
            //3台を超えるときは、マルチのような複数配置のあるデータのときなので、格子状に配置する
            //ただし、3台のときは、配置位置に直接配置する必要があるので注意
            if (units <= 1)
            {
                //設置台数が１のとき
                offset.Add(new double[2]);
            }
            else if (units == 2)
            {
                //設置台数が２のとき２セットを登録
                for(int i = 0; i < units; i++)
                {
                    offset.Add(new double[] { base_size_x / 2, 0 });
                    offset.Add(new double[] { base_size_x / 2 * -1, 0 });
                }
            }
            else if (units == 3)
            {
                //設置台数が３のとき
                offset.Add(new double[2]);
                offset.Add(new double[] { base_size_x , 0 });
                offset.Add(new double[] { base_size_x * -1, 0 });
            }
            else if (units > 3)
            {
                //台数が４以上
                int instUnits = 0;
                int target;
                if (units % 2 == 1 && IsPrime(units))
                {
                    target = units + 1;
                }
                else
                {
                    target = units;
                }
                var n = PrimeFactors(target);
                var value = new int[] { 0, 0 };
                int idx = 0;
                foreach (var x in n)
                {
                    if (value[idx] == 0)
                    {
                        value[idx] = x;
                    }
                    else
                    {
                        value[idx] *= x;
                    }
                    idx++;
                    if (idx > 1)
                    {
                        idx = 0;
                    }
                }
                int set_col;
                int set_row;
                //どちらが大きいか判定
                if (value[0] < value[1])
                {
                    set_col = value[1];//列数
                    set_row = value[0];//行数
                }
                else
                {
                    set_col = value[0];//列数
                    set_row = value[1];//行数
                }
                //列数からのオフセット値を決める
                double set_x;
                double set_y;
                // e.g. 6 units give 3 columns at -1800, 0, 1800 and 2 rows at -600 and 600.
                if (set_col % 2 == 1)
                {
                    set_x = base_size_x * (set_col / 2) * -1;
                }
                else
                {
                    set_x = (base_size_x / 2 + base_size_x * ((set_col / 2) - 1)) * -1;
                }
                //行数からのオフセット値を決める
                if (set_row % 2 == 1)
                {
                    set_y = base_size_y * (set_row / 2) * -1;
                }
                else
                {
                    set_y = (base_size_y / 2 + base_size_y * ((set_row / 2) - 1)) * -1;
                }
                for (int row = 0; row < set_row; row++)
                {
                    for (int col = 0; col < set_col; col++)
                    {
                        offset.Add(new double[] { set_x + base_size_x * col, set_y + base_size_y * row });
                        instUnits++;
                        if (instUnits > (units - 1))
                        {
                            break;
                        }
                    }
                    if (instUnits > (units - 1))
                    {
                        break;
                    }
                }
            }
            return offset;
        }


        //補正計算時の必要関数２つ

        /// <summary>
        /// 素因数分解するメソッド
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static IEnumerable<int> PrimeFactors(int n)
        {
            // Trial division yields each factor as often as it divides, e.g. 12 gives 2, 2, 3; the
            // bound uses the original n, and a leftover above 1 is the last factor, e.g. 10 gives
            // 2 then 5; 1 gives nothing.
            int i = 2;
            int tmp = n;
            while (i * i <= n)
            {
                if (tmp % i == 0)
                {
                    tmp /= i;
                    yield return i;
                }
                else { i++; }
            }
            if (tmp != 1) { yield return tmp; }
        }

        //素数かどうか
        public static bool IsPrime(int x)
        {
            // Rejects values below 2 and even numbers above 2, then tries odd divisors up to the
            // square root; e.g. 9 fails at 3, and 7 passes because no odd divisor up to about 2.65
            // is tried.
            if (x < 2) { return false; }
            if (x == 2) { return true; }
            if (x % 2 == 0) { return false; }
            var sqrtn = Math.Sqrt(x);
            for (int i = 3; i <= sqrtn; i += 2)
            {
                if (x % i == 0) { return false; }
            }
            return true;
        }

        //定型ファイルに対してデータを書き込んで保存する
        private bool FamilyModel_Modify(string modelPath, AirConditionerSpec data, string savePath)
        {
            // Opens the generic family, writes the mapped AirConditionerSpec values and saves a
            // copy at savePath, overwriting any file there; the return value reflects only the
            // SaveAs outcome.
            var bIsSuccess = false;
            //コピー保存するファミリファイルをRevitのセッションで一時的に開く
            modDoc = this.uiapp.Application.OpenDocumentFile(modelPath);
            // The new document is opened before the previous one is closed, so two family
            // documents are briefly open at once; only the one from the prior call is closed.
            if (this.pstDoc != null)//2回目からは前回のファイルを閉じる
            {
                this.pstDoc.Close();
            }

            // A family type named like the save file, i.e. ModelName, is deleted first; this
            // step's result does not reach the return value.
            FamilyControl FamCtrl = new FamilyControl();
            //既存のファミリタイプが残るとファイル名やファイル保存先が同じでも保存できないので、先に削除する
            bIsSuccess = FamCtrl.DeleteFamilyType(modDoc, Path.GetFileNameWithoutExtension(savePath));

            //保存先のファイル名が同じであれば、ファイルパスも同じ存在するファイルなので
            //保存し直す場合は、ファイルを閉じてから保存する必要があります。

            //パラメータをファミリモデルに書き込み
            foreach (PropertyInfo pInfo in data.GetType().GetProperties())
            {
                string value = string.Empty;
                try
                {
                    // Only properties listed in WriteNames are written, as strings; a null value
                    // or failed write throws inside the try and that parameter keeps its previous
                    // value.
                    if (Utils.GetInstance().WriteNames.ContainsKey(pInfo.Name))
                    {
                        value = pInfo.GetValue(data).ToString();
                    }
                    else { continue; }
                    FamCtrl.ChangeParameter(modDoc, Utils.GetInstance().WriteNames[pInfo.Name], value);
                }
                catch { }
            }
            do
            {
                //変更可能か確認する
                bIsSuccess = modDoc.IsModifiable;
            } while (bIsSuccess);


            //結果をファミリに保存する
            SaveAsOptions saveAsOptions = new SaveAsOptions();
            // Overwriting is needed because every row with the same ModelName saves to the same
            // tmp path.
            saveAsOptions.OverwriteExistingFile = true;
            try
            {
                // A failed save makes the method return false.
                modDoc.SaveAs(savePath, saveAsOptions);
                bIsSuccess = true;
            }
            catch
            {
                bIsSuccess = false;
            }
            finally
            {
                // The options object is disposed whether or not SaveAs threw.
                saveAsOptions.Dispose();
            }

            //2回目のときに、ファイルを閉じるために保持する
            pstDoc = modDoc;
            return bIsSuccess;
        }
        /// <summary>
        /// Ventilation counterpart; it uses WriteNamesVent as the parameter map.
        /// </summary>
        private bool FamilyModel_Modify(string modelPath, VentilationSpec data, string savePath)
        {
            // Same order as the AirConditionerSpec overload: open, close the previous document,
            // delete the matching type, write mapped values, save with overwrite, then keep the
            // document in pstDoc.
            var bIsSuccess = false;
            //コピー保存するファミリファイルをRevitのセッションで一時的に開く
            modDoc = this.uiapp.Application.OpenDocumentFile(modelPath);
            if (this.pstDoc != null)//2回目からは前回のファイルを閉じる
            {
                this.pstDoc.Close();
            }

            FamilyControl FamCtrl = new FamilyControl();
            //既存のファミリタイプが残るとファイル名やファイル保存先が同じでも保存できないので、先に削除する
            bIsSuccess = FamCtrl.DeleteFamilyType(modDoc, Path.GetFileNameWithoutExtension(savePath));

            //保存先のファイル名が同じであれば、ファイルパスも同じ存在するファイルなので
            //保存し直す場合は、ファイルを閉じてから保存する必要があります。

            //パラメータをファミリモデルに書き込み
            foreach (PropertyInfo pInfo in data.GetType().GetProperties())
            {
                string value = string.Empty;
                try
                {
                    // Properties not in WriteNamesVent are skipped.
                    if (Utils.GetInstance().WriteNamesVent.ContainsKey(pInfo.Name))
                    {
                        value = pInfo.GetValue(data).ToString();
                    }
                    else 
                    { continue; }
                    FamCtrl.ChangeParameter(modDoc, Utils.GetInstance().WriteNamesVent[pInfo.Name], value);
                }
                catch{}
            }
            do
            {
                //変更可能か確認する
                bIsSuccess = modDoc.IsModifiable;
            } while (bIsSuccess);


            //結果をファミリに保存する
            SaveAsOptions saveAsOptions = new SaveAsOptions();
            saveAsOptions.OverwriteExistingFile = true;
            try
            {
                modDoc.SaveAs(savePath, saveAsOptions);
                bIsSuccess = true;
            }
            catch
            {
                bIsSuccess = false;
            }
            finally
            {
                saveAsOptions.Dispose();
            }

            //2回目のときに、ファイルを閉じるために保持する
            pstDoc = modDoc;
            return bIsSuccess;
        }
    }
}
