// Stand-in for the MiniJSON library (its source is not here): Deserialize and Serialize, handing on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Objects become Dictionary<string, object>, arrays List<object>, whole numbers long,
		// other numbers double; text that is not JSON answers null, as MiniJSON does.
		public static object Deserialize(string json)
		{
			if (json == null) {
				return null;
			}
			try {
				// JsonDocument.Parse allows at most 64 levels of nesting by default and throws
				// past that, so deeper text answers null through the catch; MiniJSON's parser sets
				// no such limit.
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					return ToObject(doc.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream()) {
				// Text outside ASCII stays as it is, as MiniJSON writes it.
				JsonWriterOptions options = new JsonWriterOptions();
				options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options)) {
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject()) {
					dict[property.Name] = ToObject(property.Value);
				}
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) {
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long whole;
				if (element.TryGetInt64(out whole)) {
					return whole;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		private static void Write(Utf8JsonWriter writer, object obj)
		{
			if (obj == null) {
				writer.WriteNullValue();
			} else if (obj is string) {
				writer.WriteStringValue((string)obj);
			} else if (obj is bool) {
				writer.WriteBooleanValue((bool)obj);
			} else if (obj is IDictionary) {
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)obj) {
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			} else if (obj is IList) {
				writer.WriteStartArray();
				foreach (object item in (IList)obj) {
					Write(writer, item);
				}
				writer.WriteEndArray();
			} else if (obj is float) {
				writer.WriteNumberValue((float)obj);
			} else if (obj is double) {
				writer.WriteNumberValue((double)obj);
			} else if (obj is decimal) {
				writer.WriteNumberValue((decimal)obj);
			} else if (obj is ulong) {
				writer.WriteNumberValue((ulong)obj);
			} else if (obj is sbyte || obj is byte || obj is short || obj is ushort || obj is int || obj is uint || obj is long) {
				writer.WriteNumberValue(Convert.ToInt64(obj));
			} else {
				writer.WriteStringValue(obj.ToString());
			}
		}
	}
}
