// Stand-in for Boomlagoon.JSON (a small JSON library for Unity): a JSON object, keys in insertion order, text read and written by System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JsonObject
	{
		private readonly List<string> keys = new List<string>();
		private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		/// <summary>Null for null or malformed text, or text whose top level is not an object.</summary>
		public static JsonObject Parse(string text)
		{
			if (text == null)
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(text))
					return doc.RootElement.ValueKind == JsonValueKind.Object ? FromElement(doc.RootElement) : null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>Adds the key, or replaces its value in place if it is already there.</summary>
		public void Add(string key, JSONValue value)
		{
			if (!values.ContainsKey(key))
				keys.Add(key);
			values[key] = value;
		}

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		private JSONValue Get(string key, JSONValueType type)
		{
			JSONValue v;
			return values.TryGetValue(key, out v) && v.Type == type ? v : null;
		}

		public string GetString(string key) { JSONValue v = Get(key, JSONValueType.String); return v == null ? "" : v.Str; }
		public long GetLong(string key) { JSONValue v = Get(key, JSONValueType.Number); return v == null ? 0 : (long)v.Number; }
		public bool GetBoolean(string key) { JSONValue v = Get(key, JSONValueType.Boolean); return v != null && v.Boolean; }
		public JSONArray GetArray(string key) { JSONValue v = Get(key, JSONValueType.Array); return v == null ? null : v.Array; }

		public override string ToString()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
					WriteTo(w);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		internal static JsonObject FromElement(JsonElement e)
		{
			JsonObject obj = new JsonObject();
			foreach (JsonProperty p in e.EnumerateObject())
				obj.Add(p.Name, JSONValue.FromElement(p.Value));
			return obj;
		}

		internal void WriteTo(Utf8JsonWriter w)
		{
			w.WriteStartObject();
			foreach (string key in keys)
			{
				w.WritePropertyName(key);
				values[key].WriteTo(w);
			}
			w.WriteEndObject();
		}
	}
}
