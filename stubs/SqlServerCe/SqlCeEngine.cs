// Stand-in for System.Data.SqlServerCe.SqlCeEngine (SQL Server Compact 3.5): creates the database file named by the
// Data Source of the connection string (as an empty SQLite database) and shrinks it (VACUUM).
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeEngine : IDisposable
	{
		public SqlCeEngine()
		{
		}

		public SqlCeEngine(string connectionString)
		{
			LocalConnectionString = connectionString;
		}

		public string LocalConnectionString { get; set; }

		private string DataSource
		{
			get
			{
				string ds;
				if (!SqlCeConnection.ParseConnectionString(LocalConnectionString).TryGetValue("data source", out ds) || string.IsNullOrEmpty(ds))
					throw new ArgumentException("The connection string has no Data Source.");
				return ds;
			}
		}

		/// <summary>Creates the database file; fails if it exists already, like SQL CE.</summary>
		public void CreateDatabase()
		{
			string path = DataSource;
			if (File.Exists(path))
				throw new SqlCeException(SqlCeException.FileExists, unchecked((int)0x80004005),
					"The database file already exists. [ File name = " + path + " ]");
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!Directory.Exists(dir))
				throw new SqlCeException(SqlCeException.DatabaseNotFound, unchecked((int)0x80004005),
					"The path is not valid. Check the directory for the database. [ Path = " + path + " ]");
			// A write-ahead log left by a deleted database of the same name would be replayed into the new one.
			lock (SqlCeConnection.Opened)
			{
				foreach (string suffix in new[] { "-wal", "-shm", "-journal" })
				{
					if (File.Exists(path + suffix))
						File.Delete(path + suffix);
				}
				SqlCeFunctions.Register();
				using (var c = new SqliteConnection(SqlCeConnection.SqliteConnectionString(path)))
				{
					c.Open();
					using (var cmd = c.CreateCommand())
					{
						cmd.CommandText = "PRAGMA user_version = 35;";
						cmd.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>Reclaims the free space of the database file.</summary>
		public void Shrink()
		{
			using (var c = new SqlCeConnection(LocalConnectionString))
			{
				c.Open();
				c.InternalNonQuery("PRAGMA wal_checkpoint(TRUNCATE)");
				c.InternalNonQuery("VACUUM");
			}
		}

		public void Dispose()
		{
		}
	}
}
