using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace CFramework
{
    public static class ExtensionUtils
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double.
        /// </summary>
        public static Dictionary<string, object> JsonToDictionary(this string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToObject(doc.RootElement) as Dictionary<string, object>;
            }
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        dic[property.Name] = ToObject(property.Value);
                    }
                    return dic;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (element.TryGetInt64(out l))
                    {
                        return l;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills T's public fields from the keys of the same name.
        /// </summary>
        public static T ConvertDic<T>(this Dictionary<string, object> dic) where T : new()
        {
            T model = new T();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value;
                if (!dic.TryGetValue(field.Name, out value) || value == null)
                {
                    continue;
                }
                if (!field.FieldType.IsInstanceOfType(value))
                {
                    value = Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
                }
                field.SetValue(model, value);
            }
            return model;
        }

        public static WWWForm DicConvertToWWWForm(this Dictionary<string, string> dic)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> pair in dic)
            {
                form.AddField(pair.Key, pair.Value);
            }
            return form;
        }
    }
}
