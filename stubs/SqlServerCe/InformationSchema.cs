// Part of the SQL Server Compact 3.5 stand-in (System.Data.SqlServerCe over SQLite): SQL CE's INFORMATION_SCHEMA views
// (TABLES, COLUMNS, KEY_COLUMN_USAGE, TABLE_CONSTRAINTS, INDEXES), built per connection as temporary tables from the SQLite
// catalogue whenever the schema has changed, with SQL CE's column types, so that reads come back typed as in SQL CE
// (CHARACTER_MAXIMUM_LENGTH int, NUMERIC_PRECISION smallint, ...) and names compare without regard to case.
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	internal static class InformationSchema
	{
		/// <summary>Tables of the stand-in itself, which SQL CE keeps out of sight.</summary>
		internal static readonly HashSet<string> HiddenTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			ChangeTrackingStore.StateTable, ChangeTrackingStore.TrackedTable,
		};

		private const string NameType = "nvarchar(128) COLLATE NOCASE";

		private static readonly string TablesDdl =
			"CREATE TEMP TABLE __sysIS_TABLES (TABLE_CATALOG " + NameType + ", TABLE_SCHEMA " + NameType + ", TABLE_NAME " + NameType
				+ ", TABLE_TYPE " + NameType + ", TABLE_GUID uniqueidentifier, DESCRIPTION nvarchar(4000), TABLE_PROPID int, DATE_CREATED datetime, DATE_MODIFIED datetime)";

		private static readonly string[] DetailDdl =
		{
			"CREATE TEMP TABLE __sysIS_COLUMNS (TABLE_CATALOG " + NameType + ", TABLE_SCHEMA " + NameType + ", TABLE_NAME " + NameType
				+ ", COLUMN_NAME " + NameType + ", ORDINAL_POSITION int, COLUMN_HASDEFAULT bit, COLUMN_DEFAULT ntext, COLUMN_FLAGS int,"
				+ " IS_NULLABLE nvarchar(3), DATA_TYPE " + NameType + ", CHARACTER_MAXIMUM_LENGTH int, CHARACTER_OCTET_LENGTH int,"
				+ " NUMERIC_PRECISION smallint, NUMERIC_SCALE smallint, DATETIME_PRECISION int, AUTOINC_SEED bigint, AUTOINC_INCREMENT bigint,"
				+ " AUTOINC_NEXT bigint, AUTOINC_MIN bigint, AUTOINC_MAX bigint)",
			"CREATE TEMP TABLE __sysIS_KEY_COLUMN_USAGE (CONSTRAINT_CATALOG " + NameType + ", CONSTRAINT_SCHEMA " + NameType + ", CONSTRAINT_NAME " + NameType
				+ ", TABLE_CATALOG " + NameType + ", TABLE_SCHEMA " + NameType + ", TABLE_NAME " + NameType + ", COLUMN_NAME " + NameType + ", ORDINAL_POSITION int)",
			"CREATE TEMP TABLE __sysIS_TABLE_CONSTRAINTS (CONSTRAINT_CATALOG " + NameType + ", CONSTRAINT_SCHEMA " + NameType + ", CONSTRAINT_NAME " + NameType
				+ ", TABLE_CATALOG " + NameType + ", TABLE_SCHEMA " + NameType + ", TABLE_NAME " + NameType + ", CONSTRAINT_TYPE " + NameType
				+ ", IS_DEFERRABLE bit, INITIALLY_DEFERRED bit)",
			"CREATE TEMP TABLE __sysIS_INDEXES (TABLE_CATALOG " + NameType + ", TABLE_SCHEMA " + NameType + ", TABLE_NAME " + NameType + ", INDEX_NAME " + NameType
				+ ", PRIMARY_KEY bit, [UNIQUE] bit, [CLUSTERED] bit, ORDINAL_POSITION int, COLUMN_NAME " + NameType + ", COLLATION smallint, NULLS int, CARDINALITY bigint)",
		};

		private static readonly string[] DetailViews = { "COLUMNS", "KEY_COLUMN_USAGE", "TABLE_CONSTRAINTS", "INDEXES" };

		internal static string TableName(string view)
		{
			return "__sysIS_" + view.ToUpperInvariant();
		}

		internal static List<object[]> Rows(SqlCeConnection conn, string sql)
		{
			var rows = new List<object[]>();
			using (var cmd = conn.Inner.CreateCommand())
			{
				cmd.CommandText = sql;
				try
				{
					using (var r = cmd.ExecuteReader())
					{
						while (r.Read())
						{
							var values = new object[r.FieldCount];
							r.GetValues(values);
							rows.Add(values);
						}
					}
				}
				catch (SqliteException e)
				{
					throw SqlCeException.From(e);
				}
			}
			return rows;
		}

		private static string Quote(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>The user tables of the database (SQLite's own and the stand-in's hidden tables left out).</summary>
		internal static List<string> Tables(SqlCeConnection conn)
		{
			var result = new List<string>();
			foreach (var row in Rows(conn, "SELECT name FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!' ORDER BY name"))
			{
				string name = (string)row[0];
				if (!HiddenTables.Contains(name))
					result.Add(name);
			}
			return result;
		}

		/// <summary>What the CREATE TABLE text of a table says beyond PRAGMA table_info: IDENTITY, ROWGUIDCOL, the primary key's name.</summary>
		private sealed class TableExtras
		{
			internal readonly Dictionary<string, long[]> Identity = new Dictionary<string, long[]>(StringComparer.OrdinalIgnoreCase);
			internal readonly HashSet<string> RowGuid = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			internal string PrimaryKeyName;
		}

		private static TableExtras Extras(SqlCeConnection conn, string table)
		{
			var extras = new TableExtras();
			object sql = conn.InternalScalar("SELECT sql FROM main.sqlite_master WHERE type = 'table' AND name = @a0", table);
			if (!(sql is string))
				return extras;
			var toks = SqlTranslator.Tokenize((string)sql, true);
			int open = toks.FindIndex(t => t.Kind == TokKind.Punct && t.Text == "(");
			if (open < 0)
				return extras;
			int close = SqlTranslator.Close(toks, open);
			foreach (var def in SqlTranslator.SplitTopLevel(toks, open + 1, close))
			{
				int f = SqlTranslator.Next(def, 0);
				if (f < 0)
					continue;
				if (SqlTranslator.IsConstraintDefinition(def))
				{
					if (def[f].Is("CONSTRAINT"))
					{
						int name = SqlTranslator.Next(def, f + 1);
						int kind = SqlTranslator.Next(def, name + 1);
						if (kind > 0 && def[kind].Is("PRIMARY"))
							extras.PrimaryKeyName = def[name].Name;
					}
					continue;
				}
				string column = def[f].Name;
				for (int i = f + 1; i < def.Count; i++)
				{
					string text = def[i].Text;
					if (text.StartsWith("/*IDENTITY(", StringComparison.OrdinalIgnoreCase))
					{
						string[] parts = text.Substring(11, text.IndexOf(')') - 11).Split(',');
						long seed = 1, step = 1;
						if (parts.Length > 0)
							long.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out seed);
						if (parts.Length > 1)
							long.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out step);
						extras.Identity[column] = new[] { seed, step };
					}
					else if (text.StartsWith("/*ROWGUIDCOL", StringComparison.OrdinalIgnoreCase))
						extras.RowGuid.Add(column);
					else if (def[i].Is("CONSTRAINT"))
					{
						int kind = SqlTranslator.Next(def, SqlTranslator.Next(def, i + 1) + 1);
						if (kind > 0 && def[kind].Is("PRIMARY"))
							extras.PrimaryKeyName = def[SqlTranslator.Next(def, i + 1)].Name;
					}
				}
			}
			return extras;
		}

		internal static string PrimaryKeyName(SqlCeConnection conn, string table)
		{
			return Extras(conn, table).PrimaryKeyName ?? "PK_" + table;
		}

		internal static List<string> PrimaryKeyColumns(SqlCeConnection conn, string table)
		{
			var keyed = new SortedList<long, string>();
			foreach (var row in Rows(conn, "PRAGMA main.table_info(" + Quote(table) + ")"))
			{
				long pk = Convert.ToInt64(row[5], CultureInfo.InvariantCulture);
				if (pk > 0)
					keyed.Add(pk, (string)row[1]);
			}
			return new List<string>(keyed.Values);
		}

		/// <summary>Columns of the index with the given name on the table (the primary key goes by its constraint name).</summary>
		internal static List<string> IndexColumns(SqlCeConnection conn, string table, string index)
		{
			if (string.Equals(index, PrimaryKeyName(conn, table), StringComparison.OrdinalIgnoreCase)
				|| string.Equals(index, "PK_" + table, StringComparison.OrdinalIgnoreCase))
				return PrimaryKeyColumns(conn, table);
			object owner = conn.InternalScalar("SELECT tbl_name FROM main.sqlite_master WHERE type = 'index' AND name = @a0 COLLATE NOCASE", index);
			if (owner is string && string.Equals((string)owner, table, StringComparison.OrdinalIgnoreCase))
			{
				var columns = new List<string>();
				foreach (var row in Rows(conn, "PRAGMA main.index_info(" + Quote(index) + ")"))
					columns.Add((string)row[2]);
				return columns;
			}
			throw new SqlCeException(25060, unchecked((int)0x80040E37), "The specified index does not exist. [ " + index + " ]");
		}

		private static void Insert(SqlCeConnection conn, string view, params object[] values)
		{
			var names = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
				names[i] = "@a" + i;
			conn.InternalNonQuery("INSERT INTO temp." + TableName(view) + " VALUES (" + string.Join(", ", names) + ")", values);
		}

		/// <summary>(Re)creates INFORMATION_SCHEMA.TABLES of the connection (user tables 'TABLE', __sys tables 'SYSTEM TABLE').</summary>
		internal static void BuildTables(SqlCeConnection conn)
		{
			conn.InternalNonQuery("DROP TABLE IF EXISTS temp." + TableName("TABLES"));
			conn.InternalNonQuery(TablesDdl);
			conn.InternalNonQuery("INSERT INTO temp." + TableName("TABLES") + " (TABLE_NAME, TABLE_TYPE)"
				+ " SELECT name, CASE WHEN name LIKE '!_!_sys%' ESCAPE '!' THEN 'SYSTEM TABLE' ELSE 'TABLE' END FROM main.sqlite_master"
				+ " WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!' AND name NOT IN (@a0, @a1)",
				ChangeTrackingStore.StateTable, ChangeTrackingStore.TrackedTable);
		}

		/// <summary>(Re)creates INFORMATION_SCHEMA.COLUMNS, KEY_COLUMN_USAGE, TABLE_CONSTRAINTS and INDEXES of the connection.</summary>
		internal static void BuildDetail(SqlCeConnection conn)
		{
			foreach (string view in DetailViews)
				conn.InternalNonQuery("DROP TABLE IF EXISTS temp." + TableName(view));
			foreach (string ddl in DetailDdl)
				conn.InternalNonQuery(ddl);
			foreach (string table in Tables(conn))
			{
				TableExtras extras = Extras(conn, table);
				string pkName = extras.PrimaryKeyName ?? "PK_" + table;
				var pk = new SortedList<long, string>();
				foreach (var row in Rows(conn, "PRAGMA main.table_info(" + Quote(table) + ")"))
				{
					string column = (string)row[1];
					string declared = row[2] as string ?? string.Empty;
					bool notNull = Convert.ToInt64(row[3], CultureInfo.InvariantCulture) != 0;
					object dflt = row[4];
					long pkOrder = Convert.ToInt64(row[5], CultureInfo.InvariantCulture);
					if (pkOrder > 0)
						pk.Add(pkOrder, column);
					string type;
					object maxLength, octetLength, precision, scale;
					Describe(declared, out type, out maxLength, out octetLength, out precision, out scale);
					long[] identity;
					extras.Identity.TryGetValue(column, out identity);
					int flags = extras.RowGuid.Contains(column) ? 0x100 : 0;
					// AUTOINC_NEXT, AUTOINC_MIN and AUTOINC_MAX are always null in this stub,
					// whereas SQL CE fills AUTOINC_NEXT of an identity column with the value its
					// next inserted row will get.
					Insert(conn, "COLUMNS", null, null, table, column, Convert.ToInt32(row[0], CultureInfo.InvariantCulture) + 1,
						dflt is DBNull ? 0 : 1, dflt, flags, notNull || pkOrder > 0 || identity != null ? "NO" : "YES", type, maxLength, octetLength,
						precision, scale, type == "datetime" ? (object)3 : null,
						identity != null ? (object)identity[0] : null, identity != null ? (object)identity[1] : null, null, null, null);
				}
				// Only the primary key gets rows in TABLE_CONSTRAINTS and KEY_COLUMN_USAGE in this
				// stub; SQL CE also lists a table's foreign key constraints and their columns in
				// these views.
				if (pk.Count > 0)
				{
					Insert(conn, "TABLE_CONSTRAINTS", null, null, pkName, null, null, table, "PRIMARY KEY", 0, 0);
					int ordinal = 1;
					foreach (string column in pk.Values)
					{
						Insert(conn, "KEY_COLUMN_USAGE", null, null, pkName, null, null, table, column, ordinal);
						Insert(conn, "INDEXES", null, null, table, pkName, 1, 1, 0, ordinal++, column, 1, 2, null);
					}
				}
				foreach (var index in Rows(conn, "PRAGMA main.index_list(" + Quote(table) + ")"))
				{
					string indexName = (string)index[1];
					if (indexName.StartsWith("sqlite_", StringComparison.OrdinalIgnoreCase))
						continue;
					bool unique = Convert.ToInt64(index[2], CultureInfo.InvariantCulture) != 0;
					int ordinal = 1;
					foreach (var col in Rows(conn, "PRAGMA main.index_info(" + Quote(indexName) + ")"))
						Insert(conn, "INDEXES", null, null, table, indexName, 0, unique ? 1 : 0, 0, ordinal++, (string)col[2], 1, 2, null);
				}
			}
		}

		/// <summary>Splits a declared type such as nvarchar(50) or numeric(18, 2) into SQL CE's INFORMATION_SCHEMA values.</summary>
		private static void Describe(string declared, out string type, out object maxLength, out object octetLength, out object precision, out object scale)
		{
			maxLength = octetLength = precision = scale = null;
			string args = null;
			int open = declared.IndexOf('(');
			if (open >= 0)
			{
				int close = declared.IndexOf(')', open);
				args = declared.Substring(open + 1, (close < 0 ? declared.Length : close) - open - 1);
				declared = declared.Substring(0, open);
			}
			type = declared.Trim().Trim('[', ']').ToLowerInvariant();
			string[] parts = args == null ? new string[0] : args.Split(',');
			int a0 = 0, a1 = 0;
			if (parts.Length > 0)
				int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out a0);
			if (parts.Length > 1)
				int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out a1);
			switch (type)
			{
				case "nvarchar":
				case "nchar":
				case "varchar":
				case "char":
					maxLength = a0 > 0 ? a0 : (type.EndsWith("char") && !type.Contains("var") ? 1 : 4000);
					octetLength = (int)maxLength * 2;
					break;
				case "ntext":
				case "text":
					maxLength = 536870911;
					octetLength = 1073741822;
					break;
				case "binary":
				case "varbinary":
					maxLength = a0 > 0 ? a0 : 8000;
					octetLength = maxLength;
					break;
				case "image":
					maxLength = 1073741823;
					octetLength = 1073741823;
					break;
				case "numeric":
				case "decimal":
					type = "numeric";
					precision = (short)(a0 > 0 ? a0 : 18);
					scale = (short)a1;
					break;
				case "money":
					precision = (short)19;
					scale = (short)4;
					break;
				case "int":
				case "integer":
					type = "int";
					precision = (short)10;
					scale = (short)0;
					break;
				case "bigint":
					precision = (short)19;
					scale = (short)0;
					break;
				case "smallint":
					precision = (short)5;
					scale = (short)0;
					break;
				case "tinyint":
					precision = (short)3;
					scale = (short)0;
					break;
				case "float":
					precision = (short)15;
					break;
				case "real":
					precision = (short)7;
					break;
			}
		}
	}
}
