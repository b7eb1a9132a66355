/*
 * Each test runs a user-activity process's ProcessFlow (depot change, log on and off, screen lock)
 * while a FormDriver answers the forms it shows, in order. The test then checks the saved
 * settings, the device database or the server. The logged-on user and the chosen depot outlive
 * each test, so tests start by calling LogOff or LogOnDriver, which return early when already in
 * the wanted state. Tests that choose another depot end by choosing DEPOT1 again, so later log ons
 * find its users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.ScreenLock;
using Evvinia.CEApp.Forms.Sync;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.Controls;
using Xunit;

namespace IM2.Tests
{
	/// <summary>
	/// Choosing the depot, logging on and off, locking and unlocking the screen; each through its own process
	/// and forms, the events they record reaching the server with the next Notifications sync.
	/// </summary>
	[Collection("Program")]
	public class UserActivitiesTests
	{
		private readonly ProgramFixture program;

		public UserActivitiesTests(ProgramFixture program)
		{
			this.program = program;
		}

		/// <summary>
		/// Calls the handler the right soft key holds now directly, rather than through a key
		/// press.
		/// </summary>
		internal static void Right(LayoutBaseForm form)
		{
			form.RightSoftKeyAction.Handler(form, EventArgs.Empty);
		}

		/// <summary>
		/// Depth-first, each child before its own children; the parent itself is not yielded.
		/// </summary>
		internal static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Descendants(child))
					yield return grandChild;
			}
		}

		/// <summary>Slides the lock screen's unlock bar from its knob to the right end, as a finger does.</summary>
		internal static void Slide(ScreenLock screenLock)
		{
			// First throws if the lock screen holds no Unlock control.
			Unlock bar = Descendants(screenLock).OfType<Unlock>().First();
			// Pressed at x = 1, on the knob, and released at bar.Width + 10, past the right end,
			// so the slide spans the whole bar.
			Mouse(bar, "OnMouseDown", 1);
			Mouse(bar, "OnMouseMove", bar.Width + 10);
			Mouse(bar, "OnMouseUp", bar.Width + 10);
		}

		/// <summary>
		/// Reflection reaches Control's protected handler, so the control's overrides run as for a
		/// real stylus event; y is the control's vertical middle.
		/// </summary>
		private static void Mouse(Control control, string handler, int x)
		{
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, control.Height / 2, 0) });
		}

		/// <summary>Keys a password into the lock screen and presses its button.</summary>
		internal static void EnterPassword(ScreenLock screenLock, string password)
		{
			FormDriver.Find<TextBox>(screenLock, "tbPassword").Text = password;
			// The button is searched for among all descendants by name; First throws if there is
			// none.
			Control button = Descendants(screenLock).First(c => c.Name == "btnPassword");
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
		}

		/// <summary>Presses the first button of the message box on top (MessageBoxMN's key 1).</summary>
		internal static void Ok(Form messageBox)
		{
			MessageBoxMN.KeySelect(1);
		}

		/// <summary>Waits until the device database answers the query with the count.</summary>
		internal static void WaitForCount(string table, string sql, int count)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(60);
			// TableExists is checked first, so Count never queries a table the sync has not yet
			// made; DoEvents lets UI-thread sync work go on while waiting.
			while (!Evvinia.Synchronization.Client.SyncSchema.TableExists(table) || DeviceSync.Count(sql) != count)
			{
				// Fails the test once 60 seconds have passed without the count.
				Assert.True(DateTime.UtcNow < end, "no " + count + " rows for " + sql);
				Application.DoEvents();
				Thread.Sleep(100);
			}
		}

		/// <summary>Logs the current user off through LogOnOffProcess (confirm, then the lock screen shown after log off).</summary>
		internal static void LogOff()
		{
			// No user means there is nothing to log off.
			if (UserActivity.UserStrategy.CurrentUserContext.CurrentUser == null)
				return;
			using (var driver = new FormDriver().Answer<ConfirmLogOffForm>(Right).Answer<ScreenLock>(Slide))
			{
				new LogOnOffProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
		}

		/// <summary>The depot DEPOT1 chosen and its users synchronised, through ChangeDepotProcess and its form.</summary>
		internal static void ChooseDepot(ProgramFixture program, string siteID)
		{
			// The test fails if the start-up synchronisation has not finished within 90 seconds.
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			using (var driver = new FormDriver().Answer<ChangeOperatingSiteForm>(f =>
			{
				Descendants(f).OfType<SelectionList>().First().CurrentValue_Set<string>(siteID);
				Right(f);
			}))
			{
				new ChangeDepotProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
		}

		/// <summary>DRV1 logged on at DEPOT1 through LogOnOffProcess and its LogOnForm.</summary>
		internal static void LogOnDriver(ProgramFixture program)
		{
			if (UserActivity.UserStrategy.CurrentUserContext.CurrentUser != null)
				return;
			// The depot is chosen only if the setting differs, M_User is missing, or it has no
			// DEPOT1 users. For example, after DEPOT2 was chosen, the count is 0, so DEPOT1 is
			// chosen and its 3 users are awaited.
			if (Program.BaseConfig.ActiveSettings.OperatingSite != "DEPOT1" || !Evvinia.Synchronization.Client.SyncSchema.TableExists("M_User") ||
				DeviceSync.Count("SELECT COUNT(*) FROM M_User WHERE OperatingSiteID = 'DEPOT1'") == 0)
			{
				ChooseDepot(program, "DEPOT1");
				WaitForCount("M_User", "SELECT COUNT(*) FROM M_User WHERE OperatingSiteID = 'DEPOT1'", 3);
			}
			// The SynchronisationForm shown after log on is finished by FinishSync; unanswered
			// forms are not checked here.
			using (var driver = LogOnAs("DRV1", "1234").Answer<SynchronisationForm>(RunActivitiesTests.FinishSync))
			{
				new LogOnOffProcess().ProcessFlow();
			}
			// If the log on failed, CurrentUser is null and this line throws instead of asserting.
			Assert.Equal("DRV1", UserActivity.UserStrategy.CurrentUserContext.CurrentUser.UserID);
		}

		private static FormDriver LogOnAs(string userID, string password)
		{
			return new FormDriver().Answer<LogOnForm>(f =>
			{
				FormDriver.Find<TextBox>(f, "txtUserID").Text = userID;
				FormDriver.Find<TextBox>(f, "txtPassword").Text = password;
				Right(f);
			});
		}

		[Fact]
		public void ChangeDepotSavesTheSiteAndSyncsItsUsers()
		{
			LogOff();

			// DEPOT2 has no users: its Users sync leaves none on the device
			ChooseDepot(program, "DEPOT2");
			// A new BaseConfigurationData reads the settings as saved.
			Assert.Equal("DEPOT2", new BaseConfigurationData().ActiveSettings.OperatingSite);
			WaitForCount("M_User", "SELECT COUNT(*) FROM M_User", 0);

			ChooseDepot(program, "DEPOT1");
			Assert.Equal("DEPOT1", new BaseConfigurationData().ActiveSettings.OperatingSite);
			WaitForCount("M_User", "SELECT COUNT(*) FROM M_User WHERE OperatingSiteID = 'DEPOT1'", 3);

			DeviceSync.Synchronise("Notifications");
			// Assert.Equal compares as object here, so the server's count must come back as a
			// 64-bit value to equal 1L.
			Assert.Equal(1L, program.Server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventType = 'OperatingSiteSelected' AND OperatingSiteID = 'DEPOT2'"));
		}

		[Fact]
		public void ChangeDepotToASiteInATimeZoneTheDeviceDoesNotKnowKeepsTheDeviceZone()
		{
			LogOff();
			// DEPOT3 copies DEPOT1's row, with only the time zone text inside SiteAttributes
			// replaced.
			program.Server.Execute("INSERT INTO V_Sites (SiteID, SiteTypeID, SiteName, BuildingNameNo, StreetAddress, Town, County, Country, Postcode, SiteAttributes, Region, Area) " +
				"SELECT 'DEPOT3', SiteTypeID, 'East Depot', BuildingNameNo, StreetAddress, Town, County, Country, Postcode, " +
				"REPLACE(SiteAttributes, 'GMT London,Dublin', 'GMT+2 Athens'), Region, Area FROM V_Sites WHERE SiteID = 'DEPOT1'");
			try
			{
				// The Reference sync brings DEPOT3 to the device so the depot form can offer it.
				DeviceSync.Synchronise("Reference");
				ChooseDepot(program, "DEPOT3");
				Assert.Equal("DEPOT3", new BaseConfigurationData().ActiveSettings.OperatingSite);
				Assert.Equal("GMT+2 Athens", new BaseConfigurationData().ActiveSettings.SiteTimeZone);
			}
			finally
			{
				// Runs even when an assert fails: DEPOT1 is chosen back and DEPOT3 removed, and
				// the removal is synced to the device.
				ChooseDepot(program, "DEPOT1");
				program.Server.Execute("DELETE FROM V_Sites WHERE SiteID = 'DEPOT3'");
				DeviceSync.Synchronise("Reference");
			}
			Assert.Equal("GMT London,Dublin", new BaseConfigurationData().ActiveSettings.SiteTimeZone);
			// Choosing DEPOT1 again syncs its users afresh, so they are awaited before later tests
			// log on.
			WaitForCount("M_User", "SELECT COUNT(*) FROM M_User WHERE OperatingSiteID = 'DEPOT1'", 3);
		}

		[Fact]
		public void LogOnRefusesAnEmptyUserAndAWrongPasswordThenLogOffEndsTheSession()
		{
			LogOff();
			LogOnDriver(program);
			LogOff();

			// the empty user and the wrong password are refused on the form (a message each), which stays until Back
			bool stayed = false;
			using (var driver = new FormDriver()
				.Answer<LogOnForm>(f => f.BeginInvoke(new Action(() =>
				{
					Right(f);
					FormDriver.Find<TextBox>(f, "txtUserID").Text = "DRV1";
					FormDriver.Find<TextBox>(f, "txtPassword").Text = "9999";
					Right(f);
					stayed = f.Visible;
					f.LeftSoftKeyAction.Handler(f, EventArgs.Empty);
				})))
				.Answer<MessageBoxOverlay>(Ok)
				.Answer<MessageBoxOverlay>(Ok))
			{
				new LogOnOffProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.True(stayed, "the log on form went on with a wrong password");
			Assert.Null(UserActivity.UserStrategy.CurrentUserContext.CurrentUser);

			LogOnDriver(program);
			LogOff();
			Assert.Null(UserActivity.UserStrategy.CurrentUserContext.CurrentUser);

			DeviceSync.Synchronise("Notifications");
			// At least two, for the two sessions of this test; earlier tests may have added more.
			Assert.True(Convert.ToInt32(program.Server.Scalar("SELECT COUNT(*) FROM C_Events WHERE EventType = 'Logon' AND PrimaryUserID = 'DRV1' AND RelatedStartEvent IS NOT NULL")) >= 2);
		}

		[Fact]
		public void LogOnShowsTheDisclaimerFirstWhereConfigured()
		{
			LogOff();
			LogOnDriver(program);
			LogOff();
			// AutoID takes the next number after the table's highest; Value '1' switches
			// LogOnShowDisclaimer on.
			program.Server.Execute("INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) " +
				"VALUES ((SELECT MAX(AutoID) + 1 FROM S_DeviceAppConfig), 'Config', 'LogOnShowDisclaimer', NULL, NULL, '0.0', '', '', '', '', '', '1')");
			try
			{
				// The row must reach the device and the configuration cache must be reloaded
				// before the process can see it.
				DeviceSync.Synchronise("Reference");
				ConfigurationCache.ReInitialise();
				using (var driver = new FormDriver().Answer<DisclaimerTaskForm>(Right).Answer<LogOnForm>(f =>
				{
					FormDriver.Find<TextBox>(f, "txtUserID").Text = "DRV1";
					FormDriver.Find<TextBox>(f, "txtPassword").Text = "1234";
					Right(f);
				}))
				{
					new LogOnOffProcess().ProcessFlow();
					Assert.Equal(new[] { "DisclaimerTaskForm", "LogOnForm" }, driver.Shown.Take(2));
				}
			}
			finally
			{
				// Removes the setting and reloads the cache even on failure, so later log ons show
				// no disclaimer.
				program.Server.Execute("DELETE FROM S_DeviceAppConfig WHERE ConfigKey = 'LogOnShowDisclaimer'");
				DeviceSync.Synchronise("Reference");
				ConfigurationCache.ReInitialise();
			}
			Assert.Equal("DRV1", UserActivity.UserStrategy.CurrentUserContext.CurrentUser.UserID);
		}

		[Fact]
		public void ScreenLockUnlocksWithTheLoggedOnUsersPasswordOnly()
		{
			LogOnDriver(program);
			bool refused = false;
			// One lock screen handles both tries: the wrong password must leave it visible, and
			// the right one closes it. Shown holding only ScreenLock means no other form appeared
			// for the refusal.
			using (var driver = new FormDriver().Answer<ScreenLock>(f =>
			{
				Slide(f);
				EnterPassword(f, "9999");
				refused = !f.IsDisposed && f.Visible;
				Slide(f);
				EnterPassword(f, "1234");
			}))
			{
				new ScreenLockProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
				Assert.Equal(new[] { "ScreenLock" }, driver.Shown);
			}
			Assert.True(refused, "a wrong password unlocked the screen");
			Assert.Equal("DRV1", UserActivity.UserStrategy.CurrentUserContext.CurrentUser.UserID);
		}
	}
}
