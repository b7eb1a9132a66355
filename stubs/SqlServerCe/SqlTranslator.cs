// Part of the SQL Server Compact 3.5 stand-in (System.Data.SqlServerCe over SQLite): turns the SQL CE dialect the program
// sends into SQLite SQL. Parameters (@name and ?) become numbered SQLite parameters; INFORMATION_SCHEMA.X becomes the
// connection's INFORMATION_SCHEMA table; TOP n becomes LIMIT n; GETDATE(), ISNULL, LEN and N'..' are mapped; in CREATE
// TABLE, bracketed type names lose their brackets, text and uniqueidentifier columns compare without regard to case
// (SQL CE's default collation), and IDENTITY/ROWGUIDCOL are kept as comments that INFORMATION_SCHEMA.COLUMNS reads back;
// ALTER TABLE ... ADD CONSTRAINT (which SQLite cannot do) is accepted and does nothing.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;

namespace System.Data.SqlServerCe
{
	internal enum TokKind
	{
		Space,
		Word,
		Ident,
		Str,
		Num,
		Param,
		Punct,
	}

	internal sealed class Tok
	{
		internal TokKind Kind;
		internal string Text;

		internal Tok(TokKind kind, string text)
		{
			Kind = kind;
			Text = text;
		}

		internal bool Is(string word)
		{
			return (Kind == TokKind.Word || Kind == TokKind.Punct) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>The name a word or bracketed/quoted identifier stands for.</summary>
		internal string Name
		{
			get
			{
				if (Kind == TokKind.Ident && Text.Length >= 2)
					return Text.Substring(1, Text.Length - 2).Replace("]]", "]").Replace("\"\"", "\"");
				return Text;
			}
		}

		public override string ToString()
		{
			return Text;
		}
	}

	internal sealed class Translated
	{
		internal string Text;
		/// <summary>Per SQLite parameter @__pN: the bare name it takes its value from, or null for a positional ?.</summary>
		internal readonly List<string> ParamNames = new List<string>();
		/// <summary>Per SQLite parameter @__pN: the index of the positional ? (or -1).</summary>
		internal readonly List<int> ParamPositions = new List<int>();
		internal bool IsDdl;
		internal bool IsWrite;
		internal bool IsEmpty;
		internal bool UsesInformationSchema;
		internal readonly HashSet<string> InformationSchemaViews = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal IDictionary<string, Type> ExpressionTypes = new Dictionary<string, Type>();
	}

	internal static class SqlTranslator
	{
		private static readonly ConcurrentDictionary<string, Translated> Cache = new ConcurrentDictionary<string, Translated>();

		private static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"nvarchar", "nchar", "ntext", "varchar", "char", "text", "uniqueidentifier",
		};

		internal static string NormaliseName(string name)
		{
			return (name ?? string.Empty).Replace(" ", string.Empty).ToLowerInvariant();
		}

		internal static Translated Translate(string sql)
		{
			if (Cache.Count > 4000)
				Cache.Clear();
			return Cache.GetOrAdd(sql ?? string.Empty, DoTranslate);
		}

		internal static List<Tok> Tokenize(string sql)
		{
			return Tokenize(sql, false);
		}

		/// <summary>Splits SQL into tokens; comments become spaces, or words of their own text when keepComments is set.</summary>
		internal static List<Tok> Tokenize(string sql, bool keepComments)
		{
			var toks = new List<Tok>();
			int i = 0, n = sql.Length;
			while (i < n)
			{
				char c = sql[i];
				int start = i;
				if (char.IsWhiteSpace(c))
				{
					while (i < n && char.IsWhiteSpace(sql[i]))
						i++;
					toks.Add(new Tok(TokKind.Space, " "));
				}
				else if (c == '-' && i + 1 < n && sql[i + 1] == '-')
				{
					while (i < n && sql[i] != '\n')
						i++;
					toks.Add(new Tok(TokKind.Space, " "));
				}
				else if (c == '/' && i + 1 < n && sql[i + 1] == '*')
				{
					int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
					i = end < 0 ? n : end + 2;
					toks.Add(keepComments ? new Tok(TokKind.Word, sql.Substring(start, i - start)) : new Tok(TokKind.Space, " "));
				}
				else if (c == '\'')
				{
					i++;
					while (i < n)
					{
						if (sql[i] == '\'')
						{
							if (i + 1 < n && sql[i + 1] == '\'')
							{
								i += 2;
								continue;
							}
							i++;
							break;
						}
						i++;
					}
					toks.Add(new Tok(TokKind.Str, sql.Substring(start, i - start)));
				}
				else if (c == '[' || c == '"')
				{
					char close = c == '[' ? ']' : '"';
					i++;
					while (i < n)
					{
						if (sql[i] == close)
						{
							if (i + 1 < n && sql[i + 1] == close)
							{
								i += 2;
								continue;
							}
							i++;
							break;
						}
						i++;
					}
					toks.Add(new Tok(TokKind.Ident, sql.Substring(start, i - start)));
				}
				else if (c == '@' && i + 1 < n && IsWordChar(sql[i + 1]))
				{
					i++;
					while (i < n && IsWordChar(sql[i]))
						i++;
					toks.Add(new Tok(TokKind.Param, sql.Substring(start, i - start)));
				}
				else if (c == '?')
				{
					i++;
					toks.Add(new Tok(TokKind.Param, "?"));
				}
				else if (char.IsLetter(c) || c == '_' || c == '#')
				{
					while (i < n && IsWordChar(sql[i]))
						i++;
					toks.Add(new Tok(TokKind.Word, sql.Substring(start, i - start)));
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
				{
					// SQL CE ends a number at the first letter ("0AND" is 0 AND), but for a 0x... literal
					bool hex = c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X');
					if (hex)
						i += 2;
					while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.' || (hex && Uri.IsHexDigit(sql[i]))))
						i++;
					toks.Add(new Tok(TokKind.Num, sql.Substring(start, i - start)));
				}
				else
				{
					i++;
					toks.Add(new Tok(TokKind.Punct, c.ToString()));
				}
			}
			return toks;
		}

		private static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@';
		}

		/// <summary>Splits tokens into statements at top-level semicolons (empty statements are dropped).</summary>
		internal static List<List<Tok>> Statements(List<Tok> toks)
		{
			var result = new List<List<Tok>>();
			var cur = new List<Tok>();
			foreach (var t in toks)
			{
				if (t.Kind == TokKind.Punct && t.Text == ";")
				{
					if (HasContent(cur))
						result.Add(cur);
					cur = new List<Tok>();
				}
				else
					cur.Add(t);
			}
			if (HasContent(cur))
				result.Add(cur);
			return result;
		}

		private static bool HasContent(List<Tok> toks)
		{
			foreach (var t in toks)
			{
				if (t.Kind != TokKind.Space)
					return true;
			}
			return false;
		}

		/// <summary>Index of the next non-space token at or after i (or -1).</summary>
		internal static int Next(List<Tok> toks, int i)
		{
			for (; i < toks.Count; i++)
			{
				if (toks[i].Kind != TokKind.Space)
					return i;
			}
			return -1;
		}

		/// <summary>Index of the parenthesis closing the one at open.</summary>
		internal static int Close(List<Tok> toks, int open)
		{
			int depth = 0;
			for (int i = open; i < toks.Count; i++)
			{
				if (toks[i].Kind != TokKind.Punct)
					continue;
				if (toks[i].Text == "(")
					depth++;
				else if (toks[i].Text == ")" && --depth == 0)
					return i;
			}
			return toks.Count - 1;
		}

		private static Translated DoTranslate(string sql)
		{
			var tr = new Translated();
			var output = new List<string>();
			var named = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			int positional = 0;
			bool first = true;
			// Every semicolon-separated statement in the command is translated and joined into one
			// SQLite script here, whereas SQL CE accepts only one statement per command.
			foreach (var stmt0 in Statements(Tokenize(sql)))
			{
				int k = Next(stmt0, 0);
				string verb = stmt0[k].Text.ToUpperInvariant();
				List<Tok> stmt = stmt0;
				var extra = new List<string>();
				if (verb == "CREATE" || verb == "ALTER" || verb == "DROP")
				{
					tr.IsDdl = true;
					if (verb == "ALTER" && IsAlterConstraint(stmt))
						continue;
					if (verb == "CREATE")
					{
						int k2 = Next(stmt, k + 1);
						if (k2 >= 0 && stmt[k2].Is("TABLE"))
							stmt = CreateTable(stmt, k2, extra);
					}
				}
				else if (verb == "INSERT" || verb == "UPDATE" || verb == "DELETE" || verb == "REPLACE")
					tr.IsWrite = true;
				else if (verb == "SELECT" && first)
					tr.ExpressionTypes = SelectListTypes(stmt, k);
				if (verb == "SELECT")
					stmt = Top(stmt, k);
				first = false;

				var sb = new StringBuilder();
				for (int i = 0; i < stmt.Count; i++)
				{
					Tok t = stmt[i];
					// a number ended by a letter ("0AND"): SQLite needs the space that SQL CE does without
					if (t.Kind == TokKind.Word && i > 0 && stmt[i - 1].Kind == TokKind.Num)
						sb.Append(' ');
					if (t.Kind == TokKind.Param)
					{
						int index;
						if (t.Text == "?")
						{
							index = tr.ParamNames.Count;
							tr.ParamNames.Add(null);
							tr.ParamPositions.Add(positional++);
						}
						else if (!named.TryGetValue(t.Text.Substring(1), out index))
						{
							index = tr.ParamNames.Count;
							named[t.Text.Substring(1)] = index;
							tr.ParamNames.Add(t.Text.Substring(1));
							tr.ParamPositions.Add(-1);
						}
						sb.Append("@__p").Append(index);
						continue;
					}
					if (t.Kind == TokKind.Word)
					{
						int nx = Next(stmt, i + 1);
						if (t.Is("INFORMATION_SCHEMA") && nx > 0 && stmt[nx].Text == ".")
						{
							int view = Next(stmt, nx + 1);
							sb.Append(InformationSchema.TableName(stmt[view].Name));
							tr.UsesInformationSchema = true;
							tr.InformationSchemaViews.Add(stmt[view].Name);
							i = view;
							continue;
						}
						bool call = nx > 0 && stmt[nx].Text == "(";
						if (call && t.Is("GETDATE"))
						{
							// SQL CE's GETDATE returns a datetime value, while this gives a
							// local-time text value with milliseconds, which SQLite compares and
							// sorts as text.
							sb.Append("(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))");
							i = Close(stmt, nx);
							continue;
						}
						if (call && t.Is("ISNULL"))
						{
							sb.Append("IFNULL");
							continue;
						}
						if (call && (t.Is("LEN") || t.Is("DATALENGTH")))
						{
							// SQL CE's LEN leaves out trailing blanks and DATALENGTH counts bytes,
							// two per character of an nchar or nvarchar value, whereas SQLite's
							// LENGTH counts every character of a text value, so results can differ
							// from SQL CE.
							sb.Append("LENGTH");
							continue;
						}
						if (t.Is("N") && i + 1 < stmt.Count && stmt[i + 1].Kind == TokKind.Str)
							continue;
					}
					sb.Append(t.Text);
				}
				output.Add(sb.ToString().Trim());
				output.AddRange(extra);
			}
			tr.IsEmpty = output.Count == 0;
			tr.Text = string.Join(";\n", output.ToArray());
			return tr;
		}

		private static bool IsAlterConstraint(List<Tok> stmt)
		{
			for (int i = 0; i < stmt.Count; i++)
			{
				// A DROP CONSTRAINT anywhere in the ALTER statement also makes it do nothing, so
				// the constraint stays in place, where SQL CE would remove it.
				if (stmt[i].Is("ADD") || stmt[i].Is("DROP"))
				{
					int nx = Next(stmt, i + 1);
					if (nx > 0 && stmt[nx].Is("CONSTRAINT"))
						return true;
				}
			}
			return false;
		}

		/// <summary>SELECT [DISTINCT|ALL] TOP n / TOP (n) ... becomes SELECT ... LIMIT n.</summary>
		private static List<Tok> Top(List<Tok> stmt, int select)
		{
			int i = Next(stmt, select + 1);
			if (i > 0 && (stmt[i].Is("DISTINCT") || stmt[i].Is("ALL")))
				i = Next(stmt, i + 1);
			if (i < 0 || !stmt[i].Is("TOP"))
				return stmt;
			int v = Next(stmt, i + 1);
			int last = v;
			string count;
			if (stmt[v].Text == "(")
			{
				last = Close(stmt, v);
				var sb = new StringBuilder();
				for (int j = v + 1; j < last; j++)
					sb.Append(stmt[j].Text);
				count = sb.ToString();
			}
			else
				count = stmt[v].Text;
			var result = new List<Tok>(stmt.GetRange(0, i));
			result.AddRange(stmt.GetRange(last + 1, stmt.Count - last - 1));
			result.Add(new Tok(TokKind.Space, " "));
			result.Add(new Tok(TokKind.Word, "LIMIT"));
			result.Add(new Tok(TokKind.Space, " "));
			result.Add(new Tok(TokKind.Num, count));
			return result;
		}

		/// <summary>Output names of the first select list whose values SQL CE types differently from SQLite (COUNT -> int).</summary>
		private static IDictionary<string, Type> SelectListTypes(List<Tok> stmt, int select)
		{
			var types = new Dictionary<string, Type>();
			int i = Next(stmt, select + 1);
			if (i > 0 && (stmt[i].Is("DISTINCT") || stmt[i].Is("ALL")))
				i = Next(stmt, i + 1);
			if (i > 0 && stmt[i].Is("TOP"))
			{
				int v = Next(stmt, i + 1);
				i = Next(stmt, (stmt[v].Text == "(" ? Close(stmt, v) : v) + 1);
			}
			var item = new List<Tok>();
			for (; i >= 0 && i <= stmt.Count; i++)
			{
				Tok t = i < stmt.Count ? stmt[i] : null;
				if (t != null && t.Text == "(")
				{
					int c = Close(stmt, i);
					item.AddRange(stmt.GetRange(i, c - i + 1));
					i = c;
					continue;
				}
				if (t == null || t.Text == "," || t.Is("FROM"))
				{
					AddItemType(item, types);
					item.Clear();
					if (t == null || t.Is("FROM"))
						break;
					continue;
				}
				item.Add(t);
			}
			return types;
		}

		private static void AddItemType(List<Tok> item, IDictionary<string, Type> types)
		{
			int f = Next(item, 0);
			if (f < 0 || !item[f].Is("COUNT"))
				return;
			int open = Next(item, f + 1);
			if (open < 0 || item[open].Text != "(")
				return;
			int close = Close(item, open);
			string name;
			int a = Next(item, close + 1);
			if (a >= 0 && item[a].Is("AS"))
				a = Next(item, a + 1);
			if (a >= 0)
				name = item[a].Name;
			else
			{
				var sb = new StringBuilder();
				for (int j = f; j <= close; j++)
					sb.Append(item[j].Text);
				name = sb.ToString();
			}
			types[NormaliseName(name)] = typeof(int);
		}

		/// <summary>
		/// Rewrites the column definitions of a CREATE TABLE statement for SQLite; an IDENTITY column gets a trigger (added
		/// to extra) that gives a row inserted without a value the next value of the column.
		/// </summary>
		private static List<Tok> CreateTable(List<Tok> stmt, int tableWord, List<string> extra)
		{
			int nameIndex = Next(stmt, tableWord + 1);
			string table = nameIndex > 0 ? stmt[nameIndex].Name : string.Empty;
			int open = -1;
			for (int i = tableWord + 1; i < stmt.Count; i++)
			{
				if (stmt[i].Text == "(" && stmt[i].Kind == TokKind.Punct)
				{
					open = i;
					break;
				}
			}
			if (open < 0)
				return stmt;
			int close = Close(stmt, open);
			var result = new List<Tok>(stmt.GetRange(0, open + 1));
			foreach (var def in SplitTopLevel(stmt, open + 1, close))
			{
				if (result.Count > open + 1)
					result.Add(new Tok(TokKind.Punct, ","));
				string identityColumn;
				long seed, step;
				result.AddRange(ColumnDefinition(def, out identityColumn, out seed, out step));
				if (identityColumn != null)
				{
					string t = "[" + table.Replace("]", "]]") + "]", c = "[" + identityColumn.Replace("]", "]]") + "]";
					// The trigger takes the largest value in the table plus step, so once the row
					// holding the highest value is deleted that value is handed out again, whereas
					// SQL CE keeps its own counter and does not reuse it; a row inserted with an
					// explicit value keeps that value, where SQL CE refuses one unless
					// IDENTITY_INSERT is on.
					extra.Add("CREATE TRIGGER [__sysIdentity_" + table.Replace("]", "]]") + "_" + identityColumn.Replace("]", "]]") + "] AFTER INSERT ON " + t
						+ " FOR EACH ROW WHEN NEW." + c + " IS NULL BEGIN UPDATE " + t + " SET " + c + " = (SELECT ifnull(max(" + c + ") + " + step + ", " + seed
						+ ") FROM " + t + ") WHERE rowid = NEW.rowid; END");
				}
			}
			result.AddRange(stmt.GetRange(close, stmt.Count - close));
			return result;
		}

		/// <summary>Splits toks[from..to) at commas of depth 0.</summary>
		internal static List<List<Tok>> SplitTopLevel(List<Tok> toks, int from, int to)
		{
			var parts = new List<List<Tok>>();
			var cur = new List<Tok>();
			for (int i = from; i < to; i++)
			{
				if (toks[i].Kind == TokKind.Punct && toks[i].Text == "(")
				{
					int c = Close(toks, i);
					cur.AddRange(toks.GetRange(i, c - i + 1));
					i = c;
					continue;
				}
				if (toks[i].Kind == TokKind.Punct && toks[i].Text == ",")
				{
					parts.Add(cur);
					cur = new List<Tok>();
					continue;
				}
				cur.Add(toks[i]);
			}
			if (HasContent(cur))
				parts.Add(cur);
			return parts;
		}

		internal static bool IsConstraintDefinition(List<Tok> def)
		{
			int f = Next(def, 0);
			return f < 0 || def[f].Is("CONSTRAINT") || def[f].Is("PRIMARY") || def[f].Is("FOREIGN") || def[f].Is("UNIQUE") || def[f].Is("CHECK");
		}

		private static List<Tok> ColumnDefinition(List<Tok> def, out string identityColumn, out long seed, out long step)
		{
			identityColumn = null;
			seed = step = 1;
			if (IsConstraintDefinition(def))
				return def;
			var result = new List<Tok>();
			int name = Next(def, 0);
			int type = Next(def, name + 1);
			result.AddRange(def.GetRange(0, name + 1));
			if (type < 0)
				return def;
			result.Add(new Tok(TokKind.Space, " "));
			result.Add(new Tok(TokKind.Word, def[type].Name));
			int i = type + 1;
			int sz = Next(def, i);
			if (sz > 0 && def[sz].Text == "(")
			{
				int c = Close(def, sz);
				result.AddRange(def.GetRange(sz, c - sz + 1));
				i = c + 1;
			}
			bool hasCollate = false, isIdentity = false;
			foreach (var t in def)
			{
				hasCollate |= t.Is("COLLATE");
				isIdentity |= t.Is("IDENTITY");
			}
			if (TextTypes.Contains(def[type].Name) && !hasCollate)
				result.Add(new Tok(TokKind.Word, " COLLATE NOCASE"));
			for (; i < def.Count; i++)
			{
				Tok t = def[i];
				if (t.Is("IDENTITY"))
				{
					var sb = new StringBuilder(" /*IDENTITY");
					int p = Next(def, i + 1);
					if (p > 0 && def[p].Text == "(")
					{
						int c = Close(def, p);
						var args = new StringBuilder();
						for (int j = p; j <= c; j++)
						{
							sb.Append(def[j].Kind == TokKind.Space ? string.Empty : def[j].Text);
							if (j > p && j < c && def[j].Kind != TokKind.Space)
								args.Append(def[j].Text);
						}
						string[] parts = args.ToString().Split(',');
						long v;
						if (long.TryParse(parts[0], Globalization.NumberStyles.Integer, Globalization.CultureInfo.InvariantCulture, out v))
							seed = v;
						if (parts.Length > 1 && long.TryParse(parts[1], Globalization.NumberStyles.Integer, Globalization.CultureInfo.InvariantCulture, out v))
							step = v;
						i = c;
					}
					else
						sb.Append("(1,1)");
					result.Add(new Tok(TokKind.Word, sb.Append("*/ ").ToString()));
					identityColumn = def[name].Name;
					continue;
				}
				if (isIdentity && t.Is("NOT"))
				{
					int nl = Next(def, i + 1);
					if (nl > 0 && def[nl].Is("NULL"))
					{
						result.Add(new Tok(TokKind.Word, " /*NOT NULL*/ "));
						i = nl;
						continue;
					}
				}
				if (t.Is("ROWGUIDCOL"))
				{
					result.Add(new Tok(TokKind.Word, " /*ROWGUIDCOL*/ "));
					continue;
				}
				result.Add(t);
			}
			return result;
		}
	}
}
