// Stand-in for UnityEngine.PlayerPrefs: values kept in a JSON file that the host names (Host.PlayerPrefsFile), written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Holds only int and string values, with no float or delete calls; Unity's PlayerPrefs also
    /// stores floats and has DeleteKey and DeleteAll.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        internal static string File { get; private set; }

        // (Re)load from the file, or start empty if there is none; null keeps values in memory only.
        internal static void Load(string file)
        {
            File = file;
            s_Values.Clear();
            if (file == null || !System.IO.File.Exists(file)) return;
            using JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(file));
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                JsonElement v = p.Value;
                string type = v.GetProperty("t").GetString();
                JsonElement val = v.GetProperty("v");
                s_Values[p.Name] = type == "i" ? (object)val.GetInt32() : val.GetString();
            }
        }

        public static void Save()
        {
            if (File == null) return;
            var data = new Dictionary<string, object>();
            foreach (var kv in s_Values)
                data[kv.Key] = new Dictionary<string, object> { ["t"] = kv.Value is int ? "i" : "s", ["v"] = kv.Value };
            string dir = Path.GetDirectoryName(Path.GetFullPath(File));
            Directory.CreateDirectory(dir);
            string tmp = File + ".tmp";
            System.IO.File.WriteAllText(tmp, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
            System.IO.File.Move(tmp, File, true);
        }

        public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void SetInt(string key, int value) { s_Values[key] = value; Save(); }
        public static void SetString(string key, string value) { s_Values[key] = value ?? ""; Save(); }
    }
}
