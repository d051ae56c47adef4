using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Boomlagoon.JSON;
using UnityEngine;
using Random = UnityEngine.Random;

public static class Utils {
    public static DateTime UnixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Writes every character above 127 as a \uXXXX escape. Null and "" come back unchanged.
    /// </summary>
    public static string EncodeNonAsciiCharacters(string value) {
        if (value == null)
            return null;

        StringBuilder sb = new StringBuilder();
        foreach (char c in value) {
            if (c > 127)
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
                sb.Append(c);
        }
        return sb.ToString();
    }

    public static string DecodeEncodedNonAsciiCharacters(string value) {
        if (value == null)
            return null;

        return Regex.Replace(value, @"\\u(?<Value>[a-fA-F0-9]{4})",
            m => ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
    }

    /// <summary>
    /// Reads an enum stored by name, as CellConfig does: an empty or unknown name keeps value, and
    /// an unknown one logs an error.
    /// </summary>
    public static T ReadEnum<T>(JsonObject source, string key, T value) where T : struct {
        try {
            string val = DecodeEncodedNonAsciiCharacters(source.GetString(key));

            if (val != string.Empty)
                value = (T)Enum.Parse(typeof(T), val);
        }
        catch (Exception e) {
            Debug.LogError("Enum parse error " + e);
        }
        return value;
    }

    /// <summary>
    /// Null entries are written as JSON nulls, as in Row, so positions survive a round trip.
    /// </summary>
    public static JSONArray WriteList<T>(List<T> list, Func<T, JsonObject> write) where T : class {
        JSONArray array = new JSONArray();
        foreach (T item in list)
            array.Add(item != null ? new JSONValue(write(item)) : new JSONValue((JsonObject)null));
        return array;
    }

    /// <summary>
    /// A missing array reads as an empty list.
    /// </summary>
    public static List<T> ReadList<T>(JSONArray array, Func<JsonObject, T> read) {
        List<T> list = new List<T>();
        if (array != null) {
            foreach (JSONValue value in array)
                list.Add(read(value.Obj));
        }
        return list;
    }

    public static string LimitLength(string value, int maxLength) {
        if (value == null || value.Length <= maxLength)
            return value;
        return value.Substring(0, maxLength);
    }

    /// <summary>
    /// Fisher-Yates in place; Random.Range excludes its upper bound.
    /// </summary>
    public static void Shuffle<T>(List<T> list) {
        for (int i = list.Count - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    /// <summary>
    /// True on the frame the key goes down while the held modifiers are exactly the ones asked for.
    /// </summary>
    public static bool GetKeyDown(KeyCode key, bool shift = false, bool control = false, bool alt = false) {
        return Input.GetKeyDown(key) &&
               (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) == shift &&
               (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) == control &&
               (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) == alt;
    }
}

public static class ArrayExtensions {
    public static T GetRandomArrayElement<T>(this T[] array) {
        return array[Random.Range(0, array.Length)];
    }
}
