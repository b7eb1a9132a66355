// Part of the SQL Server Compact 3.5 stand-in (System.Data.SqlServerCe over SQLite): SQL functions every connection has.
// __sys_bsn() gives the change-tracking triggers the begin sequence number of the running transaction (null in a system
// transaction, which leaves no tracking); newid() is SQL CE's NEWID().
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	internal static class SqlCeFunctions
	{
		private static readonly object Gate = new object();
		private static bool registered;

		internal static void Register()
		{
			lock (Gate)
			{
				if (registered)
					return;
				SqliteFunction.RegisterFunction(typeof(SysBsnFunction));
				SqliteFunction.RegisterFunction(typeof(NewIdFunction));
				registered = true;
			}
		}

		[SqliteFunction(Name = "__sys_bsn", Arguments = 0, FuncType = FunctionType.Scalar)]
		internal sealed class SysBsnFunction : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				TrackingContext ctx = TrackingContext.Current;
				return ctx == null ? null : ctx.BsnForTrigger();
			}
		}

		[SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
		internal sealed class NewIdFunction : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return Guid.NewGuid().ToString("D");
			}
		}
	}
}
