/*
 * Drives the job list of the started program through JobListProcess, with a FormDriver answering
 * each modal form in the order the test queues. Each test first calls DriverWithJobSet to reach
 * DRV1 logged on with job set JS1001. It then checks the device database through SyncSchema and,
 * after SyncJobSet, checks the server through program.Server. The ProgramFixture is shared by the
 * "Program" collection, so a job rejected, failed or done here stays that way for the tests that
 * follow.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Job_Summary;
using Evvinia.CEApp.Forms.Search;
using Evvinia.CEApp.Processes;
using Evvinia.Synchronization.Client;
using Xunit;
using Xunit.Abstractions;
using static IM2.Tests.JobTests;

namespace IM2.Tests
{
	/// <summary>
	/// The job list of run RUN1 for DRV1: its search, the jobs that the driver must accept or reject first,
	/// its Filter and Condensed View menu (the Windows CE menu list), a job failed with a reason, and a job done in full
	/// ending as Done.
	/// </summary>
	[Collection("Program")]
	public class JobListTests
	{
		private readonly ProgramFixture program;
		private readonly ITestOutputHelper output;

		public JobListTests(ProgramFixture program, ITestOutputHelper output)
		{
			this.program = program;
			this.output = output;
		}

		/// <summary>
		/// Invokes the protected Control.OnKeyDown by reflection, so the control's own key handling
		/// runs without a real key message. Only the key-down is sent.
		/// </summary>
		private static void Key(Control control, Keys key)
		{
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
		}

		/// <summary>
		/// Reads the search results from lstJobs as InternalJobIDs. The Cast throws if an item is
		/// not a UJobData.
		/// </summary>
		private static string[] Found(JobListSearchForm form)
		{
			return FormDriver.Find<ListBox>(form, "lstJobs").Items.Cast<BraneRio.UJobData>().Select(j => j.InternalJobID).ToArray();
		}

		[Fact]
		public void SearchFindsJobsByAddressAndByItemAndOpensTheOneSelected()
		{
			DriverWithJobSet(program, output);
			string[] byAddress = null, byItem = null;
			object opened = null;
			// The answers are taken strictly in queue order. The second JobList answer therefore
			// handles the list shown again after the summary closes, and its Back ends
			// ProcessFlow.
			using (var driver = new FormDriver(20)
				.Answer<JobList>(f => Press(f, "Search"))
				.Answer<JobListSearchForm>(f =>
				{
					var criteria = FormDriver.Find<TextBox>(f, "txtCriteria");
					// The results are read right after Text is set, with no wait, so this test
					// depends on the list being updated while the text changes.
					criteria.Text = "Canal";
					byAddress = Found(f);
					Key(f, Keys.Right);
					criteria.Text = "PCL10021";
					byItem = Found(f);
					Key(f, Keys.Right);
					criteria.Text = "Canal";
					Press(f, "Select");
				})
				.Answer<JobSummaryForm>(f =>
				{
					// The job the summary opened is read from the static property while the
					// summary is still shown. It is later expected to be J26001, the single
					// "Canal" match.
					opened = Internal.Type("Evvinia.CEApp.EPODGlobals").GetProperty("CurrentJobForPhoneScreen").GetValue(null);
					Press(f, "Back");
				})
				.Answer<JobList>(f => Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(new[] { "J26001" }, byAddress);
			Assert.Equal(new[] { "J1002" }, byItem);
			Assert.Equal("J26001", ((BraneRio.UJobData)opened).InternalJobID);
		}

		[Fact]
		public void JobRejectedWithAReasonReachesTheServer()
		{
			DriverWithJobSet(program, output);
			string offered = null;
			using (var driver = new FormDriver(20)
				.Answer<JobList>(f => SelectJob(f, "J26000"))
				.Answer<JobSummaryForm>(f =>
				{
					// The right soft key is read before the job is rejected. "Accept" shows the
					// job was still awaiting the driver's answer.
					offered = ((Evvinia.CEApp.ProcessControl.LayoutBaseForm)f).RightSoftKeyAction.Text;
					Press(f, "Reject Job");
				})
				.Answer<RejectJobForm>(f => Press(f, "Reject"))
				.Answer<StatusSelectionForm>(f => Press(f, "Select"))
				.Answer<JobList>(f => Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("Accept", offered);
			Assert.Equal("N", SyncSchema.ExecuteScalar("SELECT JobAcceptAnswer FROM U_JobData WHERE InternalJobID = 'J26000'"));
			Assert.Equal("REJECT", SyncSchema.ExecuteScalar("SELECT JobAcceptReason FROM U_JobData WHERE InternalJobID = 'J26000'"));

			// The JobSet sync carries the device's answer and reason. The server must then hold
			// the same N and REJECT.
			SyncJobSet();
			Assert.Equal("N", program.Server.Scalar("SELECT JobAcceptAnswer FROM U_JobData WHERE InternalJobID = 'J26000'"));
			Assert.Equal("REJECT", program.Server.Scalar("SELECT JobAcceptReason FROM U_JobData WHERE InternalJobID = 'J26000'"));
		}

		[Fact]
		public void JobFailedWithAReasonSavesItsStatusThatReachesTheServer()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(20)
				.Answer<JobList>(f => SelectJob(f, "J1003"))
				.Answer<JobSummaryForm>(f => Press(f, "Fail Job"))
				// the categories "Job completed" and "Job failed", then the reasons, "Failed" first
				.Answer<StatusSelectionForm>(f =>
				{
					FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "listCodes").ActiveRowIndex = 1;
					Press(f, "Select");
				})
				.Answer<StatusSelectionForm>(f => Press(f, "Select"))
				.Answer<JobList>(f => Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			// The status is read from the job's current captured record, the one
			// U_JobData.CurrentCapturedRecordID points to.
			Assert.Equal("JFAIL", SyncSchema.ExecuteScalar(
				"SELECT c.JobStatus FROM U_JobData u JOIN C_JobData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalJobID = 'J1003'"));

			SyncJobSet();
			// Only server rows carrying a status are queried, so the single value compared is the
			// status row's.
			Assert.Equal("JFAIL", program.Server.Scalar("SELECT JobStatus FROM C_JobData WHERE InternalJobID = 'J1003' AND JobStatus IS NOT NULL"));
		}

		[Fact]
		public void JobAcceptedIsStartedAndDoneInFullEndsAsDoneOnTheServer()
		{
			DriverWithJobSet(program, output);
			// FormDriver skips form instances it has already answered. The two JobSummaryForm and
			// two TaskListForm answers therefore need those screens shown a second time, after
			// Accept and after the task is started.
			using (var driver = new FormDriver(20)
				.Answer<JobList>(f => SelectJob(f, "J26001"))
				.Answer<JobSummaryForm>(f => Press(f, "Accept"))
				.Answer<JobSummaryForm>(f => Press(f, "Arrived"))
				.Answer<TaskListForm>(f => EnterRow(FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "lstTaskItems"), 0))
				.Answer<JobStartTaskForm>(f => Press(f, "Yes"))
				.Answer<TaskListForm>(f => Press(f, "Done"))
				.Answer<JobList>(f => Press(f, "Back")))
			{
				new JobListProcess().ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("Y", SyncSchema.ExecuteScalar("SELECT JobAcceptAnswer FROM U_JobData WHERE InternalJobID = 'J26001'"));
			// Entering row 0 and answering Yes runs the first task, T26001-1, which must end as
			// TDONE before Done completes the job.
			Assert.Equal("TDONE", TaskStatus("T26001-1"));
			const string status = "SELECT c.JobStatus FROM U_JobData u JOIN C_JobData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalJobID = 'J26001'";
			Assert.Equal("JDONE", SyncSchema.ExecuteScalar(status));

			SyncJobSet();
			Assert.Equal("Y", program.Server.Scalar("SELECT JobAcceptAnswer FROM U_JobData WHERE InternalJobID = 'J26001'"));
			Assert.Equal("JDONE", program.Server.Scalar("SELECT JobStatus FROM C_JobData WHERE InternalJobID = 'J26001' AND JobStatus IS NOT NULL"));
		}

		[Fact]
		public void MenuListFiltersTheJobsAndTogglesTheCondensedView()
		{
			DriverWithJobSet(program, output);
			// Each array slot records the state after one step: condensed after each of two
			// toggles, and rows after each of two filter choices.
			bool[] condensed = new bool[2];
			int[] rows = new int[2];
			int filters = 0;
			using (var driver = new FormDriver(20).Answer<JobList>(f =>
			{
				// the Menu soft key opens the menu list; its keys are chosen by number, as on the device
				Func<Control> menu = () => f.Controls.OfType<Evvinia.Controls.MNAdvancedList>().First();
				var jobs = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "evviniaJobList");
				// Calls the form's left soft key handler directly, which opens the menu list.
				f.LeftSoftKey(f, EventArgs.Empty);
				Key(menu(), Keys.D2);
				condensed[0] = f.Condensed;
				f.LeftSoftKey(f, EventArgs.Empty);
				Key(menu(), Keys.D2);
				condensed[1] = f.Condensed;
				f.LeftSoftKey(f, EventArgs.Empty);
				Key(menu(), Keys.D3);
				// Counted after D3, while the menu list shows the filters: exactly one filter is
				// expected.
				filters = ((Renvaren.Controls.AdvancedList.AdvancedList)menu()).DataRows.Count;
				Key(menu(), Keys.D1);
				rows[0] = jobs.DataRows.Count;
				f.LeftSoftKey(f, EventArgs.Empty);
				Key(menu(), Keys.D3);
				Key(menu(), Keys.D1);
				// After the first D1 the list is expected to show 3 of the run's jobs. Choosing D3
				// then D1 again is expected to show all 5.
				rows[1] = jobs.DataRows.Count;
				Press(f, "Back");
			}))
			{
				new JobListProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(new[] { true, false }, condensed);
			Assert.Equal(1, filters);
			Assert.Equal(new[] { 3, 5 }, rows);
		}
	}
}
