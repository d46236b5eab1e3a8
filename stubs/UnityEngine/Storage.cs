// Stand-in for Unity's PlayerPrefs, JsonUtility and Resources (engine: not rebuilt).
// PlayerPrefs live in <Folder>/playerprefs.json; Resources has no art, so each path gives a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string _folder = Environment.GetEnvironmentVariable("RACING_SAVE_DIR") ?? "save";
        private static Dictionary<string, string> _data;

        // The folder of the prefs file; setting it reloads from there.
        public static string Folder { get { return _folder; } set { _folder = value; _data = null; } }
        private static string FilePath { get { return Path.Combine(_folder, "playerprefs.json"); } }

        private static Dictionary<string, string> Data
        {
            get
            {
                if (_data == null)
                    _data = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return _data;
            }
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static string GetString(string key) { string v; return Data.TryGetValue(key, out v) ? v : ""; }
        /// <summary>
        /// Only Save writes the file here, whereas Unity also writes preferences on its own when
        /// the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Data[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }

    // Public (and [SerializeField]) fields of the object and of nested serializable classes/structs,
    // arrays and List<T> of those; properties, dictionaries and engine objects are skipped.
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) Write(w, obj, obj.GetType());
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            // Any type with a parameterless constructor is created here, engine objects included,
            // whereas Unity's FromJson refuses types derived from UnityEngine.Object such as
            // MonoBehaviour.
            object obj = Activator.CreateInstance(typeof(T));
            using (var doc = JsonDocument.Parse(json)) ReadFields(doc.RootElement, obj);
            return (T)obj;
        }

        private static IEnumerable<FieldInfo> Fields(Type t)
        {
            return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Supported(f.FieldType)
                    && (f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")));
        }

        private static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        private static bool Supported(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            Type e = ElementType(t);
            if (e != null) return ElementType(e) == null && Supported(e);
            // Fields whose type derives from Object are left out here, whereas Unity's JsonUtility
            // writes such references as instance IDs.
            return !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine");
        }

        private static void Write(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteRawValue(((float)v).ToString("R", CultureInfo.InvariantCulture));
            else if (t == typeof(double)) w.WriteRawValue(((double)v).ToString("R", CultureInfo.InvariantCulture));
            else if (t.IsPrimitive) w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (ElementType(t) != null)
            {
                w.WriteStartArray();
                if (v != null) foreach (var item in (IEnumerable)v) Write(w, item, ElementType(t));
                w.WriteEndArray();
            }
            else
            {
                v = v ?? Activator.CreateInstance(t);
                w.WriteStartObject();
                foreach (var f in Fields(t)) { w.WritePropertyName(f.Name); Write(w, f.GetValue(v), f.FieldType); }
                w.WriteEndObject();
            }
        }

        private static void ReadFields(JsonElement e, object obj)
        {
            foreach (var f in Fields(obj.GetType()))
            {
                JsonElement v;
                if (e.TryGetProperty(f.Name, out v)) f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj)));
            }
        }

        private static object Read(JsonElement v, Type t, object current)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : current;
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True;
            if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
            if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t.IsPrimitive) { long l; return Convert.ChangeType(v.TryGetInt64(out l) ? l : (long)v.GetDouble(), t, CultureInfo.InvariantCulture); }
            Type e = ElementType(t);
            if (e != null)
            {
                var items = v.EnumerateArray().Select(i => Read(i, e, null)).ToList();
                if (t.IsArray) { var a = Array.CreateInstance(e, items.Count); for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var i in items) list.Add(i);
                return list;
            }
            object obj = current ?? Activator.CreateInstance(t);
            ReadFields(v, obj);
            return obj;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        // A blank placeholder per path (cached): a GameObject is an inactive root with one child holding a mesh.
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            Object o;
            if (_cache.TryGetValue(key, out o) && o) return (T)o;
            // Every path gives an object here, even one with no asset behind it, whereas Unity's
            // Resources.Load returns null for a missing path.
            if (typeof(T) == typeof(GameObject))
            {
                var root = new GameObject(path);
                // Unity returns a prefab asset that belongs to no scene; here a new GameObject
                // stands in, and its inactive root keeps it out of activeInHierarchy checks such
                // as this stub's Raycast.
                root.SetActive(false);
                var child = new GameObject("Model");
                child.transform.SetParent(root.transform);
                child.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = path };
                child.AddComponent<MeshRenderer>();
                o = root;
            }
            else if (typeof(T).GetConstructor(Type.EmptyTypes) != null) { o = (T)Activator.CreateInstance(typeof(T)); o.name = path; }
            else return null;
            _cache[key] = o;
            return (T)o;
        }
    }
}
