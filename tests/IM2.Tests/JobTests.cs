using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ItemIdentification;
using Evvinia.CEApp.Forms.Job_Summary;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Forms.RunActivities;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.UserActivities;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	/// <summary>
	/// The jobs of a job set: the job list, the job summary and its task list, and every task type, for DRV1 at
	/// DEPOT1 with job set JS1001 (run RUN1) selected; each through its own process, its results reaching the server.
	/// </summary>
	[Collection("Program")]
	public class JobTests
	{
		private readonly ProgramFixture program;
		private readonly ITestOutputHelper output;

		public JobTests(ProgramFixture program, ITestOutputHelper output)
		{
			this.program = program;
			this.output = output;
		}

		/// <summary>Presses the form's soft key (or soft-key menu entry) of this text, as the driver's key press does.</summary>
		internal static void Press(Form form, string text)
		{
			var layout = (LayoutBaseForm)form;
			LayoutBaseForm.SoftKey key = SoftKeys(layout.LeftSoftKeyAction).Concat(SoftKeys(layout.RightSoftKeyAction))
				.First(k => k.Text == text && k.Enabled && k.Handler != null);
			key.Handler(form, EventArgs.Empty);
		}

		private static IEnumerable<LayoutBaseForm.SoftKey> SoftKeys(LayoutBaseForm.SoftKey key)
		{
			if (key == null)
				yield break;
			yield return key;
			if (key.Children != null)
				foreach (LayoutBaseForm.SoftKey child in key.Children)
					foreach (LayoutBaseForm.SoftKey k in SoftKeys(child))
						yield return k;
		}

		/// <summary>Presses the soft key as soon as the form offers it (a synchronisation's Done).</summary>
		internal static void PressWhenOffered(Form form, string text)
		{
			var timer = new Timer { Interval = 100 };
			timer.Tick += (o, e) =>
			{
				if (form.IsDisposed || !form.Visible)
				{
					timer.Dispose();
					return;
				}
				var layout = (LayoutBaseForm)form;
				if (SoftKeys(layout.LeftSoftKeyAction).Concat(SoftKeys(layout.RightSoftKeyAction)).Any(k => k.Text == text && k.Enabled))
				{
					timer.Dispose();
					Press(form, text);
				}
			};
			timer.Start();
		}

		/// <summary>
		/// DRV1 logged on at DEPOT1 with run RUN1 (job set JS1001) selected, reached through the program's own jobs (full and
		/// user sync, LogOnOffProcess; the job set chosen through the run strategy, as EnterRunIDProcess's
		/// GenerateAndSetInternalJobSetID does, and its JobSet sync), unless an earlier test has reached it.
		/// </summary>
		internal static void DriverWithJobSet(ProgramFixture program, ITestOutputHelper output)
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			if (UserActivity.UserAPI.PrimaryUser == null || UserActivity.UserAPI.PrimaryUser.UserID != "DRV1")
			{
				if (Program.BaseConfig.ActiveSettings.OperatingSite != "DEPOT1")
					new ChangeDepotProcess().UpdateResult("DEPOT1");
				using (var driver = new FormDriver(60)
					.Answer<CommsStatusForm>(f => Press(f, "Sync Now"))
					.Answer<SynchronisationForm>(f => PressWhenOffered(f, "Done")))
				{
					new FullSynchronisationProcess().ProcessFlow();
				}
				using (var driver = new FormDriver(60)
					.Answer<CommsStatusForm>(f => Press(f, "Sync Now"))
					.Answer<SynchronisationForm>(f => PressWhenOffered(f, "Done")))
				{
					new UserSynchronisationProcess().ProcessFlow();
				}
				using (var driver = new FormDriver(60)
					.Answer<LogOnForm>(f =>
					{
						FormDriver.Find<TextBox>(f, "txtUserID").Text = "DRV1";
						FormDriver.Find<TextBox>(f, "txtPassword").Text = "1234";
						Press(f, "Log On");
					}))
				{
					new LogOnOffProcess().ProcessFlow();
					output.WriteLine(string.Join(",", driver.Shown));
				}
				Assert.Equal("DRV1", UserActivity.UserAPI.PrimaryUser.UserID);
			}
			if (RunActivity.JobSetStrategy.CurrentInternalJobSetID != "JS1001")
			{
				// EnterRunIDProcess does not yet get this far; its GenerateAndSetInternalJobSetID step does this.
				RunActivity.JobSetStrategy.SetInternalJobSetID("JS1001");
				using (var driver = new FormDriver(60)
					.Answer<CommsStatusForm>(f => Press(f, "Sync Now"))
					.Answer<SynchronisationForm>(f => PressWhenOffered(f, "Done")))
				{
					new JobSetSynchronisationProcess().ProcessFlow();
					output.WriteLine(string.Join(",", driver.Shown));
				}
				Assert.Equal("JS1001", RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			}
			// The active screen's inactivity timer polls the background timers each second: JobStatus loads the set's jobs
			// (the job list itself reloads them when it finds none loaded).
			DateTime end = DateTime.UtcNow.AddSeconds(5);
			while (!Evvinia.CEApp.AppWide.JobStatusHelper.Loaded && DateTime.UtcNow < end)
			{
				Evvinia.CEApp.AppWide.BackgroundProcess.PollTimers();
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			if (!Evvinia.CEApp.AppWide.JobStatusHelper.Loaded)
				Evvinia.CEApp.AppWide.JobStatusHelper.Reload(true);
			Assert.True(Evvinia.CEApp.AppWide.JobStatusHelper.Loaded, "the job set's jobs were not loaded");
		}

		private static IEnumerable<Control> AllControls(Control c)
		{
			foreach (Control child in c.Controls)
			{
				yield return child;
				foreach (Control d in AllControls(child))
					yield return d;
			}
		}

		/// <summary>Makes the row active and presses Enter on the list, as the driver does to open a row.</summary>
		internal static void EnterRow(Renvaren.Controls.AdvancedList.AdvancedList list, int row)
		{
			list.ActiveRowIndex = row;
			foreach (string handler in new[] { "OnKeyDown", "OnKeyUp" })
				typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(list, new object[] { new KeyEventArgs(Keys.Enter) });
		}

		/// <summary>
		/// Runs a task of a job of the set as StartTask does: the job's controller (JobProcessControllerBase for the job's
		/// class, set up for the job), the task to run, and the TaskSelected workflow that TaskProvider maps the task's class to.
		/// </summary>
		internal static bool RunTask(string internalJobID, string internalTaskID)
		{
			BraneRio.UJobData row = Evvinia.CEApp.AppWide.JobStatusHelper.JobData.FindByPrimaryKey(internalJobID);
			using (var job = new JobProcessControllerBase(row.ClassName))
			{
				Assert.True(job.SetupJobData(row));
				job.TaskToRun = job.MTaskCollection.FindByPrimaryKey(internalTaskID);
				var tasks = new Dictionary<string, Predicate<JobProcessControllerBase>>();
				new TaskProvider().Populate(tasks);
				return tasks[job.TaskToRun.ClassName](job);
			}
		}

		/// <summary>The status the device recorded for the task (its current captured task record), or null.</summary>
		internal static string TaskStatus(string internalTaskID)
		{
			return Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT c.TaskStatus FROM U_TaskData u JOIN C_TaskData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalTaskID = '" + internalTaskID + "'") as string;
		}

		/// <summary>Runs the JobSet sync as the program does after a job (JobSetSynchronisationProcess), to carry the results to the server.</summary>
		internal static void SyncJobSet()
		{
			using (var driver = new FormDriver(60)
				.Answer<CommsStatusForm>(f => Press(f, "Sync Now"))
				.Answer<SynchronisationForm>(f => PressWhenOffered(f, "Done")))
			{
				new JobSetSynchronisationProcess().ProcessFlow();
			}
		}

		/// <summary>Makes the job's row of the job list the active one and selects it, as the driver does.</summary>
		internal static void SelectJob(JobList form, string internalJobID)
		{
			var list = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(form, "evviniaJobList");
			for (int row = 0; row < list.DataRows.Count; row++)
			{
				list.ActiveRowIndex = row;
				if (form.CurrentJobRecord != null && form.CurrentJobRecord.InternalJobID == internalJobID)
				{
					Press(form, "Select");
					return;
				}
			}
			throw new InvalidOperationException(internalJobID + " is not in the job list");
		}

		/// <summary>Taps the button of a message panel that gives this answer.</summary>
		internal static void Choose(Form overlay, DialogResult answer)
		{
			Control button = AllControls(overlay).OfType<Evvinia.Controls.CustomButton>().First(b => b.DialogResult == answer);
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(button, new object[] { EventArgs.Empty });
		}

		/// <summary>The job summary: arrives at the job where the driver has not yet, then goes to its task list.</summary>
		private static void ArriveOrShowTasks(Form form)
		{
			var layout = (LayoutBaseForm)form;
			if (SoftKeys(layout.RightSoftKeyAction).Any(k => k.Text == "Arrived" && k.Enabled))
				Press(form, "Arrived");
			else
				Press(form, "Task List");
		}

		[Fact]
		public void JobListOpensTheSelectedJobWhoseTaskListStartsItAndTheJobSetSyncCarriesItToTheServer()
		{
			DriverWithJobSet(program, output);
			var sentry = (Evvinia.CEApp.Process.ISentryProcessController)Internal.New("Evvinia.CEApp.MenuScreens.Sentries.JobListSentry");
			sentry.ProcessFlow();
			Assert.True(sentry.SentryResult, "JobListSentry refused the job list");

			int jobs = 0;
			using (var driver = new FormDriver(20)
				.Answer<JobList>(f =>
				{
					jobs = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "evviniaJobList").DataRows.Count;
					SelectJob(f, "J1002");
				})
				.Answer<JobSummaryForm>(ArriveOrShowTasks)
				.Answer<TaskListForm>(f => EnterRow(FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "lstTaskItems"), 0))
				.Answer<JobStartTaskForm>(f => Press(f, "Yes"))
				.Answer<TaskListForm>(f => Press(f, "Back"))
				// "Pause the job?" No: the job is left paused, not finished
				.Answer<Evvinia.Controls.MessageBoxOverlay>(f => Choose(f, DialogResult.No))
				.Answer<JobList>(f => Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			// the run's jobs, less one that the driver has rejected (JobListTests)
			Assert.Equal(5 - Convert.ToInt32(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT COUNT(*) FROM U_JobData WHERE JobAcceptAnswer = 'N'")), jobs);
			Assert.Equal("TDONE", TaskStatus("T1002-1"));
			Assert.Equal("Y", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT JobStarted FROM U_JobData WHERE InternalJobID = 'J1002'"));
			Assert.Equal("JPAUSE", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT c.JobStatus FROM U_JobData u JOIN C_JobData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalJobID = 'J1002'"));
			// The job's type asks for the job to be marked in progress on the server when its tasks start.
			Assert.Equal(1L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM Server_JobInProgress WHERE InternalJobID = 'J1002'")));

			// Opened again, the paused job is resumed on the same captured record, its done task stays done and its pause ends.
			const string record = "SELECT CurrentCapturedRecordID FROM U_JobData WHERE InternalJobID = 'J1002'";
			const string pauseEnds = "SELECT COUNT(*) FROM C_Events WHERE EventType = 'JobPause' AND EventPointType = 'E' AND InternalJobID = 'J1002'";
			object paused = Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(record);
			int ended = DeviceSync.Count(pauseEnds);
			using (var driver = new FormDriver(20)
				.Answer<JobList>(f => SelectJob(f, "J1002"))
				.Answer<JobSummaryForm>(f => Press(f, "Resume"))
				.Answer<TaskListForm>(f => Press(f, "Back"))
				.Answer<Evvinia.Controls.MessageBoxOverlay>(f => Choose(f, DialogResult.No))
				.Answer<JobList>(f => Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(paused, Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(record));
			Assert.Equal("TDONE", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT TaskStatus FROM C_TaskData WHERE InternalTaskID = 'T1002-1' AND JobCapturedID = (" + record + ")"));
			Assert.Equal(ended + 1, DeviceSync.Count(pauseEnds));

			SyncJobSet();
			Assert.Equal("TDONE", program.Server.Scalar("SELECT TaskStatus FROM C_TaskData WHERE InternalTaskID = 'T1002-1'"));
			Assert.Equal("Y", program.Server.Scalar("SELECT JobStarted FROM U_JobData WHERE InternalJobID = 'J1002'"));
			Assert.Equal("JPAUSE", program.Server.Scalar("SELECT JobStatus FROM C_JobData WHERE InternalJobID = 'J1002' AND JobStatus IS NOT NULL"));
			// The device releases the job on the server (ClearJobInProgress) when a JobSet sync that it saw start completes:
			// the handler for the start is queued, so a quick first sync may end before it is in place; the next one releases it.
			for (int sync = 0; sync < 2 && Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM Server_JobInProgress WHERE InternalJobID = 'J1002'")) > 0; sync++)
			{
				if (sync > 0)
					SyncJobSet();
				DateTime end = DateTime.UtcNow.AddSeconds(5);
				while (Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM Server_JobInProgress WHERE InternalJobID = 'J1002'")) > 0 && DateTime.UtcNow < end)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}
			}
			Assert.Equal(0L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM Server_JobInProgress WHERE InternalJobID = 'J1002'")));
		}

		[Fact]
		public void ConfirmLocationTaskRecordsTheJobsLocationAsDone()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(20).Answer<ValidateLocation>(f => Press(f, "Confirm")))
			{
				Assert.True(RunTask("J1001", "T1001-2"));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1001-2"));
			Assert.Contains("CUST1", (string)Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT ResultSummary FROM C_TaskData WHERE InternalTaskID = 'T1001-2'"));
		}

		[Fact]
		public void ScanVehicleTaskIsDoneWithNoVehicleAssigned()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(20).Answer<Evvinia.EPOD.Forms.ScanVehicle>(f => Press(f, "Confirm")))
			{
				Assert.True(RunTask("J1003", "T1003-1"));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1003-1"));
		}

		/// <summary>Pauses or resumes the job as the job process does when the driver leaves it (PostProcess) or comes back.</summary>
		private static void Pause(string internalJobID, bool pause)
		{
			BraneRio.UJobData row = Evvinia.CEApp.AppWide.JobStatusHelper.JobData.FindByPrimaryKey(internalJobID);
			using (var job = new JobProcessControllerBase(row.ClassName))
			{
				Assert.True(job.SetupJobData(row));
				if (pause)
					job.JobAPI.SetJobAsPaused();
				else
					job.JobAPI.SetJobAsResumed();
				job.JobAPI.SaveJob();
			}
		}

		[Fact]
		public void UpdateStatusTaskIsConfirmedAsDone()
		{
			DriverWithJobSet(program, output);
			// the task type's map: the jobs left paused are recorded as failed
			Pause("J1003", true);
			string message = null;
			using (var driver = new FormDriver(20).Answer<TaskConfirmForm>(f =>
			{
				message = f.ConfirmText;
				Press(f, "Confirm");
			}))
			{
				Assert.True(RunTask("J1002", "T1002-4"));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1002-4"));
			Assert.Equal("Jobs left paused will be recorded as failed.", message);
			Assert.Equal("JFAIL", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT c.JobStatus FROM U_JobData u JOIN C_JobData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalJobID = 'J1003'"));
			Pause("J1003", false);
		}

		[Fact]
		public void MenuShortcutTaskOpensItsMenuItemsJobAndIsDone()
		{
			DriverWithJobSet(program, output);
			int lines = 0;
			// the run notes (the RunNotesMenuItem's process), their lines shown
			using (var driver = new FormDriver(20).Answer<AdditionalInformationForm>(f =>
			{
				lines = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "lstAdditionalJobItems").DataRows.Count;
				RunActivitiesTests.Right(f);
			}))
			{
				Assert.True(RunTask("J1003", "T1003-5"));
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(2, lines);
			Assert.Equal("TDONE", TaskStatus("T1003-5"));
		}

		[Fact]
		public void BackOnTheETAChangeReasonsLeavesTheETAAndGoesBackToTheJobSummary()
		{
			DriverWithJobSet(program, output);
			// the ETA change asks for a reason (ETA ChangeReasonCodeRequired) from the seed's ETA reason codes
			Evvinia.Synchronization.Client.SyncSchema.ExecuteNonQuery("INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) " +
				"VALUES (19100, 'ETA', 'ChangeReasonCodeRequired', '0.0', '', '', '', '', '', '1')");
			ConfigurationCache.ReInitialise();
			BraneRio.UJobData row = Evvinia.CEApp.AppWide.JobStatusHelper.JobData.FindByPrimaryKey("J1001");
			try
			{
				using (var job = new JobProcessControllerBase(row.ClassName))
				using (var driver = new FormDriver(10).Answer<StatusSelectionForm>(f => Press(f, "Back")))
				{
					Assert.True(job.SetupJobData(row));
					job.ETAChangeDateTime = DateTime.Now.AddHours(1);
					var etaChange = (Evvinia.CEApp.ProcessControl.SimpleProcessControlLogic)Internal.New("Evvinia.CEApp.Processes.ETAChangeProcess");
					etaChange.Attach(job);
					etaChange.Run();
					output.WriteLine(string.Join(",", driver.Shown));
					Assert.Equal(0, driver.Unanswered);
					Assert.Equal((int)WorkResult.Back, etaChange.WorkflowResult.Second);
				}
			}
			finally
			{
				Evvinia.Synchronization.Client.SyncSchema.ExecuteNonQuery("DELETE FROM S_DeviceAppConfig WHERE AutoID = 19100");
				ConfigurationCache.ReInitialise();
			}
		}
	}
}
