// Stand-in for the engine's PlayerPrefs: values in memory, kept in a file in the persistent folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Prefs are escaped key=value lines in PlayerPrefs.txt, read on first use; unlike the engine,
    /// which writes on Save or at quit, every SetString rewrites the file at once.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string c_FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> s_Values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    string path = Path.Combine(Application.persistentDataPath, c_FileName);
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                s_Values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                sb.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value)).Append('\n');
            }
            File.WriteAllText(Path.Combine(Application.persistentDataPath, c_FileName), sb.ToString());
        }
    }
}
