/*
 * Revit external command that exports every MEP space of the open project into a copy of an xlsm
 * template. Execute checks the document, the config file and whether Excel is registered.
 * GetElementCategoryParameter and its two helpers then write each space and its parameters into
 * the tab-separated text buffer `prompt`, and count spaces in `spaceNumber`. Execute splits that
 * buffer into lines and hands them to CollectAttrbExcel or CollectAttrbNpoi, chosen by the
 * ExcelUse setting. Both writers read the lines in order, keeping per-space state, and fill the
 * building-info, air-conditioning and ventilation sheets of the copied file. The buffer must be
 * complete before it is split, so the collection step runs first.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace ModelAutoPlacement
{
    /// <summary>
    /// Manual mode means Revit opens no transaction for this command; the code only reads the model
    /// and opens none itself.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    class Extract_main : IExternalCommand
    {
        /// <summary>
        /// Set in Execute from the config's RootFolder with "\resource" appended; the template is
        /// looked up in this folder.
        /// </summary>
        public string inputDir = "";
        /// <summary>
        /// Compared with the exact string "true"; any other value, including "True", sends the
        /// export through NPOI instead of ExcelApi.
        /// </summary>
        public string excelUse = "";
        /// <summary>
        /// Base name of the template; Execute appends ".xlsm" when it builds the input path.
        /// </summary>
        public const string inputFileName = "OutputTemplate";
        /// <summary>
        /// Text buffer that both writers parse. Each space adds a header line
        /// "■\tBuiltInCategory\tcategory name\telement name\tUniqueId", followed by one "parameter
        /// name\tvalue\tGUID" line per parameter. Execute appends to it and does not clear it.
        /// </summary>
        public string prompt = "";
        /// <summary>
        /// Counts the header lines added to `prompt`; CollectAttrbExcel uses it to size its row
        /// arrays and the target range.
        /// </summary>
        public int spaceNumber = 0;

        /// <summary>
        /// Every return statement yields Result.Succeeded, including the error and cancel paths;
        /// problems reach the user only through message boxes.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            // The null-conditional keeps doc null instead of throwing when no document is active;
            // the check below returns before doc is used.
            Document doc = uiDoc?.Document;
            String outputPath = "";

            if (uiDoc == null)
            {
                System.Windows.Forms.MessageBox.Show("プロジェクトファイル(.rvt)を開いてください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Succeeded;
            }

            // An unsaved document has an empty PathName, so its extension is ""; any other
            // non-".rvt" extension gets the "open a project file" message instead.
            string ext = System.IO.Path.GetExtension(uiDoc.Document.PathName);
            if (ext == ".rvt")
            {
                // Spaces are collected before the config, Excel and template checks, so `prompt`
                // is already filled even when one of those checks ends the command.
                GetElementCategoryParameter(doc, BuiltInCategory.OST_MEPSpaces);
            }
            else
            {
                if (ext == "")
                {
                    System.Windows.Forms.MessageBox.Show("開いているファイルの種類を判別できませんでした。\r\nファイルを保存してから再度実行してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return Result.Succeeded;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("プロジェクトファイル(.rvt)を開いてください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return Result.Succeeded;
                }
            }
            // アセンブリ情報(config のパスを取得する)
            Uri URI = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            // The config file must sit in the same folder as the running assembly; CodeBase is a
            // URI, so it goes through Uri.LocalPath to become a file path.
            string configFileName = Path.GetDirectoryName(URI.LocalPath) + "\\ModelAutoPlacementTool.config";
            if (!File.Exists(configFileName))
            {
                System.Windows.Forms.MessageBox.Show("ModelAutoPlacementTool.configが存在しません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Succeeded;
            }

            //Excelがインストールされているかチェック(ProgIDを引けない実行環境では確認しない)
            Type excelType = typeof(object);
            // GetTypeFromProgID returns null when the ProgID is not registered. If it throws
            // NotImplementedException, excelType keeps typeof(object) and the check below passes.
            // The check runs whatever ExcelUse says, so the NPOI path also stops here when Excel
            // is missing.
            try { excelType = System.Type.GetTypeFromProgID("Excel.Application"); } catch (NotImplementedException) { }
            if (excelType == null)
            {
                System.Windows.Forms.MessageBox.Show("お使いのPCにはExcelがインストールされていません。\nExcelアプリケーションをインストールしてからご使用ください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Succeeded;
            }

            //iniファイル情報の参照
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
            configFileMap.ExeConfigFilename = configFileName;
            System.Configuration.Configuration conf = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            // Both RootFolder and ExcelUse have to be present in the mapped config's appSettings
            // for these two reads.
            inputDir = conf.AppSettings.Settings["RootFolder"].Value + "\\resource";
            excelUse = conf.AppSettings.Settings["ExcelUse"].Value; 
            // The buffer ends with a newline, so the last element is always empty. For example,
            // "■\ta\tb\tc\tid\r\nArea\t12\t\r\n" splits into three elements, the third being "".
            // This is why both writers loop to Length - 1.
            String[] lng = Regex.Split(this.prompt, "\r\n|\n");

            //空調機リストファイルが存在することを確認
            String inputPath = this.inputDir + "\\" + inputFileName + ".xlsm";
            //Excelファイルの名前を決める
            if (File.Exists(inputPath))
            {
                // Only the output path is chosen here; the content comes from copying the
                // template, and OverwritePrompt makes the dialog ask before an existing file is
                // replaced.
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.FileName = "";
                saveFileDialog1.InitialDirectory = "";
                saveFileDialog1.Filter = "excelファイル(*.xlsm)|*.xlsm";
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.Title = "出力ファイルのファイル名を指定してください。";
                saveFileDialog1.RestoreDirectory = true;
                saveFileDialog1.OverwritePrompt = true;
                saveFileDialog1.CheckPathExists = true;
                // Any result other than OK, such as closing the dialog, counts as a cancel.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    outputPath = saveFileDialog1.FileName;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("キャンセルしました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Result.Succeeded;
                }

                // Runs only for an existing file. IsFileLocked tries an exclusive open, so a file
                // held by another program stops the command before the template copy overwrites
                // it.
                if ((File.Exists(outputPath)) && (IsFileLocked(outputPath) == true))
                {
                    System.Windows.Forms.MessageBox.Show("パラメータ出力ファイルを開いているため、パラメータ抜き出し処理に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return Result.Succeeded;
                }

                //テンプレートファイルからファイルをコピー
                File.Copy(inputPath, outputPath, true);
                // The template copy has already been written, so if either writer fails, the
                // chosen path still holds an unfilled copy of the template.
                if (excelUse == "true")
                {
                    if (CollectAttrbExcel(outputPath, doc, lng) == false)
                    {
                        System.Windows.Forms.MessageBox.Show("パラメータの抜き出しに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Result.Succeeded;
                    }
                }
                else
                {
                    if (CollectAttrbNpoi(outputPath, doc, lng) == false)
                    {
                        System.Windows.Forms.MessageBox.Show("パラメータの抜き出しに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return Result.Succeeded;
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("OutputTemplate.xlsmが存在しません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.Succeeded;
            }

            // Reached only after a writer returns true.
            System.Windows.Forms.MessageBox.Show("パラメータ抜き出し処理が完了しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return Result.Succeeded;
        }
        /// <summary>
        /// Turns a display string into a rounded number. It keeps the leading run of digits, dots
        /// and minus signs, parses it, and rounds half away from zero. For example, "12.5 m²" with
        /// digits 0 becomes "12.5" and then 13. Text that does not parse returns -9.9999999E+06,
        /// which is below every lower bound the callers test, so such values are never written.
        /// </summary>
        private double MathRound(String input, int digits)
        {
            double num = -9.9999999E+06;

            // When the input does not start with one of these characters, the pattern does not
            // match and the string is left as is, so TryParse usually fails on it.
            input = Regex.Replace(input, @"^([0-9\.\-]+).*$", @"$1");
            if (double.TryParse(input, out double parsed) == true)
            {
                num = Math.Round(parsed, digits, MidpointRounding.AwayFromZero);
            }

            // The callers compare against inclusive ranges, so returning a far-negative number
            // doubles as the "no value" result.
            return (num);
        }

        /// <summary>
        /// Same prefix extraction as MathRound, but it rounds up to an integer. For example, "3.2
        /// kW" becomes 3.2 and then 4. It returns -1 when parsing fails; callers require at least
        /// 1, so -1 is rejected, and so is an input such as "-0.5", which ceils to 0.
        /// </summary>
        private int MathRoundUp(String input)
        {
            double num1 = -1;
            int num2 = -1;

            input = Regex.Replace(input, @"^([0-9\.\-]+).*$", @"$1");
            if (double.TryParse(input, out num1) == true)
            {
                num1 = Math.Ceiling(num1);
                num2 = (int)num1;
            }

            return (num2);
        }

        /// <summary>
        /// Collects the instances, not the types, of the given category. For each one it appends a
        /// header line plus its parameter lines to `prompt` and adds one to spaceNumber, so the
        /// number of header lines always equals spaceNumber.
        /// </summary>
        private void GetElementCategoryParameter(Document doc, BuiltInCategory CategoryID)
        {
            ElementCategoryFilter filter = new ElementCategoryFilter(CategoryID);

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ICollection<Element> elements = collector.WherePasses(filter).WhereElementIsNotElementType().ToElements();
            foreach (Element element in elements)
            {
                Category cate = element.Category;
                // The category id's integer value is cast straight to the enum so that its name
                // can be written into the header.
                BuiltInCategory builtInCate = (BuiltInCategory)cate.Id.IntegerValue;

                // Field 4 of this line (UniqueId) is what the writers place in the last table
                // column, as the row's key.
                this.prompt = this.prompt + "■" + "\t" + builtInCate.ToString() + "\t" + cate.Name + "\t" + element.Name + "\t" + element.UniqueId + Environment.NewLine;
                spaceNumber++;

                // The element is fetched again by its id, and its parameters are read from that
                // object.
                Element e = doc.GetElement(element.Id);
                GetElementParameterInformation(doc, e);
            }
        }

        // Get Parameter information of element
        private void GetElementParameterInformation(Document document, Element element)
        {
            // A parameter's line number within its block is not used by the writers, because each
            // line is identified by its name or its GUID field.
            var sb = new System.Text.StringBuilder();

            foreach (Parameter p in element.Parameters)
            {
                sb.AppendLine(GetParameterInformation(p, document));
            }
            this.prompt = this.prompt + sb.ToString();
        }

        //Get parameter inforamtion of element
        private String GetParameterInformation(Parameter para, Document document)
        {
            string outputStr = null;
            outputStr = para.Definition.Name + "\t";

            //parameter value
            string val = string.Empty;
            string guid = string.Empty;
            switch (para.StorageType)
            {
                case StorageType.Double:
                    //covnert to appropriate units
                    val = para.AsValueString();
                    break;
                case StorageType.ElementId:
                    //find out the name of the element
                    ElementId id = para.AsElementId();
                    // Non-negative ids are resolved to the referenced element's name; negative
                    // ids, such as the invalid id -1, are written as their number.
                    if (id.IntegerValue >= 0)
                    {
                        val = document.GetElement(id).Name;
                    }
                    else
                    {
                        val = id.IntegerValue.ToString();
                    }
                    break;
                case StorageType.Integer:
                    val = para.AsInteger().ToString();
                    break;
                case StorageType.String:
                    // AsString can return null; the concatenation below turns a null into an empty
                    // string.
                    val = para.AsString();
                    break;
                default:
                    val = "Unexposed parameter.";
                    break;
            }
            // Non-shared parameters keep an empty GUID field, so their lines can match only the
            // name-based cases in the writers, never a GUID case.
            if (para.IsShared == true)
            {
                guid = para.GUID.ToString();
            }

            outputStr = outputStr + val + "\t" + guid;

            return outputStr;
        }

        //今回使うやつ
        private void WriteCell(ISheet sheet, int col, int row, string value)
        {
            if (value == "")
            {
                return;
            }
            var r = sheet.GetRow(row);
            if (r == null)
            {
                r = sheet.CreateRow(row);
            }
            var c = r.GetCell(col);
            if (c == null)
            {
                c = r.CreateCell(col);
            }
            c.SetCellValue(value);

        }

        /// <summary>
        /// Any exception from the exclusive open counts as locked, including a missing file or
        /// denied access. The stream is closed in finally, so a successful probe leaves the file
        /// free.
        /// </summary>
        private bool IsFileLocked(string path)
        {
            FileStream stream = null;
            
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }

        /// <summary>
        /// ExcelApi export. It reads building data from ProjectInformation, writes it to the
        /// building sheet, then parses the prompt lines into two arrays, one per room sheet. Each
        /// array is written with a single range assignment, and the book is saved and disposed. It
        /// returns false when the building name is unset or when saving throws.
        /// </summary>
        private bool CollectAttrbExcel(String outputPath, Document doc, String[] arr_prompt)
        {
            bool blRes = true;
            const int Col_Base = 2, Table_Row = 3;
            // Reset to -1 before parsing, so the first "■" line moves it to array row 0.
            int Row_push = Table_Row;

            double num;
            int num2;

            //Revitモデルから建物情報を収集する
            //建物名の取得
            ProjectInfo pInfo = doc.ProjectInformation;
            Parameter p;
            Guid g;
            string buildingName = "";
            p = pInfo.LookupParameter("建物名");
            if (p != null)
            {
                buildingName = p.AsString();
                // A null name means the parameter exists but was never filled. The method returns
                // before the workbook is opened, and Execute then shows a second failure message.
                if (buildingName == null)
                {
                    System.Windows.Forms.MessageBox.Show("プロジェクト情報の建物名が未記入です。管理タブからプロジェクト情報をクリックし、建物名を記入してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                else if (buildingName.Length > 60)
                {
                    // The building name and the site address are cut to 60 characters, and the
                    // applicant address below to 40; the applicant name is not shortened.
                    buildingName = buildingName.Substring(0, 60);
                }
                
            }
            //計画地の住所を取得
            string buildingAddress = "";
            p = pInfo.LookupParameter("計画地住所");
            if (p != null)
            {
                buildingAddress = p.AsString() ?? "";
                if (buildingAddress.Length > 60)
                {
                    buildingAddress = buildingAddress.Substring(0, 60);
                }
            }

            //申請者名の取得
            string applicantName = "";
            // Shared parameters read here are looked up by GUID rather than by name; a missing
            // parameter leaves the field as "".
            g = Guid.Parse("4e24c6fa-4d6d-4359-9297-913313ea2d0a");
            p = pInfo.get_Parameter(g);
            if (p != null)
            {
                // No null check here, so an unfilled applicant name passes through as null.
                applicantName = p.AsString();
            }

            //申請者住所の取得
            string applicantAddress = "";
            g = Guid.Parse("63a6c41f-cc98-4cdc-9163-38eb0ec73e23");
            p = pInfo.get_Parameter(g);
            if (p != null)
            {
                applicantAddress = p.AsString() ?? "";
                if (applicantAddress.Length > 40)
                {
                    applicantAddress = applicantAddress.Substring(0, 40);
                }
            }

            //計画地延床面積
            string totalFloorArea = "";
            g = Guid.Parse("2e0f4b6c-323f-47da-9698-2a375a150222");
            p = pInfo.get_Parameter(g);
            if (p != null)
            {
                totalFloorArea = p.AsValueString();
                // Example: "1234.567 m²" becomes 1234.57 and is written as "1234.57". Values
                // outside 0–9999.99, including the unparsable sentinel, leave the field empty.
                num = MathRound(totalFloorArea, 2);
                if ((0 <= num) && (num <= 9999.99))
                {
                    totalFloorArea = num.ToString("F2");
                }
                else
                {
                    totalFloorArea = "";
                }
            }

            //Excel出力ファイルの展開
            ExcelApi excel = new ExcelApi(outputPath);

            //建物情報シートへ転記
            excel.Sheet_Select("建物情報");
            excel.Cell_SetRange(Col_Base, 1);
            excel.Cell_SetValue(buildingName);
            excel.Cell_SetRange(Col_Base, 2);
            excel.Cell_SetValue(buildingAddress);
            excel.Cell_SetRange(Col_Base, 3);
            excel.Cell_SetValue(applicantName);
            excel.Cell_SetRange(Col_Base, 4);
            excel.Cell_SetValue(applicantAddress);
            excel.Cell_SetRange(Col_Base, 5);
            excel.Cell_SetValue(totalFloorArea);

            //グローバルパラメータから周波数を取得
            ElementId id = GlobalParametersManager.FindByName(doc, "周波数");
            if (id != ElementId.InvalidElementId)
            {
                ParameterValue pv = (doc.GetElement(id) as GlobalParameter).GetValue();
                if (pv.GetType().Name == typeof(DoubleParameterValue).Name)
                {
                    int tmp = (int)((pv as DoubleParameterValue).Value);
                    if ((tmp == 50) || (tmp == 60))
                    {
                        excel.Cell_SetRange(Col_Base, 10);
                        excel.Cell_SetValue(tmp.ToString());
                    }
                }
            }
            
            bool CoolAreaFlag, HeatAreaFlag;
            double CoolArea, HeatArea;
            CoolAreaFlag = false;
            HeatAreaFlag = false;
            CoolArea = 0;
            HeatArea = 0;

            //まずは室情報に、レベル、室番号、室名称、UniqueID、冷暖房負荷の出力から始める
            excel.Sheet_Select("空調-室情報");
            // These "Revit" markers go into the header row at the same columns, S and T, that hold
            // the UniqueId in each room table.
            excel.Cell_SetRange(18, 0);
            excel.Cell_SetValue("Revit");
            excel.Sheet_Select("換気-室情報");
            excel.Cell_SetRange(19, 0);
            excel.Cell_SetValue("Revit");

            // With no spaces, no room rows are written, but the book is still saved below.
            if (this.spaceNumber != 0)
            {
                //空調機リスト出力
                object[,] aryAC = new object[this.spaceNumber, 18];
                object[,] aryVE = new object[this.spaceNumber, 19];
                Row_push = -1;        //配列の先頭行から格納する

                for (int i = 0; i < arr_prompt.Length - 1; i++)
                {
                    // ErrorFlag comes from ExcelApi. Parsing stops at the first error, and the
                    // rows filled so far are still written below.
                    if (excel.ErrorFlag == true)
                    {
                        break;
                    }
                    String[] strs = Regex.Split(arr_prompt[i], @"\t");
                    switch (strs[0])
                    {
                        // A header line starts a new space: it clears the area/volume pairing
                        // state and moves to the next array row, so every later parameter line
                        // belongs to this space.
                        case "■":
                            CoolAreaFlag = false;
                            HeatAreaFlag = false;
                            CoolArea = 0;
                            HeatArea = 0;
                            Row_push++;
                            aryAC[Row_push, 17] = strs[4];  //unique用列
                            aryVE[Row_push, 18] = strs[4];
                            break;
                        case "レベル":
                            // Level text is cut to 10 characters, and room number and name below
                            // to 20, before going into column 0, 1 or 2 of both arrays.
                            if (strs[1].Length > 10)
                            {
                                strs[1] = strs[1].Substring(0, 10);
                            }
                            aryAC[Row_push, 0] = strs[1];
                            aryVE[Row_push, 0] = strs[1];
                            break;
                        case "番号":
                            if (strs[1].Length > 20)
                            {
                                strs[1] = strs[1].Substring(0, 20);
                            }
                            aryAC[Row_push, 1] = strs[1];
                            aryVE[Row_push, 1] = strs[1];
                            break;
                        case "名前":
                            if (strs[1].Length > 20)
                            {
                                strs[1] = strs[1].Substring(0, 20);
                            }
                            aryAC[Row_push, 2] = strs[1];
                            aryVE[Row_push, 2] = strs[1];
                            break;
                        case "単位面積あたりの冷房負荷算定値":
                            // Loads keep one decimal and must lie in (0, 999999.9]; zero, negative
                            // or unparsable values leave the cell empty.
                            num = MathRound(strs[1], 1);
                            if ((0 < num) && (num <= 999999.9))
                            {
                                aryAC[Row_push, 4] = num.ToString("F1");
                            }
                            break;
                        case "単位面積あたりの暖房負荷算定値":
                            num = MathRound(strs[1], 1);
                            if ((0 < num) && (num <= 999999.9))
                            {
                                aryAC[Row_push, 5] = num.ToString("F1");
                            }
                            break;

                        default:
                            break;
                    }
                    switch (strs[2])
                    {
                        // Second dispatch, on the GUID field, for shared parameters. Header lines
                        // carry the category name in field 2, so they fall to default.
                        case "bd086e0a-48d2-4769-baa7-da2b9f0ad4b0":    //Area
                            // The raw area keeps its full precision for the product below. If the
                            // text does not parse, CoolArea stays 0 but the flag is still set.
                            strs[1] = Regex.Replace(strs[1], @"^([0-9\.]+).*$", @"$1");
                            num = 0;
                            if (double.TryParse(strs[1], out num) == true)
                            {
                                CoolArea = num;
                            }

                            num = MathRound(strs[1], 2);
                            if ((0 <= num) && (num <= 9999.99))
                            {
                                aryAC[Row_push, 3] = num.ToString("F2");
                                aryVE[Row_push, 3] = num.ToString("F2");
                            }
                            CoolAreaFlag = true;

                            // Area and volume can arrive in either order, so whichever comes
                            // second computes the product. For example, area 25.5 with volume
                            // "3000" (3.0 after /1000) gives 76.5, written as "76.50" in aryVE
                            // column 5.
                            if (HeatAreaFlag == true)
                            {
                                double d = CoolArea * HeatArea;
                                d = MathRound(d.ToString(), 2);
                                if ((0 <= d) && (d <= 999999.99))
                                {
                                    aryVE[Row_push, 5] = d.ToString("F2");
                                }
                            }
                            break;

                        case "b0097c00-2b72-4448-ac70-f98e0e2c9629":    //volume
                            strs[1] = Regex.Replace(strs[1], @"^([0-9\.]+).*$", @"$1");
                            double vol = 0;
                            if (double.TryParse(strs[1], out vol) == true)
                            {
                                // The volume is divided by 1000 before it is range-checked against
                                // 0–99.99. For example, "2800" becomes 2.8 and is written as
                                // "2.80" in column 4.
                                vol = vol / 1000;
                                HeatArea = vol;
                                vol = MathRound(vol.ToString(), 2);
                                if ((0 <= vol) && (vol <= 99.99))
                                {
                                    aryVE[Row_push, 4] = vol.ToString("F2");
                                }
                            }
                            HeatAreaFlag = true;

                            if (CoolAreaFlag == true)
                            {
                                double d = CoolArea * HeatArea;
                                d = MathRound(d.ToString(), 2);
                                if ((0 <= d) && (d <= 999999.99))
                                {
                                    aryVE[Row_push, 5] = d.ToString("F2");
                                }
                            }
                            break;

                        case "ef0154e7-3e4f-4916-8485-d5a0ff51066b":    //single vol
                            num = MathRound(strs[1], 2);
                            if ((0 < num) && (num <= 99.99))
                            {
                                aryVE[Row_push, 6] = num.ToString("F2");
                            }
                            break;

                        case "4d1d2a00-48a3-4824-86f1-28832ba6662c":    //O-A
                            // Air-flow values are rounded to whole numbers and must be positive:
                            // at most 99999 for this case and the next, 99 for the third, and
                            // 999999 for the fourth.
                            num = MathRound(strs[1], 0);
                            num2 = (int)num;
                            if ((0 < num2) && (num2 <= 99999))
                            {
                                aryVE[Row_push, 8] = num2.ToString();
                            }
                            break;

                        case "07ca3fa1-f558-47de-bfab-bc3d4c42789e":    //S-A
                            num = MathRound(strs[1], 0);
                            num2 = (int)num;
                            if ((0 < num2) && (num2 <= 99999))
                            {
                                aryVE[Row_push, 9] = num2.ToString();
                            }
                            break;

                        case "a14b856d-eb1e-48ca-9dc2-568c013ac64b":    //E-A
                            num = MathRound(strs[1], 0);
                            num2 = (int)num;
                            if ((0 < num2) && (num2 <= 99))
                            {
                                aryVE[Row_push, 12] = num2.ToString();
                            }
                            break;

                        case "421388ac-b56c-4af8-bbf2-7413e6a5f80b":    //ACH
                            num = MathRound(strs[1], 0);
                            num2 = (int)num;
                            if ((0 < num2) && (num2 <= 999999))
                            {
                                aryVE[Row_push, 14] = num2.ToString();
                            }
                            break;

                        case "63207e50-720a-4936-b0b8-069a25ea011f":    //Daikin
                            // The four cases that use MathRoundUp round up to an integer in
                            // 1–9999999 and fill aryAC columns 6 to 9 in order.
                            num2 = MathRoundUp(strs[1]);
                            if ((1 <= num2) && (num2 <= 9999999))
                            {
                                aryAC[Row_push, 6] = num2.ToString();
                            }
                            break;

                        case "5979e023-67c3-4d70-b11f-2e0c200225f4":    //Mitsubishi
                            num2 = MathRoundUp(strs[1]);
                            if ((1 <= num2) && (num2 <= 9999999))
                            {
                                aryAC[Row_push, 7] = num2.ToString();
                            }
                            break;

                        case "3220eb87-c7d4-4077-b14f-c74e567a8f23":    //Toshiba
                            num2 = MathRoundUp(strs[1]);
                            if ((1 <= num2) && (num2 <= 9999999))
                            {
                                aryAC[Row_push, 8] = num2.ToString();
                            }
                            break;

                        case "2b63fce1-522b-4cad-824d-08bc8a9bf1ee":    //Hitachi
                            num2 = MathRoundUp(strs[1]);
                            if ((1 <= num2) && (num2 <= 9999999))
                            {
                                aryAC[Row_push, 9] = num2.ToString();
                            }
                            break;

                        case "a02aa748-5c14-45dd-a045-7c7211b25b71":    //cool_set
                            // The cooling setpoint keeps one decimal and must lie in 5.0–35.0,
                            // inclusive.
                            num = MathRound(strs[1], 1);
                            if ((5.0 <= num) && (num <= 35.0))
                            {
                                aryAC[Row_push, 10] = num.ToString("F1");
                            }
                            break;

                        case "55f20eba-293f-41e6-94f8-c0a14a1260fc":    //冷房負荷計算設定CEC/AC
                            num = MathRound(strs[1], 0);
                            num2 = (int)num;
                            // num2 is an int compared with double literals, so the test accepts
                            // the whole numbers 0 to 100, 0 included.
                            if ((0.0 <= num2) && (num2 <= 100.0))
                            {
                                aryAC[Row_push, 11] = num2.ToString();
                            }
                            break;

                        case "b36ed147-4837-4bae-a1ca-6e98a98f5c66":    //heat_set
                            num = MathRound(strs[1], 1);
                            // The heating setpoint range starts below zero, -3.0 to 30.0, unlike
                            // the other checks.
                            if ((-3.0 <= num) && (num <= 30.0))
                            {
                                aryAC[Row_push, 13] = num.ToString("F1");
                            }
                            break;

                        default:
                            break;
                    }

                }

                //エクセルに対して、AIR、VENをそれぞれ展開
                int Row_end = this.spaceNumber + Table_Row + 1;
                excel.Sheet_Select("空調-室情報");
                excel.Cell_SetRange("B5", "S" + Row_end.ToString());
                excel.Cell_SetValue(aryAC);
                excel.Sheet_Select("換気-室情報");
                excel.Cell_SetRange("B5", "T" + Row_end.ToString());
                excel.Cell_SetValue(aryVE);

            }
            // Any exception while saving is reported as the output file being open. The ExcelApi
            // instance is disposed in both cases.
            try
            {
                excel.Save_Book();
            }
            catch(Exception)
            {
                System.Windows.Forms.MessageBox.Show("パラメータ出力ファイルを開いているため、パラメータ抜き出し処理に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blRes = false;
            }
            finally
            {
                excel.Dispose();
            }
            return blRes;
        }

        /// <summary>
        /// NPOI export of the same data. It edits the copied file's sheets cell by cell with
        /// zero-based indexes and writes the whole workbook back to the same path. It does not use
        /// spaceNumber or any array, and it has no early return, so unfilled values simply stay as
        /// the template's cells.
        /// </summary>
        private bool CollectAttrbNpoi(String outputPath, Document doc, String[] arr_prompt)
        {
            bool blRes = true;
            // The indexes are zero-based: Col_Base 2 is column C, Table_Col 18 is column S,
            // VTable_Col 19 is column T. Starting Row_push at 3 makes the first space row index 4,
            // which is sheet row 5, the same B5 start as the Excel path.
            const int Col_Base = 2, Table_Col = 18, VTable_Col = 19, Table_Row = 3;
            int Row_push = Table_Row;

            double num;
            int num2;

            // The workbook is read from the copied output file, not from the template.
            IWorkbook workbook = WorkbookFactory.Create(outputPath);
            var sheetac = workbook.GetSheet("空調-室情報");
            var sheetvt = workbook.GetSheet("換気-室情報");
            var sheetbld = workbook.GetSheet("建物情報");

            // Header-row markers at the UniqueId columns, as in the Excel path.
            WriteCell(sheetac, Table_Col, 0, "Revit");
            WriteCell(sheetvt, VTable_Col, 0, "Revit");

            //Revitモデルから建物情報を収集する
            //建物名の取得
            ProjectInfo pInfo = doc.ProjectInformation;
            double tmp;
            Parameter p;
            Guid g;
            string buildingName = "";
            p = pInfo.LookupParameter("建物名");
            if (p != null)
            {
                // Unlike the Excel path, a blank building name does not stop this branch; its cell
                // is left as it is.
                buildingName = p.AsString() ?? "";
                if (buildingName.Length > 60)
                {
                    buildingName = buildingName.Substring(0, 60);
                }
            }
            //計画地の住所を取得
            string buildingAddress = "";
            p = pInfo.LookupParameter("計画地住所");
            if (p != null)
            {
                buildingAddress = p.AsString() ?? "";
                if (buildingAddress.Length > 60)
                {
                    buildingAddress = buildingAddress.Substring(0, 60);
                }
            }

            //申請者名の取得
            string applicantName = "";
            g = Guid.Parse("4e24c6fa-4d6d-4359-9297-913313ea2d0a");
            p = pInfo.get_Parameter(g);
            if (p != null)
            {
                applicantName = p.AsString();
            }

            //申請者住所の取得
            string applicantAddress = "";
            g = Guid.Parse("63a6c41f-cc98-4cdc-9163-38eb0ec73e23");
            p = pInfo.get_Parameter(g);
            if (p != null)
            {
                applicantAddress = p.AsString() ?? "";
                if (applicantAddress.Length > 40)
                {
                    applicantAddress = applicantAddress.Substring(0, 40);
                }
            }

            //計画地延床面積
            string totalFloorArea = "";
            g = Guid.Parse("2e0f4b6c-323f-47da-9698-2a375a150222");
            p = pInfo.get_Parameter(g);
            if (p != null)
            {
                totalFloorArea = p.AsValueString();
                tmp = MathRound(totalFloorArea, 2);
                if ((0 <= tmp) && (tmp <= 9999.99))
                {
                    totalFloorArea = tmp.ToString("F2");
                }
                else
                {
                    totalFloorArea = "";
                }
            }

            //Excelファイルへ転記
            WriteCell(sheetbld, Col_Base, 1, buildingName);
            WriteCell(sheetbld, Col_Base, 2, buildingAddress);
            WriteCell(sheetbld, Col_Base, 3, applicantName);
            WriteCell(sheetbld, Col_Base, 4, applicantAddress);
            WriteCell(sheetbld, Col_Base, 5, totalFloorArea);

            //グローバルパラメータから周波数を取得
            ElementId id = GlobalParametersManager.FindByName(doc, "周波数");
            if (id != ElementId.InvalidElementId)
            {
                ParameterValue pv = (doc.GetElement(id) as GlobalParameter).GetValue();
                if (pv.GetType().Name == typeof(DoubleParameterValue).Name)
                {
                    int tmpInt = (int)((pv as DoubleParameterValue).Value);
                    if ((tmpInt == 50) || (tmpInt == 60))
                    {
                        WriteCell(sheetbld, Col_Base, 10, tmpInt.ToString());
                    }
                }
            }



            bool CoolAreaFlag, HeatAreaFlag;
            double CoolArea, HeatArea;
            CoolAreaFlag = false;
            HeatAreaFlag = false;
            CoolArea = 0;
            HeatArea = 0;

            //室情報に、レベル、室番号、室名称、UniqueID、冷暖房負荷の出力から始める
            for (int i = 0; i < arr_prompt.Length - 1; i++)
            {
                String[] strs = Regex.Split(arr_prompt[i], @"\t");
                switch (strs[0])
                {
                    case "■":
                        CoolAreaFlag = false;
                        HeatAreaFlag = false;
                        CoolArea = 0;
                        HeatArea = 0;
                        Row_push++;
                        // Field 4 of the header line is the UniqueId, written in the last column
                        // of both room sheets.
                        WriteCell(sheetac, Table_Col, Row_push, strs[4]);    //室情報名、ユニークID
                        WriteCell(sheetvt, VTable_Col, Row_push, strs[4]);
                        break;
                    case "レベル":
                        if (strs[1].Length > 10)
                        {
                            strs[1] = strs[1].Substring(0, 10);
                        }
                        // Col_Base - 1 is column B, where the array path's column 0 lands, since
                        // its range starts at B.
                        WriteCell(sheetac, Col_Base - 1, Row_push, strs[1]);
                        WriteCell(sheetvt, Col_Base - 1, Row_push, strs[1]);
                        break;
                    case "番号":
                        if (strs[1].Length > 20)
                        {
                            strs[1] = strs[1].Substring(0, 20);
                        }
                        WriteCell(sheetac, Col_Base, Row_push, strs[1]);
                        WriteCell(sheetvt, Col_Base, Row_push, strs[1]);
                        break;
                    case "名前":
                        if (strs[1].Length > 20)
                        {
                            strs[1] = strs[1].Substring(0, 20);
                        }
                        WriteCell(sheetac, Col_Base + 1, Row_push, strs[1]);
                        WriteCell(sheetvt, Col_Base + 1, Row_push, strs[1]);
                        break;
                    case "単位面積あたりの冷房負荷算定値":
                        num = MathRound(strs[1], 1);
                        if ((0 < num) && (num <= 999999.9))
                        {
                            // Col_Base + 3 (column E) corresponds to aryAC index 4, and Col_Base +
                            // 4 to index 5.
                            WriteCell(sheetac, Col_Base + 3, Row_push, num.ToString("F1"));
                        }
                        break;
                    case "単位面積あたりの暖房負荷算定値":
                        num = MathRound(strs[1], 1);
                        if ((0 < num) && (num <= 999999.9))
                        {
                            WriteCell(sheetac, Col_Base + 4, Row_push, num.ToString("F1"));
                        }
                        break;

                    default:
                        break;
                }
                switch (strs[2])
                {
                    case "bd086e0a-48d2-4769-baa7-da2b9f0ad4b0":    //Area
                        strs[1] = Regex.Replace(strs[1], @"^([0-9\.]+).*$", @"$1");
                        num = 0;
                        if (double.TryParse(strs[1], out num) == true)
                        {
                            CoolArea = num;
                        }

                        num = MathRound(strs[1], 2);
                        if ((0 <= num) && (num <= 9999.99))
                        {
                            // Col_Base + 2 is column D, matching array index 3 on both sheets.
                            WriteCell(sheetac, Col_Base + 2, Row_push, num.ToString("F2"));
                            WriteCell(sheetvt, Col_Base + 2, Row_push, num.ToString("F2"));
                        }
                        CoolAreaFlag = true;

                        // Same order-independent area × volume pairing as the Excel path; the
                        // product goes to Col_Base + 4, column F, which is aryVE index 5.
                        if (HeatAreaFlag == true)
                        {
                            double d = CoolArea * HeatArea;
                            d = MathRound(d.ToString(), 2);
                            if ((0 <= d) && (d <= 999999.99))
                            {
                                WriteCell(sheetvt, Col_Base + 4, Row_push, d.ToString("F2"));
                            }
                        }
                        break;

                    case "b0097c00-2b72-4448-ac70-f98e0e2c9629":    //volume
                        strs[1] = Regex.Replace(strs[1], @"^([0-9\.]+).*$", @"$1");
                        double vol = 0;
                        if (double.TryParse(strs[1], out vol) == true)
                        {
                            vol = vol / 1000;
                            HeatArea = vol;
                            vol = MathRound(vol.ToString(), 2);
                            if ((0 <= vol) && (vol <= 99.99))
                            {
                                // Col_Base + 3 is column E on the ventilation sheet, matching
                                // aryVE index 4: index n maps to Col_Base + n - 1.
                                WriteCell(sheetvt, Col_Base + 3, Row_push, vol.ToString("F2"));
                            }
                        }
                        HeatAreaFlag = true;

                        if (CoolAreaFlag == true)
                        {
                            double d = CoolArea * HeatArea;
                            d = MathRound(d.ToString(), 2);
                            if ((0 <= d) && (d <= 999999.99))
                            {
                                WriteCell(sheetvt, Col_Base + 4, Row_push, d.ToString("F2"));
                            }
                        }
                        break;

                    case "ef0154e7-3e4f-4916-8485-d5a0ff51066b":    //single vol
                        num = MathRound(strs[1], 2);
                        if ((0 < num) && (num <= 99.99))
                        {
                            // Col_Base + 5 is column G, aryVE index 6; the air-flow columns below
                            // follow the same index n → Col_Base + n - 1 rule.
                            WriteCell(sheetvt, Col_Base + 5, Row_push, num.ToString("F2"));
                        }
                        break;

                    case "4d1d2a00-48a3-4824-86f1-28832ba6662c":    //O-A
                        num = MathRound(strs[1], 0);
                        num2 = (int)num;
                        if ((0 < num2) && (num2 <= 99999))
                        {
                            WriteCell(sheetvt, Col_Base + 7, Row_push, num2.ToString());
                        }
                        break;

                    case "07ca3fa1-f558-47de-bfab-bc3d4c42789e":    //S-A
                        num = MathRound(strs[1], 0);
                        num2 = (int)num;
                        if ((0 < num2) && (num2 <= 99999))
                        {
                            WriteCell(sheetvt, Col_Base + 8, Row_push, num2.ToString());
                        }
                        break;

                    case "a14b856d-eb1e-48ca-9dc2-568c013ac64b":    //E-A
                        num = MathRound(strs[1], 0);
                        num2 = (int)num;
                        if ((0 < num2) && (num2 <= 99))
                        {
                            WriteCell(sheetvt, Col_Base + 11, Row_push, num2.ToString());
                        }
                        break;

                    case "421388ac-b56c-4af8-bbf2-7413e6a5f80b":    //ACH
                        num = MathRound(strs[1], 0);
                        num2 = (int)num;
                        if ((0 < num2) && (num2 <= 999999))
                        {
                            WriteCell(sheetvt, Col_Base + 13, Row_push, num2.ToString());
                        }
                        break;

                    case "63207e50-720a-4936-b0b8-069a25ea011f":    //Daikin
                        num2 = MathRoundUp(strs[1]);
                        if ((1 <= num2) && (num2 <= 9999999))
                        {
                            // The four MathRoundUp cases fill columns H to K, aryAC indexes 6 to
                            // 9.
                            WriteCell(sheetac, Col_Base + 5, Row_push, num2.ToString());
                        }
                        break;

                    case "5979e023-67c3-4d70-b11f-2e0c200225f4":    //Mitsubishi
                        num2 = MathRoundUp(strs[1]);
                        if ((1 <= num2) && (num2 <= 9999999))
                        {
                            WriteCell(sheetac, Col_Base + 6, Row_push, num2.ToString());
                        }
                        break;

                    case "3220eb87-c7d4-4077-b14f-c74e567a8f23":    //Toshiba
                        num2 = MathRoundUp(strs[1]);
                        if ((1 <= num2) && (num2 <= 9999999))
                        {
                            WriteCell(sheetac, Col_Base + 7, Row_push, num2.ToString());
                        }
                        break;

                    case "2b63fce1-522b-4cad-824d-08bc8a9bf1ee":    //Hitachi
                        num2 = MathRoundUp(strs[1]);
                        if ((1 <= num2) && (num2 <= 9999999))
                        {
                            WriteCell(sheetac, Col_Base + 8, Row_push, num2.ToString());
                        }
                        break;

                    case "a02aa748-5c14-45dd-a045-7c7211b25b71":    //cool_set
                        num = MathRound(strs[1], 1);
                        if ((5.0 <= num) && (num <= 35.0))
                        {
                            // Setpoint and percentage columns follow the same mapping: Col_Base +
                            // 9, + 10 and + 12 correspond to aryAC indexes 10, 11 and 13.
                            WriteCell(sheetac, Col_Base + 9, Row_push, num.ToString("F1"));
                        }
                        break;

                    case "55f20eba-293f-41e6-94f8-c0a14a1260fc":    //冷房負荷計算設定CEC/AC
                        num = MathRound(strs[1], 0);
                        num2 = (int)num;
                        if ((0.0 <= num2) && (num2 <= 100.0))
                        {
                            WriteCell(sheetac, Col_Base + 10, Row_push, num2.ToString());
                        }
                        break;

                    case "b36ed147-4837-4bae-a1ca-6e98a98f5c66":    //heat_set
                        num = MathRound(strs[1], 1);
                        if ((-3.0 <= num) && (num <= 30.0))
                        {
                            WriteCell(sheetac, Col_Base + 12, Row_push, num.ToString("F1"));
                        }
                        break;

                    default:
                        break;
                }

            }

            try
            {
                // FileMode.Create truncates the existing output file before the workbook is
                // written into it; any exception here is reported as the file being open.
                using (FileStream stream = new FileStream(outputPath, FileMode.Create))
                {
                    workbook.Write(stream, true);
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("パラメータ出力ファイルを開いているため、パラメータ抜き出し処理に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                blRes = false;
            }
            finally
            {

                // The workbook is closed in finally, so it is released whether the write succeeds
                // or fails.
                workbook.Close();
            }
            return blRes;
        }
    }
}
