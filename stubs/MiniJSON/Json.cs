// Stand-in for MiniJSON: Json.Serialize/Deserialize handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// Objects come back as Dictionary<string, object>, arrays as List<object>, integers as long, other numbers as double.
		public static object Deserialize(string json)
		{
			if (json == null) {
				return null;
			}
			// Empty text makes JsonDocument.Parse throw a JsonException here, where MiniJSON
			// returns null for it.
			using (var document = JsonDocument.Parse(json)) {
				return Read(document.RootElement);
			}
		}

		static object Read(JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				var dict = new Dictionary<string, object>();
				foreach (var property in element.EnumerateObject()) {
					dict[property.Name] = Read(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (var item in element.EnumerateArray()) {
					list.Add(Read(item));
				}
				return list;
			case JsonValueKind.String: return element.GetString();
			case JsonValueKind.Number:
				long integer;
				return element.TryGetInt64(out integer) ? (object)integer : element.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}

		/// Dictionaries (keys by ToString), lists, strings, bools, numbers and null; anything else as its ToString string.
		public static string Serialize(object obj)
		{
			var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping })) {
				Write(writer, obj);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter writer, object value)
		{
			if (value == null) {
				writer.WriteNullValue();
			} else if (value is string || value is char) {
				writer.WriteStringValue(value.ToString());
			} else if (value is bool) {
				writer.WriteBooleanValue((bool)value);
			} else if (value is IDictionary) {
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value) {
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			} else if (value is IList) {
				writer.WriteStartArray();
				foreach (var item in (IList)value) {
					Write(writer, item);
				}
				writer.WriteEndArray();
			} else if (value is float) {
				writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture));
			} else if (value is double || value is decimal) {
				writer.WriteRawValue(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
			} else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong) {
				writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
			} else {
				writer.WriteStringValue(value.ToString());
			}
		}
	}
}
