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

        /// <summary>
        /// The exit is posted once this dialog's own message loop has ended, so that it reaches the
        /// program's loop, in which the hidden progress form still runs.
        /// </summary>
        private void finish_FormClosed(object sender, FormClosedEventArgs e)
        {
            var exit = new Timer { Interval = 1 };
            exit.Tick += (s, args) =>
            {
                exit.Stop();
                Application.Exit();
            };
            exit.Start();
        }
    }
}
