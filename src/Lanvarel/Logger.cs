using System;
using System.IO;

namespace Lanvarel
{
    /// <summary>
    /// Writes each exchange with a register to a log file in the temporary folder while Enabled is
    /// set.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();

        public static bool Enabled { get; set; }

        public static string FileName
        {
            get { return Path.Combine(Path.GetTempPath(), "Lanvarel.alpha400Net.log"); }
        }

        public static void Write(string format, params object[] args)
        {
            if (!Enabled)
                return;
            lock (sync)
            {
                File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + string.Format(format, args) + Environment.NewLine);
            }
        }
    }
}
