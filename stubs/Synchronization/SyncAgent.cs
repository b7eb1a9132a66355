// Stand-in for Microsoft.Synchronization.SyncAgent (Sync Services for ADO.NET): runs one synchronization session between
// a client provider (LocalProvider) and a server provider (RemoteProvider), per sync group: schema, upload, download.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Synchronization.Data;

namespace Microsoft.Synchronization
{
	public abstract class SyncProvider
	{
	}

	public class SessionProgressEventArgs : EventArgs
	{
		public SessionProgressEventArgs(SyncStage syncStage, int percentCompleted)
		{
			SyncStage = syncStage;
			PercentCompleted = percentCompleted;
		}

		public SyncStage SyncStage { get; private set; }
		public int PercentCompleted { get; private set; }
	}

	public class SyncAgent
	{
		readonly SyncConfiguration configuration = new SyncConfiguration();

		public SyncConfiguration Configuration
		{
			get { return configuration; }
		}

		public SyncProvider LocalProvider { get; set; }
		public SyncProvider RemoteProvider { get; set; }

		public event EventHandler<SessionProgressEventArgs> SessionProgress;

		/// <summary>
		/// Synchronizes every group of Configuration.SyncTables: creates on the client the tables it does not hold yet
		/// (schema from the server), uploads the client's changes of UploadOnly/Bidirectional tables and records the sent
		/// anchor, then downloads the server's changes of DownloadOnly/Bidirectional/Snapshot tables and applies them on the
		/// client (which records the received anchor).
		/// </summary>
		public SyncStatistics Synchronize()
		{
			ClientSyncProvider client = LocalProvider as ClientSyncProvider;
			if (client == null)
				throw new InvalidOperationException("LocalProvider must be a ClientSyncProvider");
			ServerSyncProvider server = RemoteProvider as ServerSyncProvider;
			if (server == null)
				throw new InvalidOperationException("RemoteProvider must be a ServerSyncProvider");

			SyncStatistics statistics = new SyncStatistics { SyncStartTime = DateTime.Now };
			SyncSession session = new SyncSession { ClientId = client.ClientId };
			foreach (SyncParameter parameter in Configuration.SyncParameters)
				session.SyncParameters.Add(parameter.Name, parameter.Value);

			List<List<SyncTable>> groups = new List<List<SyncTable>>();
			Dictionary<string, List<SyncTable>> byGroup = new Dictionary<string, List<SyncTable>>();
			foreach (SyncTable table in Configuration.SyncTables)
			{
				string groupName = table.SyncGroup != null ? table.SyncGroup.GroupName : table.TableName;
				List<SyncTable> members;
				if (!byGroup.TryGetValue(groupName, out members))
				{
					members = new List<SyncTable>();
					byGroup.Add(groupName, members);
					groups.Add(members);
				}
				members.Add(table);
			}

			int step = 0, steps = groups.Count * 3;
			foreach (List<SyncTable> tables in groups)
			{
				string groupName = tables[0].SyncGroup != null ? tables[0].SyncGroup.GroupName : tables[0].TableName;

				// 1. schema of the tables the client does not hold yet
				List<SyncTable> missing = tables.Where(t => client.GetTableReceivedAnchor(t.TableName) == null).ToList();
				OnSessionProgress(SyncStage.ReadingSchema, step++, steps);
				if (missing.Count > 0)
				{
					SyncSchema schema = server.GetSchema(missing.Select(t => t.TableName).ToArray(), session);
					OnSessionProgress(SyncStage.CreatingSchema, step, steps);
					bool created = false;
					client.BeginTransaction(session);
					try
					{
						foreach (SyncTable table in missing)
							client.CreateSchema(table, schema);
						created = true;
					}
					finally
					{
						client.EndTransaction(created, session);
					}
				}

				// 2. upload
				List<SyncTable> upload = tables.Where(t => t.SyncDirection == SyncDirection.UploadOnly || t.SyncDirection == SyncDirection.Bidirectional).ToList();
				OnSessionProgress(SyncStage.CreatingInserts, step++, steps);
				if (upload.Count > 0)
				{
					SyncGroupMetadata groupMetadata = CreateGroupMetadata(client, groupName, upload);
					SyncContext local = client.GetChanges(groupMetadata, session);
					DataSet changes = local.DataSet ?? new DataSet();
					int count = CountChanges(changes);
					statistics.TotalChangesUploaded += count;
					if (count > 0)
					{
						OnSessionProgress(SyncStage.UploadingInserts, step, steps);
						groupMetadata.NewAnchor = local.NewAnchor;
						SyncContext remote = server.ApplyChanges(groupMetadata, changes, session);
						int applied, failed;
						if (remote != null && remote.GroupProgress != null && remote.GroupProgress.TablesProgress.Count > 0)
						{
							applied = remote.GroupProgress.TablesProgress.Sum(p => p.ChangesApplied);
							failed = remote.GroupProgress.TablesProgress.Sum(p => p.ChangesFailed);
						}
						else
						{
							applied = count;
							failed = 0;
						}
						statistics.UploadChangesApplied += applied;
						statistics.UploadChangesFailed += failed;
					}
					foreach (SyncTable table in upload)
						client.SetTableSentAnchor(table.TableName, local.NewAnchor);
				}

				// 3. download
				List<SyncTable> download = tables.Where(t => t.SyncDirection == SyncDirection.DownloadOnly || t.SyncDirection == SyncDirection.Bidirectional || t.SyncDirection == SyncDirection.Snapshot).ToList();
				OnSessionProgress(SyncStage.DownloadingChanges, step++, steps);
				if (download.Count > 0)
				{
					SyncGroupMetadata groupMetadata = CreateGroupMetadata(client, groupName, download);
					SyncContext remote = server.GetChanges(groupMetadata, session);
					groupMetadata.NewAnchor = remote.NewAnchor;
					DataSet changes = remote.DataSet ?? new DataSet();
					statistics.TotalChangesDownloaded += CountChanges(changes);
					SyncContext local = client.ApplyChanges(groupMetadata, changes, session);
					if (local != null && local.GroupProgress != null)
					{
						statistics.DownloadChangesApplied += local.GroupProgress.TablesProgress.Sum(p => p.ChangesApplied);
						statistics.DownloadChangesFailed += local.GroupProgress.TablesProgress.Sum(p => p.ChangesFailed);
					}
				}
			}
			OnSessionProgress(SyncStage.DownloadingChanges, steps, steps);
			statistics.SyncCompleteTime = DateTime.Now;
			return statistics;
		}

		static SyncGroupMetadata CreateGroupMetadata(ClientSyncProvider client, string groupName, IEnumerable<SyncTable> tables)
		{
			SyncGroupMetadata groupMetadata = new SyncGroupMetadata { GroupName = groupName };
			foreach (SyncTable table in tables)
			{
				groupMetadata.TablesMetadata.Add(new SyncTableMetadata(table.TableName)
				{
					SyncDirection = table.SyncDirection,
					LastSentAnchor = client.GetTableSentAnchor(table.TableName),
					LastReceivedAnchor = client.GetTableReceivedAnchor(table.TableName)
				});
			}
			return groupMetadata;
		}

		static int CountChanges(DataSet dataSet)
		{
			int count = 0;
			foreach (DataTable table in dataSet.Tables)
				foreach (DataRow row in table.Rows)
					if (row.RowState != DataRowState.Unchanged && row.RowState != DataRowState.Detached)
						count++;
			return count;
		}

		void OnSessionProgress(SyncStage stage, int step, int steps)
		{
			EventHandler<SessionProgressEventArgs> handler = SessionProgress;
			if (handler != null)
				handler(this, new SessionProgressEventArgs(stage, steps == 0 ? 100 : step * 100 / steps));
		}
	}
}
