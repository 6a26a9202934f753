/*
 * Collects building details, floor counts and a supply frequency, which callers read through
 * properties after OK.
 */
using System.Windows.Forms;

namespace ModelAutoPlacement
{
    /// <summary>
    /// プロジェクト情報の入力画面。OKで閉じたときの入力値をプロパティで返す
    /// </summary>
    public partial class FormParamsInput : Form
    {
        public FormParamsInput()
        {
            InitializeComponent();
            comboBoxFrequency.Items.AddRange(new object[] { "50", "60" });
            // Selecting index 0 makes 50 the default, so Frequency has an item to parse.
            comboBoxFrequency.SelectedIndex = 0;
        }

        public string BuildingName => textBoxBuildingName.Text;
        public string BuildingAddress => textBoxBuildingAddress.Text;
        public string BuildingUse => textBoxBuildingUse.Text;
        /// <summary>
        /// Floor counts are bounded by the designer maximums, 200 above ground and 20 below.
        /// </summary>
        public int TopFloor => (int)numericUpDownTopFloor.Value;
        public int BottomFloor => (int)numericUpDownBottomFloor.Value;
        /// <summary>50 or 60 Hz.</summary>
        public double Frequency => double.Parse((string)comboBoxFrequency.SelectedItem);
    }
}
