using Autodesk.Revit.UI;

namespace ModelAutoPlacement
{
    partial class App : IExternalApplication
    {
        /// <summary>
        /// Paths start with a backslash because they are appended to a base folder.
        /// </summary>
        private const string ICON_PATH = @"\resource\Vendor-BIM_icon_16×16.png";
        private const string REL_DLL_PATH = @"\Autodesk\Revit\Addins\2023\ModelAutoPlacement.dll";
        private const string MODULE_URL = "https://dl.vendor.example/download/Installer_1_07.zip";
        /// <summary>
        /// Puts a ribbon panel with a button for each command the user runs. The buttons carry no
        /// image: the host's image type is WPF's.
        /// </summary>
        public Result OnStartup(UIControlledApplication a)
        {
            string dllPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + REL_DLL_PATH;
            RibbonPanel panel = a.CreateRibbonPanel("ModelAutoPlacement");
            panel.AddItem(new PushButtonData("AddParameter", "パラメータ設定", dllPath, "ModelAutoPlacement.AddParameter"));
            panel.AddItem(new PushButtonData("Extract_main", "パラメータ抜き出し", dllPath, "ModelAutoPlacement.Extract_main"));
            panel.AddItem(new PushButtonData("Build_main", "設備配置", dllPath, "ModelAutoPlacement.Build_main"));
            return Result.Succeeded;
        }
        /// <summary>
        /// Nothing is released on shutdown.
        /// </summary>
        public Result OnShutdown(UIControlledApplication a)
        {
            return Result.Succeeded;
        }
    }
}
