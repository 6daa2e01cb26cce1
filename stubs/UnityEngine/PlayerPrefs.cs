// Engine stand-in: UnityEngine.PlayerPrefs (kept in "playerprefs.txt" in the data folder).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        private static string FilePath => Path.Combine(Host.DataPath, "playerprefs.txt");

        /// <summary>
        /// Lines "key\ttype\tvalue" (type i, f or s; tabs and line breaks in strings escaped).
        /// </summary>
        internal static void Load()
        {
            _values.Clear();
            if (File.Exists(FilePath))
            {
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var parts = line.Split('\t');
                    _values[Unescape(parts[0])] = parts[1] + Unescape(parts[2]);
                }
            }
        }

        public static void Save()
        {
            if (Host.DataPath != null)
            {
                File.WriteAllLines(FilePath, _values.Select(p => Escape(p.Key) + "\t" + p.Value[0] + "\t" + Escape(p.Value.Substring(1))));
            }
        }

        private static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s) => s.Replace("\\\\", "\u0001").Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\r", "\r").Replace("\u0001", "\\");

        private static void Set(string key, char type, string value)
        {
            _values[key] = type + value;
            // Each set here rewrites the whole file at once, while Unity keeps changes in memory
            // until Save is called or the application quits normally.
            Save();
        }

        private static string Get(string key, char type) => _values.TryGetValue(key, out var v) && v[0] == type ? v.Substring(1) : null;

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key, int defaultValue = 0)
        {
            var v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
    }
}
