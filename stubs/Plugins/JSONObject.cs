// Stand-in for the JSONObject plugin (Asset Store): the members savePHP calls. An object that
// receives AddField prints as a JSON object; one that receives Add prints as a JSON array.
using System.Collections.Generic;
using System.Text;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	readonly List<string> cles = new List<string>();
	readonly List<object> valeurs = new List<object>();

	public JSONObject(Type t) { type = t; }

	public int Count { get { return valeurs.Count; } }

	public void Add(JSONObject obj)
	{
		type = Type.ARRAY;
		valeurs.Add(obj);
	}

	public void AddField(string name, int val) { Champ(name, val); }
	public void AddField(string name, string val) { Champ(name, val); }
	public void AddField(string name, bool val) { Champ(name, val); }

	void Champ(string nom, object v)
	{
		type = Type.OBJECT;
		cles.Add(nom);
		valeurs.Add(v);
	}

	public void Clear()
	{
		cles.Clear();
		valeurs.Clear();
	}

	/// <summary>
	/// The pretty argument is ignored, so the text is always compact, unlike the plugin, which adds
	/// line breaks and indentation when it is true.
	/// </summary>
	public string Print(bool pretty)
	{
		StringBuilder sb = new StringBuilder();
		Ecrire(sb);
		return sb.ToString();
	}

	void Ecrire(StringBuilder sb)
	{
		bool tableau = type == Type.ARRAY;
		sb.Append(tableau ? '[' : '{');
		for (int i = 0; i < valeurs.Count; i++)
		{
			if (i > 0) sb.Append(',');
			if (!tableau) sb.Append(Texte(cles[i])).Append(':');
			object v = valeurs[i];
			if (v is JSONObject j) j.Ecrire(sb);
			else if (v is string s) sb.Append(Texte(s));
			else if (v is bool b) sb.Append(b ? "true" : "false");
			else sb.Append(v);
		}
		sb.Append(tableau ? ']' : '}');
	}

	static string Texte(string s)
	{
		StringBuilder sb = new StringBuilder("\"");
		foreach (char c in s)
		{
			if (c == '"' || c == '\\') sb.Append('\\').Append(c);
			else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
			else sb.Append(c);
		}
		return sb.Append('"').ToString();
	}
}
