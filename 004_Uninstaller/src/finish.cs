using System;
using System.Windows.Forms;

namespace Uninstaller
{
    /// <summary>
    /// The completion screen. progress stays hidden behind it, so closing it ends the program.
    /// </summary>
    public partial class finish : Form
    {
        public finish()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void finish_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
    }
}
