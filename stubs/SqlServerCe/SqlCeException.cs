// Stand-in for System.Data.SqlServerCe.SqlCeException, SqlCeLockTimeoutException and SqlCeTransactionInProgressException
// (SQL Server Compact 3.5): SQLite errors are reported with the SQL CE native error numbers and HRESULTs that IM2 tests.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	[Serializable]
	public class SqlCeException : DbException
	{
		/// <summary>A duplicate value cannot be inserted into a unique index.</summary>
		internal const int DuplicateKey = 25016;
		/// <summary>The database file cannot be found or is not a database.</summary>
		internal const int DatabaseNotFound = 25017;
		/// <summary>The database file exists already (CreateDatabase).</summary>
		internal const int FileExists = 25114;
		/// <summary>Storage error: the file is locked or busy.</summary>
		internal const int StorageBusy = 25049;
		/// <summary>SQL CE's lock timeout.</summary>
		internal const int LockTimeout = 25090;
		/// <summary>A parameter was not supplied.</summary>
		internal const int ParameterMissing = 25033;
		/// <summary>The command text has an error.</summary>
		internal const int ParseError = 25501;
		/// <summary>DB_E_NOTABLE: the table (or column) does not exist.</summary>
		internal const int NoTable = unchecked((int)0x80040E37);
		/// <summary>A constraint (other than a duplicate key) was broken.</summary>
		internal const int ConstraintBroken = 25005;

		private const int E_FAIL = unchecked((int)0x80004005);

		private readonly int nativeError;

		internal SqlCeException(int nativeError, int hresult, string message)
			: this(nativeError, hresult, message, null)
		{
		}

		internal SqlCeException(int nativeError, int hresult, string message, Exception inner)
			: base(message, inner)
		{
			this.nativeError = nativeError;
			HResult = hresult;
		}

		public int NativeError { get { return nativeError; } }

		/// <summary>Maps a SQLite error to the SqlCeException (or its subclass) SQL CE raises in that case.</summary>
		internal static SqlCeException From(SqliteException e)
		{
			string msg = e.Message ?? string.Empty;
			switch (e.ErrorCode)
			{
				case SQLiteErrorCode.Constraint:
					if (msg.IndexOf("UNIQUE", StringComparison.OrdinalIgnoreCase) >= 0
						|| msg.IndexOf("PRIMARY KEY", StringComparison.OrdinalIgnoreCase) >= 0
						|| msg.IndexOf("not unique", StringComparison.OrdinalIgnoreCase) >= 0)
						return new SqlCeException(DuplicateKey, E_FAIL, "A duplicate value cannot be inserted into a unique index. " + msg, e);
					return new SqlCeException(ConstraintBroken, E_FAIL, msg, e);
				case SQLiteErrorCode.CantOpen:
				case SQLiteErrorCode.NotADatabase:
				case SQLiteErrorCode.Corrupt:
					return new SqlCeException(DatabaseNotFound, E_FAIL, "The database file is not valid or cannot be found. " + msg, e);
				case SQLiteErrorCode.Busy:
				case SQLiteErrorCode.Locked:
					return new SqlCeLockTimeoutException(msg, e);
				case SQLiteErrorCode.NoMem:
					return new SqlCeException(0, unchecked((int)0x8007000E), "Not enough storage is available to complete this operation. " + msg, e);
				case SQLiteErrorCode.Full:
				case SQLiteErrorCode.IOErr:
					return new SqlCeException(StorageBusy, E_FAIL, msg, e);
			}
			if (msg.IndexOf("no such table", StringComparison.OrdinalIgnoreCase) >= 0
				|| msg.IndexOf("no such column", StringComparison.OrdinalIgnoreCase) >= 0)
				return new SqlCeException(NoTable, NoTable, msg, e);
			return new SqlCeException(ParseError, E_FAIL, msg, e);
		}
	}

	[Serializable]
	public class SqlCeLockTimeoutException : SqlCeException
	{
		internal SqlCeLockTimeoutException(string message, Exception inner)
			: base(LockTimeout, unchecked((int)0x80004005), "SQL Server Compact timed out waiting for a lock. " + message, inner)
		{
		}
	}

	[Serializable]
	public class SqlCeTransactionInProgressException : SqlCeException
	{
		internal SqlCeTransactionInProgressException(string message)
			: base(25000, unchecked((int)0x80004005), message)
		{
		}
	}
}
