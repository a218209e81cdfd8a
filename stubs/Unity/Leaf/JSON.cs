// Stand-in for the JSON plug-in class (JsonDecode to Hashtable/ArrayList/primitives, JsonEncode back).
using System.Collections;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

public class JSON
{
    static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    // Objects as Hashtable, arrays as ArrayList, numbers as int (else long, else float); null when the text is not JSON.
    public static object JsonDecode(string json)
    {
        if (json == null) return null;
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                return Value(doc.RootElement);
        }
        catch (JsonException) { return null; }
    }

    public static string JsonEncode(object value)
    {
        return JsonSerializer.Serialize(value, Options);
    }

    static object Value(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable h = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Value(p.Value);
                return h;
            case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Value).ToList());
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            case JsonValueKind.Number:
                if (e.TryGetInt32(out int i)) return i;
                if (e.TryGetInt64(out long l)) return l;
                return e.GetSingle();
            default: return null;
        }
    }
}
