using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Sync;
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
			using (var driver = new FormDriver(5).Answer<EndJourneyTaskForm>(Right))
			{
				new Evvinia.CEApp.Processes.RunActivities.StartEndJourneyProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			output.WriteLine("on journey " + RunActivity.JobSetStrategy.OnJourney);
		}

		[Fact]
		public void EnterRunID()
		{
			LogOnDriver();
			Application.ThreadException += (o, e) => output.WriteLine("THREADEX " + e.Exception);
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
