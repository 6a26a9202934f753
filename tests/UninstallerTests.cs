/*
 * Runs the uninstaller's progress window against temporary folders, then checks what it deletes
 * and what it reports. The extern alias reaches the uninstaller assembly's own AppConfig and
 * progress types, kept apart from the add-in's types of the same name. Two files are made
 * undeletable with chattr, so the test needs a system where that command can set the immutable
 * attribute.
 */
extern alias uninstaller;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Config = uninstaller::ModelAutoPlacement.AppConfig;
using Progress = uninstaller::Uninstaller.progress;

namespace Tests
{
    public class UninstallerTests
    {
        /// <summary>Makes a file that nobody, root included, can delete, or lets it go again.</summary>
        static void Lock(string path, bool locked) =>
            System.Diagnostics.Process.Start("chattr", (locked ? "+i " : "-i ") + path).WaitForExit();

        [Fact]
        public void Removal_deletes_the_listed_add_in_files_and_the_data_then_ends_when_the_completion_screen_closes()
        {
            string appData = Files.Dir();
            string addins = Path.Combine(appData, "Autodesk", "Revit", "Addins", "2020");
            string root = Files.Dir();
            // The uninstaller is expected to remove the listed add-in names, while mine.txt must
            // survive, as must the locked ControlRevit.dll.
            foreach (string name in new[] { "ModelAutoPlacement.dll", "ModelAutoPlacement.addin", "NPOI.dll", "ControlRevit.dll", "mine.txt" })
            {
                Files.Write(addins, name, "x");
            }
            Files.Write(root, "resource/params.txt", "x");
            Files.Write(root, "Model/a/b/AC1.rfa", "x");
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            // Files that can't be deleted are reported, and everything else is still removed.
            string lockedAddin = Path.Combine(addins, "ControlRevit.dll"), lockedData = Files.Write(root, "a/locked.txt", "x");
            // Lock waits for chattr to exit, so each attribute is in effect before the uninstaller
            // starts.
            Lock(lockedAddin, true);
            Lock(lockedData, true);
            string oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // On Unix, .NET takes the application-data folder from XDG_CONFIG_HOME, so this points
            // the uninstaller at appData for the Autodesk add-ins folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            // The uninstaller's own config singleton is pointed at the temporary data folder.
            Config.GetInstance().RootFolder = root;
            bool finished = false;
            var messages = new System.Collections.Generic.List<string>();
            try
            {
                // Progress is not shown modally, so Ui's timer never answers it; the single queued
                // answer goes to the first other dialog, and later dialogs are closed. Ui.Run
                // returns only after Application.Run ends, so returning within the time limit
                // shows the completion screen ended the loop.
                messages = Ui.Run(() => Application.Run(new Progress()), form =>
                {
                    finished = form.GetType().Name == "finish";
                    Ui.Find<Button>(form).PerformClick();
                });
            }
            finally
            {
                // These run even on failure, so the environment is restored and the attributes do
                // not block later deletion of the temporary files.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldAppData);
                Lock(lockedAddin, false);
                Lock(lockedData, false);
            }
            Assert.True(finished);
            // One message box lists, one per line with CRLF, the locked add-in file, the locked
            // data file and that file's folder.
            Assert.Equal(new[] { $"エラー: 次のファイルとフォルダを削除できませんでした。\r\n{lockedAddin}\r\n{lockedData}\r\n{Path.GetDirectoryName(lockedData)}" }, messages);
            Assert.Equal(new[] { "ControlRevit.dll", "mine.txt" }, Directory.GetFiles(addins).Select(Path.GetFileName).OrderBy(n => n));
            Assert.True(Directory.Exists(root));
            // Only the locked file and its folder remain under root; the empty tmp folder and the
            // other data are gone, and root itself is kept.
            Assert.Equal(new[] { Path.GetDirectoryName(lockedData), lockedData }, Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories));
        }
    }
}
