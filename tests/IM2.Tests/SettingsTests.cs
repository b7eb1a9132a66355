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
	/// Settings and administration (issue 20): each job through its own process, its screens answered through their
	/// controls. Jobs that end the program (reboot, exit, upgrade, resets) are checked on what they ask of Program.Main
	/// (AppGlobals' exit action and stop reason, the stop reason file), which is then put back.
	/// </summary>
	[Collection("Program")]
	public class SettingsTests
	{
		private readonly ProgramFixture program;

		public SettingsTests(ProgramFixture program)
		{
			this.program = program;
		}

		private static string TodaysSystemCode
		{
			get
			{
				DateTime d = Clock.UtcNow;
				return (10 * (d.Year * (d.Month + 4)) / (d.Day + 8)).ToString();
			}
		}

		private static string PatchFile { get { return Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config-PAT.xml"); } }

		private static string StopReasonFile { get { return Path.Combine(Evvinia.Utils.File.AppPath, "startreason"); } }

		private static void Confirm(Form form)
		{
			((LayoutBaseForm)form).RightSoftKeyAction.Handler(form, EventArgs.Empty);
		}

		private static object Private(object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
					args.Select(a => a.GetType()).ToArray(), null);
				if (m != null) return m.Invoke(target, args);
				PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (p != null)
				{
					if (args.Length == 1) { p.SetValue(target, args[0]); return null; }
					return p.GetValue(target);
				}
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return f.GetValue(target);
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		/// <summary>Edits one setting of SystemSettingsForm (internal) as the user does: page, row, ENT, new value, ENT.</summary>
		private static void EditSetting(Form form, int page, int row, string value)
		{
			Private(form, "CurrentPage", page);
			FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(form, "lstSettings").ActiveRowIndex = row;
			Private(form, "HandleEditRequest");
			FormDriver.Find<TextBox>(form, "txtSetting").Text = value;
			Private(form, "SaveChange");
		}

		/// <summary>Puts back what a job that ends the program asked of Program.Main, so that the next test runs.</summary>
		private static void ClearStop()
		{
			typeof(AppGlobals).GetField("stopRunning", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			typeof(AppGlobals).GetField("appExitAction", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, AppGlobals.AppExitActionType.NormalExit);
			typeof(AppGlobals).GetField("appStopReason", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, AppGlobals.AppStopReason.NormalStop);
		}

		private static void AssertStop(string action, string reason)
		{
			Assert.True(AppGlobals.StopRunning);
			Assert.Equal(action, AppGlobals.AppExitWithAction);
			Assert.Equal(reason, AppGlobals.CurrentAppStopReason);
			Assert.Equal(reason, File.ReadAllLines(StopReasonFile)[0]);
		}

		private static MenuItemSelected Selected(string menuItem)
		{
			return new MenuItemSelected((MenuItem)Internal.New("Evvinia.CEApp.ConcreteMenuItems." + menuItem)) { PasswordScheme = "System" };
		}

		[Fact]
		public void TheSystemSchemeRefusesAWrongPasswordAndTakesTodaysCode()
		{
			var process = (IWorkFlow)Internal.New("Evvinia.CEApp.Processes.PasswordProtectProcess");
			PropertyInfo ok = process.GetType().GetProperty("PasswordOK");
			process.GetType().GetProperty("PasswordScheme").SetValue(process, "System");
			process.GetType().GetProperty("SelectedMenu").SetValue(process, Selected("SystemSettingsMenuItem"));
			PasswordProtect passwordForm = null;
			bool refused = false;
			using (var driver = new FormDriver()
				.Answer<PasswordProtect>(f => { passwordForm = f; FormDriver.Find<Control>(f, "txtPassword").Text = "1111"; Confirm(f); })
				.Answer<MessageBoxOverlay>(f =>
				{
					refused = !(bool)ok.GetValue(process);
					f.DialogResult = DialogResult.OK;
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
				Program.BaseConfig.ActiveSettings.ExternalBaseURL = original;
				Program.BaseConfig.SaveConfigChanges();
			}
		}

		[Fact]
		public void DeviceSettingsGivesTheDeviceItsIDInTheDatabaseAndThePatchFile()
		{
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
				using (var driver = new FormDriver()
					.Answer<ConnectivityForm>(f => { FormDriver.Find<Renvaren.Controls.AdvancedComboBox.AdvancedComboBox>(f, "cmbProfiles").SelectedIndex = 2; Confirm(f); }))
				{
					new ConnectivityProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				Assert.Equal("Flight", CommsProfile.CurrentProfile);
				Assert.Equal("Flight", Program.BaseConfig.LatestCommsProfile);
				Assert.Equal(Evvinia.WindowsCE.RadioManager.RadioManager.RadioProfile.AllOff, Evvinia.WindowsCE.RadioManager.RadioManager.GetCurrentProfile());
			}
			finally
			{
				CommsProfile.CurrentProfile = CommsProfile.LocalMode;
			}
			Assert.Equal(Evvinia.WindowsCE.RadioManager.RadioManager.RadioProfile.WLAN, Evvinia.WindowsCE.RadioManager.RadioManager.GetCurrentProfile());
		}

		[Fact]
		public void ClockSetSetsTheDeviceClockAndRecordsIt()
		{
			DateTime before = Clock.Now;
			DateTime wanted = before.Date.AddDays(-1).AddHours(before.Hour).AddMinutes(before.Minute);
			int events = Convert.ToInt32(SyncSchema.ExecuteScalar("SELECT COUNT(*) FROM C_Events"));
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
				Assert.InRange((Clock.Now - wanted).TotalMinutes, 0, 1);
				Assert.True(Convert.ToInt32(SyncSchema.ExecuteScalar("SELECT COUNT(*) FROM C_Events")) > events);
			}
			finally
			{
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
				using (var driver = new FormDriver().Answer<RebootForm>(f => Private(f, "ConfirmPressed")))
					new RebootProcess().ProcessFlow();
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
		}

		[Fact]
		public void DatabaseResetDeletesTheDatabaseAndAsksForAReboot()
		{
			// the reset deletes the database of the program's storage strategy: here a scratch one, not the fixture's
			Evvinia.CEApp.Database.DatabaseStorageStrategy fixtureStrategy = Program.DatabaseStrategy;
			string scratch = Path.Combine(Path.GetTempPath(), "im2-dbreset-" + Guid.NewGuid().ToString("N"));
			try
			{
				Program.DatabaseStrategy = NewStrategy(scratch);
				File.WriteAllText(Program.DatabaseStrategy.DatabasePath, "");
				using (var driver = new FormDriver().Answer<TaskConfirmForm>(Confirm))
				{
					new DatabaseResetProcess().ProcessFlow();
					Assert.Equal(0, driver.Unanswered);
				}
				Assert.False(File.Exists(Program.DatabaseStrategy.DatabasePath));
				AssertStop("Reboot", "DatabaseReset");
			}
			finally
			{
				ClearStop();
				Program.DatabaseStrategy = fixtureStrategy;
				if (Directory.Exists(scratch)) Directory.Delete(scratch, true);
			}
		}

		private static Evvinia.CEApp.Database.DatabaseStorageStrategy NewStrategy(string folder)
		{
			Directory.CreateDirectory(folder);
			return new ScratchStrategy { Folder = folder };
		}

		private sealed class ScratchStrategy : Evvinia.CEApp.Database.DatabaseStorageStrategy
		{
			public string Folder;

			public override string DatabaseFolder { get { return Folder; } }
		}
	}
}
