/*
 * Runs the driver's working-day spans (day, break, lunch, period of availability) and the time log
 * through their processes, against the logged-on driver of the shared Program fixture. Running
 * reads the current user context's span info, Confirm answers the one form a step shows with the
 * right soft key, and EndedOnServer syncs Notifications before counting the driver's ended spans
 * on the server. A test ends any span left running, takes the server count, starts and ends the
 * span, and expects one more. The same process class shows the start or the end form depending on
 * whether the span is running.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.Controls;
using Xunit;
using Span = IM2.MAIN.Events.Span;

namespace IM2.Tests
{
	/// <summary>
	/// The working day of a logged-on driver: start and end of day, breaks and lunch, periods of availability and
	/// the time log; each through its own process and forms, the spans recorded in C_Events and reaching the server with the
	/// next Notifications sync.
	/// </summary>
	[Collection("Program")]
	public class WorkingDayTests
	{
		private readonly ProgramFixture program;

		public WorkingDayTests(ProgramFixture program)
		{
			this.program = program;
		}

		private static bool Running(SpanEvent span)
		{
			StartAndEndOfInfo info = UserActivity.UserStrategy.CurrentUserContext.GetSpanInfo(span);
			// A span with no info has never started. A span with info but no EndedAt is still
			// running.
			return info != null && !info.EndedAt.HasValue;
		}

		/// <summary>Runs a start/end process whose form only asks for confirmation (right soft key).</summary>
		private static void Confirm<TForm>(Func<IWorkFlow> process) where TForm : Form
		{
			// The cast goes through object because TForm is only known to be a Form. A form that
			// is not a LayoutBaseForm throws InvalidCastException.
			using (var driver = new FormDriver().Answer<TForm>(f => UserActivitiesTests.Right((Evvinia.CEApp.ProcessControl.LayoutBaseForm)(object)f)))
			{
				process().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
		}

		private int EndedOnServer(string eventType)
		{
			DeviceSync.Synchronise("Notifications");
			// A row with a RelatedStartEvent is an end linked to its start, so only ended spans
			// are counted.
			return Convert.ToInt32(program.Server.Scalar(
				"SELECT COUNT(*) FROM C_Events WHERE EventType = @p0 AND PrimaryUserID = 'DRV1' AND RelatedStartEvent IS NOT NULL", eventType));
		}

		[Fact]
		public void StartOfDayThenASecondStartEndsTheDay()
		{
			UserActivitiesTests.LogOnDriver(program);
			// Ending a day left running makes the next run show the start form.
			if (Running(Span.Day))
				Confirm<EndDayTaskForm>(() => new StartEndDayTaskProcess());
			int ended = EndedOnServer("Day");

			Confirm<StartDayTaskForm>(() => new StartEndDayTaskProcess());
			Assert.True(Running(Span.Day));
			Assert.NotNull(UserActivity.UserStrategy.CurrentUserContext.StartOfDayInfo);

			// the day has started: the same process now offers the end of day, not a second start
			Confirm<EndDayTaskForm>(() => new StartEndDayTaskProcess());
			Assert.False(Running(Span.Day));
			Assert.Null(UserActivity.UserStrategy.CurrentUserContext.StartOfDayInfo);

			Assert.Equal(ended + 1, EndedOnServer("Day"));
		}

		[Fact]
		public void BreakRefusesALaterTimeThenLunchStartsAndEnds()
		{
			UserActivitiesTests.LogOnDriver(program);
			foreach (SpanEvent span in new[] { Span.Break, Span.Lunch })
				if (Running(span))
					Confirm<StartEndBreakTaskForm>(() => span == Span.Break ? (IWorkFlow)new StartEndBreakTaskProcess() : new StartEndLunchBreakTaskProcess());
			int breaks = EndedOnServer("Break"), lunches = EndedOnServer("Lunch");

			// a start time later than now is refused with a message, the form stays and takes the current time
			bool stayed = false;
			using (var driver = new FormDriver()
				.Answer<StartEndBreakTaskForm>(f => f.BeginInvoke(new Action(() =>
				{
					Control time = FormDriver.Find<Control>(f, "txtTime");
					// At 09:58 this keys 10:00, which is later than now, so it is refused.
					time.Text = Clock.Now.AddMinutes(2).ToString("HH:mm");
					UserActivitiesTests.Right(f);
					// Read right after the refused press: the form must still be showing.
					stayed = f.Visible;
					time.Text = Clock.Now.ToString("HH:mm");
					UserActivitiesTests.Right(f);
				})))
				.Answer<MessageBoxOverlay>(UserActivitiesTests.Ok))
			{
				new StartEndBreakTaskProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.True(stayed, "the break form took a start time later than now");
			Assert.True(Running(Span.Break));
			Confirm<StartEndBreakTaskForm>(() => new StartEndBreakTaskProcess());
			Assert.False(Running(Span.Break));

			Confirm<StartEndBreakTaskForm>(() => new StartEndLunchBreakTaskProcess());
			Assert.True(Running(Span.Lunch));
			Confirm<StartEndBreakTaskForm>(() => new StartEndLunchBreakTaskProcess());
			Assert.False(Running(Span.Lunch));

			// Each of break and lunch must add exactly one ended span on the server.
			Assert.Equal(breaks + 1, EndedOnServer("Break"));
			Assert.Equal(lunches + 1, EndedOnServer("Lunch"));
		}

		[Fact]
		public void PeriodOfAvailabilityStartsAndEnds()
		{
			UserActivitiesTests.LogOnDriver(program);
			if (Running(Span.POA))
				Confirm<EndPOATaskForm>(() => new StartEndPOATaskProcess());
			int ended = EndedOnServer("POA");

			Confirm<StartPOATaskForm>(() => new StartEndPOATaskProcess());
			Assert.True(Running(Span.POA));
			Confirm<EndPOATaskForm>(() => new StartEndPOATaskProcess());
			Assert.False(Running(Span.POA));

			Assert.Equal(ended + 1, EndedOnServer("POA"));
		}

		[Fact]
		public void TimeLogListsTheDaysSpans()
		{
			UserActivitiesTests.LogOnDriver(program);
			// Starting and ending a break gives the time log an entry with both its times.
			Confirm<StartEndBreakTaskForm>(() => new StartEndBreakTaskProcess());
			Confirm<StartEndBreakTaskForm>(() => new StartEndBreakTaskProcess());

			EventInfo[] listed = null;
			using (var driver = new FormDriver().Answer<ViewTimeLogTaskForm>(f =>
			{
				var list = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "timeList");
				// The list is copied while the form is open, before Right closes it.
				listed = ((EventBoundList)list.DataSource).ToArray();
				UserActivitiesTests.Right(f);
			}))
			{
				new ViewTimeLogTaskProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Contains(listed, e => e.EventType.Contains("Break") && e.MainTime.HasValue && e.RelatedTime.HasValue);
			// The logon event comes from LogOnDriver.
			Assert.Contains(listed, e => e.EventType.Contains("Logon"));
		}
	}
}
