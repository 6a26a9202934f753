/*
 * Loads ModelAutoPlacementTool.config from the folder of the executing assembly and exposes its
 * RootFolder app setting. A single lazily created instance holds the opened Configuration for
 * every caller.
 */
using System.Configuration;
using System.Reflection;
using System.IO;

namespace ModelAutoPlacement
{
    class AppConfig
    {
        private static AppConfig appConfig { get; set; }
        private Configuration config;
        private const string CONFIG_FILE_NAME = @"\ModelAutoPlacementTool.config";

        /// <summary>
        /// Application構成ファイル内のRootFolderを取得
        /// </summary>
        public string RootFolder
        {
            get
            {
                // If the file lacks a RootFolder entry, the indexer returns null and reading Value
                // throws NullReferenceException.
                return config.AppSettings.Settings["RootFolder"].Value;
            }
            set
            {
                // Changes only the loaded Configuration; nothing in this class saves it back to
                // the file.
                config.AppSettings.Settings["RootFolder"].Value = value;
            }
        }

        private AppConfig()
        {
            // アプリケーションの場所を取得
            string dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // アプリケーションと同じ構成ファイルパスを取得
            ExeConfigurationFileMap exeConfigurationFileMap = new ExeConfigurationFileMap();
            // CONFIG_FILE_NAME starts with a backslash, so it joins directly onto the directory
            // path.
            exeConfigurationFileMap.ExeConfigFilename = dllPath + CONFIG_FILE_NAME;
            config = ConfigurationManager.OpenMappedExeConfiguration(
                exeConfigurationFileMap, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// AppConfigのインスタンス取得
        /// </summary>
        /// <returns></returns>
        public static AppConfig GetInstance()
        {
            // The first call opens the file; later calls reuse it.
            if (appConfig == null)
            {
                appConfig = new AppConfig();
            }

            return appConfig;
        }
    }
}
