// Stand-in for Boomlagoon.JSON (a small JSON library for Unity): one JSON value of any kind.
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public JsonObject Obj { get; private set; }
		public JSONArray Array { get; private set; }
		public bool Boolean { get; private set; }

		/// <summary>A null object makes a JSON null.</summary>
		public JSONValue(JsonObject obj)
		{
			Obj = obj;
			Type = obj == null ? JSONValueType.Null : JSONValueType.Object;
		}

		public JSONValue(JSONArray array)
		{
			Array = array;
			Type = array == null ? JSONValueType.Null : JSONValueType.Array;
		}

		public JSONValue(string str)
		{
			Str = str;
			Type = str == null ? JSONValueType.Null : JSONValueType.String;
		}

		public JSONValue(double number)
		{
			Number = number;
			Type = JSONValueType.Number;
		}

		public JSONValue(bool boolean)
		{
			Boolean = boolean;
			Type = JSONValueType.Boolean;
		}

		public static implicit operator JSONValue(string str) { return new JSONValue(str); }
		public static implicit operator JSONValue(bool boolean) { return new JSONValue(boolean); }
		public static implicit operator JSONValue(long number) { return new JSONValue((double)number); }
		public static implicit operator JSONValue(JsonObject obj) { return new JSONValue(obj); }
		public static implicit operator JSONValue(JSONArray array) { return new JSONValue(array); }

		internal static JSONValue FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return new JSONValue(JsonObject.FromElement(e));
				case JsonValueKind.Array: return new JSONValue(JSONArray.FromElement(e));
				case JsonValueKind.String: return new JSONValue(e.GetString());
				case JsonValueKind.Number: return new JSONValue(e.GetDouble());
				case JsonValueKind.True: return new JSONValue(true);
				case JsonValueKind.False: return new JSONValue(false);
				default: return new JSONValue((JsonObject)null);
			}
		}

		internal void WriteTo(Utf8JsonWriter w)
		{
			switch (Type)
			{
				case JSONValueType.Object: Obj.WriteTo(w); break;
				case JSONValueType.Array: Array.WriteTo(w); break;
				case JSONValueType.String: w.WriteStringValue(Str); break;
				case JSONValueType.Boolean: w.WriteBooleanValue(Boolean); break;
				case JSONValueType.Number:
					// Whole numbers are written without a fraction, as the long values they came from.
					if (Number == System.Math.Floor(Number) && System.Math.Abs(Number) < 9e15)
						w.WriteNumberValue((long)Number);
					else
						w.WriteNumberValue(Number);
					break;
				default: w.WriteNullValue(); break;
			}
		}
	}
}
