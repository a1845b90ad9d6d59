// Stands in for UnityEngine.PlayerPrefs: small settings kept between runs in one XML file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static string s_Path;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
        }

        /// <summary>The file the settings live in: LANVOTRA_PREFS if set, else prefs.xml in the user's
        /// application-data folder; tests point it at a folder of their own. Setting it drops what was
        /// read from the old file unsaved.</summary>
        public static string FilePath
        {
            get
            {
                // Settings live in an XML file here. Unity keeps them in the platform's own store,
                // such as the registry on Windows.
                return s_Path ?? (s_Path = Environment.GetEnvironmentVariable("LANVOTRA_PREFS") is string env && env.Length > 0
                    ? env
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanvoTra", "prefs.xml"));
            }
            set { s_Path = value; s_Values = null; }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (XElement e in XDocument.Load(FilePath).Root.Elements("pref"))
                    {
                        string type = (string)e.Attribute("type"), v = e.Value;
                        s_Values[(string)e.Attribute("name")] = type == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : type == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>Writes the file (also done when the process exits).</summary>
        public static void Save()
        {
            if (s_Values == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            new XDocument(new XElement("unity_prefs", s_Values.Select(p => new XElement("pref",
                new XAttribute("name", p.Key),
                new XAttribute("type", p.Value is int ? "int" : p.Value is float ? "float" : "string"),
                Convert.ToString(p.Value, CultureInfo.InvariantCulture))))).Save(FilePath);
        }
    }
}
