using System;
using System.IO;
using FendeNor.Utils;

namespace ZenbeDor.Common
{
    /// <summary>
    /// The one place that names the program's files: the INI file (ZenbeDor.ini) and the
    /// SQLite database (ZenbeDor.db), both beside the program. Tests point both elsewhere.
    /// </summary>
    public class AppSettings
    {
        public static IniFile Ini = new IniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenbeDor.ini"));

        public static string DbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenbeDor.db");
    }
}
