using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Forms.ItemIdentification;
using Evvinia.CEApp.Forms.RunActivities;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.UserActivities;
using Xunit;

namespace IM2.Tests
{
	/// <summary>
	/// The run activities of a logged-on driver (DRV1 at DEPOT1): enter run ID, start and end journey with its
	/// debrief, load check, run notes, clear job data; each through its own process, its results reaching the server.
	/// </summary>
	[Collection("Program")]
	public class RunActivitiesTests
	{
		private readonly ProgramFixture program;

		public RunActivitiesTests(ProgramFixture program)
		{
			this.program = program;
		}

		/// <summary>Answers a SynchronisationForm: waits for its sync to finish, then presses Done (the form goes on by itself where it is set to).</summary>
		internal static void FinishSync(SynchronisationForm form)
		{
			var timer = new Timer { Interval = 100 };
			FieldInfo doneEnabled = typeof(SynchronisationForm).GetField("menuDoneEnabled", BindingFlags.Instance | BindingFlags.NonPublic);
			timer.Tick += (s, e) =>
			{
				if (form.IsDisposed || !form.Visible) { timer.Dispose(); return; }
				if ((bool)doneEnabled.GetValue(form))
				{
					timer.Dispose();
					form.RightSoftKeyAction.Handler(form, EventArgs.Empty);
				}
			};
			timer.Start();
		}

		/// <summary>
		/// DRV1 logged on at DEPOT1: the depot chosen through ChangeDepotProcess, its reference data and users synchronised
		/// (FullSynchronisationProcess, UserSynchronisationProcess) and the log-on made through LogOnOffProcess and its LogOnForm.
		/// </summary>
		private void LogOnDriver()
		{
			if (UserActivity.UserAPI.PrimaryUser != null && UserActivity.UserAPI.PrimaryUser.UserID == "DRV1")
				return;
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			if (Program.BaseConfig.ActiveSettings.OperatingSite != "DEPOT1")
				new ChangeDepotProcess().UpdateResult("DEPOT1");
			if (!Evvinia.Synchronization.Client.SyncSchema.TableExists("M_User"))
			{
				using (var driver = new FormDriver(60).Answer<CommsStatusForm>(Right).Answer<SynchronisationForm>(FinishSync))
					new FullSynchronisationProcess().ProcessFlow();
				using (var driver = new FormDriver(60).Answer<CommsStatusForm>(Right).Answer<SynchronisationForm>(FinishSync))
					new UserSynchronisationProcess().ProcessFlow();
			}
			using (var driver = new FormDriver(60)
				.Answer<LogOnForm>(f =>
				{
					FormDriver.Find<TextBox>(f, "txtUserID").Text = "DRV1";
					FormDriver.Find<TextBox>(f, "txtPassword").Text = "1234";
					Right(f);
				})
				.Answer<SynchronisationForm>(FinishSync))
				new LogOnOffProcess().ProcessFlow();
			Assert.Equal("DRV1", UserActivity.UserAPI.PrimaryUser.UserID);
		}

		/// <summary>
		/// An answer run after the driver's tick has returned (BeginInvoke on the form), so that a message the answer
		/// brings up (a modal inside the modal) is answered in turn.
		/// </summary>
		internal static Action<T> Later<T>(Action<T> answer) where T : Form
		{
			return f => f.BeginInvoke((MethodInvoker)(() => answer(f)));
		}

		/// <summary>Presses a form's right soft key, as the driver does.</summary>
		internal static void Right(Evvinia.CEApp.ProcessControl.LayoutBaseForm form)
		{
			form.RightSoftKeyAction.Handler(form, EventArgs.Empty);
		}

		/// <summary>Types a run ID into EnterRunIDTaskForm and goes on; the job set sync that follows is waited for.</summary>
		private FormDriver EnterRunIDDriver(string runID)
		{
			return new FormDriver(20)
				.Answer<EnterRunIDTaskForm>(f =>
				{
					var entry = FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(f, "txtRunID");
					entry.Text = runID;
					entry.EnterKeyEvent();
				})
				.Answer<SynchronisationForm>(FinishSync);
		}

		/// <summary>Presses a key on a control, as the handheld's keypad does.</summary>
		internal static void Key(Control control, Keys key)
		{
			typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
		}

		/// <summary>Presses a numbered button of the message shown (MessagePanel), as the keypad does.</summary>
		internal static void Button(Form message, int number)
		{
			Evvinia.Controls.MessageBoxMN.KeySelect(number);
		}

		/// <summary>The text of a message shown (MessagePanel).</summary>
		internal static string MessageText(Form message)
		{
			return (string)typeof(Evvinia.Controls.MessageBoxOverlay).GetField("messageBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(message);
		}

		/// <summary>The DEBRIEF questionnaire: odometer reading typed and entered, "no" incidents (key 1), no notes; then Done.</summary>
		private static void AnswerDebrief(QuestionnaireForm f, string odometer)
		{
			var scan = FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(f, "scanControl");
			scan.Text = odometer;
			scan.EnterKeyEvent();
			Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
			Right(f);
			Right(f);
		}

		/// <summary>No run on the device: the job set data cleared by the strategy's own NukeJobSet.</summary>
		private static void NoRun()
		{
			if (!string.IsNullOrEmpty(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
				RunActivity.JobSetStrategy.NukeJobSet();
		}

		/// <summary>DRV1 logged on with the run JS1001 entered through EnterRunIDProcess.</summary>
		private void EnsureRun()
		{
			LogOnDriver();
			if (RunActivity.JobSetStrategy.CurrentInternalJobSetID == "JS1001" && DeviceSync.Count("SELECT COUNT(*) FROM M_JobData") == 5)
				return;
			NoRun();
			DeviceSync.WaitForQueue();
			using (var driver = EnterRunIDDriver("JS1001"))
				new EnterRunIDProcess().ProcessFlow();
			Assert.Equal("JS1001", RunActivity.JobSetStrategy.CurrentInternalJobSetID);
		}

		private static bool Sentry(Evvinia.CEApp.Process.ISentryProcessController sentry)
		{
			sentry.ProcessFlow();
			return sentry.SentryResult;
		}

		[Fact]
		public void EnterRunIDSelectsTheDriversJobSetWhoseJobsTasksAndItemsArriveByTheJobSetSync()
		{
			LogOnDriver();
			NoRun();
			Assert.True(Sentry(new Evvinia.CEApp.MenuScreens.Sentries.EnterRunIDSentry()));

			using (var driver = EnterRunIDDriver("JS1001"))
			{
				new EnterRunIDProcess().ProcessFlow();
				Assert.Equal(new[] { "EnterRunIDTaskForm", "SynchronisationForm" }, driver.Shown);
			}

			Assert.Equal("JS1001", RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			Assert.Equal(5, DeviceSync.Count("SELECT COUNT(*) FROM M_JobData WHERE InternalJobSetID = 'JS1001'"));
			Assert.Equal(17, DeviceSync.Count("SELECT COUNT(*) FROM M_TaskData WHERE InternalJobSetID = 'JS1001'"));
			Assert.Equal(4, DeviceSync.Count("SELECT COUNT(*) FROM M_ItemData WHERE InternalJobSetID = 'JS1001'"));
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_JobData WHERE InternalJobSetID <> 'JS1001'"));
			Assert.Equal("PD", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT Status FROM U_JobSetData WHERE InternalJobSetID = 'JS1001'"));

			// the next sync takes the selection and the job set's "downloaded" status to the server
			DeviceSync.Synchronise("Notifications");
			DeviceSync.Synchronise("JobSet");
			Assert.True(Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventType = 'JobSetSelected'")) >= 1);
			Assert.True(Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM C_JobSetData WHERE InternalJobSetID = 'JS1001' AND Status = 'PD' AND PrimaryUser = 'DRV1'")) >= 1);
		}

		[Fact]
		public void WithoutARunTheJobSetSyncDoesNothingAndKeepsItsLastSyncTime()
		{
			LogOnDriver();
			NoRun();
			DeviceSync.WaitForQueue();
			// no run: the job set profile has no filter once the run's clear-out has synchronised, so a sync of it does
			// nothing, and the footer's sync state must not take it for a sync
			DeviceSync.Synchronise("JobSet");
			DateTime? last = Evvinia.Synchronization.Client.SyncProfiles.Lookup("JobSet").LastSuccessfulSyncTime;
			System.Threading.Thread.Sleep(50);
			Assert.False(DeviceSync.Synchronise("JobSet").CurrentFilterConfigured);
			Assert.Equal(last, Evvinia.Synchronization.Client.SyncProfiles.Lookup("JobSet").LastSuccessfulSyncTime);
			EnsureRun();
		}

		[Fact]
		public void AnUnknownRunIDIsRefusedAndBringsNoJobs()
		{
			LogOnDriver();
			NoRun();
			string message = null;
			using (var driver = EnterRunIDDriver("RUN404").Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { message = MessageText(f); Button(f, 1); })))
			{
				new EnterRunIDProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Contains("cannot be found", message);
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_JobSetData"));
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_JobData"));
			// the refused run is not kept, so the next run ID is taken (EnterRunIDTaskForm refuses one while a run is set)
			Assert.Null(RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			NoRun();
		}

		[Fact]
		public void StartAndEndJourneyWithTheDebriefReachTheServer()
		{
			EnsureRun();
			Assert.True(Sentry(new Evvinia.CEApp.MenuScreens.Sentries.StartEndJourneySentry()));
			if (RunActivity.JobSetStrategy.OnJourney)
				throw new InvalidOperationException("a journey is already running");

			using (var driver = new FormDriver(10).Answer(Later<StartJourneyTaskForm>(Right)))
			{
				new Evvinia.CEApp.Processes.RunActivities.StartEndJourneyProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.True(RunActivity.JobSetStrategy.OnJourney);
			Assert.Equal("IP", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT Status FROM U_JobSetData WHERE InternalJobSetID = 'JS1001'"));

			// the run's 3 jobs are still open: ending the journey asks to confirm (RunActivity.EndJourneyWithOpenJobsWarning)
			Evvinia.CEApp.AppWide.JobStatusHelper.Refresh(true);
			string warning = null;
			using (var driver = new FormDriver(10).Answer(Later<EndJourneyTaskForm>(Right))
				.Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { warning = MessageText(f); Button(f, 1); }))
				.Answer(Later<QuestionnaireForm>(f => AnswerDebrief(f, "12650"))).Answer(Later<DebriefForm>(Right)))
			{
				new Evvinia.CEApp.Processes.RunActivities.StartEndJourneyProcess().ProcessFlow();
				Assert.Equal(new[] { "EndJourneyTaskForm", "MessageBoxOverlay", "QuestionnaireForm", "DebriefForm" }, driver.Shown);
			}
			Assert.Contains("outstanding jobs", warning);
			Assert.False(RunActivity.JobSetStrategy.OnJourney);
			Assert.NotNull(RunActivity.JobSetStrategy.JourneyInfo.EndedAt);
			Assert.Equal("CP", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT Status FROM U_JobSetData WHERE InternalJobSetID = 'JS1001'"));

			DeviceSync.Synchronise("Notifications");
			DeviceSync.Synchronise("JobSet");
			Assert.True(Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Journey'")) >= 2);
			Assert.Contains("value=\"12650\"", (string)program.Server.Scalar("SELECT CapturedAnswers FROM C_Questionnaire WHERE QuestionnaireID = 'DEBRIEF'"));
			Assert.Equal("CP", program.Server.Scalar("SELECT Status FROM U_JobSetData WHERE InternalJobSetID = 'JS1001'"));
			Assert.True(Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM C_JobSetData WHERE InternalJobSetID = 'JS1001' AND Status IN ('IP', 'RB', 'CP')")) >= 3);
		}

		[Fact]
		public void LoadCheckIsRefusedWhileNoVehicleIsSet()
		{
			EnsureRun();
			string message = null;
			using (var driver = new FormDriver(10).Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { message = MessageText(f); Button(f, 1); })))
			{
				Assert.False(Sentry(new Evvinia.CEApp.MenuScreens.Sentries.LoadCheckSentry()));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("Please select your vehicle first.", message);
		}

		[Fact]
		public void RunActivitiesWhileLoggedOffShowItsMessageAndTheMenuCarriesOn()
		{
			LogOnDriver();
			UserActivitiesTests.LogOff();
			string message = null;
			using (var driver = new FormDriver(10).Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { message = MessageText(f); Button(f, 1); })))
			{
				Assert.False(Sentry(new Evvinia.CEApp.MenuScreens.Sentries.RunActivitiesSentry()));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("You must log on before using the run schedule.", message);
		}

		[Fact]
		public void LoadCheckListsTheItemsOnBoardAddsAnUnknownOneAndTheInventorySyncCarriesTheChecks()
		{
			EnsureRun();
			if (!Evvinia.CEApp.AppWide.JobStatusHelper.Loaded)
				Evvinia.CEApp.AppWide.JobStatusHelper.Reload(true);
			try
			{
				// PCL10021 collected at job 002 is on the vehicle
				using (var driver = new FormDriver(20).Answer<ItemScanningForm>(f =>
				{
					JobTests.Press(f, "Manual Entry");
					TaskTests.KeyItem(f, "PCL10021");
					JobTests.Press(f, "Done");
				}))
					Assert.True(JobTests.RunTask("J1002", "T1002-2"));

				string[] listed = null;
				using (var driver = new FormDriver(20)
					.Answer<ItemScanningForm>(f =>
					{
						listed = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "listItems").DataRows.Cast<Renvaren.Controls.AdvancedList.Row>()
							.Select(r => (string)r["ItemID"]).ToArray();
						JobTests.Press(f, "Manual Entry");
						TaskTests.KeyItem(f, "PCL10021");
						TaskTests.KeyItem(f, "XYZ123456");
					})
					.Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => Button(f, 1)))
					.Answer<EnterCommentForm>(f => { FormDriver.Find<TextBox>(f, "txtComment").Text = "found in the cab"; Right(f); })
					.Answer<ItemScanningForm>(f => JobTests.Press(f, "Done")))
				{
					new Evvinia.CEApp.Processes.LoadCheck.LoadCheckProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				Assert.Equal(new[] { "PCL10021" }, listed);
				Assert.Equal(2, DeviceSync.Count("SELECT COUNT(*) FROM C_InventoryItemData i JOIN C_InventoryItemStatusQuantity s ON s.CInventoryItemDataID = i.ID " +
					"WHERE s.ItemStatus = 'LCOK' AND (i.ItemID = 'PCL10021' OR i.ItemID = 'XYZ123456' AND i.ItemType = 'PARCEL')"));

				DeviceSync.Synchronise("Inventory");
				Assert.Equal(2L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM C_InventoryItemData WHERE ItemID IN ('PCL10021', 'XYZ123456') AND InternalJobSetID = 'JS1001'")));
				// as at a restart: a new monitor reads the run's latest load check from the database
				var restarted = new Evvinia.CEApp.AppWide.LoadCheck.LoadCheckMonitor();
				restarted.Reload(true);
				Assert.NotNull(restarted.LatestLoadCheckTime);
			}
			finally
			{
				// the collection stays off the server (no JobSet sync): the other tests find the vehicle empty again
				NoRun();
			}
		}

		[Fact]
		public void DebriefReviewShowsWhatTheJobSetNames()
		{
			EnsureRun();
			var process = new DebriefProcess();
			string[] lines = null;
			using (var driver = new FormDriver(10).Answer(Later<DebriefForm>(f => { lines = process.DetailedSummary.Select(i => i.Text).ToArray(); Right(f); })))
			{
				process.ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(UserActivity.UserAPI.PrimaryUser.UserName, lines.First());
		}

		[Fact]
		public void RunNotesShowTheJobSetsNotesAndRecordThemRead()
		{
			EnsureRun();
			RunActivity.JobSetStrategy.CurrentJobSetNotesRead = false;
			Assert.True(Sentry(new Evvinia.CEApp.MenuScreens.Sentries.RunNotesSentry()));
			var process = new RunNotesProcess();
			string[] lines = null;
			using (var driver = new FormDriver(10).Answer(Later<AdditionalInformationForm>(f =>
			{
				lines = ((Evvinia.CEApp.ProcessControl.IAdditionalInformationProcessObserver)process).Lines.ToArray();
				Right(f);
			})))
			{
				process.ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Contains(lines, l => l.Contains("Load from bay 3"));
			Assert.True(RunActivity.JobSetStrategy.CurrentJobSetNotesRead);
		}

		[Fact]
		public void ClearJobDataTakesTheJobSetOffTheDevice()
		{
			EnsureRun();
			using (var driver = new FormDriver(10).Answer(Later<ConfirmLogOffForm>(Right)))
				new LogOnOffProcess().ProcessFlow();
			Assert.True(Sentry((Evvinia.CEApp.Process.ISentryProcessController)Internal.New("Evvinia.CEApp.MenuScreens.Sentries.ClearJobDataSentry")));
			// the logged-off device reaches it under Other Functions, a menu with no sentry of its own
			using (var menu = new Evvinia.CEApp.Menu.MenuBarList())
			{
				menu.Load(System.IO.Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Menus.xml"), "OtherFunctionsMenu");
				Assert.Contains(((System.Collections.IEnumerable)menu.DataSource).Cast<Evvinia.CEApp.Menu.MenuItem>(), i => i.Name == "ClearJobMenuItem");
			}

			using (var driver = new FormDriver(10).Answer(Later<TaskConfirmForm>(Right)))
			{
				new ClearJobDataProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Null(RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			// and the next Full Synchronisation does not bring the cleared run back
			using (var driver = new FormDriver(60).Answer<CommsStatusForm>(Right).Answer<SynchronisationForm>(FinishSync))
				new FullSynchronisationProcess().ProcessFlow();
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_JobSetData"));
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_JobData"));
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_ItemData"));
		}
	}
}
