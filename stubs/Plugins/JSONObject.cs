// Stand-in for the JSONObject library (JSON tree: parse and print), parsing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class JSONObject
{
	enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	Type type = Type.NULL;
	string num;
	bool b;
	public string str;
	public List<JSONObject> list;
	public List<string> keys;

	public JSONObject() { }

	public JSONObject(string text)
	{
		if (string.IsNullOrEmpty(text)) return;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(text)) Load(doc.RootElement);
		}
		catch (JsonException)
		{
			Debug.LogWarning("improper JSON formatting:" + text);
		}
	}

	JSONObject(JsonElement e) { Load(e); }

	void Load(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; num = e.GetRawText(); break;
			case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			case JsonValueKind.Array:
				type = Type.ARRAY; list = new List<JSONObject>();
				foreach (JsonElement x in e.EnumerateArray()) list.Add(new JSONObject(x));
				break;
			case JsonValueKind.Object:
				type = Type.OBJECT; list = new List<JSONObject>(); keys = new List<string>();
				foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
				break;
		}
	}

	// The value under name, or null when this is not an object or has no such key.
	public JSONObject GetField(string name)
	{
		int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
		return i < 0 ? null : list[i];
	}

	public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }

	public void AddField(string name, string val)
	{
		JSONObject v = new JSONObject();
		v.type = Type.STRING; v.str = val;
		if (type != Type.OBJECT) { type = Type.OBJECT; keys = new List<string>(); list = new List<JSONObject>(); }
		keys.Add(name);
		list.Add(v);
	}

	// An object's string, number and bool fields as text; other fields are left out.
	public Dictionary<string, string> ToDictionary()
	{
		if (type != Type.OBJECT) { Debug.Log("Tried to turn non-Object JSONObject into a dictionary"); return null; }
		Dictionary<string, string> d = new Dictionary<string, string>();
		for (int i = 0; i < list.Count; i++)
		{
			JSONObject v = list[i];
			if (v.type == Type.STRING) d[keys[i]] = v.str;
			else if (v.type == Type.NUMBER) d[keys[i]] = v.num;
			else if (v.type == Type.BOOL) d[keys[i]] = v.b ? "True" : "False";
			else Debug.LogWarning("Omitting object: " + keys[i] + " in dictionary conversion");
		}
		return d;
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		Print(sb);
		return sb.ToString();
	}

	void Print(StringBuilder sb)
	{
		switch (type)
		{
			case Type.STRING: Quote(sb, str); break;
			case Type.NUMBER: sb.Append(num); break;
			case Type.BOOL: sb.Append(b ? "true" : "false"); break;
			case Type.NULL: sb.Append("null"); break;
			default:
				bool obj = type == Type.OBJECT;
				sb.Append(obj ? '{' : '[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0) sb.Append(',');
					if (obj) { Quote(sb, keys[i]); sb.Append(':'); }
					list[i].Print(sb);
				}
				sb.Append(obj ? '}' : ']');
				break;
		}
	}

	static void Quote(StringBuilder sb, string s)
	{
		sb.Append('"');
		foreach (char c in s ?? "")
		{
			if (c == '"' || c == '\\') sb.Append('\\').Append(c);
			else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
			else sb.Append(c);
		}
		sb.Append('"');
	}
}
