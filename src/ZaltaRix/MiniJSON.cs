/*
 * Converts parsed JSON into plain .NET values by walking the JsonDocument recursively. Objects
 * become dictionaries, arrays become lists, and numbers become long when they fit and double
 * otherwise.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace ZaltaRix.MiniJSON
{
	/// <summary>
	/// JSON text to Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool or
	/// null; null for text that is not JSON. The parsing is System.Text.Json's.
	/// </summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;

			try
			{
				// ToObject copies every string and number out, so nothing returned refers to the
				// document that is disposed here.
				using (JsonDocument document = JsonDocument.Parse(json))
					return ToObject(document.RootElement);
			}
			catch (JsonException)
			{
				// Only a JsonException is caught, so malformed text gives null instead of an
				// error.
				return null;
			}
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
					dic[property.Name] = ToObject(property.Value);
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(ToObject(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long value;
				// 12 becomes a long, while 1.5 or a value beyond the long range becomes a double.
				if (element.TryGetInt64(out value))
					return value;
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
