// Stand-in for Unity's PlayerPrefs: key/value saves in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string File
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(File))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            // All values are kept as text, so GetString on a key set by SetInt returns its digits,
            // where Unity would return the default.
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        /// <summary>
        /// Only this call writes the file; Unity also saves automatically when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
        }
    }
}
