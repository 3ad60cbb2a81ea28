/*
 * Persists values in Unity PlayerPrefs. Ints and strings are stored directly, while classes,
 * dictionaries and lists are stored as JSON strings via System.Text.Json. A read falls back to the
 * given default only when the key is absent; a stored value is always deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

public static class PlayerPrefEx
{
    // TowerData has no parameterless constructor: fields are filled from the JSON
    static readonly JsonSerializerOptions _options = new JsonSerializerOptions
    {
        IncludeFields = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver
        {
            Modifiers =
            {
                ti =>
                {
                    // For a reference type without a parameterless constructor, the object is
                    // created uninitialized, so no constructor runs and fields stay zero or null
                    // until the JSON fills them. IncludeFields lets public fields be written and
                    // read, not just properties.
                    if (ti.Kind == JsonTypeInfoKind.Object && !ti.Type.IsValueType && ti.Type.GetConstructor(Type.EmptyTypes) == null)
                        ti.CreateObject = () => RuntimeHelpers.GetUninitializedObject(ti.Type);
                }
            }
        }
    };

    public static string getPrefVersion()
    {
        // Reads the first row of the game version table.
        return DBLoader.gameVersionDts[0].GameVer;
    }

    public static void setInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int getInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void setString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string getString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void setClass<T>(string key, T value)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(value, _options));
    }

    public static T getClass<T>(string key, T defaultValue)
    {
        // A present key skips the default entirely, even when the stored text deserializes to an
        // empty or partial object.
        if (!PlayerPrefs.HasKey(key))
            return defaultValue;
        return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(key), _options);
    }

    public static void setDic<TKey, TValue>(string key, Dictionary<TKey, TValue> dic)
    {
        setClass(key, dic);
    }

    public static Dictionary<TKey, TValue> getDic<TKey, TValue>(string key)
    {
        // Each call builds a fresh empty dictionary as the default, so callers never share one.
        return getClass(key, new Dictionary<TKey, TValue>());
    }

    public static void setList<T>(string key, List<T> list)
    {
        setClass(key, list);
    }

    public static List<T> getList<T>(string key)
    {
        return getClass(key, new List<T>());
    }
}
