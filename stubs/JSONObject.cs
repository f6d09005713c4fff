// Stand-in for the JSON library's JSONObject, the tree under CJSON.JSONObjectExt: a value with its
// type, text parsed into the same tree (handed on to System.Text.Json) and print() writing it out.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public double n;
    public bool b;

    public JSONObject() { }

    public JSONObject(string text)
    {
        using (JsonDocument doc = JsonDocument.Parse(text)) Read(doc.RootElement);
    }

    JSONObject(JsonElement e) { Read(e); }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
            case JsonValueKind.True:
            case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
                break;
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject()) AddField(p.Name, new JSONObject(p.Value));
                break;
            default: type = Type.NULL; break;
        }
    }

    public void Add(JSONObject obj) { list.Add(obj); }

    public void AddField(string name, JSONObject obj)
    {
        keys.Add(name);
        list.Add(obj);
    }

    public string print()
    {
        StringBuilder sb = new StringBuilder();
        Print(this, sb);
        return sb.ToString();
    }

    static void Print(JSONObject o, StringBuilder sb)
    {
        switch (o == null ? Type.NULL : o.type)
        {
            case Type.STRING: sb.Append(JsonSerializer.Serialize(o.str)); break;
            case Type.NUMBER: sb.Append(o.n.ToString("R", CultureInfo.InvariantCulture)); break;
            case Type.BOOL: sb.Append(o.b ? "true" : "false"); break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < o.list.Count; i++) { if (i > 0) sb.Append(','); Print(o.list[i], sb); }
                sb.Append(']');
                break;
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < o.list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    sb.Append(JsonSerializer.Serialize(o.keys[i])).Append(':');
                    Print(o.list[i], sb);
                }
                sb.Append('}');
                break;
            default: sb.Append("null"); break;
        }
    }
}
