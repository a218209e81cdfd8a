// Stand-in for UnityEngine.JsonUtility (FromJson) and PlayerPrefs (a JSON file under persistentDataPath).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>Fills the public serialised fields that the JSON names: numbers, strings, bools,
        /// enums, [Serializable] classes, arrays and lists; other keys are ignored, missing ones keep their defaults.</summary>
        public static T FromJson<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return (T)Fill(typeof(T), doc.RootElement, Activator.CreateInstance(typeof(T), true));
        }

        static object Fill(Type t, JsonElement e, object into)
        {
            if (e.ValueKind != JsonValueKind.Object) return into;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                JsonElement v;
                // Only public fields are filled here. Unity's JsonUtility also fills non-public
                // fields marked SerializeField, and this stub leaves those at their defaults.
                if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !f.IsPublic || !e.TryGetProperty(f.Name, out v)) continue;
                if (Serialisable(f.FieldType)) f.SetValue(into, Value(f.FieldType, v, f.GetValue(into)));
            }
            return into;
        }

        static bool Serialisable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialisable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialisable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }

        static object Value(Type t, JsonElement v, object old)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType || t == typeof(string) ? old : Activator.CreateInstance(t, true);
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False ? v.GetBoolean() : old;
            if (t.IsPrimitive || t.IsEnum)
            {
                double d;
                string s = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return old;
                return t.IsEnum ? Enum.ToObject(t, (long)d) : Convert.ChangeType(t == typeof(float) || t == typeof(double) ? d : Math.Truncate(d), t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray || t.IsGenericType)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                if (v.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement item in v.EnumerateArray()) list.Add(Value(et, item, et.IsValueType ? Activator.CreateInstance(et) : null));
                if (!t.IsArray) return list;
                Array a = Array.CreateInstance(et, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            return Fill(t, v, old ?? Activator.CreateInstance(t, true));
        }
    }

    public static class PlayerPrefs
    {
        static JsonObject prefs;
        static string loadedFrom;

        // the file of the current persistentDataPath: {"key": {"string": value}}
        static JsonObject All
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (prefs == null || loadedFrom != file)
                {
                    prefs = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new JsonObject();
                    loadedFrom = file;
                }
                return prefs;
            }
        }

        static T Get<T>(string kind, string key, T defaultValue)
        {
            JsonNode n = All[key];
            return n != null && n[kind] != null ? n[kind].GetValue<T>() : defaultValue;
        }

        static void Set(string kind, string key, JsonNode value)
        {
            All[key] = new JsonObject { [kind] = value };
            // Each set writes the file at once. Unity's PlayerPrefs keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static string GetString(string key, string defaultValue = "") { return Get("string", key, defaultValue); }
        public static void SetString(string key, string value) { Set("string", key, value); }
        public static bool HasKey(string key) { return All.ContainsKey(key); }

        public static void Save()
        {
            string json = All.ToJsonString();
            File.WriteAllText(loadedFrom, json);
        }
    }
}
