using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Mono.Data.Sqlite;

namespace IM2.Tests
{
	/// <summary>
	/// The IM2 server stand-in (stubs/Server) run as its own process on a free port of 127.0.0.1, with a server database
	/// of its own built afresh from its schema and seed data; stopped (and its database removed) on Dispose.
	/// </summary>
	public sealed class ServerStandIn : IDisposable
	{
		private readonly Process process;

		public int Port { get; private set; }

		public string DatabaseFile { get; private set; }

		/// <summary>The base URL the device's configuration names (Internal/ExternalBaseURL).</summary>
		public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/IM2/"; } }

		public ServerStandIn()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			DatabaseFile = Path.Combine(Path.GetTempPath(), "im2-server-" + Port + ".db");
			var start = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", FindServer(), Port, DatabaseFile))
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			process = Process.Start(start);
			// Stopped with the test run even when nobody disposes it (a fixture whose constructor failed).
			AppDomain.CurrentDomain.DomainUnload += OnUnload;
			AppDomain.CurrentDomain.ProcessExit += OnUnload;
			process.ErrorDataReceived += (s, e) => { };
			process.BeginErrorReadLine();

			// The server writes its first line once it listens.
			Task<string> firstLine = process.StandardOutput.ReadLineAsync();
			if (!firstLine.Wait(TimeSpan.FromSeconds(30)) || firstLine.Result == null || !firstLine.Result.Contains("listening"))
			{
				Dispose();
				throw new InvalidOperationException("The server stand-in did not start: " + (firstLine.IsCompleted ? firstLine.Result : "no answer"));
			}
		}

		/// <summary>Opens the server database (SQLite), to read what arrived or to change rows as the server's users would.</summary>
		public SqliteConnection OpenDatabase()
		{
			var connection = new SqliteConnection("Data Source=" + DatabaseFile);
			connection.Open();
			return connection;
		}

		public object Scalar(string sql, params object[] args)
		{
			using (SqliteConnection connection = OpenDatabase())
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
					command.Parameters.AddWithValue("@p" + i, args[i]);
				return command.ExecuteScalar();
			}
		}

		public int Execute(string sql, params object[] args)
		{
			using (SqliteConnection connection = OpenDatabase())
			using (SqliteCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
					command.Parameters.AddWithValue("@p" + i, args[i]);
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Server.exe as built: beside the tests, in the repository's stubs/Server/bin, or in the slot builds' shared output
		/// (/tmp/im2-slots/shared/bin/Server), the newest found walking up from the test output folder.
		/// </summary>
		private static string FindServer()
		{
			string here = AppDomain.CurrentDomain.BaseDirectory;
			if (File.Exists(Path.Combine(here, "Server.exe")))
				return Path.Combine(here, "Server.exe");
			for (DirectoryInfo dir = new DirectoryInfo(here); dir != null; dir = dir.Parent)
			{
				foreach (string bin in new[] { Path.Combine(dir.FullName, "stubs", "Server", "bin"), Path.Combine(dir.FullName, "shared", "bin", "Server") })
				{
					if (!Directory.Exists(bin))
						continue;
					string found = Directory.GetFiles(bin, "Server.exe", SearchOption.AllDirectories)
						.Where(f => File.Exists(Path.Combine(Path.GetDirectoryName(f), "schema.sql")))
						.OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
					if (found != null)
						return found;
				}
			}
			throw new FileNotFoundException("Server.exe of stubs/Server not found; build stubs/Server/Server.csproj");
		}

		private void OnUnload(object sender, EventArgs e)
		{
			Dispose();
		}

		public void Dispose()
		{
			AppDomain.CurrentDomain.DomainUnload -= OnUnload;
			AppDomain.CurrentDomain.ProcessExit -= OnUnload;
			try
			{
				if (!process.HasExited)
				{
					process.Kill();
					process.WaitForExit(10000);
				}
			}
			catch (InvalidOperationException)
			{
			}
			catch (Win32Exception)
			{
			}
			process.Dispose();
			foreach (string file in new[] { DatabaseFile, DatabaseFile + "-wal", DatabaseFile + "-shm", DatabaseFile + "-journal" })
				if (File.Exists(file))
					File.Delete(file);
		}
	}
}
