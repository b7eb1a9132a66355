using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Processes;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	[Collection("Program")]
	public class JobTests
	{
		private readonly ITestOutputHelper output;

		public JobTests(ITestOutputHelper output)
		{
			this.output = output;
		}

		private static Process server;
		private static int port;

		// Scratch start until ProgramFixture lands.
		private static void StartProgram()
		{
			if (server != null) return;
			var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
			string exe = "/tmp/im2-slots/shared/bin/Server/Debug/net48/Server.exe";
			server = Process.Start(new ProcessStartInfo("mono", exe + " " + port + " /tmp/jobslist-test-server.db") { UseShellExecute = false, RedirectStandardOutput = true });
			server.StandardOutput.ReadLine();
			typeof(Program).GetProperty("BackingForm").SetValue(null, new Evvinia.CEApp.Forms.BackingForm());
			Program.IM2PreInitialise();
			Program.BaseConfig = new BaseConfigurationData();
			Program.BaseConfig.ActiveSettings.InternalBaseURL = "http://127.0.0.1:" + port + "/IM2/";
			Program.BaseConfig.ActiveSettings.ExternalBaseURL = "http://127.0.0.1:" + port + "/IM2/";
			Program.BaseConfig.ActiveSettings.OperatingSite = "DEPOT1";
			Program.DeviceSpecificInitialise();
			Assert.True(Program.IM2Initialise(null));
		}

		[Fact]
		public void Explore()
		{
			try
			{
				StartProgram();
				using (var driver = new FormDriver(30).Answer<Evvinia.CEApp.Forms.CommsStatusForm>(f => { output.WriteLine("comms"); }).Answer<Evvinia.CEApp.Forms.Sync.SynchronisationForm>(f => { output.WriteLine("sync"); }))
				{
					new FullSynchronisationProcess().ProcessFlow();
					output.WriteLine(string.Join(",", driver.Shown));
				}
			}
			finally
			{
				if (server != null) { server.Kill(); }
			}
		}
	}
}
