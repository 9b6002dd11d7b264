// Stand-in for the PreviewLabs PlayerPrefs plugin (outside code): a key-value store kept in memory
// and written to PreviewLabsPlayerPrefs.txt in the data folder by Flush and when the application quits.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                Application.quitting += Flush;
                return values;
            }
        }

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PreviewLabsPlayerPrefs.txt"); } }
        static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }
        static float ToFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        static string Text(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        public static int GetInt(string key, int defaultValue) { var v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue) { var v = Get(key); return v == null ? defaultValue : ToFloat(v); }
        public static void SetFloat(string key, float value) { Values[key] = Text(value); }
        public static bool GetBool(string key, bool defaultValue) { var v = Get(key); return v == null ? defaultValue : v == "True"; }
        public static void SetBool(string key, bool value) { Values[key] = value ? "True" : "False"; }
        public static Color GetColor(string key, Color defaultValue)
        {
            var v = Get(key);
            if (v == null) return defaultValue;
            var p = v.Split(',');
            return new Color(ToFloat(p[0]), ToFloat(p[1]), ToFloat(p[2]), ToFloat(p[3]));
        }
        public static void SetColor(string key, Color value) { Values[key] = Text(value.r) + "," + Text(value.g) + "," + Text(value.b) + "," + Text(value.a); }

        public static void Flush()
        {
            if (values == null) return;
            Directory.CreateDirectory(Engine.DataPath);
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
