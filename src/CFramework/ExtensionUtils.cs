/*
 * Turns JSON text into plain objects with LitJson, then into typed models by reflection, and turns
 * string dictionaries into Unity form posts. JsonToDictionary and ConvertDic are meant to be
 * chained. The first yields nested dictionaries and lists whose leaves are long, double, string or
 * bool. The second coerces those leaves to each field's type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;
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
            // The result is null when the top-level JSON is an array or a scalar, because the as
            // cast fails.
            return ToObject(JsonMapper.ToObject(json)) as Dictionary<string, object>;
        }

        static object ToObject(JsonData data)
        {
            if (data == null)
            {
                return null;
            }
            if (data.IsObject)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (string key in data.Keys)
                {
                    dic[key] = ToObject(data[key]);
                }
                return dic;
            }
            if (data.IsArray)
            {
                List<object> list = new List<object>();
                for (int i = 0; i < data.Count; i++)
                {
                    list.Add(ToObject(data[i]));
                }
                return list;
            }
            if (data.IsString)
            {
                return (string)data;
            }
            if (data.IsInt)
            {
                // Widening int to long gives callers one integer type: JSON 5 becomes 5L whether
                // LitJson read it as int or long.
                return (long)(int)data;
            }
            if (data.IsLong)
            {
                return (long)data;
            }
            if (data.IsDouble)
            {
                return (double)data;
            }
            if (data.IsBoolean)
            {
                return (bool)data;
            }
            // A JSON null, or any kind not handled above, becomes null.
            return null;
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
                // A missing key or a null value leaves the field at its default; keys that match
                // no field are ignored.
                if (!dic.TryGetValue(field.Name, out value) || value == null)
                {
                    continue;
                }
                if (!field.FieldType.IsInstanceOfType(value))
                {
                    // A long 1 read into an int field becomes int 1; a string that can't convert,
                    // or a long too big for an int, makes ChangeType throw.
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
