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
	/// Issue 15, the jobs of a job set: the job list, the job summary and its task list, and every task type, for DRV1 at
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
		/// user sync, LogOnOffProcess, EnterRunIDProcess and its JobSet sync), unless an earlier test has reached it.
		/// </summary>
		private void DriverWithJobSet()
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
					Note(string.Join(",", driver.Shown));
				}
				Assert.Equal("DRV1", UserActivity.UserAPI.PrimaryUser.UserID);
			}
			if (RunActivity.JobSetStrategy.CurrentInternalJobSetID != "JS1001")
			{
				RunActivity.JobSetStrategy.SetInternalJobSetID("JS1001");
				using (var driver = new FormDriver(60)
					.Answer<CommsStatusForm>(f => Press(f, "Sync Now"))
					.Answer<SynchronisationForm>(f => PressWhenOffered(f, "Done")))
				{
					new JobSetSynchronisationProcess().ProcessFlow();
					Note(string.Join(",", driver.Shown));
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

		private void Note(string text)
		{
			output.WriteLine(text);
			System.IO.File.AppendAllText("/tmp/jobslist-explore.log", text + "\n");
		}

		private string Describe(Form f)
		{
			var l = f as LayoutBaseForm;
			string keys = l == null ? "" : string.Join("|", SoftKeys(l.LeftSoftKeyAction).Concat(SoftKeys(l.RightSoftKeyAction)).Select(k => k.Text + (k.Enabled ? "" : "(off)")));
			string texts = string.Join(";", AllControls(f).Where(c => c.Visible && !string.IsNullOrEmpty(c.Text) && !(c is Form)).Select(c => c.Name + "=" + c.Text.Replace("\n", " ")).Take(25));
			return f.GetType().Name + " [" + keys + "] " + texts;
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
			typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(list, new object[] { new KeyEventArgs(Keys.Enter) });
		}

		/// <summary>
		/// Runs a task of a job of the set as StartTask does: the job's controller (JobProcessControllerBase for the job's
		/// class, set up for the job), the task to run, and the TaskSelected workflow that TaskProvider maps the task's class to.
		/// </summary>
		private bool RunTask(string internalJobID, string internalTaskID)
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

		private FormDriver Explorer(int n, params string[] keys)
		{
			var d = new FormDriver(4);
			for (int i = 0; i < n; i++)
			{
				string key = i < keys.Length ? keys[i] : null;
				d.Answer<Form>(f => { Note(Describe(f)); if (key != null) Press(f, key); });
			}
			return d;
		}

		/// <summary>The status the device recorded for the task (its current captured task record), or null.</summary>
		private static string TaskStatus(string internalTaskID)
		{
			return Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT c.TaskStatus FROM U_TaskData u JOIN C_TaskData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalTaskID = '" + internalTaskID + "'") as string;
		}

		/// <summary>Runs the JobSet sync as the program does after a job (JobSetSynchronisationProcess), to carry the results to the server.</summary>
		private void SyncJobSet()
		{
			using (var driver = new FormDriver(60)
				.Answer<CommsStatusForm>(f => Press(f, "Sync Now"))
				.Answer<SynchronisationForm>(f => PressWhenOffered(f, "Done")))
			{
				new JobSetSynchronisationProcess().ProcessFlow();
			}
		}

		private static System.Data.SqlServerCe.SqlCeDataReader OpenAndRead(System.Data.SqlServerCe.SqlCeConnection conn, System.Data.SqlServerCe.SqlCeCommand cmd)
		{
			conn.Open();
			return cmd.ExecuteReader();
		}

		private void Dump(string internalJobID)
		{
			foreach (string sql in new[] {
				"SELECT 'U_JobData', JobStarted, JobCompleted, CurrentCapturedRecordID FROM U_JobData WHERE InternalJobID = '" + internalJobID + "'",
				"SELECT 'C_JobData', JobStatus, JobArrivalTime, JobCapturedData FROM C_JobData WHERE InternalJobID = '" + internalJobID + "'",
				"SELECT 'C_TaskData', InternalTaskID, TaskStatus, TaskAttributes, ResultSummary FROM C_TaskData WHERE InternalTaskID LIKE 'T" + internalJobID.Substring(1) + "%'" })
			{
				try
				{
					using (var conn = new System.Data.SqlServerCe.SqlCeConnection(Program.DatabaseStrategy.ConnectionString))
					using (var cmd = new System.Data.SqlServerCe.SqlCeCommand(sql, conn))
					using (var r = OpenAndRead(conn, cmd))
						while (r.Read())
						{
							var vals = new object[r.FieldCount];
							r.GetValues(vals);
							Note(string.Join(" | ", vals));
						}
				}
				catch (Exception ex)
				{
					Note(sql + ": " + ex.Message);
				}
			}
		}

		[Fact]
		public void ExploreSimple()
		{
			DriverWithJobSet();
			using (var d = new FormDriver(10).Answer<ValidateLocation>(f => { Note(Describe(f)); Press(f, "Confirm"); }))
			{
				Note("confirm location " + RunTask("J1001", "T1001-2") + " " + string.Join(",", d.Shown));
			}
			using (var d = new FormDriver(10).Answer<Evvinia.EPOD.Forms.ScanVehicle>(f => { Note(Describe(f)); FormDriver.Find<Control>(f, "txtEnteredID").Text = "VEH1"; Press(f, "Confirm"); }))
			{
				Note("scan vehicle " + RunTask("J1003", "T1003-1") + " " + string.Join(",", d.Shown));
			}
			using (var d = new FormDriver(10).Answer<TaskConfirmForm>(f => { Note(Describe(f)); Press(f, "Confirm"); }))
			{
				Note("update status " + RunTask("J1002", "T1002-4") + " " + string.Join(",", d.Shown));
			}
			Dump("J1001");
			Dump("J1002");
			Dump("J1003");
		}

		/// <summary>Makes the job's row of the job list the active one and selects it, as the driver does.</summary>
		private static void SelectJob(JobList form, string internalJobID)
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
				Press(form, "menuTaskList");
		}

		[Fact]
		public void JobListOpensTheSelectedJobWhoseTaskListStartsItAndTheJobSetSyncCarriesItToTheServer()
		{
			DriverWithJobSet();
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
				Note(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Dump("J1002");
			Assert.Equal(3, jobs);
			Assert.Equal("TDONE", TaskStatus("T1002-1"));
			Assert.Equal("Y", Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT JobStarted FROM U_JobData WHERE InternalJobID = 'J1002'"));
			// The job's type asks for the job to be marked in progress on the server when its tasks start.
			Assert.Equal(1L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM Server_JobInProgress WHERE InternalJobID = 'J1002'")));

			SyncJobSet();
			Assert.Equal("TDONE", program.Server.Scalar("SELECT TaskStatus FROM C_TaskData WHERE InternalTaskID = 'T1002-1'"));
			Assert.Equal("Y", program.Server.Scalar("SELECT JobStarted FROM U_JobData WHERE InternalJobID = 'J1002'"));
			// After the sync the job is released on the server.
			Assert.Equal(0L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM Server_JobInProgress WHERE InternalJobID = 'J1002'")));
		}

		/// <summary>Writes a pen stroke on a signature control, as the customer's stylus does.</summary>
		internal static void Sign(Control ink)
		{
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			typeof(Control).GetMethod("OnMouseDown", flags).Invoke(ink, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
			typeof(Control).GetMethod("OnMouseMove", flags).Invoke(ink, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 60, 40, 0) });
			typeof(Control).GetMethod("OnMouseMove", flags).Invoke(ink, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 120, 20, 0) });
			typeof(Control).GetMethod("OnMouseUp", flags).Invoke(ink, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 120, 20, 0) });
		}

		/// <summary>Types a barcode into the item entry field and presses Enter, as the driver keys an item.</summary>
		internal static void Key(Control form, string field, string text)
		{
			var box = FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(form, field);
			box.Text = text;
			box.EnterKeyEvent();
		}

		/// <summary>Taps a cell of a list, as the stylus does.</summary>
		internal static void Tap(Renvaren.Controls.AdvancedList.AdvancedList list, int row, int cell)
		{
			System.Drawing.Rectangle bounds = list.GetCellBounds(row, cell);
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			var e = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
			list.GetType().GetMethod("OnMouseDown", flags).Invoke(list, new object[] { e });
			list.GetType().GetMethod("OnMouseUp", flags).Invoke(list, new object[] { e });
			list.GetType().GetMethod("OnClick", flags).Invoke(list, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void ExploreMore()
		{
			DriverWithJobSet();
			string which = Environment.GetEnvironmentVariable("JOBSLIST_WHICH") ?? "";
			if (which.Contains("Q"))
			using (var d = new FormDriver(5).Answer<QuestionnaireForm>(f => { Note(Describe(f)); var k = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "keyEntryList"); Note("keys " + k.DataRows.Count + " vis " + k.Visible + " " + k.GetCellBounds(0, 0)); Tap(k, 0, 0); Press(f, "Done"); Note(Describe(f)); Press(f, "Done"); })
				.Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))))
			{
				Note("questionnaire " + RunTask("J1001", "T1001-4") + " " + string.Join(",", d.Shown));
			}
			if (which.Contains("S"))
			using (var d = new FormDriver(5).Answer<SignatureCaptureForm>(f => { Note(Describe(f)); Sign(FormDriver.Find<Control>(f, "im2Ink")); Press(f, "Next"); Note(Describe(f)); Press(f, "Next"); })
				.Answer<Form>(f => { Note(Describe(f)); Press(f, ((LayoutBaseForm)f).RightSoftKeyAction.Text); }).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))))
			{
				Note("signature " + RunTask("J1001", "T1001-5") + " " + string.Join(",", d.Shown));
			}
			if (which.Contains("P"))
			using (var d = new FormDriver(8).Answer<Form>(f => { Note(Describe(f)); PressWhenOffered(f, "Next"); }).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))))
			{
				Note("print " + RunTask("J1001", "T1001-6") + " " + string.Join(",", d.Shown));
			}
			if (which.Contains("U"))
			using (var d = new FormDriver(5).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))))
			{
				Note("unload " + RunTask("J1003", "T1003-2") + " " + string.Join(",", d.Shown));
			}
			if (which.Contains("V"))
			using (var d = new FormDriver(5).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))))
			{
				Note("unload undelivered " + RunTask("J1003", "T1003-3") + " " + string.Join(",", d.Shown));
			}
			if (which.Contains("D"))
			using (var d = new FormDriver(5).Answer<ItemScanningForm>(f => { Note(Describe(f)); Key(f, "txtItemEntry", "PCL10011"); Note(Describe(f)); Key(f, "txtItemEntry", "PCL10012"); Note(Describe(f)); Press(f, "Done"); })
				.Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))).Answer<Form>(f => Note(Describe(f))))
			{
				Note("delivery " + RunTask("J1001", "T1001-3") + " " + string.Join(",", d.Shown));
			}
			Dump("J1001");
			Dump("J1003");
		}

		[Fact]
		public void ExploreTasks()
		{
			DriverWithJobSet();
			foreach (var t in Environment.GetEnvironmentVariable("JOBSLIST_TASKS").Split(','))
			{
				Note("== " + t);
				try
				{
					using (var d = Explorer(3))
					{
						string[] ids = t.Split('/');
						Note("result " + RunTask(ids[0], ids[1]));
					}
				}
				catch (Exception ex)
				{
					Note(ex.ToString().Substring(0, Math.Min(1500, ex.ToString().Length)));
				}
			}
		}

		[Fact]
		public void Explore()
		{
			DriverWithJobSet();
			var sentry = (Evvinia.CEApp.Process.ISentryProcessController)Internal.New("Evvinia.CEApp.MenuScreens.Sentries.JobListSentry");
			sentry.ProcessFlow();
			Note("sentry " + sentry.SentryResult);
			using (var driver = new FormDriver(5)
				.Answer<JobList>(f => { Note(Describe(f)); Press(f, "Select"); })
				.Answer<Form>(f => { Note(Describe(f)); Press(f, "Arrived"); })
				.Answer<TaskListForm>(f => { Note(Describe(f)); EnterRow(FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "lstTaskItems"), 0); })
				.Answer<Form>(f => { Note(Describe(f)); })
				.Answer<Form>(f => { Note(Describe(f)); }))
			{
				new JobListProcess().ProcessFlow();
				Note(string.Join(",", driver.Shown));
			}
		}
	}
}
