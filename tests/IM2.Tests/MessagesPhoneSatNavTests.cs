using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.SatNavHAL;
using Evvinia.Controls;
using Evvinia.EPOD.Forms.PhoneDialler;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	/// <summary>
	/// Messages (synchronised for the user, read, acknowledged), the phone dialler (the depot's and the
	/// emergency numbers, the urgent emergency event) and the sat-nav, each through its own process or the program's entry
	/// point, what they record reaching the server.
	/// </summary>
	[Collection("Program")]
	public class MessagesPhoneSatNavTests
	{
		private readonly ProgramFixture program;
		private readonly ITestOutputHelper output;

		public MessagesPhoneSatNavTests(ProgramFixture program, ITestOutputHelper output)
		{
			this.program = program;
			this.output = output;
		}

		private static void Click(Form form, string handler)
		{
			Type type = form.GetType();
			MethodInfo method = null;
			for (; method == null && type != null; type = type.BaseType)
				method = type.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			method.Invoke(form, new object[] { null, EventArgs.Empty });
		}

		private long ServerCount(string sql)
		{
			return Convert.ToInt64(program.Server.Scalar(sql));
		}

		/// <summary>Presses and releases a key on a screen, as the handheld's keypad does.</summary>
		internal static void PressKey(Control control, Keys key)
		{
			foreach (string handler in new[] { "OnKeyDown", "OnKeyUp" })
				typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
		}

		/// <summary>
		/// No GPS lock here: the sat-nav's question is answered "go on anyway"; CoPilot takes over the screen, and when the
		/// form is active again once CoPilot has started, it closes (as it does when the driver leaves CoPilot).
		/// </summary>
		private static void GoOnAndComeBackFromCoPilot(MessageBoxOverlay message)
		{
			var form = Application.OpenForms.OfType<SatNavForm>().First();
			RunActivitiesTests.Button(message, 1);
			var back = new Timer { Interval = 100 };
			back.Tick += (s, e) =>
			{
				if (!form.IsDisposed && !(bool)typeof(SatNavForm).GetField("waiting", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form))
					return;
				back.Dispose();
				if (!form.IsDisposed)
					typeof(SatNavForm).GetMethod("SatNavForm_Activated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
			};
			back.Start();
		}

		/// <summary>
		/// Opens the job from the job list (JobListProcess), answers its summary with the answers given (which end by the
		/// summary's Back), then leaves the job list; a started job's "pause?" question is answered No, as JobTests does.
		/// </summary>
		private void OnJobSummary(string internalJobID, Func<FormDriver, FormDriver> onSummary)
		{
			JobTests.DriverWithJobSet(program, output);
			bool started = DeviceSync.Count("SELECT COUNT(*) FROM U_JobData WHERE InternalJobID = '" + internalJobID + "' AND JobStarted = 'Y' AND (JobCompleted IS NULL OR JobCompleted <> 'Y')") > 0;
			var driver = onSummary(new FormDriver().Answer<JobList>(f => JobTests.SelectJob(f, internalJobID)));
			if (started)
				driver.Answer<MessageBoxOverlay>(f => JobTests.Choose(f, DialogResult.No));
			using (driver.Answer<JobList>(f => JobTests.Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				Assert.True(driver.Unanswered == 0 && !driver.Shown.Any(s => s.StartsWith("unanswered")), string.Join(", ", driver.Shown));
			}
		}

		[Fact]
		public void MessagesArriveAreReadAndAcknowledged()
		{
			UserActivitiesTests.LogOnDriver(program);
			// the log on asks the Messages profile for the user's messages; the background Messaging moves them to L_Messages
			UserActivitiesTests.WaitForCount("L_Messages", "SELECT COUNT(*) FROM L_Messages WHERE MessageID IN ('MSG1', 'MSG2')", 2);
			MessagesHelper.LoadData();
			Assert.True(MessagesHelper.TotalUnreadMessages >= 1);

			var sentry = (Evvinia.CEApp.Process.SimpleSentryProcessController)Internal.New("Evvinia.CEApp.MenuScreens.Sentries.MessagesSentry");
			using (new FormDriver(5))
				sentry.ProcessFlow();
			Assert.True(sentry.SentryResult);

			int shown = 0, tallest = 0;
			float line = 0;
			using (var driver = new FormDriver().Answer<MessagingForm>(f =>
			{
				shown = f.DataCollection.Count;
				// the message's text shows whole: its row grows to the lines the text takes
				var body = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "lstMessage");
				line = ((Renvaren.Controls.AdvancedList.TextCell)body.Templates[0].CellTemplates[0]).TextFont.GetHeight();
				for (int i = 0; i < shown; i++)
				{
					tallest = Math.Max(tallest, body.DataRows[0].Height);
					if (i + 1 < shown)
						Click(f, "imgButtonRight_Click");
				}
				f.RightSoftKeyAction.Handler(f, EventArgs.Empty);
			}))
			{
				new MessagingProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.True(shown >= 2);
			Assert.True(tallest >= 2 * line, "a message's text shows on one line of " + tallest + " pixels");
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM L_Messages WHERE MessageID IN ('MSG1', 'MSG2') AND (MessageRead = 0 OR MessageRead IS NULL)"));
			// only the message that asks for a receipt is acknowledged
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_MessageAcknowledgement WHERE MessageID = 'MSG2' AND UserID = 'DRV1'"));
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM C_MessageAcknowledgement WHERE MessageID = 'MSG1'"));
			MessagesHelper.LoadData();
			Assert.Equal(0, MessagesHelper.TotalUnreadMessages);

			DeviceSync.Synchronise("Notifications");
			Assert.Equal(1L, ServerCount("SELECT COUNT(*) FROM C_MessageAcknowledgement WHERE MessageID = 'MSG2' AND UserID = 'DRV1' AND OperatingSiteID = 'DEPOT1'"));

			// a message the office edits after it was read: the next Messages sync brings the new text, and it stays read
			program.Server.Execute("UPDATE M_Messages SET MessageText = 'The North Depot gate closes at 17:00 today.' WHERE MessageID = 'MSG1'");
			DeviceSync.Synchronise("Messages");
			UserActivitiesTests.WaitForCount("L_Messages", "SELECT COUNT(*) FROM L_Messages WHERE MessageID = 'MSG1' AND MessageText LIKE '%17:00%'", 1);
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM L_Messages WHERE MessageID = 'MSG1' AND MessageRead = 1"));
		}

		[Fact]
		public void PhoneDiallerDialsAndTheEmergencyButtonRaisesAnUrgentEvent()
		{
			UserActivitiesTests.LogOnDriver(program);
			UserActivitiesTests.WaitForCount("M_PhoneNumbers", "SELECT COUNT(*) FROM M_PhoneNumbers WHERE PhoneNumber IN ('0113 496 0000', '0113 496 0999')", 2);

			// the phone key of a screen: the dialler lists the synchronised numbers; Dial calls the one chosen
			string[] listed = null;
			using (var driver = new FormDriver().Answer(RunActivitiesTests.Later<PhoneDiallerForm>(f =>
			{
				listed = f.DataCollection.Select(n => n.Number).ToArray();
				var list = FormDriver.Find<Control>(f, "lstPhoneNumbers") as Renvaren.Controls.AdvancedList.AdvancedList;
				list.ActiveRowIndex = f.DataCollection.ToList().FindIndex(n => n.Number == "0113 496 0000");
				f.RightSoftKeyAction.Handler(f, EventArgs.Empty);
				Click(f, "menuBack_Click");
			})))
			{
				Program.AppEntryPoint.ShowPhoneDialler(Program.BackingForm, false);
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Contains("999", listed);
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_Events WHERE EventType = 'PhoneCall' AND EventText = '0113 496 0000'"));

			// the emergency button, on a run: the man-down number is called at once and the server told at once (AddEvent)
			if (string.IsNullOrEmpty(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
				using (var run = new FormDriver(60).Answer<Evvinia.CEApp.Forms.RunActivities.EnterRunIDTaskForm>(f =>
				{
					FormDriver.Find<Control>(f, "txtRunID").Text = "JS1001";
					UserActivitiesTests.Right(f);
				}).Answer<Evvinia.CEApp.Forms.Sync.SynchronisationForm>(RunActivitiesTests.FinishSync))
					new EnterRunIDProcess().ProcessFlow();
			Assert.Equal("JS1001", RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			long urgent = ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Emergency' AND Additional1 = 'EmergencyButton'");
			const string emergencyCalls = "SELECT COUNT(*) FROM C_Events WHERE EventType = 'PhoneCall' AND EventText = '0113 496 0999'";
			int calls = DeviceSync.Count(emergencyCalls);
			using (var driver = new FormDriver().Answer<MessageBoxOverlay>(m => output.WriteLine("popup " + m.Text + " " + m.DialogResult)).Answer<EmergencyPhoneDiallerForm>(f =>
			{
				// left open past its 5 s redial: the call placed is in progress, so it is not dialled again
				var close = new Timer { Interval = 10000 };
				close.Tick += (s, e) => { close.Dispose(); if (!f.IsDisposed) Click(f, "menuBack_Click"); };
				close.Start();
			}))
			{
				Program.AppEntryPoint.ShowPhoneDialler(Program.BackingForm, true);
				output.WriteLine("shown: " + string.Join(", ", driver.Shown));
			}
			output.WriteLine("numbers: " + string.Join(", ", listed) + "; calls: " + Convert.ToString(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT GROUP_CONCAT(EventText) FROM C_Events WHERE EventType = 'PhoneCall'")));
			Assert.Equal(calls + 1, DeviceSync.Count(emergencyCalls));
			Assert.Equal(urgent + 1, ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Emergency' AND Additional1 = 'EmergencyButton'"));

			DeviceSync.Synchronise("Notifications");
			Assert.True(ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'PhoneCall' AND EventText = '0113 496 0000'") >= 1);
		}

		[Fact]
		public void TheEmergencyKeyHeldOnTheLockScreenOpensTheEmergencyDiallerWhoseUrgentEventReachesTheServer()
		{
			JobTests.DriverWithJobSet(program, output);
			long urgent = ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Emergency' AND Additional1 = 'EmergencyButton'");
			EmergencyPhoneDiallerForm dialler = null;
			using (var driver = new FormDriver().Answer<Evvinia.CEApp.Forms.ScreenLock.ScreenLock>(f =>
			{
				// the key pressed and held: the dialler opens after the hold time; once it is closed the screen is unlocked
				Internal.Call(f, "ScreenLock_KeyDown", f, new KeyEventArgs(AppKeys.EmergencyKeyValue));
				var unlock = new Timer { Interval = 250 };
				unlock.Tick += (s, e) =>
				{
					if (dialler == null || !dialler.IsDisposed) return;
					unlock.Dispose();
					UserActivitiesTests.Slide(f);
					UserActivitiesTests.EnterPassword(f, "1234");
				};
				unlock.Start();
			}).Answer<MessageBoxOverlay>(m => { }).Answer<EmergencyPhoneDiallerForm>(f =>
			{
				dialler = f;
				var close = new Timer { Interval = 4000 };
				close.Tick += (s, e) => { close.Dispose(); Click(f, "menuBack_Click"); };
				close.Start();
			}))
			{
				new ScreenLockProcess().ProcessFlow();
				Assert.Equal(new[] { "ScreenLock", "MessageBoxOverlay", "EmergencyPhoneDiallerForm" }, driver.Shown);
			}
			Assert.Equal(urgent + 1, ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Emergency' AND Additional1 = 'EmergencyButton'"));
		}

		[Fact]
		public void JobsDiallerListsTheJobsContactsAndDialsOne()
		{
			PhoneNumber[] contacts = null;
			OnJobSummary("J1001", driver => driver.Answer<JobSummaryForm>(f =>
			{
				PressKey(f, Keys.F2);
				// once the dialler is closed, the summary's Menu soft key opens its menu, whose 1 is Back
				f.LeftSoftKey(f, EventArgs.Empty);
				PressKey(f.Controls.OfType<MNAdvancedList>().First(), Keys.D1);
			}).Answer(RunActivitiesTests.Later<PhoneDiallerForm>(f =>
			{
				contacts = f.DataCollection.Where(n => n.NumberType == PhoneNumber.PhoneNumberType.Job).ToArray();
				var list = FormDriver.Find<Control>(f, "lstPhoneNumbers") as Renvaren.Controls.AdvancedList.AdvancedList;
				list.ActiveRowIndex = f.DataCollection.ToList().FindIndex(n => n.Number == "07700 900123");
				f.RightSoftKeyAction.Handler(f, EventArgs.Empty);
				Click(f, "menuBack_Click");
			})));
			Assert.Equal(new[] { "Jane Smith/0113 496 0123", "Jane Smith/07700 900123" }, contacts.Select(n => n.ContactName + "/" + n.Number).OrderBy(n => n));
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_Events WHERE EventType = 'PhoneCall' AND EventText = '07700 900123'"));
		}

		[Fact]
		public void JobSummaryF1NavigatesToTheJobsPostcode()
		{
			string destination = System.IO.Path.Combine(SatNav.Path, "destination.txt");
			System.IO.File.Delete(destination);
			OnJobSummary("J1001", driver => driver.Answer<JobSummaryForm>(f => PressKey(f, Keys.F1))
				.Answer(RunActivitiesTests.Later<MessageBoxOverlay>(GoOnAndComeBackFromCoPilot))
				.Answer<JobSummaryForm>(f => JobTests.Press(f, "Back")));
			Assert.Equal("LS6 2AB", System.IO.File.ReadAllLines(destination)[0]);
		}

		[Fact]
		public void SatNavHandsTheJobsDestinationToCoPilot()
		{
			UserActivitiesTests.LogOnDriver(program);
			// the registry's SatNav key names CoPilot, installed in the folder it gives
			Assert.IsType<CoPilotHAL>(SatNav.Instance);
			Assert.True(SatNav.Instance.IsInstalled);
			var sentry = new Evvinia.CEApp.MenuScreens.Sentries.SatNavSentry();
			using (new FormDriver(5))
				sentry.ProcessFlow();
			Assert.True(sentry.SentryResult);

			if (!Evvinia.Synchronization.Client.SyncSchema.TableExists("M_JobData") || DeviceSync.Count("SELECT COUNT(*) FROM M_JobData WHERE InternalJobID = 'J1001'") == 0)
				using (var sync = new FormDriver(60).Answer<CommsStatusForm>(f => f.RightSoftKeyAction.Handler(f, EventArgs.Empty))
					.Answer<Evvinia.CEApp.Forms.Sync.SynchronisationForm>(RunActivitiesTests.FinishSync))
					new FullSynchronisationProcess().ProcessFlow();
			string postcode = Convert.ToString(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT Postcode FROM M_JobData WHERE InternalJobID = 'J1001'"));
			Assert.Equal("LS6 2AB", postcode);
			string destination = System.IO.Path.Combine(SatNav.Path, "destination.txt");
			System.IO.File.Delete(destination);

			// as the job screen's LaunchSatNavProcess does: the job's postcode to SatNavProcess, whose form starts CoPilot
			var satNav = new SatNavProcess();
			((ISatNavProcessObserver)satNav).PostCode = postcode;
			using (var driver = new FormDriver()
				.Answer<MessageBoxOverlay>(RunActivitiesTests.Later<MessageBoxOverlay>(GoOnAndComeBackFromCoPilot)))
			{
				satNav.ProcessFlow();
				Assert.True(driver.Unanswered == 0, string.Join(", ", driver.Shown));
			}
			Assert.Equal("LS6 2AB", System.IO.File.ReadAllLines(destination)[0]);
		}
	}
}
