using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BraneRio;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.AppWide.LoadCheck;
using Evvinia.CEApp.Communications;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Controls;
using Evvinia.Resources;
using Evvinia.Synchronization.Client;
using Xunit;

namespace IM2.Tests
{
	/// <summary>
	/// Synchronisation on demand and the background traffic, against the fixture's server stand-in.
	/// </summary>
	[Collection("Program")]
	public class SynchronisationTests
	{
		private readonly ProgramFixture program;

		public SynchronisationTests(ProgramFixture program)
		{
			this.program = program;
		}

		private static void Confirm(Form form)
		{
			((LayoutBaseForm)form).RightSoftKeyAction.Handler(form, EventArgs.Empty);
		}

		/// <summary>
		/// Runs a synchronisation workflow as the user does: "Sync Now" on the communication status, then waits on the
		/// synchronisation screen for the sync control to finish and leaves it with "Done". Returns the screen's log.
		/// </summary>
		private static string[] SyncNow(SynchronisationProcess process)
		{
			return SyncNow(process, log => false);
		}

		/// <summary>As SyncNow, leaving the screen with "Back" as soon as the log shows what the test waits for.</summary>
		private static string[] SyncNow(SynchronisationProcess process, Func<string[], bool> seen)
		{
			string[] log = null;
			SynchronisationControl.SynchronisationDisplay before = null;
			using (var driver = new FormDriver(120)
				.Answer<CommsStatusForm>(f =>
				{
					// the control's log keeps earlier synchronisations: only what follows counts
					before = SynchronisationControl.CurrentSyncControl == null ? null : SynchronisationControl.CurrentSyncControl.Log.LastOrDefault();
					Confirm(f);
				})
				.Answer<SynchronisationForm>(f =>
				{
					var timer = new System.Windows.Forms.Timer { Interval = 200 };
					timer.Tick += (s, e) =>
					{
						SynchronisationControl control = SynchronisationControl.CurrentSyncControl;
						int from = before == null ? 0 : control.Log.IndexOf(before) + 1;
						string[] now = control.Log.Skip(from).Select(l => l.Display).ToArray();
						if (seen(now))
						{
							timer.Stop();
							log = now;
							f.LeftSoftKeyAction.Children.First(k => k.Text == "Back").Handler(f, EventArgs.Empty);
							return;
						}
						if (control.InProgess || control.Completed == null)
							return;
						timer.Stop();
						log = now;
						Confirm(f);
					};
					timer.Start();
				}))
			{
				process.ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			// the profiles still running finish before the next test uses the database
			DateTime end = DateTime.UtcNow.AddSeconds(60);
			while (SynchronisationControl.CurrentSyncControl.InProgess && DateTime.UtcNow < end)
				Thread.Sleep(250);
			return log;
		}

		[Fact]
		public void FullSynchronisationSendsTheDevicesEventsAndBringsTheServersChanges()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			string text = "sync now " + Guid.NewGuid();
			new CEvents { Id = Guid.NewGuid(), SerialNo = Hardware.Instance.Device.ESN, EventType = "SyncTest", EventTime = DateTime.UtcNow, EventPointType = "I", EventText = text }.Save();
			program.Server.Execute("INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) " +
				"VALUES (19000, 'SyncTest', @p0, NULL, NULL, '0.0', '', '', '', '', '', 'x')", text);
			// a background sync of one of its profiles running now would be shown instead of a new synchronisation
			DateTime end = DateTime.UtcNow.AddSeconds(60);
			while (SynchronisationControl.Lookup("Full").InProgess && DateTime.UtcNow < end)
				Thread.Sleep(250);

			string[] log = SyncNow(new FullSynchronisationProcess());

			Assert.Contains("Synchronisation Completed with 0 Errors", log);
			Assert.Equal(1, Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventText = @p0", text)));
			Assert.Equal(1, Convert.ToInt32(SyncSchema.ExecuteScalar("SELECT COUNT(*) FROM S_DeviceAppConfig WHERE ConfigKey = '" + text + "'")));
		}

		[Fact]
		public void SyncNowWithoutAConnectionReportsTheFailure()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			string[] log;
			ProfileSettings settings = Program.BaseConfig.ActiveSettings;
			string internalUrl = settings.InternalBaseURL, externalUrl = settings.ExternalBaseURL;
			try
			{
				// the device looks for its server where nothing listens, as when the server is stopped
				var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				listener.Start();
				string nowhere = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port + "/IM2/";
				listener.Stop();
				settings.InternalBaseURL = settings.ExternalBaseURL = nowhere;
				Evvinia.WindowsCE.RadioManager.RadioManager.ResetNetworkRadios();
				log = SyncNow(new SynchronisationProcess(), l => l.Any(e => e.StartsWith("No Connection For")));
			}
			finally
			{
				settings.InternalBaseURL = internalUrl;
				settings.ExternalBaseURL = externalUrl;
				Program.BaseConfig.SaveConfigChanges();
				Evvinia.WindowsCE.RadioManager.RadioManager.ResetNetworkRadios();
			}
			Assert.True(SynchronisationControl.CurrentSyncControl.ProfileFailureCount > 0);
			Assert.Contains(log, l => l.StartsWith("No Connection For"));
		}

		private void WaitForServer(string what, string sql, params object[] args)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(30);
			while (Convert.ToInt32(program.Server.Scalar(sql, args)) == 0)
			{
				Assert.True(DateTime.UtcNow < end, what);
				Thread.Sleep(250);
			}
		}

		/// <summary>What the data queue's transmit timer does when it fires.</summary>
		private static void Transmit()
		{
			typeof(DataQueue).GetMethod("TriggerTransmission", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { null });
		}

		[Fact]
		public void TheDataQueueSendsAnErrorRecordAndAnswersTheServersCommand()
		{
			// a command waiting at the server (a directory listing of the configuration folder)
			program.Server.Execute("INSERT INTO Server_Command (SerialNo, Header, Payload) VALUES (@p0, 'D', 'Configuration')", Hardware.Instance.Device.ESN);
			string command = Convert.ToString(program.Server.Scalar("SELECT MAX(ID) FROM Server_Command WHERE SerialNo = @p0", Hardware.Instance.Device.ESN));

			// urgent data (an HHT error) is written to the data service at once; its answer is not read
			string context = "queue test " + Guid.NewGuid();
			Type errorTypes = Internal.Type("Evvinia.CEApp.Communications.HHTError+ErrorTypes");
			var error = (ICommunicable)Internal.New("Evvinia.CEApp.Communications.HHTError", Enum.Parse(errorTypes, "SyncStorageError"), context);
			Program.DataService.AddUrgentData(error);
			WaitForServer("the error record did not reach the server", "SELECT COUNT(*) FROM Server_DataRecord WHERE SerialNo = @p0 AND Payload LIKE @p1",
				Hardware.Instance.Device.ESN, "%" + context + "%");

			// so the command comes back with the queue's next transmission; the DirectoryListingHandler acknowledges it
			// and queues the listing for the one after
			DataQueue.AddData(error);
			Transmit();
			WaitForServer("the command was not fetched", "SELECT COUNT(*) FROM Server_Command WHERE CAST(ID AS TEXT) = @p0 AND SentAt IS NOT NULL", command);
			DateTime end = DateTime.UtcNow.AddSeconds(30);
			while (Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM Server_DataRecord WHERE SerialNo = @p0 AND Header = 'R' AND Payload LIKE @p1",
				Hardware.Instance.Device.ESN, command + ",%IM2-Config.xml%")) == 0)
			{
				Assert.True(DateTime.UtcNow < end, "the listing did not reach the server");
				Transmit();
				Thread.Sleep(500);
			}
			WaitForServer("the command was not acknowledged", "SELECT COUNT(*) FROM Server_Command WHERE CAST(ID AS TEXT) = @p0 AND AckedAt IS NOT NULL", command);
		}

		[Fact]
		public void TheFileManagerUploadsALogFile()
		{
			string name = "upload-" + Guid.NewGuid().ToString("N") + ".txt";
			string path = Path.Combine(AppFolders.LoggingFolder, name);
			File.WriteAllText(path, "uploaded by the file manager");
			try
			{
				FileManager.QueueUpload(new FileManager.FileUploadRequest { FileName = name, FileType = "Logging" });
				DateTime end = DateTime.UtcNow.AddSeconds(30);
				while (Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM Server_File WHERE FileName LIKE @p0 AND Length = @p1", "%" + name, new FileInfo(path).Length)) == 0)
				{
					Assert.True(DateTime.UtcNow < end, "the file did not reach the server");
					Thread.Sleep(250);
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>What a data queue source's capture timer does when it fires.</summary>
		private static void Capture(string source)
		{
			var hosts = (Dictionary<string, DataQueueSourceHost>)typeof(DataQueue).GetField("dataQueueSources", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
			typeof(DataQueueSourceHost).GetMethod("Callback", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(hosts[source], new object[] { null });
		}

		[Fact]
		public void TheBatterySourceOfTheDataQueueSendsTheBatteryLevel()
		{
			string esn = Hardware.Instance.Device.ESN;
			int before = Convert.ToInt32(program.Server.Scalar("SELECT IFNULL(MAX(ID), 0) FROM Server_DataRecord"));
			Capture("Battery Level");
			Transmit();
			var battery = Hardware.Instance.Device.Battery;
			WaitForServer("the battery level did not reach the server", "SELECT COUNT(*) FROM Server_DataRecord WHERE ID > @p0 AND SerialNo = @p1 AND Header = 'H' AND Payload LIKE @p2",
				before, esn, "%," + battery.BatteryLevel * 10 + "," + battery.BatteryStatus);
		}

		[Fact]
		public void TheFooterSyncIconTurnsActiveWhileAProfileSyncsThenShowsTheMonitoredProfilesState()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			Icon active = (Icon)FooterPanelIcons.NormalSize.SyncStatus_Active;
			var shown = new List<Icon>();
			IconStrip.IconChangeEvent changed = () =>
			{
				lock (shown)
					shown.Add(FooterPanel.FooterIcons.Icons.First(i => i.Name == "SyncState").Icon);
			};
			FooterPanel.FooterIcons.IconsChanged += changed;
			try
			{
				DeviceSync.Synchronise("Messages");
				// the sync monitor hears of it on the program's event thread
				DateTime end = DateTime.UtcNow.AddSeconds(30);
				while (DateTime.UtcNow < end)
				{
					lock (shown)
						if (shown.Contains(active) && shown.Last() != active)
							break;
					Thread.Sleep(100);
				}
			}
			finally
			{
				FooterPanel.FooterIcons.IconsChanged -= changed;
			}
			SyncMonitor.SyncState idle = Program.SyncMonitor.LatestSyncState;
			Assert.Contains(active, shown);
			Assert.Same((Icon)FooterPanelIcons.NormalSize.Get(idle.Volume == 0 ? "SyncStatus_XX" : "SyncStatus_" + "ABC"[(int)idle.Time] + idle.Volume), shown.Last());
		}

		[Fact]
		public void AVehicleCheckBringsTheNotificationsSyncItsEventTypeAsksFor()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			string text = "triggered " + Guid.NewGuid();
			// as SaveQuestionnaireSummary records a vehicle check: recorded on the device, uploaded by the sync it triggers
			EventRecording.Instant(InstantEvent.ForName("VehicleCheck"), new Evvinia.CEApp.EventData(text), Context.Inferred);
			WaitForServer("the vehicle check was not uploaded", "SELECT COUNT(*) FROM C_Events WHERE EventText = @p0 AND EventType = 'VehicleCheck'", text);
		}

		[Fact]
		public void TheLoadCheckMonitorPassesOnARecordedLoadCheckAndKeepsItsTimeAfterASynchronisation()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			LoadCheckMonitor monitor = Evvinia.EPOD.EntryPoint.LoadCheckMonitor;
			// the monitor's handlers have run once what is queued after them runs; then its timer ticks
			Action handledThenTick = () =>
			{
				var handled = new ManualResetEvent(false);
				Evvinia.ThreadQueue.Queue(new Evvinia.ThreadItem(() => handled.Set(), "handled", Evvinia.ThreadType.Processing));
				Assert.True(handled.WaitOne(TimeSpan.FromSeconds(30)));
				BackgroundProcess.PollTimers();
			};
			DateTime? reported = null;
			EventHandler<LoadCheckStatusChangedEventArgs> changed = (s, e) => reported = e.LatestLoadCheck;
			monitor.StatusChanged += changed;
			// as LoadCheckPersister records a load check; the screens poll the background timers
			EventRecording.Instant(InstantEvent.ForName("LoadChecked"), Evvinia.CEApp.EventData.Empty, Context.Inferred);
			handledThenTick();
			monitor.StatusChanged -= changed;
			DateTime? checkedAt = monitor.LatestLoadCheckTime;
			Assert.NotNull(checkedAt);
			Assert.Equal(checkedAt, reported);

			SyncNow(new SynchronisationProcess());
			handledThenTick();
			Assert.Equal(checkedAt, monitor.LatestLoadCheckTime);
		}
	}
}
