/*
 * Runs each vehicle menu job end to end inside the program shared through the "Program" collection
 * fixture. Each test gives a FormDriver callbacks that fill in and press every form as it appears,
 * then runs the named workflow made by FactoryX. It checks the device's C_Events and
 * C_Questionnaire rows through DeviceSync.Count, and after a Notifications sync it checks the
 * server's copy through program.Server.Scalar. The logged-on driver, current vehicle and current
 * trailer carry over between tests, so tests start from LogOnWithVehicle and put VEH1 back or drop
 * a leftover trailer before relying on them.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.Forms.VehicleActivities;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.VehicleActivities;
using Evvinia.Controls;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	/// <summary>
	/// The vehicle activities menu's jobs (new vehicle, vehicle checks and their review, trailer hook-up, checks
	/// and drop, fuel taken and the vehicle spans), each through its own process and forms as the menu starts them, the
	/// events and answers they record reaching the server with the next Notifications sync.
	/// </summary>
	[Collection("Program")]
	public class VehicleActivitiesTests
	{
		private readonly ProgramFixture program;
		private readonly ITestOutputHelper output;

		public VehicleActivitiesTests(ProgramFixture program, ITestOutputHelper output)
		{
			this.program = program;
			this.output = output;
		}

		private static void Right(LayoutBaseForm form)
		{
			UserActivitiesTests.Right(form);
		}

		private static void Click(Form form, string handler)
		{
			// Calls a private instance handler by name through reflection, with a null sender and
			// EventArgs.Empty as a click would pass. A misspelt name makes GetMethod return null,
			// so Invoke throws NullReferenceException.
			form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Presses Done until the questionnaire form has closed (Done first walks to the next open question).</summary>
		private static void Done(QuestionnaireForm form)
		{
			// The cap of ten presses ends the loop even if the form never closes. The loop stops
			// early once the form is hidden or disposed.
			for (int i = 0; i < 10 && form.Visible && !form.IsDisposed; i++)
				Right(form);
		}

		/// <summary>The answer shown for a question of the questionnaire on the form.</summary>
		private static string Shown(QuestionnaireForm form, string key)
		{
			var list = FormDriver.Find<Control>(form, "questionList") as Renvaren.Controls.AdvancedList.AdvancedList;
			// The untyped data source is cast item by item to IQuestion. First throws
			// InvalidOperationException when no question has the key.
			return ((System.Collections.IEnumerable)list.DataSource).Cast<IQuestion>().First(q => q.Key == key).RecordedDisplay;
		}

		private static void RunMenuProcess(string process, FormDriver driver)
		{
			// The assertion runs inside the using block, so Unanswered and Shown are read before
			// the driver is disposed.
			using (driver)
			{
				FactoryX.Create<IWorkFlow>(process).ProcessFlow();
				Assert.True(driver.Unanswered == 0, process + " showed " + string.Join(", ", driver.Shown));
			}
		}

		private static int Events(string type, string where = "1 = 1")
		{
			// Type and filter are pasted into the SQL text. The default filter "1 = 1" keeps the
			// AND clause true when no filter is given.
			return DeviceSync.Count("SELECT COUNT(*) FROM C_Events WHERE EventType = '" + type + "' AND " + where);
		}

		private long ServerCount(string sql)
		{
			return Convert.ToInt64(program.Server.Scalar(sql));
		}

		/// <summary>The vehicle keyed on the New Vehicle screen (after "use other vehicle" where a run schedules one).</summary>
		internal static void ChooseVehicle(string vehicleID)
		{
			var driver = new FormDriver();
			// The ConfirmVehicle answer is registered only when the run schedules a vehicle or an
			// own vehicle is available, which is the case where that screen comes first.
			if (VehicleActivity.VehicleAPI.ScheduledVehicle != null || VehicleActivity.VehicleAPI.AvailableOwnVehicleId != null)
				driver.Answer<ConfirmVehicle>(f => Click(f, "btnOtherVehicle_Click"));
			driver.Answer<NewVehicle>(f =>
			{
				FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "txtVehicleID").Text = vehicleID;
				Right(f);
			});
			RunMenuProcess("VehicleActivities.NewVehicleTaskProcess", driver);
		}

		private void LogOnWithVehicle()
		{
			UserActivitiesTests.LogOnDriver(program);
			// A vehicle already current is kept. Tests that switch to VEH2 put VEH1 back before
			// they end.
			if (VehicleActivity.VehicleAPI.CurrentVehicle == null)
				ChooseVehicle("VEH1");
		}

		[Fact]
		public void NewVehicleBecomesCurrentAndAnUnknownOneIsRefused()
		{
			UserActivitiesTests.LogOnDriver(program);
			// This baseline lets the check after the run expect exactly one new VehicleChange for
			// VEH2.
			int changes = Events("VehicleChange", "Additional1 = 'VEH2'");
			bool refused = false;
			NewVehicle screen = null;
			var driver = new FormDriver();
			if (VehicleActivity.VehicleAPI.ScheduledVehicle != null || VehicleActivity.VehicleAPI.AvailableOwnVehicleId != null)
				driver.Answer<ConfirmVehicle>(f => Click(f, "btnOtherVehicle_Click"));
			driver.Answer<NewVehicle>(f =>
			{
				screen = f;
				FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "txtVehicleID").Text = "XYZ9";
				// The press is posted so that it runs after this callback returns. The refusal
				// message it raises is then handled by the separate MessageBoxOverlay answer.
				f.BeginInvoke((Action)(() => Right(f)));
			}).Answer<MessageBoxOverlay>(m =>
			{
				// the unknown vehicle refused with a message; the screen stays for another
				refused = screen.Visible && VehicleActivity.VehicleAPI.CurrentVehicle?.VehicleID != "XYZ9";
				RunActivitiesTests.Button(m, 1);
				// Typing VEH2 is queued on the screen so it runs once the message has been
				// dismissed.
				screen.BeginInvoke((Action)(() =>
				{
					FormDriver.Find<BarcodeEnabledMaskedTextBox>(screen, "txtVehicleID").Text = "VEH2";
					Right(screen);
				}));
			});
			RunMenuProcess("VehicleActivities.NewVehicleTaskProcess", driver);

			Assert.True(refused, "an unknown vehicle was taken");
			Assert.Equal("VEH2", VehicleActivity.VehicleAPI.CurrentVehicle.VehicleID);
			Assert.Equal(changes + 1, Events("VehicleChange", "Additional1 = 'VEH2'"));
			DeviceSync.Synchronise("Notifications");
			// The server count uses ">= 1" because VEH2 changes synced by earlier runs may already
			// be there.
			Assert.True(ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'VehicleChange' AND Additional1 = 'VEH2' AND PrimaryUserID = 'DRV1'") >= 1);

			// Later tests expect VEH1 to be the current vehicle.
			ChooseVehicle("VEH1");
			Assert.Equal("VEH1", VehicleActivity.VehicleAPI.CurrentVehicle.VehicleID);
		}

		[Fact]
		public void VehicleChecksAreSavedAndReviewed()
		{
			LogOnWithVehicle();
			// The two start values differ, so the equality check fails if the form callback never
			// ran.
			int cellWidth = -1, boxWidth = 0;
			RunMenuProcess("VehicleActivities.VehicleChecksProcess", new FormDriver().Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				var scan = FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "scanControl");
				// The shell shows the form at the screen's size: the first field's box keeps its cell's width.
				f.Size = Screen.PrimaryScreen.Bounds.Size;
				cellWidth = f.GetControlCellBounds().Width;
				boxWidth = scan.Width;
				// The odometer is typed and entered, and keys 1 and 2 answer the next two
				// questions. The device query afterwards expects 120577 and lights = "no".
				scan.Text = "120577";
				scan.EnterKeyEvent();
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D2);
				Done(f);
			})));
			Assert.Equal(cellWidth, boxWidth);
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'VCHK' AND CapturedAnswers LIKE '%\"120577\"%' AND CapturedAnswers LIKE '%key=\"lights\" value=\"no\"%'"));
			// The lower bound is five minutes back in UTC, cut to minutes, so only a recent check
			// is counted. For example, at 10:07 UTC the bound is "... 10:02", compared as text.
			Assert.Equal(1, Events("VehicleCheck", "Additional1 = 'VEH1' AND QuestionnaireID IS NOT NULL AND EventTime >= '" + DateTime.UtcNow.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm") + "'"));
			Assert.True(VehicleActivity.VehicleStrategy.VehicleAlreadyChecked(VehicleActivity.VehicleAPI.CurrentVehicle));

			// The menu's sentry now refuses another check of the same vehicle.
			var sentry = new Evvinia.CEApp.MenuScreens.Sentries.VehicleActivitiesSentry();
			// If the refusal message appears, it is dismissed with its button 1. The result is
			// read from SentryResult.
			using (var driver = new FormDriver(5).Answer<MessageBoxOverlay>(f => RunActivitiesTests.Button(f, 1)))
				sentry.ProcessFlow();
			Assert.False(sentry.SentryResult);

			string reviewed = null;
			RunMenuProcess("VehicleActivities.ReviewVehicleChecksProcess", new FormDriver().Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				// The review form is read for the odometer answer recorded by the check above.
				reviewed = Shown(f, "odometer-reading");
				Done(f);
			})));
			Assert.Equal("120577", reviewed);

			DeviceSync.Synchronise("Notifications");
			Assert.Equal(1L, ServerCount("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'VCHK' AND CapturedAnswers LIKE '%\"120577\"%'"));
			Assert.True(ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'VehicleCheck' AND Additional1 = 'VEH1'") >= 1);
		}

		/// <summary>After New Vehicle the vehicle taken on has its own checks, not those of the one before.</summary>
		[Fact]
		public void ChangedVehicleHasItsOwnChecks()
		{
			LogOnWithVehicle();
			ChooseVehicle("VEH2");
			// VEH2 is never checked elsewhere: the menu's sentry lets its checks start
			var sentry = new Evvinia.CEApp.MenuScreens.Sentries.VehicleActivitiesSentry();
			// The message answer is registered even though no refusal is expected, so a refusal
			// message is still dismissed and the assertion reports it.
			using (new FormDriver(5).Answer<MessageBoxOverlay>(f => RunActivitiesTests.Button(f, 1)))
				sentry.ProcessFlow();
			Assert.True(sentry.SentryResult, "the checks of VEH2 were refused");
			RunMenuProcess("VehicleActivities.VehicleChecksProcess", new FormDriver().Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				var scan = FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "scanControl");
				scan.Text = "40300";
				scan.EnterKeyEvent();
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
				Done(f);
			})));
			// LatestVehicleCheck is captured for VEH2. After VEH1 is chosen again it must differ,
			// which shows the value follows the current vehicle.
			DateTime? veh2Check = VehicleActivity.VehicleAPI.LatestVehicleCheck;
			Assert.True(veh2Check != null && VehicleActivity.VehicleStrategy.VehicleAlreadyChecked(VehicleActivity.VehicleAPI.CurrentVehicle));

			ChooseVehicle("VEH1");
			Assert.NotEqual(veh2Check, VehicleActivity.VehicleAPI.LatestVehicleCheck);
		}

		[Fact]
		public void TrailerIsHookedUpCheckedAndDropped()
		{
			LogOnWithVehicle();
			var dropFirst = new FormDriver();
			// A trailer left hooked by an earlier run is dropped first, so that
			// NewTrailerTaskProcess then offers the hook-up screen instead of the drop screen.
			if (VehicleActivity.VehicleAPI.CurrentTrailer != null)
				RunMenuProcess("VehicleActivities.NewTrailerTaskProcess", dropFirst.Answer<DropTrailer>(f =>
				{
					FormDriver.Find<CheckBox>(f, "chkDropTrailer").Checked = true;
					Right(f);
				}));

			var hookUp = new FormDriver();
			if (VehicleActivity.VehicleAPI.ScheduledTrailer != null)
				hookUp.Answer<ConfirmTrailer>(f => Click(f, "btnOtherVehicle_Click"));
			hookUp.Answer<HookUpTrailer>(f =>
			{
				FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "txtTrailerID").Text = "TRL2";
				Right(f);
			});
			RunMenuProcess("VehicleActivities.NewTrailerTaskProcess", hookUp);
			Assert.Equal("TRL2", VehicleActivity.VehicleAPI.CurrentTrailer.TrailerID);

			RunMenuProcess("VehicleActivities.TrailerChecksProcess", new FormDriver().Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D1);
				Done(f);
			})));
			// Both the strategy's check and a TrailerCheck event for TRL2 that is tied to a
			// questionnaire must be present.
			Assert.True(VehicleActivity.VehicleStrategy.TrailerAlreadyChecked(VehicleActivity.VehicleAPI.CurrentTrailer));
			Assert.Equal(1, Events("TrailerCheck", "Additional1 = 'TRL2' AND QuestionnaireID IS NOT NULL"));

			DropTrailer drop = null;
			bool kept = false;
			RunMenuProcess("VehicleActivities.NewTrailerTaskProcess", new FormDriver().Answer<DropTrailer>(f =>
			{
				drop = f;
				f.BeginInvoke((Action)(() => Right(f)));     // not confirmed yet: a message, the screen stays
			}).Answer<MessageBoxOverlay>(m =>
			{
				// Read while the message is up: the trailer must still be current because the drop
				// box was not yet checked.
				kept = VehicleActivity.VehicleAPI.CurrentTrailer != null;
				RunActivitiesTests.Button(m, 1);
				drop.BeginInvoke((Action)(() =>
				{
					// The second attempt, queued after the message closes, checks the drop box so
					// the drop goes through.
					FormDriver.Find<CheckBox>(drop, "chkDropTrailer").Checked = true;
					Right(drop);
				}));
			}));
			Assert.True(kept, "the trailer was dropped without the drop confirmed");
			Assert.Null(VehicleActivity.VehicleAPI.CurrentTrailer);

			DeviceSync.Synchronise("Notifications");
			Assert.True(ServerCount("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'TCHK' AND CapturedAnswers LIKE '%coupling%'") >= 1);
			Assert.True(ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'TrailerCheck' AND Additional1 = 'TRL2'") >= 1);
		}

		[Fact]
		public void FuelTakenAndTheVehicleSpansAreRecorded()
		{
			LogOnWithVehicle();
			RunMenuProcess("VehicleActivities.FuelTakenProcess", new FormDriver().Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				var scan = FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "scanControl");
				// Litres and then the odometer are each entered with Enter, so both are taken as
				// answers.
				scan.Text = "85";
				scan.EnterKeyEvent();
				scan.Text = "120550";
				scan.EnterKeyEvent();
				Done(f);
			})));
			Assert.NotNull(VehicleActivity.VehicleAPI.CurrentVehicle.LastFueledDate);
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'REFUEL' AND CapturedAnswers LIKE '%\"85\"%'"));

			// An accident: the start asks the questionnaire its event type names, the end none.
			RunMenuProcess("VehicleActivities.StartEndAccidentTaskProcess", new FormDriver().Answer<StartAccident>(Right).Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				RunActivitiesTests.Key(FormDriver.Find<Control>(f, "questionList"), Keys.D2);
				Done(f);
			})));
			// The accident start's questionnaire is saved with injuries = "no".
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'ACCIDENT' AND CapturedAnswers LIKE '%key=\"injuries\" value=\"no\"%'"));
			// Only the accident and breakdown are both started and ended; maintenance is only
			// started. That is why the server expects two Breakdown events and one Maintenance
			// event.
			RunMenuProcess("VehicleActivities.StartEndAccidentTaskProcess", new FormDriver().Answer<EndAccident>(Right));
			RunMenuProcess("VehicleActivities.StartEndBreakdownTaskProcess", new FormDriver().Answer<StartBreakdown>(Right));
			RunMenuProcess("VehicleActivities.StartEndBreakdownTaskProcess", new FormDriver().Answer<EndBreakdown>(Right));
			RunMenuProcess("VehicleActivities.StartEndMaintenanceTaskProcess", new FormDriver().Answer<StartMaintenance>(Right));
			// The accident's start and end each add one Accident event.
			Assert.Equal(2, Events("Accident"));

			DeviceSync.Synchronise("Notifications");
			Assert.True(ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'FuelTaken'") >= 1);
			Assert.Equal(1L, ServerCount("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'ACCIDENT'"));
			Assert.Equal(2L, ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Breakdown'"));
			Assert.Equal(1L, ServerCount("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Maintenance'"));
		}

		/// <summary>Litres typed and left with Down, the odometer typed and left with Done (no Enter), are kept.</summary>
		[Fact]
		public void FuelTypedAndLeftWithoutEnterIsKept()
		{
			LogOnWithVehicle();
			RunMenuProcess("VehicleActivities.FuelTakenProcess", new FormDriver().Answer(RunActivitiesTests.Later<QuestionnaireForm>(f =>
			{
				var scan = FormDriver.Find<BarcodeEnabledMaskedTextBox>(f, "scanControl");
				scan.Text = "47";
				// Down leaves the litres field without Enter. The odometer then gets only a key
				// release before Done.
				RunActivitiesTests.Key(scan, Keys.Down);
				scan.Text = "120590";
				RunActivitiesTests.Key(scan, Keys.D0);     // the last digit's release
				Done(f);
			})));
			Assert.Equal(1, DeviceSync.Count("SELECT COUNT(*) FROM C_Questionnaire WHERE QuestionnaireID = 'REFUEL' AND CapturedAnswers LIKE '%\"47\"%' AND CapturedAnswers LIKE '%\"120590\"%'"));
		}
	}
}
