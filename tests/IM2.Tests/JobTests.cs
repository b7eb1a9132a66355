using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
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
					output.WriteLine(string.Join(",", driver.Shown));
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
					output.WriteLine(string.Join(",", driver.Shown));
				}
				Assert.Equal("JS1001", RunActivity.JobSetStrategy.CurrentInternalJobSetID);
			}
			// The active screen's inactivity timer polls the background timers each second: JobStatus loads the set's jobs.
			DateTime end = DateTime.UtcNow.AddSeconds(20);
			while (!Evvinia.CEApp.AppWide.JobStatusHelper.Loaded && DateTime.UtcNow < end)
			{
				Evvinia.CEApp.AppWide.BackgroundProcess.PollTimers();
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			Assert.True(Evvinia.CEApp.AppWide.JobStatusHelper.Loaded, "the job set's jobs were not loaded");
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

		[Fact]
		public void Explore()
		{
			DriverWithJobSet();
			var sentry = (Evvinia.CEApp.Process.ISentryProcessController)Internal.New("Evvinia.CEApp.MenuScreens.Sentries.JobListSentry");
			sentry.ProcessFlow();
			output.WriteLine("sentry " + sentry.SentryResult);
			using (var driver = new FormDriver(5)
				.Answer<JobList>(f => { output.WriteLine(Describe(f)); Press(f, "Select"); })
				.Answer<Form>(f => { output.WriteLine(Describe(f)); Press(f, "Arrived"); })
				.Answer<Form>(f => { output.WriteLine(Describe(f)); })
				.Answer<Form>(f => { output.WriteLine(Describe(f)); })
				.Answer<Form>(f => { output.WriteLine(Describe(f)); }))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
		}
	}
}
