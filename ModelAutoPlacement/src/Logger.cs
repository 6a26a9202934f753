using System;
using System.IO;

namespace ModelAutoPlacement
{
    /// <summary>
    /// Appends a dated line with each exception to the log file, making its folder when needed.
    /// </summary>
    public class Logger
    {
        private readonly string path;

        public Logger(string path)
        {
            this.path = path;
        }

        public void Error(Exception ex)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss} [ERROR] {ex}{Environment.NewLine}");
        }
    }
}
