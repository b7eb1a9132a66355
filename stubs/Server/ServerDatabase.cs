// IM2 server stand-in: the server database. A SQLite file built at start from schema.sql (the served tables, declared
// with their SQL CE column types, and the server's own Server_* tables) and seed.sql. Every served table gets the
// server's version bookkeeping: a global version counter (__version), per row the version of its last change (__ver),
// of its creation (__created_ver), the time of its last change (__changed, UTC), the sync client that made the last
// change (__client) and created the row (__creator); deleted rows are kept with their values in "__deleted_<table>".
// Triggers keep all of it, so a change made by hand with sqlite3 reaches the clients as well.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace IM2.Server
{
	/// <summary>A column of a served table, as declared in schema.sql.</summary>
	public class ServedColumn
	{
		public string Name;
		public string DeclaredType;
		public bool NotNull;
		public int PkOrdinal;
		public string DefaultValue;

		/// <summary>SQL CE type name without length (nvarchar, ntext, int, datetime, uniqueidentifier, ...).</summary>
		public string ProviderType
		{
			get
			{
				int p = DeclaredType.IndexOf('(');
				return (p < 0 ? DeclaredType : DeclaredType.Substring(0, p)).Trim().ToLowerInvariant();
			}
		}

		int[] Arguments
		{
			get
			{
				Match m = Regex.Match(DeclaredType, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
				if (!m.Success)
					return new int[0];
				return m.Groups[2].Success
					? new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) }
					: new[] { int.Parse(m.Groups[1].Value) };
			}
		}

		public int MaxLength
		{
			get
			{
				switch (ProviderType)
				{
					case "nvarchar": case "nchar": case "varchar": case "char": case "varbinary": case "binary":
						int[] a = Arguments;
						return a.Length > 0 ? a[0] : -1;
					default:
						return -1;
				}
			}
		}

		public int Precision
		{
			get { int[] a = Arguments; return ProviderType == "numeric" && a.Length > 0 ? a[0] : -1; }
		}

		public int Scale
		{
			get { int[] a = Arguments; return ProviderType == "numeric" ? (a.Length > 1 ? a[1] : 0) : -1; }
		}

		public Type ClrType
		{
			get
			{
				switch (ProviderType)
				{
					case "int": return typeof(int);
					case "bigint": return typeof(long);
					case "smallint": return typeof(short);
					case "tinyint": return typeof(byte);
					case "bit": return typeof(bool);
					case "datetime": return typeof(DateTime);
					case "uniqueidentifier": return typeof(Guid);
					case "numeric": case "money": return typeof(decimal);
					case "float": return typeof(double);
					case "real": return typeof(float);
					case "image": case "varbinary": case "binary": case "rowversion": return typeof(byte[]);
					default: return typeof(string);
				}
			}
		}
	}

	/// <summary>A table the sync service serves.</summary>
	public class ServedTable
	{
		public string Name;
		public List<ServedColumn> Columns = new List<ServedColumn>();

		public IEnumerable<ServedColumn> PrimaryKey
		{
			get { return Columns.Where(c => c.PkOrdinal > 0).OrderBy(c => c.PkOrdinal); }
		}

		public ServedColumn Column(string name)
		{
			return Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class ServerDatabase
	{
		readonly string connectionString;
		readonly object gate = new object();
		public readonly Dictionary<string, ServedTable> Tables = new Dictionary<string, ServedTable>(StringComparer.OrdinalIgnoreCase);

		public ServerDatabase(string path)
		{
			connectionString = "Data Source=" + path + ";Version=3;BinaryGUID=False;";
		}

		public static string Q(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>Creates the database afresh from the schema and seed files.</summary>
		public void Build(string schemaFile, string seedFile)
		{
			using (SqliteConnection conn = Open())
			{
				// WAL lets others (sqlite3, tests) read the database while the server writes it.
				RunScript(conn, null, "PRAGMA journal_mode = WAL; BEGIN;");
				RunScript(conn, null, File.ReadAllText(schemaFile));
				RunScript(conn, null, "CREATE TABLE __version (v INTEGER NOT NULL); INSERT INTO __version VALUES (0);");
				LoadTables(conn);
				foreach (ServedTable table in Tables.Values)
					AddBookkeeping(conn, table);
				RunScript(conn, null, File.ReadAllText(seedFile));
				RunScript(conn, null, "COMMIT;");
			}
		}

		/// <summary>Reads the served tables (all but the server's own Server_* tables) from an existing database.</summary>
		public void Attach()
		{
			using (SqliteConnection conn = Open())
				LoadTables(conn);
		}

		void LoadTables(SqliteConnection conn)
		{
			Tables.Clear();
			List<string> names = new List<string>();
			using (SqliteCommand cmd = new SqliteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_%' ESCAPE '\\' AND name NOT LIKE 'Server\\_%' ESCAPE '\\' ORDER BY name", conn))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read())
					names.Add(r.GetString(0));
			foreach (string name in names)
			{
				ServedTable table = new ServedTable { Name = name };
				using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(" + Q(name) + ")", conn))
				using (SqliteDataReader r = cmd.ExecuteReader())
					while (r.Read())
					{
						string col = Convert.ToString(r["name"]);
						if (col.StartsWith("__"))
							continue;
						table.Columns.Add(new ServedColumn
						{
							Name = col,
							DeclaredType = Convert.ToString(r["type"]),
							NotNull = Convert.ToInt64(r["notnull"]) != 0,
							PkOrdinal = (int)Convert.ToInt64(r["pk"]),
							DefaultValue = r["dflt_value"] is DBNull ? null : Convert.ToString(r["dflt_value"])
						});
					}
				Tables.Add(name, table);
			}
		}

		void AddBookkeeping(SqliteConnection conn, ServedTable t)
		{
			string n = t.Name, qn = Q(n), del = Q("__deleted_" + n);
			string now = "strftime('%Y-%m-%d %H:%M:%f','now')";
			string cols = string.Join(", ", t.Columns.Select(c => Q(c.Name)));
			StringBuilder sql = new StringBuilder();
			foreach (string c in new[] { "__ver INTEGER", "__created_ver INTEGER", "__changed TEXT", "__client TEXT", "__creator TEXT", "__stamp TEXT" })
				sql.AppendFormat("ALTER TABLE {0} ADD COLUMN {1};\n", qn, c);
			sql.AppendFormat("CREATE TABLE {0} AS SELECT {1} FROM {2} WHERE 0;\n", del, cols, qn);
			sql.AppendFormat("ALTER TABLE {0} ADD COLUMN __ver INTEGER; ALTER TABLE {0} ADD COLUMN __changed TEXT; ALTER TABLE {0} ADD COLUMN __client TEXT;\n", del);
			sql.AppendFormat("CREATE INDEX {0} ON {1}(__ver);\n", Q("__ix_" + n), qn);
			sql.AppendFormat(
				"CREATE TRIGGER {0} AFTER INSERT ON {1} WHEN NEW.__ver IS NULL BEGIN UPDATE __version SET v = v + 1; " +
				"UPDATE {1} SET __ver = (SELECT v FROM __version), __created_ver = (SELECT v FROM __version), __changed = {2} WHERE rowid = NEW.rowid; END;\n",
				Q("__ins_" + n), qn, now);
			// An update that does not come with a new stamp is not the sync service's: it has no client to spare the echo to.
			sql.AppendFormat(
				"CREATE TRIGGER {0} AFTER UPDATE ON {1} WHEN NEW.__ver IS OLD.__ver BEGIN UPDATE __version SET v = v + 1; " +
				"UPDATE {1} SET __ver = (SELECT v FROM __version), __changed = {2}, " +
				"__client = CASE WHEN NEW.__stamp IS OLD.__stamp THEN NULL ELSE NEW.__client END WHERE rowid = NEW.rowid; END;\n",
				Q("__upd_" + n), qn, now);
			sql.AppendFormat(
				"CREATE TRIGGER {0} AFTER DELETE ON {1} BEGIN UPDATE __version SET v = v + 1; " +
				"INSERT INTO {2} ({3}, __ver, __changed) VALUES ({4}, (SELECT v FROM __version), {5}); END;\n",
				Q("__del_" + n), qn, del, cols, string.Join(", ", t.Columns.Select(c => "OLD." + Q(c.Name))), now);
			RunScript(conn, null, sql.ToString());
		}

		public SqliteConnection Open()
		{
			SqliteConnection conn = new SqliteConnection(connectionString);
			conn.Open();
			using (SqliteCommand cmd = new SqliteCommand("PRAGMA busy_timeout = 10000;", conn))
				cmd.ExecuteNonQuery();
			return conn;
		}

		/// <summary>Runs work on its own connection and transaction, one at a time (SQLite has one writer).</summary>
		public T InTransaction<T>(Func<SqliteConnection, SqliteTransaction, T> work)
		{
			lock (gate)
			{
				using (SqliteConnection conn = Open())
				using (SqliteTransaction tx = conn.BeginTransaction())
				{
					T result = work(conn, tx);
					tx.Commit();
					return result;
				}
			}
		}

		public static int Execute(SqliteConnection conn, SqliteTransaction tx, string sql, params object[] args)
		{
			using (SqliteCommand cmd = Command(conn, tx, sql, args))
				return cmd.ExecuteNonQuery();
		}

		public static object Scalar(SqliteConnection conn, SqliteTransaction tx, string sql, params object[] args)
		{
			using (SqliteCommand cmd = Command(conn, tx, sql, args))
			{
				object v = cmd.ExecuteScalar();
				return v is DBNull ? null : v;
			}
		}

		/// <summary>Rows as name→raw value (storage class values: long, double, string, byte[], or null).</summary>
		public static List<Dictionary<string, object>> Query(SqliteConnection conn, SqliteTransaction tx, string sql, params object[] args)
		{
			List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
			using (SqliteCommand cmd = Command(conn, tx, sql, args))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read())
				{
					Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
					for (int i = 0; i < r.FieldCount; i++)
						row[r.GetName(i)] = r.IsDBNull(i) ? null : r.GetValue(i);
					rows.Add(row);
				}
			return rows;
		}

		/// <summary>A command whose parameters @p0, @p1 ... take args, converted to the stored forms.</summary>
		public static SqliteCommand Command(SqliteConnection conn, SqliteTransaction tx, string sql, params object[] args)
		{
			SqliteCommand cmd = new SqliteCommand(sql, conn, tx);
			for (int i = 0; i < args.Length; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + i, ToStored(args[i])));
			return cmd;
		}

		/// <summary>The form in which the server stores a value: text for Guid and DateTime, integers for bool, real for decimal.</summary>
		public static object ToStored(object value)
		{
			if (value == null || value is DBNull)
				return DBNull.Value;
			if (value is Guid)
				return ((Guid)value).ToString("D");
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
			if (value is bool)
				return (bool)value ? 1L : 0L;
			if (value is decimal)
				return (double)(decimal)value;
			if (value is float)
				return (double)(float)value;
			if (value is int || value is short || value is byte)
				return Convert.ToInt64(value);
			return value;
		}

		/// <summary>Converts a stored value to the column's type (DBNull for null).</summary>
		public static object FromStored(object raw, Type type)
		{
			if (raw == null || raw is DBNull)
				return DBNull.Value;
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (type == typeof(string))
				return raw is byte[] ? Encoding.UTF8.GetString((byte[])raw) : Convert.ToString(raw, inv);
			if (type == typeof(Guid))
			{
				if (raw is Guid) return raw;
				if (raw is byte[] && ((byte[])raw).Length == 16) return new Guid((byte[])raw);
				return new Guid(Convert.ToString(raw, inv));
			}
			if (type == typeof(DateTime))
			{
				if (raw is DateTime) return raw;
				if (raw is string)
					return DateTime.Parse((string)raw, inv, DateTimeStyles.None);
				return new DateTime(Convert.ToInt64(raw, inv));
			}
			if (type == typeof(bool))
			{
				if (raw is string)
				{
					string s = ((string)raw).Trim();
					return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("Y", StringComparison.OrdinalIgnoreCase);
				}
				return Convert.ToInt64(raw, inv) != 0;
			}
			if (type == typeof(byte[]))
				return raw is string ? Encoding.UTF8.GetBytes((string)raw) : raw;
			return Convert.ChangeType(raw, type, inv);
		}

		/// <summary>Runs a script of statements separated by semicolons at line ends.</summary>
		static void RunScript(SqliteConnection conn, SqliteTransaction tx, string script)
		{
			using (SqliteCommand cmd = new SqliteCommand(script, conn, tx))
				cmd.ExecuteNonQuery();
		}

		public long CurrentVersion(SqliteConnection conn, SqliteTransaction tx)
		{
			return Convert.ToInt64(Scalar(conn, tx, "SELECT v FROM __version"));
		}
	}
}
