namespace ModelAutoPlacement
{
    /// <summary>
    /// Holds one ventilation-fan row as raw strings. This class has no Symbol property, so its
    /// instance values are written through WriteNames4InstanceVent, which holds only Family.
    /// </summary>
    public class VentilationSpec
    {
        /// <summary>
        /// Backing field for ModelName. It stays null until the setter runs.
        /// </summary>
        private string _ModelName;

        public string Family { set; get; }     // 系統
        public string Floor { set; get; }
        public string RoomSymbol { set; get; }     // 任意で振り分ける諸室ごとの管理記号
        public string RoomName { set; get; }
        public string GUID { set; get; }
        /// <summary>
        /// Keys in Utils.WriteNamesVent equal these property names ("ModelName", "FanSize_num",
        /// "DuctDiameter" and so on). A rename must be mirrored there, or that value will no longer
        /// map to its parameter.
        /// </summary>
        public string ModelName    // 型番
        {
            // Removes half-width and full-width parentheses, the same way AirConditionerSpec does.
            // For example, "VD-15（ZC）" becomes "VD-15ZC". A null value throws because Replace is
            // called on it.
            set
            {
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
        public string Units { set; get; }     // 全熱 全熱+給気 第一種 第二種など
        public string Frequency { set; get; }     // 50 60
        /// <summary>
        /// Category1 to Category3 are compared by exact string equality with the first three
        /// columns of GenericModel.csv to choose the generic model. Any extra spaces or full-width
        /// characters will prevent a match.
        /// </summary>
        public string Category1 { set; get; }
        public string Category2 { set; get; }    // 陰圧化など
        public string Category3 { set; get; }    // GUIで見せる製品グループ
        public string Reference { set; get; }    // BIMモデル配置のレベル参照
        public string HeightFromRef { set; get; }   // BIMモデル配置の設置高さ
        public string AirDirection { set; get; }   // ファン風向
        public string FanSize_mm { set; get; }   // モデル選択条件
        public string FanSize_num { set; get; }   // モデル選択条件
        /// <summary>
        /// Written to the "ダクト径" parameter through WriteNamesVent.
        /// </summary>
        public string DuctDiameter { set; get; }  // 汎用モデルに直接投げるの用
        public string PowerPhase { set; get; }   // 　相　
        public string PowerVolt { set; get; }   // 　電圧　
        public string StaticPressure_Rated_Exhaust { set; get; }   // 　静圧(Pa)　排気定格
        public string StaticPressure_SpStrong_Exhaust { set; get; }   // 静圧(Pa)　排気　超強風
        public string StaticPressure_Strong_Exhaust { set; get; }   // 静圧(Pa)　排気　強風
        public string StaticPressure_Middle_Exhaust { set; get; }   // 静圧(Pa)　排気　中風
        public string StaticPressure_Weak_Exhaust { set; get; }   // 　静圧(Pa)　排気　弱風
        public string StaticPressure_SpWeak_Exhaust { set; get; }   // 　静圧(Pa)　排気　超弱風
        public string StaticPressure_Rated_Supply { set; get; }   // 　静圧(Pa)　給気定格
        public string StaticPressure_SpStrong_Supply { set; get; }   // 静圧(Pa)　給気　超強風
        public string StaticPressure_Strong_Supply { set; get; }   // 静圧(Pa)　給気　強風
        public string StaticPressure_Middle_Supply { set; get; }   // 静圧(Pa)　給気　中風
        public string StaticPressure_Weak_Supply { set; get; }   // 　静圧(Pa)　給気　弱風
        public string StaticPressure_SpWeak_Supply { set; get; }   // 　静圧(Pa)　給気　超弱風
        public string AirFlow_Rated_Exhaust { set; get; }   // 　風量(m3／h)　排気定格
        public string AirFlow_SpStrong_Exhaust { set; get; }   // 　風量(m3／h)　排気　超強風
        public string AirFlow_Strong_Exhaust { set; get; }   // 　風量(m3／h)　排気　強風
        public string AirFlow_Middle_Exhaust { set; get; }   // 　風量(m3／h)　排気　中風
        public string AirFlow_Weak_Exhaust { set; get; }   // 　風量(m3／h)　排気　弱風
        public string AirFlow_SpWeak_Exhaust { set; get; }   // 　風量(m3／h)　排気　超弱風
        public string AirFlow_Rated_Supply { set; get; }   // 　風量(m3／h)　給気定格
        public string AirFlow_SpStrong_Supply { set; get; }   // 　風量(m3／h)　給気　超強風
        public string AirFlow_Strong_Supply { set; get; }   // 　風量(m3／h)　給気　強風
        public string AirFlow_Middle_Supply { set; get; }   // 　風量(m3／h)　給気　中風
        public string AirFlow_Weak_Supply { set; get; }   // 　風量(m3／h)　給気　弱風
        public string AirFlow_SpWeak_Supply { set; get; }   // 　風量(m3／h)　給気　超弱風
        public string Current_Rated { set; get; }   // 　電流(A)　定格
        public string Current_SpStrong { set; get; }   // 　電流(A)　超強風
        public string Current_Strong { set; get; }   // 　電流(A)　強風
        public string Current_Middle { set; get; }   // 　電流(A)　中風
        public string Current_Weak { set; get; }   // 　電流(A)　弱風
        public string Current_SpWeak { set; get; }   // 　電流(A)　超弱風
        public string PC_Rated { set; get; }   // 　消費電力(W)　定格
        public string PC_SpStrong { set; get; }   // 　消費電力(W)　超強風
        public string PC_Strong { set; get; }   // 　消費電力(W)　強風
        public string PC_Middle { set; get; }   // 　消費電力(W)　中風
        public string PC_Weak { set; get; }   // 　消費電力(W)　弱風
        public string PC_SpWeak { set; get; }   // 　消費電力(W)　超弱風
        public string Noise_Rated_Exhaust { set; get; }   // 　騒音(dB(A))　排気定格
        public string Noise_SpStrong_Exhaust { set; get; }   // 騒音(dB(A))　排気　超強風
        public string Noise_Strong_Exhaust { set; get; }   // 騒音(dB(A))　排気　強風
        public string Noise_Middle_Exhaust { set; get; }   // 騒音(dB(A))　排気　中風
        public string Noise_Weak_Exhaust { set; get; }   // 　騒音(dB(A))　排気　弱風
        public string Noise_SpWeak_Exhaust { set; get; }   // 　騒音(dB(A))　排気　超弱風
        public string Noise_Rated_Supply { set; get; }   // 　騒音(dB(A))　給気定格
        public string Noise_SpStrong_Supply { set; get; }   // 騒音(dB(A))　給気　超強風
        public string Noise_Strong_Supply { set; get; }   // 騒音(dB(A))　給気　強風
        public string Noise_Middle_Supply { set; get; }   // 騒音(dB(A))　給気　中風
        public string Noise_Weak_Supply { set; get; }   // 　騒音(dB(A))　給気　弱風
        public string Noise_SpWeak_Supply { set; get; }   // 　騒音(dB(A))　給気　超弱風
        public string StartingCurrent { set; get; }   // 　始動電流　ブレーカー参考に
        public string MotorRP { set; get; }   // 　電動機定格出力　ブレーカー参考に
        /// <summary>
        /// Height, Width and Depth hold plain strings with no unit conversion applied here. Convert
        /// them from millimetres to feet before using them as model dimensions.
        /// </summary>
        public string Height { set; get; }   // 　高さ
        public string Width { set; get; }   // 　幅
        public string Depth { set; get; }   // 　奥行
        public string Weight { set; get; }   // 　重量
        public string Pole { set; get; }   // 　極数
        public string EnthalpyEfficiency_RP_Cool { set; get; }    // 　全熱交換効率(%)　定格53
        public string EnthalpyEfficiency_SpStrong_Cool { set; get; }    // 　全熱交換効率(%)　超強風53
        public string EnthalpyEfficiency_Strong_Cool { set; get; }    // 　全熱交換効率(%)　強風53
        public string EnthalpyEfficiency_Weak_Cool { set; get; }    // 　全熱交換効率(%)　弱風53
        public string EnthalpyEfficiency_SpWeak_Cool { set; get; }    // 　全熱交換効率(%)　超弱風53
        public string EnthalpyEfficiency_RP_Heat { set; get; }   // 　全熱交換効率(%)　定格00
        public string EnthalpyEfficiency_SpStrong_Heat { set; get; }   // 　全熱交換効率(%)　超強風00
        public string EnthalpyEfficiency_Strong_Heat { set; get; }   // 　全熱交換効率(%)　強風00
        public string EnthalpyEfficiency_Weak_Heat { set; get; }   // 　全熱交換効率(%)　弱風00
        public string EnthalpyEfficiency_SpWeak_Heat { set; get; }   // 　全熱交換効率(%)　超弱風00
        public string TempEfficiency_RP { set; get; }   // 　顕熱交換効率(%)　定格80
        public string TempEfficiency_SpStrong { set; get; }   // 　顕熱交換効率(%)　超強風80
        public string TempEfficiency_Strong { set; get; }   // 　顕熱交換効率(%)　強風80
        public string TempEfficiency_Weak { set; get; }   // 　顕熱交換効率(%)　弱風80
        public string TempEfficiency_SpWeak { set; get; }   // 　顕熱交換効率(%)　超弱風80
        public string Humidification { set; get; }   // 　加湿量
        public string Win2kLink { set; get; }   // 製品サイトへのリンク
        /// <summary>
        /// Defaults to 0 when no value is assigned.
        /// </summary>
        public int PlacePattern { set; get; }  // placecollectionの置き分け。
    }
}
