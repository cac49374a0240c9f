// Stand-in for JSONObject, a Unity JSON library that no registry serves: the text is parsed by
// System.Text.Json and kept as a tree of JSONObjects.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	readonly JsonElement element;
	readonly Dictionary<string, JSONObject> fields;
	readonly List<JSONObject> items;
	public string str;
	public float n;

	/// <summary>Text that isn't JSON gives a null object.</summary>
	public JSONObject(string text) : this(Parse(text)) { }

	JSONObject(JsonElement element)
	{
		this.element = element;
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				fields = new Dictionary<string, JSONObject>();
				foreach (JsonProperty p in element.EnumerateObject()) fields[p.Name] = new JSONObject(p.Value);
				break;
			case JsonValueKind.Array:
				items = element.EnumerateArray().Select(e => new JSONObject(e)).ToList();
				break;
			case JsonValueKind.String:
				str = element.GetString();
				break;
			case JsonValueKind.Number:
				n = element.GetSingle();
				break;
		}
	}

	static JsonElement Parse(string text)
	{
		try
		{
			return JsonDocument.Parse(text).RootElement;
		}
		catch (JsonException)
		{
			return default(JsonElement);
		}
	}

	/// <summary>The field, or null when absent or when this is not an object.</summary>
	public JSONObject this[string key] { get { return fields != null && fields.TryGetValue(key, out JSONObject v) ? v : null; } }

	public JSONObject this[int index] { get { return items != null && index >= 0 && index < items.Count ? items[index] : null; } }

	public bool IsNull { get { return element.ValueKind == JsonValueKind.Null || element.ValueKind == JsonValueKind.Undefined; } }
	public bool IsString { get { return element.ValueKind == JsonValueKind.String; } }
	public bool IsNumber { get { return element.ValueKind == JsonValueKind.Number; } }
	public int Count { get { return items != null ? items.Count : fields != null ? fields.Count : 0; } }

	public override string ToString() { return IsNull ? "null" : element.GetRawText(); }
}
