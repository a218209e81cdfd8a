// Stand-in for the JSON plug-in class (JsonDecode to Hashtable/ArrayList/primitives, JsonEncode back).
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class JSON
{
    // Objects as Hashtable, arrays as ArrayList, numbers as int (no '.') or float; null when the text is not JSON.
    public static object JsonDecode(string json)
    {
        if (json == null) return null;
        int i = 0;
        try
        {
            object v = Value(json, ref i);
            Skip(json, ref i);
            return i == json.Length ? v : null;
        }
        catch (FormatException) { return null; }
    }

    public static string JsonEncode(object value)
    {
        StringBuilder sb = new StringBuilder();
        Write(sb, value);
        return sb.ToString();
    }

    static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

    static FormatException Bad(int i) { return new FormatException("bad JSON at " + i); }

    static object Value(string s, ref int i)
    {
        Skip(s, ref i);
        if (i >= s.Length) throw Bad(i);
        char c = s[i];
        if (c == '{')
        {
            Hashtable h = new Hashtable(); i++; Skip(s, ref i);
            if (i < s.Length && s[i] == '}') { i++; return h; }
            while (true)
            {
                Skip(s, ref i);
                if (i >= s.Length || s[i] != '"') throw Bad(i);
                string k = Str(s, ref i); Skip(s, ref i);
                if (i >= s.Length || s[i++] != ':') throw Bad(i);
                h[k] = Value(s, ref i); Skip(s, ref i);
                if (i >= s.Length) throw Bad(i);
                if (s[i] == ',') { i++; continue; }
                if (s[i++] == '}') return h;
                throw Bad(i);
            }
        }
        if (c == '[')
        {
            ArrayList a = new ArrayList(); i++; Skip(s, ref i);
            if (i < s.Length && s[i] == ']') { i++; return a; }
            while (true)
            {
                a.Add(Value(s, ref i)); Skip(s, ref i);
                if (i >= s.Length) throw Bad(i);
                if (s[i] == ',') { i++; continue; }
                if (s[i++] == ']') return a;
                throw Bad(i);
            }
        }
        if (c == '"') return Str(s, ref i);
        if (Word(s, ref i, "true")) return true;
        if (Word(s, ref i, "false")) return false;
        if (Word(s, ref i, "null")) return null;
        int start = i;
        while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
        string n = s.Substring(start, i - start);
        if (n.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
        {
            if (int.TryParse(n, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int iv)) return iv;
            if (long.TryParse(n, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long lv)) return lv;
        }
        if (n.Length > 0 && float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float fv)) return fv;
        throw Bad(start);
    }

    static bool Word(string s, ref int i, string w)
    {
        if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0) return false;
        i += w.Length;
        return true;
    }

    static string Str(string s, ref int i)
    {
        StringBuilder sb = new StringBuilder();
        i++;
        while (i < s.Length)
        {
            char c = s[i++];
            if (c == '"') return sb.ToString();
            if (c != '\\') { sb.Append(c); continue; }
            if (i >= s.Length) break;
            char e = s[i++];
            switch (e)
            {
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'u':
                    if (i + 4 > s.Length) throw Bad(i);
                    sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
                default: sb.Append(e); break;
            }
        }
        throw Bad(i);
    }

    static void Write(StringBuilder sb, object v)
    {
        switch (v)
        {
            case null: sb.Append("null"); break;
            case string str: Quote(sb, str); break;
            case bool b: sb.Append(b ? "true" : "false"); break;
            case char ch: Quote(sb, ch.ToString()); break;
            case IDictionary d:
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry e in d)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Quote(sb, e.Key.ToString()); sb.Append(':'); Write(sb, e.Value);
                }
                sb.Append('}'); break;
            case IList l:
                sb.Append('[');
                for (int k = 0; k < l.Count; k++) { if (k > 0) sb.Append(','); Write(sb, l[k]); }
                sb.Append(']'); break;
            case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
            case double db: sb.Append(db.ToString("R", CultureInfo.InvariantCulture)); break;
            case IConvertible n when n is sbyte || n is byte || n is short || n is ushort || n is int || n is uint || n is long || n is ulong || n is decimal:
                sb.Append(n.ToString(CultureInfo.InvariantCulture)); break;
            default: Quote(sb, v.ToString()); break;
        }
    }

    static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }
}
