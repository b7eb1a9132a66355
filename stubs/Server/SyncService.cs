// IM2 server stand-in: the sync service (contract IDataSyncContract, namespace http://evvinia.co.uk/) that the client's
// DataSyncService calls at Sync<SchemaVersion>/Sync.svc: GetSchema, GetChanges2, ApplyChanges2, GetServerInfo.
// Data sets travel as CompactFormatterPlus bytes (base64). An anchor the server hands out is 69 bytes: the server
// version (Int64) at offset 0, "IM2SYNC" at 8, and the server time (UTC DateTime ticks, Int64) at offset 61, which the
// client reads as the time of its last download (IM2SyncManager.LastReceivedEditDate).
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CompactFormatter;
using Mono.Data.Sqlite;

namespace IM2.Server
{
	public class SyncService
	{
		public static readonly XNamespace Ns = "http://evvinia.co.uk/";
		readonly ServerDatabase db;

		/// <summary>Filters whose value matches another column of a table than the one of the filter's name.</summary>
		static readonly Dictionary<string, string> FilterColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "V_AvailableJobSet.ScheduledUserID", "ScheduledUser" },
		};

		/// <summary>Filters on a value the table does not hold itself: a condition over the job set it belongs to.</summary>
		static readonly Dictionary<string, string> FilterConditions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "V_AvailableJobSet.DisplayedJobSetID", "\"InternalJobSetID\" IN (SELECT \"InternalJobSetID\" FROM \"M_JobSetData\" WHERE \"DisplayedJobSetID\" = {0})" },
		};

		/// <summary>Groups served by their filter only (the client's required filter): without it their tables send no rows.</summary>
		static readonly Dictionary<string, string> RequiredFilters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "JobSet", "InternalJobSetID" },
			{ "Inventory", "InternalJobSetID" },
			{ "Users", "OperatingSiteID" },
		};

		public SyncService(ServerDatabase db)
		{
			this.db = db;
		}

		public SoapService Service()
		{
			SoapService s = new SoapService { Name = "Sync", PathPattern = new System.Text.RegularExpressions.Regex(@"/Sync\d*/Sync\.svc$", System.Text.RegularExpressions.RegexOptions.IgnoreCase) };
			s.Operations["GetSchema"] = GetSchema;
			s.Operations["GetChanges2"] = GetChanges2;
			s.Operations["ApplyChanges2"] = ApplyChanges2;
			s.Operations["GetServerInfo"] = r => new XElement(Ns + "GetServerInfoResponse", new XElement(Ns + "GetServerInfoResult"));
			return s;
		}

		// ---- request parts

		class TableRequest
		{
			public string TableName;
			public string Direction;
			public byte[] LastReceivedAnchor;
		}

		class Session
		{
			public string ClientId;
			public Dictionary<string, string> Parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			public string Parameter(string name)
			{
				string v;
				return Parameters.TryGetValue(name, out v) ? v : null;
			}
		}

		static Session ReadSession(XElement op)
		{
			XElement e = SoapHost.Child(op, "syncSession");
			Session s = new Session { ClientId = SoapHost.Text(e, "ClientId") };
			if (s.ClientId != null)
				s.ClientId = new Guid(s.ClientId).ToString("D");
			foreach (XElement p in SoapHost.Child(e, "SyncParameters") == null ? Enumerable.Empty<XElement>() : SoapHost.Child(e, "SyncParameters").Elements())
			{
				string name = SoapHost.Text(p, "Name");
				if (name != null)
					s.Parameters[name] = SoapHost.Text(p, "Value");
			}
			return s;
		}

		static string GroupName(XElement op)
		{
			return SoapHost.Text(SoapHost.Child(op, "groupMetadata"), "GroupName");
		}

		static List<TableRequest> ReadTables(XElement op)
		{
			XElement tables = SoapHost.Child(SoapHost.Child(op, "groupMetadata"), "TablesMetadata");
			List<TableRequest> list = new List<TableRequest>();
			if (tables == null)
				return list;
			foreach (XElement t in tables.Elements())
				list.Add(new TableRequest
				{
					TableName = SoapHost.Text(t, "TableName"),
					Direction = SoapHost.Text(t, "SyncDirection") ?? "DownloadOnly",
					LastReceivedAnchor = SoapHost.Base64(SoapHost.Child(t, "LastReceivedAnchor"), "Anchor")
				});
			return list;
		}

		ServedTable Table(string name)
		{
			ServedTable t;
			if (name == null || !db.Tables.TryGetValue(name, out t))
				throw new SoapFaultException("The server has no table " + name);
			return t;
		}

		/// <summary>The client's project must be one the server serves.</summary>
		void CheckProject(SqliteConnection conn, SqliteTransaction tx, Session session)
		{
			string project = session.Parameter("@ProjectCode_Filter");
			if (!string.IsNullOrEmpty(project) && ServerDatabase.Scalar(conn, tx, "SELECT 1 FROM Server_Project WHERE ProjectCode = @p0", project) == null)
				throw new SoapFaultException("Unknown project code " + project);
		}

		public static byte[] MakeAnchor(long version, DateTime utcNow)
		{
			byte[] anchor = new byte[69];
			BitConverter.GetBytes(version).CopyTo(anchor, 0);
			Encoding.ASCII.GetBytes("IM2SYNC").CopyTo(anchor, 8);
			BitConverter.GetBytes(utcNow.Ticks).CopyTo(anchor, 61);
			return anchor;
		}

		/// <summary>The server version an anchor stands for; null for no anchor (the client holds nothing yet).</summary>
		public static long? AnchorVersion(byte[] anchor)
		{
			if (anchor == null || anchor.Length < 8)
				return null;
			return BitConverter.ToInt64(anchor, 0);
		}

		static XElement Base64Element(XName name, byte[] bytes)
		{
			return new XElement(name, Convert.ToBase64String(bytes));
		}

		// ---- GetSchema

		XElement GetSchema(SoapRequest request)
		{
			XElement names = SoapHost.Child(request.Operation, "tableNames");
			DataSet schema = new DataSet("SyncSchema");
			foreach (XElement n in names == null ? Enumerable.Empty<XElement>() : names.Elements())
			{
				ServedTable t = Table(n.Value);
				if (!schema.Tables.Contains(t.Name))
					schema.Tables.Add(SchemaTable(t));
			}
			StringWriter xsd = new StringWriter(), diffGram = new StringWriter();
			schema.WriteXmlSchema(xsd);
			schema.WriteXml(diffGram, XmlWriteMode.DiffGram);
			XElement dataSet = new XElement(Ns + "SchemaDataSet", XDocument.Parse(xsd.ToString()).Root, XDocument.Parse(diffGram.ToString()).Root);
			return new XElement(Ns + "GetSchemaResponse", new XElement(Ns + "GetSchemaResult", dataSet));
		}

		static DataTable SchemaTable(ServedTable t)
		{
			DataTable table = new DataTable(t.Name);
			foreach (ServedColumn c in t.Columns)
			{
				DataColumn col = new DataColumn(c.Name, c.ClrType) { AllowDBNull = !c.NotNull };
				if (c.ClrType == typeof(DateTime))
					col.DateTimeMode = DataSetDateTime.Unspecified;
				if (c.ClrType == typeof(string) && c.MaxLength > 0)
					col.MaxLength = c.MaxLength;
				col.ExtendedProperties["ProviderDataType"] = c.ProviderType;
				if (c.MaxLength > 0)
					col.ExtendedProperties["MaxLength"] = c.MaxLength.ToString(CultureInfo.InvariantCulture);
				if (c.Precision >= 0)
				{
					col.ExtendedProperties["NumericPrecision"] = c.Precision.ToString(CultureInfo.InvariantCulture);
					col.ExtendedProperties["NumericScale"] = c.Scale.ToString(CultureInfo.InvariantCulture);
				}
				if (!string.IsNullOrEmpty(c.DefaultValue))
					col.ExtendedProperties["DefaultValue"] = c.DefaultValue;
				col.ExtendedProperties["RowGuid"] = "false";
				table.Columns.Add(col);
			}
			table.PrimaryKey = t.PrimaryKey.Select(c => table.Columns[c.Name]).ToArray();
			return table;
		}

		// ---- GetChanges2

		XElement GetChanges2(SoapRequest request)
		{
			Session session = ReadSession(request.Operation);
			List<TableRequest> tables = ReadTables(request.Operation);
			bool reset = session.Parameter("@Sync_Reset") == "1" || string.Equals(session.Parameter("@Sync_Reset"), "true", StringComparison.OrdinalIgnoreCase);
			DateTime now = DateTime.UtcNow;
			DataSet changes = new DataSet("SyncChanges");
			XElement progress = new XElement(Ns + "TablesProgress");
			long version = db.InTransaction((conn, tx) =>
			{
				CheckProject(conn, tx, session);
				foreach (TableRequest tr in tables)
				{
					if (tr.Direction == "UploadOnly")
						continue;
					ServedTable t = Table(tr.TableName);
					long? anchor = reset ? null : AnchorVersion(tr.LastReceivedAnchor);
					DataTable table = ChangesOf(conn, tx, t, anchor, session, GroupName(request.Operation));
					changes.Tables.Add(table);
					progress.Add(new XElement(Ns + "SyncTableProgress",
						new XElement(Ns + "TableName", t.Name),
						new XElement(Ns + "Inserts", table.Rows.Cast<DataRow>().Count(r => r.RowState == DataRowState.Added)),
						new XElement(Ns + "Updates", table.Rows.Cast<DataRow>().Count(r => r.RowState == DataRowState.Modified)),
						new XElement(Ns + "Deletes", table.Rows.Cast<DataRow>().Count(r => r.RowState == DataRowState.Deleted)),
						new XElement(Ns + "ChangesApplied", 0),
						new XElement(Ns + "ChangesFailed", 0)));
				}
				return db.CurrentVersion(conn, tx);
			});
			byte[] bytes;
			using (MemoryStream stream = new MemoryStream())
			{
				new CompactFormatterPlus().Serialize(stream, changes);
				bytes = stream.ToArray();
			}
			return new XElement(Ns + "GetChanges2Response",
				new XElement(Ns + "GetChanges2Result",
					new XElement(Ns + "NewAnchor", Base64Element(Ns + "Anchor", MakeAnchor(version, now))),
					new XElement(Ns + "GroupProgress", new XElement(Ns + "GroupName", GroupName(request.Operation)), progress)),
				Base64Element(Ns + "dataSetSurrogateByteArray", bytes));
		}

		/// <summary>
		/// The rows of a table the client must receive: every row passing its filters when it has no anchor, otherwise the
		/// rows changed after its anchor (except its own uploads), as Added when created after the anchor by someone else,
		/// else Modified; and the rows deleted after the anchor, as Deleted with their values.
		/// </summary>
		DataTable ChangesOf(SqliteConnection conn, SqliteTransaction tx, ServedTable t, long? anchor, Session session, string group)
		{
			DataTable table = SchemaTable(t);
			foreach (DataColumn col in table.Columns)
			{
				col.AllowDBNull = true;
				if (col.DataType == typeof(string))
					col.MaxLength = -1;
			}
			List<object> args = new List<object>();
			string filter = FilterClause(t, session, group, args);
			string cols = string.Join(", ", t.Columns.Select(c => "+" + ServerDatabase.Q(c.Name) + " AS " + ServerDatabase.Q(c.Name)));
			string sql = "SELECT " + cols + ", __created_ver, __creator FROM " + ServerDatabase.Q(t.Name) + " WHERE " + filter;
			if (anchor.HasValue)
			{
				args.Add(anchor.Value);
				sql += " AND __ver > @p" + (args.Count - 1);
				if (session.ClientId != null)
				{
					args.Add(session.ClientId);
					sql += " AND (__client IS NULL OR __client <> @p" + (args.Count - 1) + ")";
				}
			}
			if (ServerDatabase.Scalar(conn, tx, "SELECT 1 FROM Server_UploadOnlyTable WHERE TableName = @p0", t.Name) != null)
				return table;
			HashSet<string> live = new HashSet<string>();
			foreach (Dictionary<string, object> r in ServerDatabase.Query(conn, tx, sql + " ORDER BY rowid", args.ToArray()))
			{
				DataRow row = NewRow(table, t, r);
				live.Add(KeyOf(t, row));
				bool added = !anchor.HasValue
					|| (Convert.ToInt64(r["__created_ver"]) > anchor.Value && !(session.ClientId != null && session.ClientId.Equals(r["__creator"] as string)));
				table.Rows.Add(row);
				if (!added)
				{
					row.AcceptChanges();
					row.SetModified();
				}
			}
			if (anchor.HasValue)
			{
				args.RemoveRange(args.Count - (session.ClientId != null ? 2 : 1), session.ClientId != null ? 2 : 1);
				args.Add(anchor.Value);
				string deleted = "SELECT " + cols + " FROM " + ServerDatabase.Q("__deleted_" + t.Name) + " WHERE " + filter + " AND __ver > @p" + (args.Count - 1) + " ORDER BY __ver";
				foreach (Dictionary<string, object> r in ServerDatabase.Query(conn, tx, deleted, args.ToArray()))
				{
					DataRow row = NewRow(table, t, r);
					if (!live.Add(KeyOf(t, row)))
						continue;
					table.Rows.Add(row);
					row.AcceptChanges();
					row.Delete();
				}
			}
			return table;
		}

		static DataRow NewRow(DataTable table, ServedTable t, Dictionary<string, object> values)
		{
			DataRow row = table.NewRow();
			foreach (ServedColumn c in t.Columns)
				row[c.Name] = ServerDatabase.FromStored(values[c.Name], c.ClrType);
			return row;
		}

		static string KeyOf(ServedTable t, DataRow row)
		{
			return string.Join("\u0001", t.PrimaryKey.Select(c => Convert.ToString(ServerDatabase.ToStored(row[c.Name]), CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// For every @X_Filter parameter with a value: rows whose column X (or the table's column for X) equals the
		/// value or is empty (a row for everyone); a table without such a column is not filtered by it. A group's table
		/// whose required filter has no value sends nothing.
		/// </summary>
		static string FilterClause(ServedTable t, Session session, string group, List<object> args)
		{
			List<string> clauses = new List<string> { "1 = 1" };
			string required;
			if (group != null && RequiredFilters.TryGetValue(group, out required) && string.IsNullOrEmpty(session.Parameter("@" + required + "_Filter")))
				clauses.Add("1 = 0");
			foreach (KeyValuePair<string, string> p in session.Parameters)
			{
				if (!p.Key.StartsWith("@") || !p.Key.EndsWith("_Filter") || string.IsNullOrEmpty(p.Value))
					continue;
				string name = p.Key.Substring(1, p.Key.Length - "@_Filter".Length);
				string column, condition;
				if (FilterConditions.TryGetValue(t.Name + "." + name, out condition))
				{
					args.Add(p.Value);
					clauses.Add(string.Format(condition, "@p" + (args.Count - 1)));
					continue;
				}
				if (!FilterColumns.TryGetValue(t.Name + "." + name, out column))
					column = name;
				if (t.Column(column) == null)
					continue;
				args.Add(p.Value);
				clauses.Add(string.Format("({0} = @p{1} OR {0} IS NULL OR {0} = '')", ServerDatabase.Q(t.Column(column).Name), args.Count - 1));
			}
			return string.Join(" AND ", clauses);
		}

		// ---- ApplyChanges2

		XElement ApplyChanges2(SoapRequest request)
		{
			Session session = ReadSession(request.Operation);
			byte[] bytes = SoapHost.Base64(request.Operation, "dataSetSurrogate");
			DataSet dataSet;
			using (MemoryStream stream = new MemoryStream(bytes ?? new byte[0]))
				dataSet = bytes == null || bytes.Length == 0 ? new DataSet() : new CompactFormatterPlus().Deserialize(stream) as DataSet;
			if (dataSet == null)
				throw new SoapFaultException("dataSetSurrogate holds no data set");
			XElement progress = new XElement(Ns + "TablesProgress");
			db.InTransaction((conn, tx) =>
			{
				CheckProject(conn, tx, session);
				foreach (DataTable table in dataSet.Tables)
				{
					ServedTable t = Table(table.TableName);
					int inserts = 0, updates = 0, deletes = 0, applied = 0, failed = 0;
					foreach (DataRow row in table.Rows)
					{
						switch (row.RowState)
						{
							case DataRowState.Added: inserts++; break;
							case DataRowState.Modified: updates++; break;
							case DataRowState.Deleted: deletes++; break;
							default: continue;
						}
						try
						{
							if (row.RowState == DataRowState.Deleted)
								Delete(conn, tx, t, row);
							else
								Upsert(conn, tx, t, row, session.ClientId);
							applied++;
						}
						catch (SqliteException e)
						{
							Console.WriteLine("  {0}: row not applied: {1}", t.Name, e.Message);
							failed++;
						}
					}
					progress.Add(new XElement(Ns + "SyncTableProgress",
						new XElement(Ns + "TableName", t.Name),
						new XElement(Ns + "Inserts", inserts),
						new XElement(Ns + "Updates", updates),
						new XElement(Ns + "Deletes", deletes),
						new XElement(Ns + "ChangesApplied", applied),
						new XElement(Ns + "ChangesFailed", failed)));
				}
				return 0;
			});
			XElement result = new XElement(Ns + "ApplyChanges2Result");
			byte[] anchor = SoapHost.Base64(SoapHost.Child(SoapHost.Child(request.Operation, "groupMetadata"), "NewAnchor"), "Anchor");
			if (anchor != null)
				result.Add(new XElement(Ns + "NewAnchor", Base64Element(Ns + "Anchor", anchor)));
			result.Add(new XElement(Ns + "GroupProgress", new XElement(Ns + "GroupName", GroupName(request.Operation)), progress));
			return new XElement(Ns + "ApplyChanges2Response", result);
		}

		/// <summary>
		/// Inserts the row, or updates the row of the same key with the uploaded values; a row that already holds them is
		/// left alone, so applying the same upload twice changes nothing.
		/// </summary>
		static void Upsert(SqliteConnection conn, SqliteTransaction tx, ServedTable t, DataRow row, string clientId)
		{
			List<ServedColumn> cols = t.Columns.Where(c => row.Table.Columns.Contains(c.Name)).ToList();
			List<ServedColumn> key = t.PrimaryKey.ToList();
			if (key.Any(k => !row.Table.Columns.Contains(k.Name)))
				throw new SoapFaultException("Rows of " + t.Name + " come without their key");
			List<object> args = key.Select(k => row[k.Name]).ToList();
			string where = string.Join(" AND ", key.Select((k, i) => ServerDatabase.Q(k.Name) + " = @p" + i));
			bool exists = ServerDatabase.Scalar(conn, tx, "SELECT 1 FROM " + ServerDatabase.Q(t.Name) + " WHERE " + where, args.ToArray()) != null;
			if (!exists)
			{
				List<object> values = cols.Select(c => row[c.Name]).ToList();
				values.Add(clientId);
				values.Add(clientId);
				ServerDatabase.Execute(conn, tx,
					"INSERT INTO " + ServerDatabase.Q(t.Name) + " (" + string.Join(", ", cols.Select(c => ServerDatabase.Q(c.Name))) + ", __client, __creator) VALUES (" +
					string.Join(", ", Enumerable.Range(0, values.Count).Select(i => "@p" + i)) + ")", values.ToArray());
				return;
			}
			List<ServedColumn> set = cols.Where(c => c.PkOrdinal == 0).ToList();
			if (set.Count == 0)
				return;
			int first = args.Count;
			args.AddRange(set.Select(c => row[c.Name]));
			args.Add(clientId);
			args.Add(Guid.NewGuid());
			string assignments = string.Join(", ", set.Select((c, i) => ServerDatabase.Q(c.Name) + " = @p" + (first + i)));
			string same = string.Join(" AND ", set.Select((c, i) => ServerDatabase.Q(c.Name) + " IS @p" + (first + i)));
			ServerDatabase.Execute(conn, tx,
				"UPDATE " + ServerDatabase.Q(t.Name) + " SET " + assignments + ", __client = @p" + (args.Count - 2) + ", __stamp = @p" + (args.Count - 1) +
				" WHERE " + where + " AND NOT (" + same + ")", args.ToArray());
		}

		static void Delete(SqliteConnection conn, SqliteTransaction tx, ServedTable t, DataRow row)
		{
			List<ServedColumn> key = t.PrimaryKey.ToList();
			ServerDatabase.Execute(conn, tx,
				"DELETE FROM " + ServerDatabase.Q(t.Name) + " WHERE " + string.Join(" AND ", key.Select((k, i) => ServerDatabase.Q(k.Name) + " = @p" + i)),
				key.Select(k => row[k.Name, DataRowVersion.Original]).ToArray());
		}
	}
}
