// Stand-in for the event-argument types of Microsoft.Synchronization.Data (Sync Services for ADO.NET) that a client
// provider raises while it creates schema, selects and applies changes.
using System;
using System.Data;

namespace Microsoft.Synchronization.Data
{
	public class CreatingSchemaEventArgs : EventArgs
	{
		public CreatingSchemaEventArgs(SyncTable table, SyncSchema schema, IDbConnection connection, IDbTransaction transaction)
		{
			Table = table;
			Schema = schema;
			Connection = connection;
			Transaction = transaction;
		}

		public SyncTable Table { get; private set; }
		public SyncSchema Schema { get; private set; }
		public IDbConnection Connection { get; private set; }
		public IDbTransaction Transaction { get; private set; }
	}

	public class SchemaCreatedEventArgs : EventArgs
	{
		public SchemaCreatedEventArgs(SyncTable table, SyncSchema schema, IDbConnection connection, IDbTransaction transaction)
		{
			Table = table;
			Schema = schema;
			Connection = connection;
			Transaction = transaction;
		}

		public SyncTable Table { get; private set; }
		public SyncSchema Schema { get; private set; }
		public IDbConnection Connection { get; private set; }
		public IDbTransaction Transaction { get; private set; }
	}

	public class ApplyingChangesEventArgs : EventArgs
	{
		public ApplyingChangesEventArgs(SyncGroupMetadata groupMetadata, DataSet dataSet, SyncSession session, SyncContext context, IDbConnection connection, IDbTransaction transaction)
		{
			GroupMetadata = groupMetadata;
			DataSet = dataSet;
			Session = session;
			Context = context;
			Connection = connection;
			Transaction = transaction;
		}

		public SyncGroupMetadata GroupMetadata { get; private set; }
		public DataSet DataSet { get; private set; }
		public SyncSession Session { get; private set; }
		public SyncContext Context { get; private set; }
		public IDbConnection Connection { get; private set; }
		public IDbTransaction Transaction { get; private set; }
	}

	/// <summary>Common shape of ChangesApplied, SelectingChanges and ChangesSelected.</summary>
	public abstract class SyncGroupEventArgs : EventArgs
	{
		protected SyncGroupEventArgs(SyncGroupMetadata groupMetadata, SyncSession session, SyncContext context, IDbConnection connection, IDbTransaction transaction)
		{
			GroupMetadata = groupMetadata;
			Session = session;
			Context = context;
			Connection = connection;
			Transaction = transaction;
		}

		public SyncGroupMetadata GroupMetadata { get; private set; }
		public SyncSession Session { get; private set; }
		public SyncContext Context { get; private set; }
		public IDbConnection Connection { get; private set; }
		public IDbTransaction Transaction { get; private set; }
	}

	public class ChangesAppliedEventArgs : SyncGroupEventArgs
	{
		public ChangesAppliedEventArgs(SyncGroupMetadata groupMetadata, SyncSession session, SyncContext context, IDbConnection connection, IDbTransaction transaction)
			: base(groupMetadata, session, context, connection, transaction)
		{
		}
	}

	public class SelectingChangesEventArgs : SyncGroupEventArgs
	{
		public SelectingChangesEventArgs(SyncGroupMetadata groupMetadata, SyncSession session, SyncContext context, IDbConnection connection, IDbTransaction transaction)
			: base(groupMetadata, session, context, connection, transaction)
		{
		}
	}

	public class ChangesSelectedEventArgs : SyncGroupEventArgs
	{
		public ChangesSelectedEventArgs(SyncGroupMetadata groupMetadata, SyncSession session, SyncContext context, IDbConnection connection, IDbTransaction transaction)
			: base(groupMetadata, session, context, connection, transaction)
		{
		}
	}

	public class SyncProgressEventArgs : EventArgs
	{
		public SyncProgressEventArgs(SyncTableMetadata tableMetadata, SyncTableProgress tableProgress, SyncGroupMetadata groupMetadata, SyncGroupProgress groupProgress, SyncStage syncStage)
		{
			TableMetadata = tableMetadata;
			TableProgress = tableProgress;
			GroupMetadata = groupMetadata;
			GroupProgress = groupProgress;
			SyncStage = syncStage;
		}

		public SyncTableMetadata TableMetadata { get; private set; }
		public SyncTableProgress TableProgress { get; private set; }
		public SyncGroupMetadata GroupMetadata { get; private set; }
		public SyncGroupProgress GroupProgress { get; private set; }
		public SyncStage SyncStage { get; private set; }
	}
}
