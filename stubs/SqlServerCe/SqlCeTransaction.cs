// Stand-in for System.Data.SqlServerCe.SqlCeTransaction (SQL Server Compact 3.5 SP2): a SQLite write transaction
// (BEGIN IMMEDIATE) that carries the change-tracking state of SQL CE: the transaction's begin sequence number (BSN), the
// commit sequence number (CSN) written to __sysTxCommitSequence on commit, and the engine flags that make it a "system"
// transaction (no tracking), which IM2's SystemTransaction sets through the non-public EngineFlags property.
using System.Data.Common;
using System.Threading;

namespace System.Data.SqlServerCe
{
	/// <summary>Engine flags of a transaction (SQL CE's internal enum; 7 marks a system transaction that leaves no tracking).</summary>
	internal enum SeTransactionFlags
	{
		None = 0,
		SystemTransaction = 7,
	}

	/// <summary>The tracking state of one transaction: what the change-tracking triggers of the tables read through __sys_bsn().</summary>
	internal sealed class TrackingContext
	{
		[ThreadStatic]
		internal static TrackingContext Current;

		internal readonly SqlCeConnection Connection;
		internal SeTransactionFlags EngineFlags;
		internal long Bsn;
		internal bool Touched;

		internal TrackingContext(SqlCeConnection connection)
		{
			Connection = connection;
		}

		internal bool IsSystem
		{
			get { return (EngineFlags & SeTransactionFlags.SystemTransaction) == SeTransactionFlags.SystemTransaction; }
		}

		/// <summary>Called before a statement that may change rows: gives the transaction its BSN if it has none yet.</summary>
		internal void PrepareForWrite()
		{
			if (IsSystem || Bsn != 0 || !ChangeTrackingStore.Exists(Connection))
				return;
			Bsn = ChangeTrackingStore.NextSequenceNumber(Connection);
		}

		/// <summary>Value for the tracking columns of a row changed now: the BSN, or null in a system transaction.</summary>
		internal object BsnForTrigger()
		{
			if (IsSystem || Bsn == 0)
				return null;
			Touched = true;
			return Bsn;
		}

		/// <summary>Before COMMIT: a transaction that changed tracked rows gets its CSN.</summary>
		internal void BeforeCommit()
		{
			if (!Touched || Bsn == 0)
				return;
			long csn = ChangeTrackingStore.NextSequenceNumber(Connection);
			Connection.InternalNonQuery("INSERT INTO __sysTxCommitSequence (__sysTxBsn, __sysTxCsn) VALUES (@a0, @a1)", Bsn, csn);
			Connection.InternalNonQuery("UPDATE __sysTrackingState SET LastCsn = @a0", csn);
		}
	}

	public sealed class SqlCeTransaction : DbTransaction
	{
		private static int nextHandle;

		private SqlCeConnection connection;
		private readonly IsolationLevel isolationLevel;
		private readonly IntPtr transactHandle;
		internal readonly TrackingContext Tracking;

		internal SqlCeTransaction(SqlCeConnection connection, IsolationLevel isolationLevel)
		{
			this.connection = connection;
			this.isolationLevel = isolationLevel;
			transactHandle = new IntPtr(Interlocked.Increment(ref nextHandle));
			Tracking = new TrackingContext(connection);
			connection.InternalNonQuery("BEGIN IMMEDIATE");
		}

		public new SqlCeConnection Connection { get { return connection; } }

		protected override DbConnection DbConnection { get { return connection; } }

		public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

		/// <summary>Engine flags of the transaction (reached by reflection by IM2's SystemTransaction).</summary>
		internal SeTransactionFlags EngineFlags
		{
			get { return Tracking.EngineFlags; }
			set { Tracking.EngineFlags = value; }
		}

		/// <summary>Handle of the engine's transaction (reached by reflection; passed to sqlceme35's ME_SetTableInfoAsSystem).</summary>
		internal IntPtr ITransact
		{
			get { return connection != null ? transactHandle : IntPtr.Zero; }
		}

		internal bool IsActive { get { return connection != null; } }

		internal void CheckActive()
		{
			if (connection == null)
				throw new InvalidOperationException("This SqlCeTransaction has completed; it is no longer usable.");
		}

		public override void Commit()
		{
			Commit(CommitMode.Immediate);
		}

		public void Commit(CommitMode mode)
		{
			CheckActive();
			try
			{
				Tracking.BeforeCommit();
				connection.InternalNonQuery("COMMIT");
			}
			catch
			{
				Rollback();
				throw;
			}
			Complete();
		}

		public override void Rollback()
		{
			CheckActive();
			try
			{
				connection.InternalNonQuery("ROLLBACK");
			}
			finally
			{
				connection.ForgetInformationSchema();
				Complete();
			}
		}

		private void Complete()
		{
			if (connection.ActiveTransaction == this)
				connection.ActiveTransaction = null;
			connection = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && connection != null && connection.State == ConnectionState.Open)
				Rollback();
			base.Dispose(disposing);
		}
	}
}
