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
        /// Nothing is released on shutdown.
        /// </summary>
        public Result OnShutdown(UIControlledApplication a)
        {
            return Result.Succeeded;
        }
    }
}
