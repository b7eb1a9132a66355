// IM2 server stand-in: the program. Usage: Server.exe <port> [database file]
// Builds the server database afresh from schema.sql and seed.sql beside the program (the database file defaults to
// server.db beside them), then serves http://127.0.0.1:<port>/Sync<SchemaVersion>/Sync.svc, /Data/Data.svc and
// /File/File.svc until it is stopped.
using System;
using System.Globalization;
using System.IO;

namespace IM2.Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535)
			{
				Console.Error.WriteLine("Usage: mono Server.exe <port> [database file]");
				return 2;
			}
			string home = AppDomain.CurrentDomain.BaseDirectory;
			string dbFile = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(home, "server.db"));
			foreach (string file in new[] { dbFile, dbFile + "-wal", dbFile + "-shm", dbFile + "-journal" })
				if (File.Exists(file))
					File.Delete(file);
			ServerDatabase db = new ServerDatabase(dbFile);
			db.Build(Path.Combine(home, "schema.sql"), Path.Combine(home, "seed.sql"));

			SoapHost host = new SoapHost(port);
			host.Add(new SyncService(db).Service());
			host.Add(new DataService(db).Service());
			host.Add(new FileService(db).Service());
			Console.WriteLine("IM2 server stand-in: {0} tables in {1}; listening on http://127.0.0.1:{2}/", db.Tables.Count, dbFile, port);
			host.Run();
			return 0;
		}
	}
}
