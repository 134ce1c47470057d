/*
 * Stores an object in PlayerPrefs as a JSON object that maps each field name to its value, with
 * fields found by reflection. Deserialize builds the object through its parameterless constructor,
 * even a private one, and sets only the fields present in the JSON, so absent fields keep their
 * constructor defaults. A missing key, JSON that is not an object, or any failure while reading
 * gives default(T).
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// セーブデータをPlayerPrefsの文字列(JSON)で読み書きする。
/// 非公開フィールドも含め、インスタンスフィールドを全て保存する。
/// </summary>
public static class SerializeHelper
{
    public static void Serialize<T>(string key, T obj)
    {
        JsonObject json = new JsonObject();
        // Fields come from the runtime type, so a derived instance also stores its extra fields,
        // while Deserialize reads back only the fields of T.
        foreach (FieldInfo field in GetFields(obj.GetType()))
        {
            json[field.Name] = JsonSerializer.SerializeToNode(field.GetValue(obj), field.FieldType);
        }
        PlayerPrefs.SetString(key, json.ToJsonString());
    }

    /// <summary> 読み込み。保存されていなければnull </summary>
    public static T Deserialize<T>(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return default(T);
        }
        try
        {
            JsonObject json = JsonNode.Parse(PlayerPrefs.GetString(key)) as JsonObject;
            if (json == null)
            {
                return default(T);
            }
            T obj = (T)Activator.CreateInstance(typeof(T), true);
            foreach (FieldInfo field in GetFields(typeof(T)))
            {
                JsonNode node;
                if (json.TryGetPropertyValue(field.Name, out node))
                {
                    field.SetValue(obj, node == null ? null : node.Deserialize(field.FieldType));
                }
            }
            return obj;
        }
        catch (Exception e)
        {
            Debug.LogWarning("SerializeHelper: " + key + " unreadable: " + e.Message);
            return default(T);
        }
    }

    static FieldInfo[] GetFields(Type type)
    {
        return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }
}
