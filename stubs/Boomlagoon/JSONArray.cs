// Stand-in for Boomlagoon.JSON (a small JSON library for Unity): a JSON array.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		private readonly List<JSONValue> values = new List<JSONValue>();

		public void Add(JSONValue value)
		{
			values.Add(value);
		}

		public IEnumerator<JSONValue> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return values.GetEnumerator(); }

		internal static JSONArray FromElement(JsonElement e)
		{
			JSONArray array = new JSONArray();
			foreach (JsonElement item in e.EnumerateArray())
				array.Add(JSONValue.FromElement(item));
			return array;
		}

		internal void WriteTo(Utf8JsonWriter w)
		{
			w.WriteStartArray();
			foreach (JSONValue v in values)
				v.WriteTo(w);
			w.WriteEndArray();
		}
	}
}
