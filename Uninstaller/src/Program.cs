/*
 * Runs the progress form as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace Uninstaller
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new progress());
        }
    }
}
