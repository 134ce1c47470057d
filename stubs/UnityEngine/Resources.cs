// Stand-in for UnityEngine.Resources and TextAsset: loads from the folder the host names (text files, placeholder WAV sounds, ScriptableObjects from JSON).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Assets come straight from disk files matched by name with any extension, a WAV giving an
    /// AudioClip made from its length alone; Unity reads them from its prebuilt asset data.
    /// </summary>
    public class TextAsset : Object
    {
        internal TextAsset(byte[] data) { text = Encoding.UTF8.GetString(data); }
        public string text { get; }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml" };
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (s_Cache.TryGetValue((path, type), out Object cached) && cached != null) return cached;
            Object o = LoadFile(path, type);
            if (o != null) s_Cache[(path, type)] = o;
            return o;
        }

        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Material)) return (T)(Object)new Material(Shader.Find("Sprites/Default")) { name = Path.GetFileNameWithoutExtension(path) };
            // Only Material requests get an object here; other types give null, where Unity
            // returns its built-in fonts, meshes and others.
            return null;
        }

        static Object LoadFile(string path, Type type)
        {
            string full = Path.Combine(Host.ResourcesFolder ?? "", path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject))
                {
                    if (ext != ".json") continue;
                    var so = ScriptableObject.CreateInstance(type);
                    so.name = name;
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                        Fill(so, doc.RootElement, 0);
                    return so;
                }
                if (ext == ".wav" && type.IsAssignableFrom(typeof(AudioClip)))
                    return AudioClip.Create(name, WavLength(File.ReadAllBytes(file)));
                if (Array.IndexOf(TextExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            return null;
        }

        // Data bytes / byte rate, from the RIFF header.
        static float WavLength(byte[] b)
        {
            if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF") return 0f;
            int byteRate = 0, pos = 12;
            while (pos + 8 <= b.Length)
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt " && pos + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, pos + 16);
                if (id == "data") return byteRate > 0 ? (float)Math.Min(size, b.Length - pos - 8) / byteRate : 0f;
                pos += 8 + size + (size & 1);
            }
            return 0f;
        }

        // The object's serialized fields (public and [SerializeField], base classes too) from a JSON object of their names.
        static void Fill(object o, JsonElement json, int depth)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            foreach (FieldInfo f in Engine.SerializedFields(o.GetType()))
                if (json.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(o, Convert(v, f.FieldType, depth));
            Engine.FillSerializedDefaults(o);
        }

        static object Convert(JsonElement v, Type t, int depth)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
            if (t == typeof(Vector3)) return new Vector3(F(v, "x"), F(v, "y"), F(v, "z"));
            if (t == typeof(Vector2)) return new Vector2(F(v, "x"), F(v, "y"));
            if (t == typeof(Color)) return new Color(F(v, "r"), F(v, "g"), F(v, "b"), v.TryGetProperty("a", out _) ? F(v, "a") : 1f);
            // References to engine objects always come out null here; Unity's serialized assets
            // resolve them to the referenced objects.
            if (typeof(Object).IsAssignableFrom(t)) return null;
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray()) a.SetValue(Convert(e, et, depth + 1), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, et, depth + 1));
                return list;
            }
            // Nesting of plain classes is cut off after eight levels here, leaving null or a
            // default; Unity's serializer allows ten.
            if (Engine.IsSerializableClass(t) && depth < 8)
            {
                object n = Engine.NewInstance(t);
                Fill(n, v, depth + 1);
                return n;
            }
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        static float F(JsonElement v, string name) => v.TryGetProperty(name, out JsonElement e) ? e.GetSingle() : 0f;
    }
}
