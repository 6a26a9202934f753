/*
 * Supplies shared helpers through one lazily created instance. These are label maps from spec
 * property names to Japanese names, lookup of .rfa family files, millimetre-foot conversion, and
 * full-width to half-width digit conversion. Each file lookup builds its path from
 * AppConfig.GetInstance().RootFolder plus one of the folder constants, using plain string
 * concatenation, so RootFolder must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace ModelAutoPlacement
{
    public sealed class Utils
    {
        public Dictionary<string, string> WriteNames4Instance = new Dictionary<string, string>
        {
            { "Symbol", "記号"},
            { "Family", "系統"},
        };

        // エアコン以外に使うやつの簡素なやつ
        public Dictionary<string, string> WriteNames4InstanceVent = new Dictionary<string, string>
        {
            { "Family", "系統"},
        };

        /// <summary>
        /// Keys must match AirConditionerSpec property names exactly; the values are the labels
        /// written for them.
        /// </summary>
        public Dictionary<string, string> WriteNames = new Dictionary<string, string>
        {
            { "ModelName", "モデル"},
            { "Frequency", "周波数"},
            { "CoolCapacity", "冷房能力"},
            { "HeatCapacity", "暖房能力"},
            { "AirFlow0", "風量"},
            { "PowerPhase", "相"},
            { "PowerVolt", "電圧"},
            { "CoolPC", "消費電力_冷房"},
            { "HeatPC", "消費電力_暖房"},
            { "DrainPipeSize", "ドレン管径" },
            { "Weight", "製品質量" },
            { "NoiseRated_PWL", "騒音レベル(dB(A))"},
            { "Loss", "損失水頭_温水" },
            { "Win2kLink", "URL"},
        };
        //換気扇のみで使うやつ
        public Dictionary<string, string> WriteNamesVent = new Dictionary<string, string>()
        {
            { "ModelName", "形式"},
            { "Frequency", "周波数"},
            { "FanSize_num", "番手"},
            { "DuctDiameter", "ダクト径"},
            { "PowerPhase", "相"},
            { "PowerVolt", "電圧"},
            { "MotorRP", "電動機出力"},
            { "Weight", "質量" },
            { "Pole", "極数" },
            { "Win2kLink", "URL"},
        };

        const string MODEL_PATH = @"\Model";
        const string GENERIC_MODEL_PATH = @"\GenericModel";
        const string RESOURCE_PATH = @"\resource";

        static Utils utils { get; set; }

        private Utils() { }

        /// <summary>
        /// The first call creates the object and later calls return that same object; the private
        /// constructor makes this the only way to get one.
        /// </summary>
        public static Utils GetInstance()
        {
            if (utils == null)
            {
                utils = new Utils();
            }

            return utils;
        }

        public IEnumerable<string> GetBimFileList(string modeltext)
        {
            // 1～9の数字（一桁）を*に変換
            Regex re = new Regex("[1-9]");
            // Each digit 1 to 9 becomes '*', which in a search pattern matches any run of
            // characters, e.g. "AB450C" gives "AB**0C*.rfa"; 0 stays literal.
            string str = re.Replace(modeltext, "*") + "*.rfa";

            return Directory.EnumerateFiles(AppConfig.GetInstance().RootFolder + MODEL_PATH, str, SearchOption.AllDirectories);
        }

        public IEnumerable<string> GetGenericBimFileList(string Category1, string Category2, string Category3)
        {
            string rfa_name = "";

            var lines = new List<string[]>();

            try
            {
                using (var sr = new StreamReader(AppConfig.GetInstance().RootFolder+ RESOURCE_PATH + @"\GenericModel.csv"))
                {
                    while (!sr.EndOfStream)
                    {
                        // Rows are split on plain commas with no quote handling, so a field that
                        // contains a comma shifts the later columns.
                        string[] line = sr.ReadLine().Split(',');

                        lines.Add(line);

                    }
                }
            }
            catch
            {
                // Any failure while opening or reading the CSV yields an empty list instead of an
                // exception, the same result as when no row matches.
                return new List<string>();
            }

            // The loop does not stop at the first match, so when several rows share all three
            // categories, the fourth column of the last one wins.
            foreach (string[] line in lines)
            {
                if (line[0] == Category1 && line[1] == Category2 && line[2] == Category3)
                {
                    rfa_name = line[3];
                }
            }

            // No matching row means no generic model.
            if (rfa_name == "")
            {
                return new List<string>();
            }
            // Only the file name without its extension is used, wrapped in '*', e.g. "Fan.rfa"
            // gives "*Fan*.rfa", which also matches longer names that contain Fan.
            return Directory.EnumerateFiles(AppConfig.GetInstance().RootFolder + GENERIC_MODEL_PATH, "*" + Path.GetFileNameWithoutExtension(rfa_name) + "*.rfa", SearchOption.AllDirectories);
        }

        public string SharedParameterFilePath()
        {
            return AppConfig.GetInstance().RootFolder + RESOURCE_PATH + @"\params.txt";
        }

        //単位変換
        public double UnitConvert_mmtofeet(double mm)
        {
            // 304.8 mm is exactly one international foot, so 1000 mm gives about 3.2808 ft;
            // UnitConvert_feettomm is the inverse.
            double convValue = mm / 304.8;
            return convValue;
        }

        public double UnitConvert_feettomm(double feet)
        {
            double convValue = feet * 304.8;
            return convValue;
        }

        public string Em2EnConvert(string text)
        {
            // Only full-width digits and full-width parentheses match, and full-width letters stay
            // as they are, e.g. "ＡＢ（１２）" becomes "ＡＢ(12)".
            var reg = new Regex("[０-９（）]");

            return reg.Replace(text, Replacer);
        }

        /// <summary>
        /// Every character the regex can match has an entry in dict, so the lookup cannot miss.
        /// </summary>
        static string Replacer(Match m) => new string(m.Value.Select(n => dict[n]).ToArray());

        static Dictionary<char, char> dict = new Dictionary<char, char>
        {
            { '０', '0' }, { '１', '1' }, { '２', '2' }, { '３', '3' }, { '４', '4' },
            { '５', '5' }, { '６', '6' }, { '７', '7' }, { '８', '8' }, { '９', '9' },
            { '（', '(' }, { '）', ')' }
        };
    }
}
