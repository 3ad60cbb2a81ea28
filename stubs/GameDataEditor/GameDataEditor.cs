// Stand-in for the Game Data Editor runtime (GDEDataManager, IGDEData, extension methods): the plug-in is not available here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public IGDEData(string key)
        {
            _key = key;
            Dictionary<string, object> dict;
            GDEDataManager.Get(key, out dict);
            LoadFromDict(key, dict);
        }

        public abstract Dictionary<string, object> SaveToDict();
        public abstract void UpdateCustomItems(bool rebuildKeyList);
        public abstract void LoadFromDict(string key, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string key);
    }

    public static class GDEDataManager
    {
        static Dictionary<string, Dictionary<string, object>> _data = new Dictionary<string, Dictionary<string, object>>();
        static Dictionary<string, List<string>> _schemaKeys = new Dictionary<string, List<string>>();

        public static void Init(string dataFileName)
        {
            _data.Clear();
            _schemaKeys.Clear();
            using (JsonDocument doc = JsonDocument.Parse(Resources.Load<TextAsset>(dataFileName).text))
            {
                foreach (JsonProperty item in doc.RootElement.EnumerateObject())
                {
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty field in item.Value.EnumerateObject())
                    {
                        dict[field.Name] = ToValue(field.Value);
                    }
                    _data[item.Name] = dict;
                    RegisterItem((string)dict["_gdeSchema"], item.Name);
                }
            }
        }

        static object ToValue(JsonElement e)
        {
            if (e.ValueKind == JsonValueKind.Number)
            {
                return e.GetDouble();
            }
            if (e.ValueKind != JsonValueKind.Array)
            {
                return e.GetString();
            }
            List<object> list = new List<object>();
            foreach (JsonElement x in e.EnumerateArray())
            {
                list.Add(ToValue(x));
            }
            return list;
        }

        internal static string SchemaOf(Type t)
        {
            string name = t.Name.Substring(3);
            return name.Substring(0, name.Length - 4);
        }

        public static void RegisterItem(string schema, string key)
        {
            List<string> keys;
            if (!_schemaKeys.TryGetValue(schema, out keys))
            {
                keys = new List<string>();
                _schemaKeys.Add(schema, keys);
            }
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            return _data.TryGetValue(key, out data);
        }

        public static List<T> GetAllItems<T>() where T : IGDEData
        {
            List<T> list = new List<T>();
            List<string> keys;
            if (_schemaKeys.TryGetValue(SchemaOf(typeof(T)), out keys))
            {
                foreach (string key in keys.ToArray())
                {
                    list.Add((T)Activator.CreateInstance(typeof(T), key));
                }
            }
            return list;
        }

        static string PrefKey(string key, string field)
        {
            return "GDE_" + key + "_" + field;
        }

        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(PrefKey(itemName, fieldName));
        }

        public static int GetInt(string key, string field, int defaultVal)
        {
            string k = PrefKey(key, field);
            return PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k) : defaultVal;
        }

        public static float GetFloat(string key, string field, float defaultVal)
        {
            string k = PrefKey(key, field);
            return PlayerPrefs.HasKey(k) ? PlayerPrefs.GetFloat(k) : defaultVal;
        }

        public static string GetString(string key, string field, string defaultVal)
        {
            string k = PrefKey(key, field);
            return PlayerPrefs.HasKey(k) ? PlayerPrefs.GetString(k) : defaultVal;
        }

        public static List<int> GetIntList(string key, string field, List<int> defaultVal)
        {
            string k = PrefKey(key, field);
            return PlayerPrefs.HasKey(k) ? JsonSerializer.Deserialize<List<int>>(PlayerPrefs.GetString(k)) : defaultVal;
        }

        public static List<float> GetFloatList(string key, string field, List<float> defaultVal)
        {
            string k = PrefKey(key, field);
            return PlayerPrefs.HasKey(k) ? JsonSerializer.Deserialize<List<float>>(PlayerPrefs.GetString(k)) : defaultVal;
        }

        public static void SetInt(string key, string field, int val)
        {
            PlayerPrefs.SetInt(PrefKey(key, field), val);
        }

        public static void SetFloat(string key, string field, float val)
        {
            PlayerPrefs.SetFloat(PrefKey(key, field), val);
        }

        public static void SetString(string key, string field, string val)
        {
            PlayerPrefs.SetString(PrefKey(key, field), val);
        }

        public static void SetIntList(string key, string field, List<int> val)
        {
            PlayerPrefs.SetString(PrefKey(key, field), JsonSerializer.Serialize(val));
        }

        public static void SetFloatList(string key, string field, List<float> val)
        {
            PlayerPrefs.SetString(PrefKey(key, field), JsonSerializer.Serialize(val));
        }
    }

    public static class GDEExtensionMethods
    {
        public static string SchemaName<T>(this T data) where T : IGDEData
        {
            return GDEDataManager.SchemaOf(data.GetType());
        }

        public static void Merge<TKey, TValue>(this Dictionary<TKey, TValue> dict, params Dictionary<TKey, TValue>[] others)
        {
            dict.Merge(false, others);
        }

        public static void Merge<TKey, TValue>(this Dictionary<TKey, TValue> dict, bool overwriteKeys, params Dictionary<TKey, TValue>[] others)
        {
            foreach (Dictionary<TKey, TValue> other in others)
            {
                foreach (KeyValuePair<TKey, TValue> pair in other)
                {
                    if (overwriteKeys || !dict.ContainsKey(pair.Key))
                    {
                        dict[pair.Key] = pair.Value;
                    }
                }
            }
        }

        public static Dictionary<string, object> ToGDEDict<T>(this T val, string key)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(key, val);
            return dict;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            object o;
            bool found = dict.TryGetValue(key, out o);
            value = found ? Convert.ToInt32(o) : 0;
            return found;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            object o;
            bool found = dict.TryGetValue(key, out o);
            value = found ? Convert.ToSingle(o) : 0f;
            return found;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            object o;
            bool found = dict.TryGetValue(key, out o);
            value = found ? (string)o : null;
            return found;
        }

        public static bool TryGetIntList(this Dictionary<string, object> dict, string key, out List<int> value)
        {
            object o;
            value = new List<int>();
            if (!dict.TryGetValue(key, out o))
            {
                return false;
            }
            foreach (object x in (IList)o)
            {
                value.Add(Convert.ToInt32(x));
            }
            return true;
        }

        public static bool TryGetFloatList(this Dictionary<string, object> dict, string key, out List<float> value)
        {
            object o;
            value = new List<float>();
            if (!dict.TryGetValue(key, out o))
            {
                return false;
            }
            foreach (object x in (IList)o)
            {
                value.Add(Convert.ToSingle(x));
            }
            return true;
        }
    }
}
