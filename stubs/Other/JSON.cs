// Stand-in for the global `JSON` class the game parses all its documents with (the library itself is not
// in the first commit). It hands on to Newtonsoft.Json: a JSON wraps a JToken.
//  - new JSON(text) / (JSON)text parse; empty text is an empty object; bad text throws FormatException.
//  - json["k"] and json[i] give the child (null when the key is missing), chainable: root["a"]["b"].
//  - ToString() gives JSON text, so a string value keeps its quotes: json["k"].ToString() == "\"v\"";
//    (string)json["k"] gives the raw value ("v"; numbers and booleans as written; null for null).
//  - Count (array items or object pairs), CountofObjectArray (object pairs), GetJsonObjectAtIndex(i),
//    ContainsKey, Add, foreach over array items (or object values) as JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSON : IEnumerable
{
    readonly JToken m_Token;

    public JSON(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            m_Token = new JObject();
            return;
        }
        try
        {
            // Dates and decimals stay as written: the game compares and splits the text it gets back.
            using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
            {
                m_Token = JToken.ReadFrom(reader);
                while (reader.Read())
                    if (reader.TokenType != JsonToken.Comment) throw new JsonReaderException("Additional text after the JSON value.");
            }
        }
        catch (JsonException e)
        {
            throw new FormatException("Not JSON: " + e.Message, e);
        }
    }

    JSON(JToken token) { m_Token = token ?? JValue.CreateNull(); }

    static JSON Wrap(JToken token) { return token == null ? null : new JSON(token); }

    static JToken ToToken(object value)
    {
        if (value is JSON j) return j.m_Token.DeepClone();
        if (value is JToken t) return t;
        return value == null ? JValue.CreateNull() : JToken.FromObject(value);
    }

    /// <summary>The value of <paramref name="key"/> (null if missing or if this is not an object); setting replaces or adds it.</summary>
    public JSON this[string key]
    {
        get { return m_Token is JObject o ? Wrap(o[key]) : null; }
        set { ((JObject)m_Token)[key] = ToToken(value); }
    }

    /// <summary>The item at <paramref name="index"/> of an array.</summary>
    public JSON this[int index]
    {
        get
        {
            if (m_Token is JArray a) return Wrap(a[index]);
            throw new FormatException("JSON value is not an array: " + ToString());
        }
    }

    public bool ContainsKey(string key) { return m_Token is JObject o && o.ContainsKey(key); }

    /// <summary>Adds a pair to an object (a string is stored as a string value); an existing key throws, as Dictionary.Add does.</summary>
    public void Add(string key, object value) { ((JObject)m_Token).Add(key, ToToken(value)); }

    /// <summary>Items of an array, pairs of an object, 0 for a plain value.</summary>
    public int Count
    {
        get
        {
            if (m_Token is JArray a) return a.Count;
            if (m_Token is JObject o) return o.Count;
            return 0;
        }
    }

    /// <summary>Number of key/value pairs of an object.</summary>
    public int CountofObjectArray { get { return m_Token is JObject o ? o.Count : 0; } }

    /// <summary>The index-th key/value pair of an object, in document order.</summary>
    public KeyValuePair<string, JSON> GetJsonObjectAtIndex(int index)
    {
        JProperty p = ((JObject)m_Token).Properties().ElementAt(index);
        return new KeyValuePair<string, JSON>(p.Name, Wrap(p.Value));
    }

    public IEnumerator GetEnumerator()
    {
        if (m_Token is JArray a) return a.Select(t => Wrap(t)).ToList().GetEnumerator();
        if (m_Token is JObject o) return o.Properties().Select(p => Wrap(p.Value)).ToList().GetEnumerator();
        return Enumerable.Empty<JSON>().GetEnumerator();
    }

    /// <summary>JSON text (compact): string values keep their quotes.</summary>
    public override string ToString() { return m_Token.ToString(Formatting.None); }

    /// <summary>The raw value: a string without quotes, a number or boolean as written, JSON text for an object or array.</summary>
    public static explicit operator string(JSON j)
    {
        if (j == null) return null;
        JToken t = j.m_Token;
        if (t.Type == JTokenType.Null || t.Type == JTokenType.Undefined) return null;
        return t.Type == JTokenType.String ? (string)t : t.ToString(Formatting.None);
    }

    public static explicit operator JSON(string text) { return text == null ? null : new JSON(text); }
    public static explicit operator int(JSON j) { return int.Parse((string)j, NumberStyles.Integer, CultureInfo.InvariantCulture); }
    public static explicit operator float(JSON j) { return float.Parse((string)j, NumberStyles.Float, CultureInfo.InvariantCulture); }
    public static explicit operator bool(JSON j) { return bool.Parse((string)j); }
}
