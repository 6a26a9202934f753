/*
 * Shows the air-conditioning and ventilation specs in two grids, where each row has a place
 * checkbox and a generic-model checkbox. On OK, the checked rows of each grid are copied into two
 * public parallel lists. Callers read the four lists after the dialog closes, and only the OK
 * click fills them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ModelAutoPlacement
{
    /// <summary>
    /// 配置する機器の選択画面。OKで閉じると、選択した行の番号と、その行で汎用モデルを使うかを
    /// 同じ順の並列リストで返す
    /// </summary>
    public partial class FormModelSelect : Form
    {
        public List<int> list_CreateNoAC = new List<int>();
        public List<bool> list_G_ModelUseAC = new List<bool>();
        public List<int> list_CreateNoVent = new List<int>();
        public List<bool> list_G_ModelUseVent = new List<bool>();

        public FormModelSelect(List<AirConditionerSpec> airConInfo, List<VentilationSpec> ventInfo)
        {
            InitializeComponent();
            AddColumns(dataGridViewAC, "記号", "系統", "階", "室名称", "形名", "台数");
            foreach (var spec in airConInfo)
            {
                // The two leading false values fill the checkbox columns that AddColumns puts
                // first, so the value count must equal 2 plus the header count.
                dataGridViewAC.Rows.Add(false, false, spec.Symbol, spec.Family, spec.Floor, spec.RoomName, spec.ModelName, spec.Units);
            }
            AddColumns(dataGridViewVent, "系統", "階", "室名称", "形名", "台数");
            foreach (var spec in ventInfo)
            {
                dataGridViewVent.Rows.Add(false, false, spec.Family, spec.Floor, spec.RoomName, spec.ModelName, spec.Units);
            }
        }

        private static void AddColumns(DataGridView grid, params string[] headers)
        {
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "配置" });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "汎用モデル" });
            foreach (string header in headers)
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, ReadOnly = true });
            }
        }

        private static void ReadChoice(DataGridView grid, List<int> rows, List<bool> genericUse)
        {
            // EndEdit commits a checkbox the user is still editing, so the last click before OK is
            // counted.
            grid.EndEdit();
            rows.Clear();
            genericUse.Clear();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Equals treats a null cell as unchecked. Generic use is recorded only for rows
                // checked for placement, which keeps both lists the same length.
                if (Equals(row.Cells[0].Value, true))
                {
                    rows.Add(row.Index);
                    genericUse.Add(Equals(row.Cells[1].Value, true));
                }
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            ReadChoice(dataGridViewAC, list_CreateNoAC, list_G_ModelUseAC);
            ReadChoice(dataGridViewVent, list_CreateNoVent, list_G_ModelUseVent);
        }
    }
}
