/*
 * Holds one air-conditioner specification as a flat set of string properties plus one integer.
 * Nothing is validated or converted, except that ModelName drops parentheses when assigned.
 * Capacities, dimensions and noise figures all stay as text, so any arithmetic must parse them
 * first. Utils.WriteNames and Utils.WriteNames4Instance use these property names as their keys and
 * pair each one with a Japanese label.
 */
namespace ModelAutoPlacement
{
    /// <summary>
    /// The property names act as a contract: the names keyed in Utils.WriteNames, such as
    /// ModelName, CoolCapacity, AirFlow0, NoiseRated_PWL, Loss and Win2kLink, must keep their exact
    /// spelling, or those dictionary entries no longer name a property here.
    /// </summary>
    public class AirConditionerSpec
    {
        /// <summary>
        /// Backing store for ModelName; it stays null until the setter runs, since it has no
        /// initializer.
        /// </summary>
        private string _ModelName;

        /// <summary>
        /// Symbol and Family are the only keys of Utils.WriteNames4Instance; the other mapped
        /// properties are keyed in Utils.WriteNames.
        /// </summary>
        public string Symbol { set; get; }
        public string Family { set; get; }     // 系統
        public string Floor { set; get; }
        public string RoomSymbol { set; get; }     // 任意で振り分ける諸室ごとの管理記号
        public string RoomName { set; get; }
        public string GUID { set; get; }
        /// <summary>
        /// Assigning null throws NullReferenceException from the first Replace call, because the
        /// setter uses value without a check.
        /// </summary>
        public string ModelName    // 型番
        {
            set
            {
                // Half-width and full-width parentheses are removed but their contents stay, e.g.
                // "RAS-(50)（K）" becomes "RAS-50K"; full-width digits and every other character are
                // left untouched.
                string tempStr = value.Replace("(", "");
                tempStr = tempStr.Replace(")", "");
                tempStr = tempStr.Replace("（", "");
                this._ModelName = tempStr.Replace("）", "");
            }
            get
            {
                return this._ModelName;
            }
        }
        public string SetName { set; get; }     // 折込図項目(機器名相当)
        public string Units { set; get; }     // 室外機、室内機
        public string Frequency { set; get; }
        public string ModelType { set; get; }     // 空冷、水冷、ヒートポンプなど
        public string ModelCategory { set; get; }     // 蒸発冷却、空冷など
        public string SeriesName { set; get; }     // ユーロKなど型番から分からない場合はここに
        public string ModelSystem { set; get; }    // 新製品、継続、ディスコンなど
        public string Reference { set; get; }    // BIMモデル配置のレベル参照
        public string HeightFromRef { set; get; }   // BIMモデル配置の設置高さ

        /// <summary>
        /// Capacity, power and size values are stored exactly as supplied, and nothing checks that
        /// they are numeric, so code parsing them must allow for empty or malformed text.
        /// </summary>
        public string CoolCapacity { set; get; }
        public string HeatCapacity { set; get; }
        public string CoolCapacity_max { set; get; }
        public string HeatCapacity_max { set; get; }
        public string SHF { set; get; }
        /// <summary>
        /// The suffixes 0 to 4 on AirFlow, StaticPressure and Noise properties refer to the same
        /// notation tier, so AirFlow2, StaticPressure2 and Noise2_PWL describe one operating point;
        /// only AirFlow0 is mapped in Utils.WriteNames.
        /// </summary>
        public string AirFlow0 { set; get; }   // 風量 段落表記印なし想定
        public string AirFlow1 { set; get; }   // 段落表記1（段無し、超大風量や最大静圧域で生じる特異領域）
        public string AirFlow2 { set; get; }   // 段落表記2（3段相当想定）
        public string AirFlow3 { set; get; }   // 段落表記3（強相当想定）
        public string AirFlow4 { set; get; }   // 段落表記4（静音相当想定）
        public string StaticPressure0 { set; get; }   // 静圧 段落表記印なし想定
        public string StaticPressure1 { set; get; }   // 段落表記1（段無し、超大風量や最大静圧域で生じる特異領域）
        public string StaticPressure2 { set; get; }   // 段落表記2（3段相当想定）
        public string StaticPressure3 { set; get; }   // 段落表記3（強相当想定）
        public string StaticPressure4 { set; get; }   // 段落表記4（静音相当想定）
        public string PowerPhase { set; get; }
        public string PowerVolt { set; get; }
        public string CompressorRP { set; get; }
        public string BlowerRP { set; get; }
        public string CoolPC { set; get; }
        public string HeatPC { set; get; }
        public string WaterPerUnits { set; get; }
        public string RefrigerantPipeSize_Liq { set; get; }
        public string RefrigerantPipeSize_Gas { set; get; }
        public string DrainPipeSize { set; get; }
        public string AirFilterSpec { set; get; }
        public string Weight { set; get; }   // 重量
        /// <summary>
        /// Height, Width and Depth are in millimetres per their comments;
        /// Utils.UnitConvert_mmtofeet divides by 304.8 when feet are needed, e.g. 600 mm becomes
        /// about 1.97 ft.
        /// </summary>
        public string Height { set; get; }   // 高さ（mm設定）
        public string Width { set; get; }   // 幅（mm設定）
        public string Depth { set; get; }   // 奥行き（mm設定）
        public string RefrigerantType { set; get; }   // 冷媒種類
        public string RefrigerantFilling { set; get; }   // 封入量
        public string NoiseRated_PWL { set; get; }   // 軸外騒音（dB(A)）定格冷暖統合
        public string NoiseCool_PWL { set; get; }   // 軸外騒音（dB(A)）定格冷時
        public string NoiseHeat_PWL { set; get; }   // 軸外騒音（dB(A)）定格暖時
        public string Noise1_PWL { set; get; }   // 軸外騒音（dB(A)）段落表記1
        public string Noise2_PWL { set; get; }   // 軸外騒音（dB(A)）段落表記2
        public string Noise3_PWL { set; get; }   // 軸外騒音（dB(A)）段落表記3
        public string Noise4_PWL { set; get; }   // 軸外騒音（dB(A)）段落表記4
        public string NoiseRated_SPL { set; get; }   // 音圧レベル（dB(A)）定格冷暖統合
        public string NoiseCool_SPL { set; get; }   // 音圧レベル（dB(A)）定格冷時
        public string NoiseHeat_SPL { set; get; }   // 音圧レベル（dB(A)）定格暖時
        public string Noise1_SPL { set; get; }   // 音圧レベル（dB(A)）段落表記1
        public string Noise2_SPL { set; get; }   // 音圧レベル（dB(A)）段落表記2
        public string Noise3_SPL { set; get; }   // 音圧レベル（dB(A)）段落表記3
        public string Noise4_SPL { set; get; }   // 音圧レベル（dB(A)）段落表記4
        public string Loss { set; get; }   // 損失水頭（温水）
        public string Gateway { set; get; }   // リモコン操作系統管理に使う。
        public string EnthalpyEfficiency_Rated_Cool { set; get; }   // 全熱交換効率55・定格
        public string EnthalpyEfficiency_SpStrong_Cool { set; get; }   // 全熱交換効率55・特強
        public string EnthalpyEfficiency_Strong_Cool { set; get; }   // 全熱交換効率55・強
        public string EnthalpyEfficiency_Weak_Cool { set; get; }   // 全熱交換効率55・弱
        public string EnthalpyEfficiency_SpWeak_Cool { set; get; }   // 全熱交換効率55・特弱
        public string EnthalpyEfficiency_Rated_Heat { set; get; }   // 全熱交換効率0・定格
        public string EnthalpyEfficiency_SpStrong_Heat { set; get; }   // 全熱交換効率0・特強
        public string EnthalpyEfficiency_Strong_Heat { set; get; }   // 全熱交換効率0・強
        public string EnthalpyEfficiency_Weak_Heat { set; get; }   // 全熱交換効率0・弱
        public string EnthalpyEfficiency_SpWeak_Heat { set; get; }   // 全熱交換効率0・特弱
        public string TempEfficiency_Rated { set; get; }   // 顕熱交換効率80・定格
        public string TempEfficiency_SpStrong { set; get; }   // 顕熱交換効率80・特強
        public string TempEfficiency_Strong { set; get; }   // 顕熱交換効率80・強
        public string TempEfficiency_Weak { set; get; }   // 顕熱交換効率80・弱
        public string TempEfficiency_SpWeak { set; get; }   // 顕熱交換効率80・特弱
        public string Humidification { set; get; }   // 加湿量
        public string OutsideAirStopFlag { set; get; }   // 外気冷房の可否フラグ
        public string VentilationStopFlag { set; get; }   // 換気停止の可否フラグ
        public string Remarks1 { set; get; }   // 備考タブ項目1
        public string Remarks2 { set; get; }   // 備考タブ項目2
        public string Remarks3 { set; get; }   // 備考タブ項目3
        public string Win2kLink { set; get; }   // 製品サイトへのリンク
        /// <summary>
        /// If never assigned it is 0, and unlike the string properties it can never be null.
        /// </summary>
        public int PlacePattern { set; get; }  // placecollectionの置き分け。
    }
}
