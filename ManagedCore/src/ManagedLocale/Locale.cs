using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace ManagedLocale
{
    /// <summary>
    /// The program's string table. The table is the plain data file Locale.txt beside this
    /// assembly: one entry a line, the key, a tab, then the text ("\n" in the text stands for a
    /// line break); empty lines and lines starting with '#' are skipped. A key the table does not
    /// hold gives the default the caller passed, else the key itself.
    /// </summary>
    public static class Locale
    {
        public const string TABLE_FILENAME = "Locale.txt";

        private static Dictionary<string, string> mTable;

        public static string PathSeparator
        {
            get { return @"\"; }
        }

        public static string LoadString(string key)
        {
            return LoadString(key, key);
        }

        public static string LoadString(int key)
        {
            return LoadString(key.ToString(CultureInfo.InvariantCulture));
        }

        public static string LoadString(int key, string defaultText)
        {
            return LoadString(key.ToString(CultureInfo.InvariantCulture), defaultText);
        }

        public static string LoadString(string key, string defaultText)
        {
            string text;
            if (key != null && Table.TryGetValue(key, out text))
            {
                return text;
            }
            return defaultText;
        }

        public static string FormatString(string key, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, LoadString(key), args);
        }

        private static Dictionary<string, string> Table
        {
            get
            {
                if (mTable == null)
                {
                    string path = Path.Combine(Path.GetDirectoryName(typeof(Locale).Assembly.Location), TABLE_FILENAME);
                    mTable = File.Exists(path) ? Read(File.ReadAllLines(path)) : new Dictionary<string, string>();
                }
                return mTable;
            }
        }

        internal static Dictionary<string, string> Read(IEnumerable<string> lines)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                int tab = line.IndexOf('\t');
                if (line.Length == 0 || line[0] == '#' || tab <= 0)
                {
                    continue;
                }
                table[line.Substring(0, tab)] = line.Substring(tab + 1).Replace(@"\n", Environment.NewLine);
            }
            return table;
        }
    }
}
