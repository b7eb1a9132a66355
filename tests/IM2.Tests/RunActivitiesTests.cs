using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Forms.RunActivities;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.UserActivities;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	/// <summary>
	/// Issue 14, the run activities of a logged-on driver (DRV1 at DEPOT1): enter run ID, start and end journey with its
	/// debrief, load check, run notes, clear job data; each through its own process, its results reaching the server.
	/// </summary>
	[Collection("Program")]
	public class RunActivitiesTests
	{
		private readonly ProgramFixture program;
		private readonly ITestOutputHelper output;

		public RunActivitiesTests(ProgramFixture program, ITestOutputHelper output)
		{
			this.program = program;
			this.output = output;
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

		/// <summary>Syncs the depot's reference data and users, and logs DRV1 on through LogOnOffProcess and its LogOnForm.</summary>
		private void LogOnDriver()
		{
			Application.ThreadException += (o, e) => output.WriteLine("THREADEX " + e.Exception);
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			if (Program.BaseConfig.ActiveSettings.OperatingSite != "DEPOT1")
				new ChangeDepotProcess().UpdateResult("DEPOT1");
			using (var driver = new FormDriver(60)
				.Answer<CommsStatusForm>(f => f.RightSoftKeyAction.Handler(f, EventArgs.Empty))
				.Answer<SynchronisationForm>(FinishSync))
			{
				new FullSynchronisationProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			using (var driver = new FormDriver(60)
				.Answer<CommsStatusForm>(f => f.RightSoftKeyAction.Handler(f, EventArgs.Empty))
				.Answer<SynchronisationForm>(FinishSync))
			{
				new UserSynchronisationProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			using (var driver = new FormDriver(60)
				.Answer<LogOnForm>(f =>
				{
					FormDriver.Find<TextBox>(f, "txtUserID").Text = "DRV1";
					FormDriver.Find<TextBox>(f, "txtPassword").Text = "1234";
					f.RightSoftKeyAction.Handler(f, EventArgs.Empty);
				}))
			{
				new LogOnOffProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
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
					output.WriteLine("answering");
					FormDriver.Find<Control>(f, "txtRunID").Text = runID;
					Right(f);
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

		/// <summary>The DEBRIEF questionnaire: odometer reading typed, "no" incidents (key 1), no notes; then Done.</summary>
		private static void AnswerDebrief(QuestionnaireForm f, string odometer)
		{
			var scan = FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(f, "scanControl");
			scan.Text = odometer;
			scan.EnterKeyEvent();
			Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
			Right(f);
			Right(f);
		}

		[Fact]
		public void Journey()
		{
			LogOnDriver();
			using (var driver = EnterRunIDDriver("JS1001"))
				new EnterRunIDProcess().ProcessFlow();
			var sentry = new Evvinia.CEApp.MenuScreens.Sentries.StartEndJourneySentry();
			using (var driver = new FormDriver(5))
			{
				sentry.ProcessFlow();
				output.WriteLine("sentry " + sentry.SentryResult + " " + string.Join(",", driver.Shown));
			}
			using (var driver = new FormDriver(5).Answer<StartJourneyTaskForm>(Right))
			{
				new Evvinia.CEApp.Processes.RunActivities.StartEndJourneyProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			output.WriteLine("on journey " + RunActivity.JobSetStrategy.OnJourney);
			using (var driver = new FormDriver(5).Answer(Later<EndJourneyTaskForm>(Right))
				.Answer(Later<QuestionnaireForm>(f => AnswerDebrief(f, "12650"))).Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { output.WriteLine("MSG " + MessageText(f) + Environment.StackTrace); Button(f, 1); })).Answer(Later<DebriefForm>(Right)))
			{
				new Evvinia.CEApp.Processes.RunActivities.StartEndJourneyProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			output.WriteLine("on journey " + RunActivity.JobSetStrategy.OnJourney);
			foreach (string q in new[] { "SELECT COUNT(*) FROM C_Events WHERE EventType = 'Journey'", "SELECT Status FROM U_JobSetData", "SELECT CapturedAnswers FROM C_Questionnaire WHERE QuestionnaireID = 'DEBRIEF'", "SELECT COUNT(*) FROM C_JobSetData" })
				output.WriteLine(q + " => " + Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(q));
			DeviceSync.Synchronise("Notifications");
			DeviceSync.Synchronise("JobSet");
			foreach (string q in new[] { "SELECT COUNT(*) FROM C_Events WHERE EventType = 'Journey'", "SELECT Status FROM U_JobSetData WHERE InternalJobSetID = 'JS1001'", "SELECT CapturedAnswers FROM C_Questionnaire WHERE QuestionnaireID = 'DEBRIEF'", "SELECT group_concat(Status) FROM C_JobSetData" })
				output.WriteLine("server " + q + " => " + program.Server.Scalar(q));
		}

		[Fact]
		public void Explore()
		{
			LogOnDriver();
			if (RunActivity.JobSetStrategy.CurrentInternalJobSetID != "JS1001")
				using (var driver = EnterRunIDDriver("JS1001"))
					new EnterRunIDProcess().ProcessFlow();
			var sentry = new Evvinia.CEApp.MenuScreens.Sentries.LoadCheckSentry();
			using (var driver = new FormDriver(5).Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { output.WriteLine("MSG " + MessageText(f)); Button(f, 1); })))
			{
				sentry.ProcessFlow();
				output.WriteLine("loadcheck sentry " + sentry.SentryResult + " " + string.Join(",", driver.Shown));
			}
			using (var driver = new FormDriver(5).Answer(Later<Evvinia.CEApp.Forms.ItemIdentification.ItemScanningForm>(f =>
				{
					var entry = FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(f, "txtItemEntry");
					foreach (string code in new[] { "PCL10011", "PCL10012" })
					{
						entry.Text = code;
						entry.EnterKeyEvent();
					}
					output.WriteLine("items entered");
				}))
				.Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { output.WriteLine("MSG " + MessageText(f)); Button(f, 1); })))
			{
				new Evvinia.CEApp.Processes.LoadCheck.LoadCheckProcess().ProcessFlow();
				output.WriteLine("loadcheck " + string.Join(",", driver.Shown));
			}
			var notesSentry = new Evvinia.CEApp.MenuScreens.Sentries.RunNotesSentry();
			using (var driver = new FormDriver(5))
			{
				notesSentry.ProcessFlow();
				output.WriteLine("notes sentry " + notesSentry.SentryResult + " " + string.Join(",", driver.Shown));
			}
			using (var driver = new FormDriver(5).Answer(Later<AdditionalInformationForm>(f => { output.WriteLine("notes: " + string.Join("|", ((Evvinia.CEApp.ProcessControl.IAdditionalInformationProcessObserver)new RunNotesProcess()).Lines)); Right(f); })))
			{
				new RunNotesProcess().ProcessFlow();
				output.WriteLine("notes " + string.Join(",", driver.Shown));
			}
			var clearSentry = (Evvinia.CEApp.Process.ISentryProcessController)Internal.New("Evvinia.CEApp.MenuScreens.Sentries.ClearJobDataSentry");
			using (var driver = new FormDriver(5).Answer(Later<Evvinia.Controls.MessageBoxOverlay>(f => { output.WriteLine("MSG " + MessageText(f)); Button(f, 1); })))
			{
				clearSentry.ProcessFlow();
				output.WriteLine("clear sentry " + clearSentry.SentryResult + " " + string.Join(",", driver.Shown));
			}
			using (var driver = new FormDriver(5).Answer(Later<TaskConfirmForm>(Right)))
			{
				new ClearJobDataProcess().ProcessFlow();
				output.WriteLine("clear " + string.Join(",", driver.Shown) + " now " + RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			}
			foreach (string t in new[] { "M_JobSetData", "M_JobData", "M_TaskData", "M_ItemData", "U_JobSetData", "C_JobSetData", "C_Events" })
				output.WriteLine(t + " " + DeviceSync.Count("SELECT COUNT(*) FROM " + t));
		}

		[Fact]
		public void EnterRunID()
		{
			LogOnDriver();
			using (var driver = EnterRunIDDriver("JS1001").Answer<AdditionalInformationForm>(Right))
			{
				new EnterRunIDProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			output.WriteLine(RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			foreach (string t in new[] { "M_JobSetData", "M_JobData", "M_TaskData", "M_ItemData", "U_JobSetData", "C_JobSetData" })
				output.WriteLine(t + " " + DeviceSync.Count("SELECT COUNT(*) FROM " + t));
		}
	}
}
