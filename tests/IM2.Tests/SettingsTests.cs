/*
 * Runs the settings and administration processes end to end against the shared ProgramFixture.
 * Each test starts a process's ProcessFlow while a FormDriver answers the screens it opens, then
 * checks the configuration, patch file, database, clock, radios or stop request the job left
 * behind. Private and ClearStop use reflection to reach non-public members of forms, AppGlobals
 * and IM2SyncManager. All tests share the "Program" collection, so xUnit runs them one after
 * another. Tests that change shared state (stop flags, clock, comms profile, patch file, database
 * strategy, server rows) undo it in finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.Controls;
using Evvinia.Synchronization.Client;
using Xunit;

namespace IM2.Tests
{
	/// <summary>
	/// Settings and administration: each job through its own process, its screens answered through their
	/// controls. Jobs that end the program (reboot, exit, upgrade, resets) are checked on what they ask of Program.Main
	/// (AppGlobals' exit action and stop reason, the stop reason file), which is then put back.
	/// </summary>
	[Collection("Program")]
	public class SettingsTests
	{
		/// <summary>
		/// Shared program fixture, given by xUnit to every test class in the "Program" collection;
		/// it supplies the test server and the startup-sync wait.
		/// </summary>
		private readonly ProgramFixture program;

		public SettingsTests(ProgramFixture program)
		{
			this.program = program;
		}

		private static string TodaysSystemCode
		{
			get
			{
				// Taken from Clock.UtcNow, so the code changes at the UTC day boundary, not the
				// local one.
				DateTime d = Clock.UtcNow;
				// Integer arithmetic: the product is formed before dividing, and the division
				// truncates; with month 1 and day 2 it reduces to 10 * (year * 5) / 10, five times
				// the year.
				return (10 * (d.Year * (d.Month + 4)) / (d.Day + 8)).ToString();
			}
		}

		/// <summary>
		/// Patch file that the settings processes write their changed values to; tests search it
		/// for value="..." attributes.
		/// </summary>
		private static string PatchFile { get { return Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config-PAT.xml"); } }

		/// <summary>
		/// File read by AssertStop, whose first line must equal the stop reason the job requested.
		/// </summary>
		private static string StopReasonFile { get { return Path.Combine(Evvinia.Utils.File.AppPath, "startreason"); } }

		/// <summary>
		/// Presses the right soft key through its handler; any form that is not a LayoutBaseForm
		/// fails the cast.
		/// </summary>
		private static void Confirm(Form form)
		{
			((LayoutBaseForm)form).RightSoftKeyAction.Handler(form, EventArgs.Empty);
		}

		/// <summary>
		/// Looks up a member by name from the runtime type up through its base types, accepting
		/// public or non-public instance members, and stops at the first level that has a match.
		/// </summary>
		private static object Private(object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				// The overload is picked from the runtime types of args, so no argument may be
				// null; with no args it matches a parameterless method.
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
					args.Select(a => a.GetType()).ToArray(), null);
				if (m != null) return m.Invoke(target, args);
				PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (p != null)
				{
					// A property takes precedence over a field; given exactly one argument it is
					// set, and given none it is read.
					if (args.Length == 1) { p.SetValue(target, args[0]); return null; }
					return p.GetValue(target);
				}
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				// Fields are only read; any arguments are ignored.
				if (f != null) return f.GetValue(target);
			}
			// Reached only when no type in the hierarchy has a matching method, property or field.
			throw new MissingMemberException(target.GetType().Name, name);
		}

		/// <summary>Edits one setting of SystemSettingsForm (internal) as the user does: page, row, ENT, new value, ENT.</summary>
		private static void EditSetting(Form form, int page, int row, string value)
		{
			// A method named CurrentPage taking an int would be tried first; failing that, the
			// property is set.
			Private(form, "CurrentPage", page);
			FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(form, "lstSettings").ActiveRowIndex = row;
			// Opens the active row for editing, so the row must be chosen before this call.
			Private(form, "HandleEditRequest");
			FormDriver.Find<TextBox>(form, "txtSetting").Text = value;
			// Commits the text typed into txtSetting to the chosen setting.
			Private(form, "SaveChange");
		}

		/// <summary>Puts back what a job that ends the program asked of Program.Main, so that the next test runs.</summary>
		private static void ClearStop()
		{
			// Returns the three static fields behind StopRunning, AppExitWithAction and
			// CurrentAppStopReason to a normal, running state.
			typeof(AppGlobals).GetField("stopRunning", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			typeof(AppGlobals).GetField("appExitAction", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, AppGlobals.AppExitActionType.NormalExit);
			typeof(AppGlobals).GetField("appStopReason", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, AppGlobals.AppStopReason.NormalStop);
			// the jobs that stop the program abort the synchronisation: the next test synchronises again
			var profiles = (IDictionary)typeof(IM2SyncManager).GetField("profiles", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			// Profiles whose type has no abort field are left unchanged.
			foreach (object profile in profiles.Values)
			{
				FieldInfo abort = profile.GetType().GetField("abort", BindingFlags.Instance | BindingFlags.NonPublic);
				if (abort != null) abort.SetValue(profile, false);
			}
		}

		private static void AssertStop(string action, string reason)
		{
			// The action and reason are compared as strings, e.g. "Reboot" and "DeviceSettings".
			Assert.True(AppGlobals.StopRunning);
			Assert.Equal(action, AppGlobals.AppExitWithAction);
			Assert.Equal(reason, AppGlobals.CurrentAppStopReason);
			Assert.Equal(reason, File.ReadAllLines(StopReasonFile)[0]);
		}

		private static MenuItemSelected Selected(string menuItem)
		{
			// Builds the concrete menu item by type name and marks it with the "System" password
			// scheme, the one the password tests check.
			return new MenuItemSelected((Evvinia.CEApp.Menu.MenuItem)Internal.New("Evvinia.CEApp.ConcreteMenuItems." + menuItem)) { PasswordScheme = "System" };
		}

		[Fact]
		public void TheSystemSchemeRefusesAWrongPasswordAndTakesTodaysCode()
		{
			var process = (IWorkFlow)Internal.New("Evvinia.CEApp.Processes.PasswordProtectProcess");
			// Read after each attempt to see whether the process accepted the password.
			PropertyInfo ok = process.GetType().GetProperty("PasswordOK");
			process.GetType().GetProperty("PasswordScheme").SetValue(process, "System");
			process.GetType().GetProperty("SelectedMenu").SetValue(process, Selected("SystemSettingsMenuItem"));
			PasswordProtect passwordForm = null;
			bool refused = false;
			// The first answer types a wrong code. The overlay that follows records the refusal,
			// closes itself, and schedules a second attempt with today's code.
			using (var driver = new FormDriver()
				.Answer<PasswordProtect>(f => { passwordForm = f; FormDriver.Find<Control>(f, "txtPassword").Text = "1111"; Confirm(f); })
				.Answer<MessageBoxOverlay>(f =>
				{
					// Read while the refusal overlay is still showing, so it reflects the wrong
					// code only.
					refused = !(bool)ok.GetValue(process);
					f.DialogResult = DialogResult.OK;
					// Posted with BeginInvoke so the retry runs on the password form after this
					// handler returns and the overlay has closed.
					passwordForm.BeginInvoke((Action)(() => { FormDriver.Find<Control>(passwordForm, "txtPassword").Text = TodaysSystemCode; Confirm(passwordForm); }));
				}))
			{
				process.ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.True(refused);
			Assert.True((bool)ok.GetValue(process));
		}

		[Fact]
		public void SystemSettingsSavesTheChangedURLToThePatchFileAndAsksForAReboot()
		{
			string original = Program.BaseConfig.ActiveSettings.ExternalBaseURL;
			// A URL different from the server's, so that the saved value can be told apart from
			// the starting one.
			string changed = program.Server.BaseUrl.Replace("/IM2/", "/IM2x/");
			try
			{
				using (var driver = new FormDriver()
					.Answer<LayoutBaseForm>(f => { EditSetting(f, 1, 1, changed); Confirm(f); })
					.Answer<SimpleConfirmForm>(Confirm))
				{
					new SystemSettingsProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				Assert.Equal(changed, Program.BaseConfig.ActiveSettings.ExternalBaseURL);
				Assert.Contains("value=\"" + changed + "\"", File.ReadAllText(PatchFile));
				AssertStop("Reboot", "SystemSettings");
			}
			finally
			{
				ClearStop();
				// Saving the restored URL puts it back in the configuration on disk as well as in
				// memory.
				Program.BaseConfig.ActiveSettings.ExternalBaseURL = original;
				Program.BaseConfig.SaveConfigChanges();
			}
		}

		[Fact]
		public void DeviceSettingsGivesTheDeviceItsIDInTheDatabaseAndThePatchFile()
		{
			// The device must already be registered on the server, so the startup sync has to
			// finish before its ID can change.
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			// A fresh ID on each run, "HHT-" followed by 8 hex digits, so a value left by an
			// earlier run cannot pass the assertions.
			string id = "HHT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				using (var driver = new FormDriver()
					.Answer<LayoutBaseForm>(f => { EditSetting(f, 0, 1, id); Confirm(f); })
					.Answer<MessageBoxOverlay>(f => f.DialogResult = DialogResult.OK))
				{
					new DeviceSettingsProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				Assert.Equal(id, Program.BaseConfig.DeviceID);
				Assert.Contains("value=\"" + id + "\"", File.ReadAllText(PatchFile));
				// The device's row is found by its hardware ESN and must now carry the new ID.
				Assert.Equal(id, SyncSchema.ExecuteScalar("SELECT CustomerHHTID FROM C_HHT WHERE SerialNo = '" + Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN + "'"));
				AssertStop("Reboot", "DeviceSettings");
			}
			finally
			{
				ClearStop();
			}
		}

		[Fact]
		public void ConnectivitySwitchesTheRadiosToTheChosenProfile()
		{
			try
			{
				// The third profile in the combo box is the one the assertions expect to be
				// "Flight".
				using (var driver = new FormDriver()
					.Answer<ConnectivityForm>(f => { FormDriver.Find<Renvaren.Controls.AdvancedComboBox.AdvancedComboBox>(f, "cmbProfiles").SelectedIndex = 2; Confirm(f); }))
				{
					new ConnectivityProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				// The choice must reach both the live profile and the saved configuration.
				Assert.Equal("Flight", CommsProfile.CurrentProfile);
				Assert.Equal("Flight", Program.BaseConfig.LatestCommsProfile);
				Assert.Equal(Evvinia.WindowsCE.RadioManager.RadioManager.RadioProfile.AllOff, Evvinia.WindowsCE.RadioManager.RadioManager.GetCurrentProfile());
			}
			finally
			{
				CommsProfile.CurrentProfile = CommsProfile.LocalMode;
			}
			// Outside the try, so it runs only if the assertions passed; restoring LocalMode must
			// bring the radios back to WLAN.
			Assert.Equal(Evvinia.WindowsCE.RadioManager.RadioManager.RadioProfile.WLAN, Evvinia.WindowsCE.RadioManager.RadioManager.GetCurrentProfile());
		}

		[Fact]
		public void ClockSetSetsTheDeviceClock()
		{
			DateTime before = Clock.Now;
			// Yesterday at the current hour and minute, with seconds dropped, so the change is
			// visible and matches the form's ddMMyy and HHmm fields.
			DateTime wanted = before.Date.AddDays(-1).AddHours(before.Hour).AddMinutes(before.Minute);
			try
			{
				using (var driver = new FormDriver()
					.Answer<ClockSetForm>(f =>
					{
						FormDriver.Find<TextBox>(f, "txtDate").Text = wanted.ToString("ddMMyy");
						FormDriver.Find<TextBox>(f, "txtTime").Text = wanted.ToString("HHmm");
						Confirm(f);
					}))
				{
					new ClockSetProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				// Seconds are zero in the value set, so the clock may run up to a minute ahead of
				// it by the time of this check.
				Assert.InRange((Clock.Now - wanted).TotalMinutes, 0, 1);
			}
			finally
			{
				// Puts the program's clock back to the machine's time.
				Clock.Now = DateTime.Now;
			}
		}

		[Fact]
		public void AboutShowsTheDeviceAndItsVersions()
		{
			string[] lines = null;
			using (var driver = new FormDriver()
				.Answer<AboutForm>(f =>
				{
					// Each row's cells are joined with single spaces, so an ESN row reads "ESN
					// <esn>".
					lines = f.advlistAbout.DataRows.Cast<Renvaren.Controls.AdvancedList.Row>().Select(r => string.Join(" ", r.StringData)).ToArray();
					Confirm(f);
				}))
			{
				new AboutProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Contains("ESN " + Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN, lines);
			Assert.Contains("Project Code " + Program.BaseConfig.ProjectCode, lines);
		}

		[Fact]
		public void RebootExitAndUpgradeAskTheProgramToStopAsTheyShould()
		{
			try
			{
				// RebootForm is confirmed through its private ConfirmPressed rather than the soft
				// key.
				using (var driver = new FormDriver().Answer<RebootForm>(f => Private(f, "ConfirmPressed")))
					new RebootProcess().ProcessFlow();
				// Each job's stop request is cleared before the next, or the following AssertStop
				// would still see the earlier one.
				AssertStop("Reboot", "UserSelected");
				ClearStop();

				using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
					new ExitProcess().ProcessFlow();
				AssertStop("NormalExit", "UserSelected");
				ClearStop();

				using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
					new UpgradeProcess().ProcessFlow();
				AssertStop("ProgramUpgrade", "UserSelected");
			}
			finally
			{
				ClearStop();
			}
		}

		[Fact]
		public void FactoryResetAsksForARebootThatResetsTheDevice()
		{
			try
			{
				using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
				{
					new FactoryResetProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				AssertStop("Reboot", "FactoryReset");
			}
			finally
			{
				ClearStop();
			}

			// the reboot's reset (Program.Main) takes back a device's first saved change, made while it had no patch file
			string patch = File.ReadAllText(PatchFile), url = Program.BaseConfig.ActiveSettings.ExternalBaseURL;
			try
			{
				// With no patch file, the save below is the first change made on this device.
				File.Delete(PatchFile);
				Program.BaseConfig.ActiveSettings.ExternalBaseURL = "http://changed.invalid/IM2/";
				Program.BaseConfig.SaveConfigChanges();
				// Runs the reset directly, as Program.Main would after the reboot.
				Program.BaseConfig.FactoryReset();
				// A freshly loaded configuration must no longer hold the changed URL.
				Assert.NotEqual("http://changed.invalid/IM2/", new BaseConfigurationData().ActiveSettings.ExternalBaseURL);
			}
			finally
			{
				// Restores the patch file and the in-memory URL; the saved configuration is not
				// rewritten here.
				File.WriteAllText(PatchFile, patch);
				Program.BaseConfig.ActiveSettings.ExternalBaseURL = url;
			}
		}

		[Fact]
		public void DatabaseResetDeletesTheDatabaseAndAsksForAReboot()
		{
			// the reset deletes the database of the program's storage strategy: here a scratch one, not the fixture's
			Evvinia.CEApp.Database.DatabaseStorageStrategy fixtureStrategy = Program.DatabaseStrategy;
			// A unique temporary folder per run, removed in the finally block.
			string scratch = Path.Combine(Path.GetTempPath(), "im2-dbreset-" + Guid.NewGuid().ToString("N"));
			try
			{
				// The process deletes whatever database the program's strategy points to, so it is
				// pointed at the scratch folder before the run.
				Program.DatabaseStrategy = NewStrategy(scratch);
				using (var engine = new System.Data.SqlServerCe.SqlCeEngine(Program.DatabaseStrategy.ConnectionString))
					engine.CreateDatabase();
				// a connection open during the reset, as the program's are
				var open = new System.Data.SqlServerCe.SqlCeConnection(Program.DatabaseStrategy.ConnectionString);
				// Held open through the reset, to show the file is deleted even while a connection
				// is open.
				open.Open();
				// the menu item (ConfiguredMenuItem in IM2-Menus.xml) gives the process its parameters
				var reset = new DatabaseResetProcess();
				// Without these parameters, which the menu configuration normally supplies, the
				// process has no title or icon to show.
				reset.SetParameters(new System.Collections.Generic.Dictionary<string, string> { { "Title", "Database Reset" }, { "SubTitle", "" }, { "Icon", "FactoryReset" }, { "IconSource", "" } });
				using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
				{
					reset.ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				Assert.False(File.Exists(Program.DatabaseStrategy.DatabasePath));
				AssertStop("Reboot", "DatabaseReset");
				// a SQL CE database is one file: once the connection is closed nothing of it is left
				open.Close();
				// After the connection closes, nothing is left in the folder.
				Assert.Empty(Directory.GetFiles(scratch));
			}
			finally
			{
				ClearStop();
				// Restores the fixture's strategy, so later tests use the fixture's database
				// again.
				Program.DatabaseStrategy = fixtureStrategy;
				if (Directory.Exists(scratch)) Directory.Delete(scratch, true);
			}
		}

		/// <summary>Chooses the listing's row whose tag fits, as ENT on it does.</summary>
		private static void ChooseRow(Form listing, Func<object, bool> tag)
		{
			var list = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(listing, "advListDevices");
			// FindIndex gives -1 when no row's tag fits, which leaves no valid row active.
			list.ActiveRowIndex = list.DataRows.Cast<Renvaren.Controls.AdvancedList.Row>().ToList().FindIndex(r => tag(r.Tag));
			Private(listing, "ListItemSelected");
		}

		private static void ChooseBluetoothDevice(Evvinia.HHT.Bluetooth.BaseBluetoothDeviceManager devices, IWorkFlow process, bool becomesActive)
		{
			// Starts from an empty device list so the count and active-device checks see only the
			// device added here.
			foreach (var old in devices.GetAll()) devices.Delete(old);
			Evvinia.CEApp.HHT.IBluetoothDevice paired = devices.AddNew("Paired earlier", "00:11:22:33:44:55", "0000", DateTime.UtcNow);
			try
			{
				// the device paired earlier is chosen in the listing and made the active one in its detail
				using (var driver = new FormDriver()
					.Answer<LayoutBaseForm>(f => ChooseRow(f, t => t is Evvinia.CEApp.HHT.IBluetoothDevice))
					.Answer<LayoutBaseForm>(Confirm)
					.Answer<LayoutBaseForm>(Confirm))
				{
					// The three answers are used in order: the first chooses the row in the
					// listing, and the next two confirm the following LayoutBaseForm screens.
					process.ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				// Choosing and activating must not add a second record for the same device.
				Assert.Equal(1, devices.TotalCount);
				if (becomesActive)
					Assert.Equal(paired.Address, devices.GetActive().Address);
				else
					Assert.Null(devices.GetActive());
				// a printer that does not answer (no radio here) is not paired
				string name;
				// Checked only for printers, where pairing is tried against an address with
				// nothing behind it.
				if (becomesActive)
					Assert.False(devices.TestConnection("0A:0B:0C:0D:0E:0F", "0000", out name));
			}
			finally
			{
				ClearStop();
				foreach (var old in devices.GetAll()) devices.Delete(old);
			}
		}

		[Fact]
		public void BluetoothPrintersMakesAPairedPrinterTheActiveOne()
		{
			ChooseBluetoothDevice(new Evvinia.HHT.Bluetooth.BluetoothPrinterManager(), new Evvinia.CEApp.Processes.Bluetooth.BluetoothPrinterFormProcess(), true);
		}

		[Fact]
		public void BluetoothHandsfreeDoesNotActivateAHandsfreeItCannotReach()
		{
			// activating a hands-free pairs and connects it over the radio, which this machine does not have
			ChooseBluetoothDevice(new Evvinia.HHT.Bluetooth.BluetoothHandsfreeManager(), (IWorkFlow)Internal.New("Evvinia.CEApp.Processes.Bluetooth.BluetoothHandsfreeFormProcess"), false);
		}

		/// <summary>
		/// Hands-free discovery as the user starts it: ENT on "Discover new devices", as the keypad gives it (a key message
		/// through the listing's window procedure), and OK on the instructions; then Done on the listing, once discovery has
		/// come back to it.
		/// </summary>
		private static FormDriver DiscoverHandsfree()
		{
			// Shared by the two answers: the listing answer sets it, and the overlay answer, which
			// comes later, uses it.
			Form listing = null;
			return new FormDriver()
				.Answer<LayoutBaseForm>(f =>
				{
					listing = f;
					var list = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "advListDevices");
					// The "Discover new devices" row is the one whose tag is an Action.
					list.ActiveRowIndex = list.DataRows.Cast<Renvaren.Controls.AdvancedList.Row>().ToList().FindIndex(r => r.Tag is Action);
					// Internal types of the System.Windows.Forms assembly, reached by name to send
					// a real key message to the form's window.
					Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
					MethodInfo send = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
					// Key down then key up carrying Keys.Enter, as the keypad sends them.
					foreach (int keyMessage in new[] { 0x0100, 0x0101 }) // WM_KEYDOWN, WM_KEYUP
						send.Invoke(null, new object[] { f.Handle, Enum.ToObject(msg, keyMessage), (IntPtr)(int)Keys.Enter, IntPtr.Zero });
				})
				.Answer<MessageBoxOverlay>(m =>
				{
					RunActivitiesTests.Button(m, 1);
					// Posted so that Done is pressed on the listing after discovery has returned
					// to it.
					listing.BeginInvoke((Action)(() => Confirm(listing)));
				});
		}

		private static IWorkFlow HandsfreeProcess()
		{
			return (IWorkFlow)Internal.New("Evvinia.CEApp.Processes.Bluetooth.BluetoothHandsfreeFormProcess");
		}

		[Fact]
		public void HandsfreeDiscoveryRunsTheControlPanelAndComesBackToTheListing()
		{
			var errors = new System.Collections.Generic.List<Exception>();
			System.Threading.ThreadExceptionEventHandler onError = (sender, e) => errors.Add(e.Exception);
			// Exceptions thrown in message-loop handlers go to this event; they are collected here
			// and checked after the run.
			Application.ThreadException += onError;
			try
			{
				using (var driver = DiscoverHandsfree())
				{
					HandsfreeProcess().ProcessFlow();
					// On failure, the message lists the screens the driver saw.
					Assert.True(driver.Unanswered == 0, string.Join(", ", driver.Shown));
				}
			}
			finally
			{
				Application.ThreadException -= onError;
			}
			Assert.Empty(errors);
		}

		[Fact]
		public void TheRunLoopEndsAfterAnExitThatFollowsAFailedStep()
		{
			// the control panel is missing (as it was here before its stand-in): hands-free discovery fails
			string panel = Program.BaseConfig.Bluetooth_Headsets_DiscoverCommand.Replace('\\', Path.DirectorySeparatorChar);
			File.Move(panel, panel + ".missing");
			// the run loop as Program.RunAppLoop runs it, the session inside it as BackingForm.OnActivated runs it
			var backing = new Form();
			// Fires once, 1 ms after the loop starts, and stops itself so the session runs only
			// once.
			var session = new Timer { Interval = 1 };
			// Sixty-second guard that ends a run loop still going after the exit.
			var limit = new Timer { Interval = 60000 };
			session.Tick += (sender, e) =>
			{
				session.Stop();
				using (DiscoverHandsfree())
					HandsfreeProcess().ProcessFlow();
				using (new FormDriver().Answer<TaskConfirmForm>(Confirm))
					new ExitProcess().ProcessFlow();
				// Closing the backing form ends Application.Run, as long as the exit did not leave
				// another loop waiting.
				backing.Close();
			};
			// a loop that waits on after the exit: the time-out leaves it (and every loop around it) with the exception
			limit.Tick += (sender, e) => { limit.Stop(); throw new TimeoutException("the run loop went on after the exit"); };
			try
			{
				session.Start();
				limit.Start();
				// Returns once the backing form closes; if the timeout fires first, the
				// TimeoutException escapes from here and fails the test.
				Application.Run(backing);
				AssertStop("NormalExit", "UserSelected");
			}
			finally
			{
				limit.Dispose();
				session.Dispose();
				// Puts the control panel back, so later discovery tests find it.
				File.Move(panel + ".missing", panel);
				ClearStop();
			}
		}

		private void AddServerConfig(string group, string key, string value)
		{
			// Takes the next AutoID from the table's current maximum and leaves every
			// device-scoping column empty, so the value applies to any device.
			program.Server.Execute("INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) " +
				"VALUES ((SELECT MAX(AutoID) + 1 FROM S_DeviceAppConfig), @p0, @p1, NULL, NULL, '0.0', '', '', '', '', '', @p2)", group, key, value);
		}

		private static void SynchroniseConfiguration()
		{
			// Both reference profiles are synchronised before the cache is rebuilt, so the rebuild
			// reads the new values.
			DeviceSync.Synchronise("Reference");
			DeviceSync.Synchronise("ApplicationReference");
			ConfigurationCache.Initialise(true);
		}

		[Fact]
		public void AutomaticUpdateTakesTheServersSoftwareVersionAndStopsForTheUpdate()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			string msd = @"\Temp\MSD\AutoStart.msd"; // as the program names it (on the device: in the root folder)
			// Ensures the first run below cannot pass on a file left by an earlier run.
			File.Delete(msd);
			// nothing scheduled: confirming changes nothing
			using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
				new AutomaticUpdateProcess().ProcessFlow();
			// With no newer version on the server, confirming must not request a stop.
			Assert.False(AppGlobals.StopRunning);

			string config = "[MSD]\nVersion=9.9.9.9\nSource=http://127.0.0.1/im2/9.9.9.9.cab";
			AddServerConfig("SoftwareUpgrade", "SoftwareVersion", "9.9.9.9");
			program.Server.Execute("INSERT INTO Server_MSDConfig (HHTType, SoftwareVersion, Config) VALUES ('*', '9.9.9.9', @p0)", config);
			try
			{
				SynchroniseConfiguration();
				using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
				{
					new AutomaticUpdateProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				// The MSD configuration must be written to the file unchanged.
				Assert.Equal(config, File.ReadAllText(msd));
				AssertStop("ProgramUpgrade", "AutomaticUpdate");
			}
			finally
			{
				ClearStop();
				program.Server.Execute("DELETE FROM S_DeviceAppConfig WHERE ConfigGroup = 'SoftwareUpgrade'");
				// Re-syncs after removing the rows so the cached configuration no longer schedules
				// an update.
				SynchroniseConfiguration();
				File.Delete(msd);
			}
		}

		[Fact]
		public void MaintenanceRunsTheConfiguredTasks()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(60)));
			// the seed enables the tasks EntryPoint registers: messages the driver deleted that are old, and job set data
			// whose job set is gone (here a row as the sync applies it, in a system transaction, of a job set never sent)
			DeviceSync.Synchronise("Messages");
			DeviceSync.Synchronise("JobSet");
			// A unique text, so the count at the end finds only this row.
			string old = "maintenance " + Guid.NewGuid();
			// A message marked Deleted ('Y') with an old date.
			SyncSchema.ExecuteNonQuery("INSERT INTO M_Messages (MessageID, Sender, MessageDate, MessageTitle, MessageText, Deleted, ReceiptRequired) VALUES ('" + Guid.NewGuid() + "', 'OPS', '2020-01-01 00:00:00', 'Old', '" + old + "', 'Y', 'N')");
			using (var connection = new System.Data.SqlServerCe.SqlCeConnection(Program.DatabaseStrategy.ConnectionString))
			{
				connection.Open();
				using (var transaction = connection.BeginTransaction())
				using (var command = connection.CreateCommand())
				{
					// The insert happens between Enter and Leave inside the transaction, so it is
					// written the way the sync writes its rows.
					var system = new Evvinia.CEApp.Synchronisation.CeSyncProvider.SystemTransaction(transaction);
					system.Enter();
					command.Transaction = transaction;
					command.CommandText = "INSERT INTO U_JobSetData (InternalJobSetID, Status, Updated) VALUES ('JS28000', 'CP', 'N')";
					command.ExecuteNonQuery();
					system.Leave();
					transaction.Commit();
				}
			}
			using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
			{
				new MaintenanceProcess().ProcessFlow();
				Assert.Equal(0, driver.Unanswered);
			}
			// Both seeded rows must be removed by the maintenance run.
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM M_Messages WHERE MessageText = '" + old + "'"));
			Assert.Equal(0, DeviceSync.Count("SELECT COUNT(*) FROM U_JobSetData WHERE InternalJobSetID = 'JS28000'"));
		}

		private static Evvinia.CEApp.Database.DatabaseStorageStrategy NewStrategy(string folder)
		{
			// Creates the folder so the engine can create the database file in it.
			Directory.CreateDirectory(folder);
			return new ScratchStrategy { Folder = folder };
		}

		/// <summary>
		/// Only the folder is overridden; everything else about the database comes from the base
		/// strategy.
		/// </summary>
		private sealed class ScratchStrategy : Evvinia.CEApp.Database.DatabaseStorageStrategy
		{
			public string Folder;

			public override string DatabaseFolder { get { return Folder; } }
		}
	}
}
