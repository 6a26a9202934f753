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
        [Fact]
        public void Removal_deletes_the_listed_add_in_files_and_the_data_then_ends_when_the_completion_screen_closes()
        {
            string appData = Files.Dir();
            string addins = Path.Combine(appData, "Autodesk", "Revit", "Addins", "2020");
            string root = Files.Dir();
            foreach (string name in new[] { "ModelAutoPlacement.dll", "ModelAutoPlacement.addin", "NPOI.dll", "ControlRevit.dll", "mine.txt" })
            {
                Files.Write(addins, name, "x");
            }
            Files.Write(root, "resource/params.txt", "x");
            Files.Write(root, "Model/a/b/AC1.rfa", "x");
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            string oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Config.GetInstance().RootFolder = root;
            bool finished = false;
            try
            {
                Ui.Run(() => Application.Run(new Progress()), form =>
                {
                    finished = form.GetType().Name == "finish";
                    Ui.Find<Button>(form).PerformClick();
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldAppData);
            }
            Assert.True(finished);
            Assert.Equal(new[] { "mine.txt" }, Directory.GetFiles(addins).Select(Path.GetFileName));
            Assert.True(Directory.Exists(root));
            Assert.Empty(Directory.GetFileSystemEntries(root));
        }
    }
}
