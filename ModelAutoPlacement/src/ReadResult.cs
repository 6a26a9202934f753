/*
 * Reads a spreadsheet workbook of equipment data into two lists of spec objects: one for
 * air-conditioning units and one for ventilation fans. The constructor builds two tables that map
 * column headings to property names. ReadFile then picks sheets by whether their names contain 空調
 * or 換気. It takes each sheet's second row as its headings and copies every later cell, as a
 * string, into the matching property by reflection. Rows go to list positions by their order, so
 * several sheets of the same kind fill the same records. Failures are kept in ErrorMessage, and
 * ten consecutive failures stop the read with false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.Formula.Functions;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Autodesk.Revit.DB;
using System.ComponentModel.Design;

namespace ModelAutoPlacement
{
    /// <summary>
    /// Construct with a path, then call ReadFile and read airConInfo, ventInfo and ErrorMessage.
    /// The constructor only stores the path and builds the heading tables; it does not touch the
    /// file.
    /// </summary>
    public class ReadResult
    {
        /// <summary>
        /// Read only when ReadFile opens its stream, so changing it before that call changes which
        /// file is read.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Field initializers run before this body, so both dictionaries already exist here.
        /// Dictionary.Add throws on a duplicate key, so adding a heading twice to the same table
        /// makes construction throw.
        /// </summary>
        public ReadResult(string file_path)
        {
            FilePath = file_path;

            // プロパティ名の対応表

            // 空調機器
            PropertyNames.Add("記号", "Symbol");
            PropertyNames.Add("系統", "Family");
            PropertyNames.Add("階", "Floor");
            PropertyNames.Add("室記号", "RoomSymbol");
            PropertyNames.Add("室名称", "RoomName");
            // Each value on the right must name a public property of AirConditionerSpec, because
            // ReadFile looks it up by reflection. If the name has no match, GetProperty returns
            // null and the SetValue call throws, which ReadFile counts as a failed cell.
            PropertyNames.Add("RoomGUID", "GUID");
           
            // common (equipments)
            PropertyNames.Add("形名", "ModelName");
            PropertyNames.Add("セット形名", "SetName");
            PropertyNames.Add("台数", "Units");
            PropertyNames.Add("周波数(Hz)", "Frequency");

            // classification
            PropertyNames.Add("タイプ", "ModelType");
            PropertyNames.Add("機器種別", "ModelCategory");
            PropertyNames.Add("シリーズ名", "SeriesName");
            PropertyNames.Add("型式", "ModelSystem");

            // setting
            PropertyNames.Add("設置基準", "Reference");
            PropertyNames.Add("設置基準からの高さ(mm)", "HeightFromRef");

            // cooling-heating karyoku
            PropertyNames.Add("冷房能力(kW)", "CoolCapacity");
            PropertyNames.Add("暖房能力(kW)", "HeatCapacity");
            // Keys are compared ordinally, so a heading cell must match exactly, including the
            // full-width space between the words here.
            PropertyNames.Add("冷房能力　最大(kW)", "CoolCapacity_max");
            PropertyNames.Add("暖房能力　最大(kW)", "HeatCapacity_max");
            PropertyNames.Add("SHF","SHF");
            
            // air flow and static pressure
            PropertyNames.Add("風量(m3/h)", "AirFlow0");
            // This heading uses a full-width digit, while the static-pressure headings below use a
            // half-width digit followed by a space. Each cell must match the form written in its
            // own key.
            PropertyNames.Add("風量１(m3/h)", "AirFlow1");
            PropertyNames.Add("風量２(m3/h)", "AirFlow2");
            PropertyNames.Add("風量３(m3/h)", "AirFlow3");
            PropertyNames.Add("風量４(m3/h)", "AirFlow4");

            PropertyNames.Add("静圧(Pa)", "StaticPressure0");
            PropertyNames.Add("静圧1 (Pa)", "StaticPressure1");
            PropertyNames.Add("静圧2 (Pa)", "StaticPressure2");
            PropertyNames.Add("静圧3 (Pa)", "StaticPressure3");
            PropertyNames.Add("静圧4 (Pa)", "StaticPressure4");

            // power
            PropertyNames.Add("電源(φ)", "PowerPhase");
            PropertyNames.Add("電圧(V)", "PowerVolt");

            // rated output and power consumption
            PropertyNames.Add("圧縮機定格出力(kW)", "CompressorRP");
            PropertyNames.Add("送風機電動機出力(kW)", "BlowerRP");
            PropertyNames.Add("消費電力　冷房(kW)", "CoolPC");
            PropertyNames.Add("消費電力　暖房(kW)", "HeatPC");

            // heat exchange
            PropertyNames.Add("循環水量(m3/h)(構成品1台あたり)", "WaterPerUnits");
            PropertyNames.Add("冷媒配管サイズ（液）(mm)", "RefrigerantPipeSize_Liq");
            PropertyNames.Add("冷媒配管サイズ（ガス）(mm)", "RefrigerantPipeSize_Gas");
            PropertyNames.Add("ドレン配管サイズ", "DrainPipeSize");

            // air filter & productWeight
            PropertyNames.Add("エアフィルター仕様", "AirFilterSpec");
            PropertyNames.Add("製品質量(kg)", "Weight");

            // size
            PropertyNames.Add("外形寸法 H (mm)", "Height");
            PropertyNames.Add("外形寸法 W (mm)", "Width");
            PropertyNames.Add("外形寸法 D (mm)", "Depth");

            // Refrigerant
            PropertyNames.Add("冷媒種別", "RefrigerantType");
            PropertyNames.Add("冷媒充填量(kg)", "RefrigerantFilling");

            // Noise
            PropertyNames.Add("騒音値　定格[PWL](dB)", "NoiseRated_PWL");
            PropertyNames.Add("騒音値　冷房[PWL](dB)", "NoiseCool_PWL");
            PropertyNames.Add("騒音値　暖房[PWL](dB)", "NoiseHeat_PWL");
            PropertyNames.Add("騒音値１[PWL](dB)", "Noise1_PWL");
            PropertyNames.Add("騒音値２[PWL](dB)", "Noise2_PWL");
            PropertyNames.Add("騒音値３[PWL](dB)", "Noise3_PWL");
            PropertyNames.Add("騒音値４[PWL](dB)", "Noise4_PWL");

            PropertyNames.Add("騒音値　定格[SPL](dB)", "NoiseRated_SPL");
            PropertyNames.Add("騒音値　冷房[SPL](dB)", "NoiseCool_SPL");
            PropertyNames.Add("騒音値　暖房[SPL](dB)", "NoiseHeat_SPL");
            PropertyNames.Add("騒音値１[SPL](dB)", "Noise1_SPL");
            PropertyNames.Add("騒音値２[SPL](dB)", "Noise2_SPL");
            PropertyNames.Add("騒音値３[SPL](dB)", "Noise3_SPL");
            PropertyNames.Add("騒音値４[SPL](dB)", "Noise4_SPL");
            // other
            PropertyNames.Add("水頭損失(kPa)", "Loss");
            PropertyNames.Add("冷却水出入口", "Gateway");

            PropertyNames.Add("エンタルピー交換効率　定格　冷房時(%)", "EnthalpyEfficiency_Rated_Cool");
            PropertyNames.Add("エンタルピー交換効率　特強　冷房時(%)", "EnthalpyEfficiency_SpStrong_Cool");
            PropertyNames.Add("エンタルピー交換効率　強　冷房時(%)", "EnthalpyEfficiency_Strong_Cool");
            PropertyNames.Add("エンタルピー交換効率　弱　冷房時(%)", "EnthalpyEfficiency_Weak_Cool");
            PropertyNames.Add("エンタルピー交換効率　微弱　冷房時(%)", "EnthalpyEfficiency_SpWeak_Cool");
            PropertyNames.Add("エンタルピー交換効率　定格　暖房時(%)", "EnthalpyEfficiency_Rated_Heat");
            PropertyNames.Add("エンタルピー交換効率　特強　暖房時(%)", "EnthalpyEfficiency_SpStrong_Heat");
            PropertyNames.Add("エンタルピー交換効率　強　暖房時(%)", "EnthalpyEfficiency_Strong_Heat");
            PropertyNames.Add("エンタルピー交換効率　弱　暖房時(%)", "EnthalpyEfficiency_Weak_Heat");
            PropertyNames.Add("エンタルピー交換効率　微弱　暖房時(%)", "EnthalpyEfficiency_SpWeak_Heat");

            PropertyNames.Add("温度交換効率　定格(%)", "TempEfficiency_Rated");
            PropertyNames.Add("温度交換効率　特強(%)", "TempEfficiency_SpStrong");
            PropertyNames.Add("温度交換効率　強(%)", "TempEfficiency_Strong");
            PropertyNames.Add("温度交換効率　弱(%)", "TempEfficiency_Weak");
            PropertyNames.Add("温度交換効率　微弱(%)", "TempEfficiency_SpWeak");

            PropertyNames.Add("加湿量(kg/h)", "Humidification");
            PropertyNames.Add("余熱時外気取入れ停止の有無", "OutsideAirStopFlag");
            PropertyNames.Add("自動換気切替機能の有無", "VentilationStopFlag");
            PropertyNames.Add("構成形名1", "Remarks1");
            PropertyNames.Add("構成形名2", "Remarks2");
            PropertyNames.Add("構成形名3", "Remarks3");
            PropertyNames.Add("WIN2Kリンク", "Win2kLink");


            // Ventilation
            PropertyNamesVent.Add("系統", "Family");
            // On 換気 sheets this table is consulted instead of the one above. Headings found only
            // in the air-conditioner table, such as 記号 or セット形名, are skipped without error there.
            PropertyNamesVent.Add("階", "Floor");
            PropertyNamesVent.Add("室記号", "RoomSymbol");
            PropertyNamesVent.Add("室名称", "RoomName");
            PropertyNamesVent.Add("RoomGUID", "GUID");

            // common (equipments)
            PropertyNamesVent.Add("形名", "ModelName");
            PropertyNamesVent.Add("台数", "Units");
            PropertyNamesVent.Add("周波数(Hz)", "Frequency");

            // classification
            PropertyNamesVent.Add("分類1", "Category1");
            PropertyNamesVent.Add("分類2", "Category2");
            PropertyNamesVent.Add("分類3", "Category3");

            // setting
            PropertyNamesVent.Add("設置基準", "Reference");
            PropertyNamesVent.Add("設置基準からの高さ(mm)", "HeightFromRef");

            PropertyNamesVent.Add("給排", "AirDirection");
            PropertyNamesVent.Add("羽根サイズ(mm)", "FanSize_mm");
            PropertyNamesVent.Add("羽根サイズ[番手]", "FanSize_num");
            PropertyNamesVent.Add("接続ダクト径(Φ)", "DuctDiameter");

            // power
            PropertyNamesVent.Add("電源(φ)", "PowerPhase");
            PropertyNamesVent.Add("電圧(V)", "PowerVolt");

            // air flow and static pressure
            PropertyNamesVent.Add("機外静圧　定格(Pa)排気", "StaticPressure_Rated_Exhaust");
            PropertyNamesVent.Add("機外静圧　特強(Pa)排気", "StaticPressure_SpStrong_Exhaust");
            PropertyNamesVent.Add("機外静圧　強(Pa)排気", "StaticPressure_Strong_Exhaust");
            PropertyNamesVent.Add("機外静圧　中(Pa)排気", "StaticPressure_Middle_Exhaust");
            PropertyNamesVent.Add("機外静圧　弱(Pa)排気", "StaticPressure_Weak_Exhaust");
            PropertyNamesVent.Add("機外静圧　微弱(Pa)排気", "StaticPressure_SpWeak_Exhaust");

            PropertyNamesVent.Add("機外静圧　定格(Pa)給気", "StaticPressure_Rated_Supply");
            PropertyNamesVent.Add("機外静圧　特強(Pa)給気", "StaticPressure_SpStrong_Supply");
            PropertyNamesVent.Add("機外静圧　強(Pa)給気", "StaticPressure_Strong_Supply");
            PropertyNamesVent.Add("機外静圧　中(Pa)給気", "StaticPressure_Middle_Supply");
            PropertyNamesVent.Add("機外静圧　弱(Pa)給気", "StaticPressure_Weak_Supply");
            PropertyNamesVent.Add("機外静圧　微弱(Pa)給気", "StaticPressure_SpWeak_Supply");

            PropertyNamesVent.Add("風量　定格(m3/h)排気", "AirFlow_Rated_Exhaust");
            PropertyNamesVent.Add("風量　特強(m3/h)排気", "AirFlow_SpStrong_Exhaust");
            PropertyNamesVent.Add("風量　強(m3/h)排気", "AirFlow_Strong_Exhaust");
            PropertyNamesVent.Add("風量　中(m3/h)排気", "AirFlow_Middle_Exhaust");
            PropertyNamesVent.Add("風量　弱(m3/h)排気", "AirFlow_Weak_Exhaust");
            PropertyNamesVent.Add("風量　微弱(m3/h)排気", "AirFlow_SpWeak_Exhaust");

            PropertyNamesVent.Add("風量　定格(m3/h)給気", "AirFlow_Rated_Supply");
            PropertyNamesVent.Add("風量　特強(m3/h)給気", "AirFlow_SpStrong_Supply");
            PropertyNamesVent.Add("風量　強(m3/h)給気", "AirFlow_Strong_Supply");
            PropertyNamesVent.Add("風量　中(m3/h)給気", "AirFlow_Middle_Supply");
            PropertyNamesVent.Add("風量　弱(m3/h)給気", "AirFlow_Weak_Supply");
            PropertyNamesVent.Add("風量　微弱(m3/h)給気", "AirFlow_SpWeak_Supply");

            PropertyNamesVent.Add("電流　定格(A)", "Current_Rated");
            PropertyNamesVent.Add("電流　特強(A)", "Current_SpStrong");
            PropertyNamesVent.Add("電流　強(A)", "Current_Strong");
            PropertyNamesVent.Add("電流　中(A)", "Current_Middle");
            PropertyNamesVent.Add("電流　弱(A)", "Current_Weak");
            PropertyNamesVent.Add("電流　微弱(A)", "Current_SpWeak");

            PropertyNamesVent.Add("消費電力　定格(W)", "PC_Rated");
            PropertyNamesVent.Add("消費電力　特強(W)", "PC_SpStrong");
            PropertyNamesVent.Add("消費電力　強(W)", "PC_Strong");
            PropertyNamesVent.Add("消費電力　中(W)", "PC_Middle");
            PropertyNamesVent.Add("消費電力　弱(W)", "PC_Weak");
            PropertyNamesVent.Add("消費電力　微弱(W)", "PC_SpWeak");

            // Noise
            PropertyNamesVent.Add("騒音　定格(dB)排気", "Noise_Rated_Exhaust");
            PropertyNamesVent.Add("騒音　特強(dB)排気", "Noise_SpStrong_Exhaust");
            PropertyNamesVent.Add("騒音　強(dB)排気", "Noise_Strong_Exhaust");
            PropertyNamesVent.Add("騒音　中(dB)排気", "Noise_Middle_Exhaust");
            PropertyNamesVent.Add("騒音　弱(dB)排気", "Noise_Weak_Exhaust");
            PropertyNamesVent.Add("騒音　微弱(dB)排気", "Noise_SpWeak_Exhaust");

            PropertyNamesVent.Add("騒音　定格(dB)給気", "Noise_Rated_Supply");
            PropertyNamesVent.Add("騒音　特強(dB)給気", "Noise_SpStrong_Supply");
            PropertyNamesVent.Add("騒音　強(dB)給気", "Noise_Strong_Supply");
            PropertyNamesVent.Add("騒音　中(dB)給気", "Noise_Middle_Supply");
            PropertyNamesVent.Add("騒音　弱(dB)給気", "Noise_Weak_Supply");
            PropertyNamesVent.Add("騒音　微弱(dB)給気", "Noise_SpWeak_Supply");
            
            // other
            PropertyNamesVent.Add("起動電流(A)", "StartingCurrent");
            PropertyNamesVent.Add("電動機定格出力　(W)", "MotorRP");

            // These size headings differ in form from the air-conditioner ones: 'Ｈ' is full-width
            // and full-width spaces separate the parts. The same measurement therefore needs
            // differently written headings on the two kinds of sheet.
            PropertyNamesVent.Add("外形寸法　Ｈ(mm)", "Height");
            PropertyNamesVent.Add("外形寸法　W(mm)", "Width");
            PropertyNamesVent.Add("外形寸法　D(mm)", "Depth");

            PropertyNamesVent.Add("質量(kg)", "Weight");
            PropertyNamesVent.Add("極数(P)", "Pole");

            // Separate tables let the same heading map to different properties. This heading fills
            // EnthalpyEfficiency_RP_Cool on VentilationSpec but EnthalpyEfficiency_Rated_Cool on
            // AirConditionerSpec.
            PropertyNamesVent.Add("エンタルピー交換効率　定格　冷房時(%)", "EnthalpyEfficiency_RP_Cool");
            PropertyNamesVent.Add("エンタルピー交換効率　特強　冷房時(%)", "EnthalpyEfficiency_SpStrong_Cool");
            PropertyNamesVent.Add("エンタルピー交換効率　強　冷房時(%)", "EnthalpyEfficiency_Strong_Cool");
            PropertyNamesVent.Add("エンタルピー交換効率　弱　冷房時(%)", "EnthalpyEfficiency_Weak_Cool");
            PropertyNamesVent.Add("エンタルピー交換効率　微弱　冷房時(%)", "EnthalpyEfficiency_SpWeak_Cool");
            PropertyNamesVent.Add("エンタルピー交換効率　定格　暖房時(%)", "EnthalpyEfficiency_RP_Heat");
            PropertyNamesVent.Add("エンタルピー交換効率　特強　暖房時(%)", "EnthalpyEfficiency_SpStrong_Heat");
            PropertyNamesVent.Add("エンタルピー交換効率　強　暖房時(%)", "EnthalpyEfficiency_Strong_Heat");
            PropertyNamesVent.Add("エンタルピー交換効率　弱　暖房時(%)", "EnthalpyEfficiency_Weak_Heat");
            PropertyNamesVent.Add("エンタルピー交換効率　微弱　暖房時(%)", "EnthalpyEfficiency_SpWeak_Heat");

            PropertyNamesVent.Add("温度交換効率　定格(%)", "TempEfficiency_RP");
            PropertyNamesVent.Add("温度交換効率　特強(%)", "TempEfficiency_SpStrong");
            PropertyNamesVent.Add("温度交換効率　強(%)", "TempEfficiency_Strong");
            PropertyNamesVent.Add("温度交換効率　弱(%)", "TempEfficiency_Weak");
            PropertyNamesVent.Add("温度交換効率　微弱(%)", "TempEfficiency_SpWeak");

            PropertyNamesVent.Add("加湿量　(強)(kg/h)", "Humidification");
            PropertyNamesVent.Add("WIN2Kリンク", "Win2kLink"); 
        }

        /// <summary>
        /// Holds the most recent exception caught while setting a property. It is also set for
        /// failures below the limit and is never cleared, so it can be non-null even when ReadFile
        /// returns true. Errors from opening the file are not caught and leave ReadFile as
        /// exceptions.
        /// </summary>
        public Exception ErrorMessage { get; private set; }
        /// <summary>
        /// Limit for consecutive failed cells. When count_error reaches 10, ReadFile returns false.
        /// Nine failures followed by one successful set reset the count to 0, and reading goes on.
        /// </summary>
        private const int bkCount = 10;
        /// <summary>
        /// Maps a heading as written in the sheet to a property name of AirConditionerSpec.
        /// PropertyNamesVent does the same for VentilationSpec.
        /// </summary>
        private Dictionary<string, string> PropertyNames = new Dictionary<string, string>();
        private Dictionary<string, string> PropertyNamesVent = new Dictionary<string, string>();

       
        // 取得したDataを格納するListオブジェクトを定義
        public List<AirConditionerSpec> airConInfo = new List<AirConditionerSpec>();
        /// <summary>
        /// Both lists are public and ReadFile never clears them. A second call on the same instance
        /// therefore merges its rows into the existing records by position instead of starting
        /// empty.
        /// </summary>
        public List<VentilationSpec> ventInfo = new List<VentilationSpec>();

        /// <summary>
        /// Returns false only when a sheet reaches bkCount consecutive cell failures. In that case
        /// the records stored before that point stay in the lists and the current row is dropped.
        /// Otherwise it returns true after every sheet has been visited.
        /// </summary>
        public bool ReadFile()
        {
            IWorkbook book;
            // FileShare.ReadWrite lets the file be read while another process still has it open
            // for writing. WorkbookFactory.Create detects from the content whether it is an .xls
            // or .xlsx workbook.
            using (var stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(stream);
            }
            // A sheet whose name contains neither keyword is ignored. A name containing both is
            // read as air-conditioner data, because that test comes first.
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                ISheet sheet = book?.GetSheetAt(i);
                // count_skipped counts rows that produce no record. count_error counts consecutive
                // failures. Both restart for each sheet, but the output lists do not.
                int last_row = sheet.LastRowNum;
                int count_skipped = 0;
                int count_error = 0;

                // Headings of this sheet, by column position, taken from row 1. It is recreated
                // for each sheet, so sheets may order their columns differently. An empty heading
                // cell adds null, which keeps later positions aligned.
                List<string> data_col = new List<string>();

                // 「空調機器データ」
                if (sheet.SheetName.Contains("空調"))
                {
                    // LastRowNum is the zero-based index of the last row, hence the inclusive
                    // bound.
                    for (int j = 0; j <= last_row; j++)
                    {
                        // airConInfoのインデックスはデータ1行目からスタートとする
                        AirConditionerSpec data_row = new AirConditionerSpec();
                        // The target index is j - count_skipped. If a record already exists there,
                        // from an earlier 空調 sheet, it is reused so this sheet's columns are
                        // merged into it. For example, at j = 2 with rows 0 and 1 counted, the
                        // index is 0.
                        if (airConInfo.Count > (j - count_skipped))
                        {
                            data_row = airConInfo[j - count_skipped];
                        }

                        // GetRow returns null for a row that has no entry in the sheet; such rows
                        // are counted as skipped below.
                        IRow row = sheet?.GetRow(j);
                        // Row 0, the header row and missing rows increase count_skipped. A missing
                        // data row therefore shifts later rows down instead of leaving a gap.
                        if (j == 0)
                        {
                            count_skipped++;
                        }
                        else if (row == null)
                        {
                            count_skipped++;
                        }
                        else
                        {
                            // LastCellNum is one past the row's last cell.
                            for (int k = 0; k < row.LastCellNum; k++)
                            {
                                // An absent cell gives null here, and col?.ToString() then also
                                // gives null. A blank cell in a known column therefore sets the
                                // property to null.
                                ICell col = row?.GetCell(k);
                                if (j == 1)
                                {
                                    data_col.Add(col?.ToString());
                                }
                                else
                                {
                                    try
                                    {
                                        // If a data row has more cells than the heading row,
                                        // data_col[k] is out of range. If the heading is null,
                                        // ContainsKey throws. Both cases land in the catch. A
                                        // heading that is not in the table is passed over without
                                        // changing count_error.
                                        if (PropertyNames.ContainsKey(data_col[k]))
                                        {
                                            // The value is always a string or null, so a target
                                            // property that is not string-typed makes SetValue
                                            // throw, which the catch counts as a failure.
                                            data_row.GetType().GetProperty(PropertyNames[data_col[k]]).SetValue(data_row, col?.ToString());
                                            // データ取得成功
                                            count_error = 0;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // データ取得失敗
                                        count_error++;
                                        // count_error spans cells and rows of the whole sheet and
                                        // is reset only by a successful set, not by skipped
                                        // headings. Example: eight failures at the end of one row
                                        // and two at the start of the next add up to ten, and the
                                        // read stops.
                                        if (count_error < bkCount)
                                        {
                                            ErrorMessage = ex;
                                            continue;
                                        }
                                        else
                                        {
                                            ErrorMessage = ex;
                                            // Returning here leaves data_row unstored even if some
                                            // of its cells were already set.
                                            return false;
                                        }
                                    }
                                }
                            }

                            // A stored row is kept even if none of its cells matched a heading.
                            // The heading row is not stored and instead adds to count_skipped, so
                            // row 2 maps to index 0.
                            if ((j != 1))
                            {
                                if (airConInfo.Count > (j - count_skipped))
                                {
                                    // Puts the record back in the slot it was taken from, so this
                                    // sheet's values replace or add to the earlier sheet's values
                                    // for the same row.
                                    airConInfo[j - count_skipped] = data_row;
                                }
                                else
                                {
                                    // The index only grows by one per stored row, so Count is
                                    // never below it. Add therefore places the record exactly at j
                                    // - count_skipped.
                                    airConInfo.Add(data_row);
                                }
                            }
                            else
                            {
                                count_skipped++;
                            }
                        }
                    }
                }
                // 「換気扇データ」
                else if (sheet.SheetName.Contains("換気"))
                {
                    // Follows the same indexing and merging rules as the air-conditioner loop, but
                    // uses ventInfo and PropertyNamesVent.
                    for (int j = 0; j <= last_row; j++)
                    {
                        // ventInfoのインデックスはデータ1行目からスタートとする
                        VentilationSpec data_row = new VentilationSpec();
                        // As above, row 2 of a second 換気 sheet merges into ventInfo[0].
                        if (ventInfo.Count > (j - count_skipped))
                        {
                            data_row = ventInfo[j - count_skipped];
                        }
                        IRow row = sheet?.GetRow(j);
                        // Row 0, the header row and missing rows are counted as in the
                        // air-conditioner branch.
                        if (j <= 1 || row == null)
                        {
                            count_skipped++;
                        }
                        // Row 1 supplies the headings and later rows the data. Null rows were
                        // already counted above and are not read.
                        if (j != 0)
                        {
                            if (row != null)
                            {
                                for (int k = 0; k < row.LastCellNum; k++)
                                {
                                    ICell col = row?.GetCell(k);
                                    if (j == 1)
                                    {
                                        data_col.Add(col?.ToString());
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // The same lookup as for air conditioners, with the
                                            // same failure cases for wide rows and null headings.
                                            if (PropertyNamesVent.ContainsKey(data_col[k]))
                                            {
                                                data_row.GetType().GetProperty(PropertyNamesVent[data_col[k]]).SetValue(data_row, col?.ToString());
                                                // データ取得成功
                                                count_error = 0;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // データ取得失敗
                                            count_error++;
                                            if (count_error < bkCount)
                                            {
                                                ErrorMessage = ex;
                                                continue;
                                            }
                                            else
                                            {
                                                ErrorMessage = ex;
                                                return false;
                                            }
                                        }
                                    }
                                }

                                // No else branch is needed, because row 1 was already counted as
                                // skipped before it was read.
                                if ((j != 1))
                                {
                                    if (ventInfo.Count > (j - count_skipped))
                                    {
                                        ventInfo[j - count_skipped] = data_row;
                                    }
                                    else
                                    {
                                        ventInfo.Add(data_row);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached after every sheet. ErrorMessage may still hold an exception from a failure
            // below the limit.
            return true;
        }
    }
}
