// A stand-in of the game's servers (not the real ones): the base tables the server side prices with.
// The client reads the same rows from its own database (SimpleSQL). Give the database's SQL text with
// --db FILE|DIR and its tables replace the small default tables below, table by table; the defaults
// are the stand-in's own small rows, used while no SQL is given.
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

		// Stand-in rows: ids, prices and goals chosen here (say so when a client shows other values).
		const string Defaults = @"
INSERT INTO base_skill (id, openLV, moneyType, moneyLvUp, maxLv) VALUES
 (101, 3, 1, 200, 50), (102, 6, 1, 300, 50), (103, 10, 1, 400, 50), (104, 15, 1, 600, 50),
 (105, 20, 1, 800, 50), (106, 25, 1, 1000, 50), (107, 30, 2, 20, 50), (108, 40, 2, 30, 50);
INSERT INTO base_itembuy (id, openLV, moneyType, moneyLvUp) VALUES (101, 5, 2, 100), (102, 10, 2, 200), (103, 15, 2, 300);
INSERT INTO base_equip (id, type, quality, star, property) VALUES
 (1, 1, 1, 1, '{""heroCrit"":0.01}'), (2, 2, 1, 1, '{""heroAtkAdd"":0.02}'), (3, 3, 1, 1, '{""heroCritDamage"":0.02}'),
 (4, 1, 2, 2, '{""heroCrit"":0.02}'), (5, 2, 2, 2, '{""heroAtkAdd"":0.04}'), (6, 3, 2, 2, '{""heroCritDamage"":0.04}'),
 (7, 1, 3, 3, '{""heroCrit"":0.03}'), (8, 2, 3, 3, '{""heroAtkAdd"":0.06}'), (9, 3, 3, 3, '{""heroCritDamage"":0.06}'),
 (10, 1, 4, 5, '{""heroCrit"":0.05}'), (11, 2, 4, 5, '{""heroAtkAdd"":0.10}'), (12, 3, 4, 5, '{""heroCritDamage"":0.10}');
INSERT INTO base_equipSuit (id, eids) VALUES (1, '1,2,3'), (2, '4,5,6'), (3, '7,8,9'), (4, '10,11,12');
INSERT INTO base_cost_get (id, type, num, cost, get, isVideo, chargeId) VALUES
 (1, 2, 1, 0, '100,200,400,800,1600,3200,6400,12800,25600', 1, 0),
 (2, 2, 1, 10, '500,1000,2000,4000,8000,16000,32000,64000,128000', 0, 0),
 (3, 2, 1, 50, '3000,6000,12000,24000,48000,96000,192000,384000,768000', 0, 0),
 (4, 1, 1, 0, '2', 1, 0), (5, 1, 1, 10, '5', 0, 0), (6, 1, 1, 30, '20', 0, 0), (7, 1, 1, 0, '0', 2, 6);
INSERT INTO base_charge (id, fpid, price, spar, picid, firtPrize) VALUES
 (1, 1, 0.99, 60, 'spar1', ''), (2, 2, 4.99, 330, 'spar2', ''), (3, 3, 9.99, 700, 'spar3', ''),
 (4, 4, 4.99, 0, 'money', 'gold:20000,spar:100,action:20'), (5, 5, 9.99, 0, 'goldEquip', '10,11,12'), (6, 6, 1.99, 0, 'action', '');
INSERT INTO gift_code (cdkey, prizes) VALUES ('WELCOME', 'gold:1000,spar:50,action:5'), ('GOLD', 'gold:500');
";

		static Tables()
		{
			Load(Defaults, tables);
			// base_relics: 8 slots for each chapter 1..9 and for the endless copy 100; id = copy*100+slot+1.
			List<Row> relics = new List<Row>();
			foreach (int copy in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 100 })
				for (int slot = 0; slot < 8; slot++)
					relics.Add(new Row { ["id"] = (copy * 100 + slot + 1).ToString(), ["copy"] = copy.ToString(), ["relicsId"] = slot.ToString() });
			tables["base_relics"] = relics;
			// base_achieve: chains of 5 levels per type (see Api.Progress for what each type counts).
			int[][] goals = { new[] { 5, 10, 20, 50, 100 }, new[] { 1, 3, 5, 7, 9 }, new[] { 100, 500, 2000, 5000, 20000 },
				new[] { 1, 3, 5, 10, 20 }, new[] { 10, 20, 30, 50, 80 }, new[] { 1, 3, 5, 10, 20 } };
			List<Row> ach = new List<Row>();
			for (int t = 1; t <= goals.Length; t++)
				for (int lv = 1; lv <= 5; lv++)
					ach.Add(new Row { ["id"] = (t * 100 + lv).ToString(), ["lv"] = lv.ToString(), ["type"] = t.ToString(),
						["goal"] = goals[t - 1][lv - 1].ToString(), ["prizes"] = "spar:" + (10 * lv) });
			tables["base_achieve"] = ach;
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

		/// <summary>Loads SQL text files (a file, or every *.sql under a folder); each table found replaces the default one.</summary>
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
