using System.Text.Json;

/// <summary>
/// Reads the server's answer: a JSON array of objects with string values.
/// </summary>
public class NGJson
{
	JsonElement root;

	public NGJson(string text)
	{
		root = JsonDocument.Parse(text).RootElement;
	}

	/// <summary>
	/// The value of key in the index-th object, or null where there is no such row or key.
	/// </summary>
	public string GetData(int index, string key)
	{
		if (root.ValueKind != JsonValueKind.Array || index < 0 || root.GetArrayLength() <= index)
		{
			return null;
		}

		JsonElement row = root[index];
		JsonElement value;
		if (row.ValueKind != JsonValueKind.Object || !row.TryGetProperty(key, out value))
		{
			return null;
		}

		return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
	}
}
