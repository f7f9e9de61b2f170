// A stand-in of the game's servers (not the real ones): the base tables the server side prices with.
// The client reads the same rows from its own database (SimpleSQL); the server reads them from the same
// SQL text, given with --db FILE|DIR.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GameServer
{
	public class Row : Dictionary<string, string>
	{
		public Row() : base(StringComparer.OrdinalIgnoreCase) { }
		public int Int(string col, int def = 0)
		{
			string v;
			if (!TryGetValue(col, out v) || v == null) return def;
			double d;
			return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : def;
		}
		public string Str(string col) { string v; return TryGetValue(col, out v) && v != null ? v : string.Empty; }
	}

	public static class Tables
	{
		static readonly Dictionary<string, List<Row>> tables = new Dictionary<string, List<Row>>(StringComparer.OrdinalIgnoreCase);

		// The stand-in's own table: the gift codes it accepts, each once (Gift.getPrize).
		const string GiftCodes = @"
INSERT INTO gift_code (cdkey, prizes) VALUES ('WELCOME', 'gold:1000,spar:50,action:5'), ('GOLD', 'gold:500');
";

		static Tables()
		{
			Load(GiftCodes, tables);
		}

		public static List<Row> Rows(string table)
		{
			List<Row> r;
			return tables.TryGetValue(table, out r) ? r : new List<Row>();
		}

		public static Row Find(string table, string col, int value)
		{
			foreach (Row r in Rows(table)) if (r.Int(col, int.MinValue) == value) return r;
			return null;
		}

		/// <summary>Loads SQL text files (a file, or every *.sql under a folder); each table found is kept by its name.</summary>
		public static void LoadSql(string path)
		{
			List<string> files = new List<string>();
			if (Directory.Exists(path)) files.AddRange(Directory.GetFiles(path, "*.sql", SearchOption.AllDirectories));
			else files.Add(path);
			files.Sort(StringComparer.Ordinal);
			Dictionary<string, List<Row>> found = new Dictionary<string, List<Row>>(StringComparer.OrdinalIgnoreCase);
			foreach (string f in files) Load(File.ReadAllText(f), found);
			foreach (KeyValuePair<string, List<Row>> kv in found) tables[kv.Key] = kv.Value;
		}

		// A small reader of CREATE TABLE column lists and INSERT statements (with or without a column list).
		static void Load(string sql, Dictionary<string, List<Row>> into)
		{
			Dictionary<string, List<string>> columns = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
			foreach (string stmt in Split(sql, ';', false))
			{
				string s = stmt.Trim();
				string up = s.ToUpperInvariant();
				if (up.StartsWith("CREATE TABLE"))
				{
					int p = s.IndexOf('(');
					if (p < 0) continue;
					string name = LastWord(s.Substring(0, p));
					List<string> cols = new List<string>();
					foreach (string part in Split(s.Substring(p + 1, s.LastIndexOf(')') - p - 1), ',', true))
					{
						string w = part.Trim().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[0];
						string wu = w.ToUpperInvariant();
						if (wu == "PRIMARY" || wu == "UNIQUE" || wu == "FOREIGN" || wu == "CONSTRAINT" || wu == "CHECK") continue;
						cols.Add(Unquote(w));
					}
					columns[name] = cols;
					if (!into.ContainsKey(name)) into[name] = new List<Row>();
				}
				else if (up.StartsWith("INSERT"))
				{
					int v = up.IndexOf("VALUES", StringComparison.Ordinal);
					if (v < 0) continue;
					string head = s.Substring(0, v);
					int into1 = head.ToUpperInvariant().IndexOf("INTO", StringComparison.Ordinal) + 4;
					int lp = head.IndexOf('(');
					string name = Unquote((lp < 0 ? head.Substring(into1) : head.Substring(into1, lp - into1)).Trim());
					List<string> cols = new List<string>();
					if (lp >= 0)
						foreach (string c in head.Substring(lp + 1, head.LastIndexOf(')') - lp - 1).Split(',')) cols.Add(Unquote(c.Trim()));
					else if (columns.ContainsKey(name)) cols = columns[name];
					List<Row> rows;
					if (!into.TryGetValue(name, out rows)) into[name] = rows = new List<Row>();
					foreach (string tuple in Split(s.Substring(v + 6), ',', true))
					{
						string t = tuple.Trim();
						if (!t.StartsWith("(")) continue;
						List<string> vals = Split(t.Substring(1, t.LastIndexOf(')') - 1), ',', true);
						Row row = new Row();
						for (int i = 0; i < vals.Count && i < cols.Count; i++) row[cols[i]] = Value(vals[i].Trim());
						rows.Add(row);
					}
				}
			}
		}

		/// <summary>Splits on sep outside quotes (and, when nested is set, outside parentheses).</summary>
		static List<string> Split(string s, char sep, bool nested)
		{
			List<string> parts = new List<string>();
			StringBuilder cur = new StringBuilder();
			int depth = 0;
			char quote = '\0';
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (quote != '\0')
				{
					cur.Append(c);
					if (c == quote)
					{
						if (i + 1 < s.Length && s[i + 1] == quote) { cur.Append(s[++i]); }
						else quote = '\0';
					}
					continue;
				}
				if (c == '\'' || c == '"' || c == '`') { quote = c; cur.Append(c); continue; }
				if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
				if (nested && c == '(') depth++;
				if (nested && c == ')') depth--;
				if (c == sep && depth == 0) { parts.Add(cur.ToString()); cur.Clear(); continue; }
				cur.Append(c);
			}
			if (cur.ToString().Trim().Length > 0) parts.Add(cur.ToString());
			return parts;
		}

		static string Value(string v)
		{
			if (v.Length >= 2 && v[0] == '\'' && v[v.Length - 1] == '\'') return v.Substring(1, v.Length - 2).Replace("''", "'");
			if (v.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
			return Unquote(v);
		}

		static string Unquote(string w)
		{
			w = w.Trim();
			if (w.Length >= 2 && (w[0] == '"' || w[0] == '`' || w[0] == '[')) w = w.Substring(1, w.Length - 2);
			return w;
		}

		static string LastWord(string s)
		{
			string[] w = s.Trim().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			return Unquote(w[w.Length - 1]);
		}
	}
}
