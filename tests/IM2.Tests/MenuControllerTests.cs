using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.EPOD.Processes;
using Xunit;
using MainMenu = Evvinia.CEApp.Menu.MainMenu;

namespace IM2.Tests
{
	/// <summary>
	/// The EPOD menu controller (StandardProcessControllerBaseX over NeedNewDate, SetMenu, the menu forms, SentryCheck,
	/// SecurityCheck, ActivateMenu and PreviousMenu) driven through its screens to its end.
	/// </summary>
	[Collection("Program")]
	public class MenuControllerTests
	{
		[Fact]
		public void MenusOpenSubmenusGuardSystemItemsWithTheDailyCodeAndGoBackUntilTheUserReboots()
		{
			DateTime today = Clock.UtcNow;
			string dailyCode = (10 * (today.Year * (today.Month + 4)) / (today.Day + 8)).ToString();
			PasswordProtect passwordForm = null;
			using (var driver = new FormDriver(20)
				.Answer<MainMenu>(f => Choose(f, "SettingsMenuItem"))
				.Answer<SettingsMenu>(f => Choose(f, "ClockSetMenuItem"))
				.Answer<PasswordProtect>(f => { passwordForm = f; Enter(f, "1234"); Right(f); })
				.Answer<MessageBoxOverlay>(f => { MessageBoxMN.KeySelect(1); Left(passwordForm, "Back"); })
				.Answer<SettingsMenu>(f => Choose(f, "ClockSetMenuItem"))
				.Answer<PasswordProtect>(f => { Enter(f, dailyCode); Right(f); })
				.Answer<ClockSetForm>(f => Left(f, "Back"))
				.Answer<SettingsMenu>(f => Left(f, "Back"))
				.Answer<MainMenu>(f => Choose(f, "OtherFunctionsMenuItem"))
				.Answer<MenuForm>(f => Choose(f, "RebootMenuItem"))
				.Answer<RebootForm>(f => Right(f)))
			{
				RunUntilReboot();

				Assert.Equal(new[] { "MainMenu", "SettingsMenu", "PasswordProtect", "MessageBoxOverlay", "SettingsMenu", "PasswordProtect",
					"ClockSetForm", "SettingsMenu", "MainMenu", "OtherFunctionsMenu", "RebootForm" }, driver.Shown);
				Assert.Equal(0, driver.Unanswered);
				Assert.Equal("Reboot", AppGlobals.AppExitWithAction);
			}
		}

		[Fact]
		public void OneEnterOpensASubmenuWithoutSelectingItsFirstItem()
		{
			MenuItemSelected selectedOnRelease = null;
			// Enter is pressed on a main menu item; the key is released on the submenu that the press opened
			using (var driver = new FormDriver(20)
				.Answer<MainMenu>(f => Internal.Call(Highlight(f, "OtherFunctionsMenuItem"), "OnKeyDown", new KeyEventArgs(Keys.Enter)))
				.Answer<MenuForm>(f =>
				{
					Internal.Call(FormDriver.Find<MenuBarList>(f, "menuBarList1"), "OnKeyUp", new KeyEventArgs(Keys.Enter));
					selectedOnRelease = f.SelectedMenuItem;
					Choose(f, "RebootMenuItem");
				})
				.Answer<RebootForm>(f => Right(f)))
			{
				RunUntilReboot();

				Assert.Null(selectedOnRelease);
				Assert.Equal(new[] { "MainMenu", "OtherFunctionsMenu", "RebootForm" }, driver.Shown);
			}
		}

		/// <summary>Runs the menus until their Reboot item ends them.</summary>
		private static void RunUntilReboot()
		{
			// A screen that the answers don't expect stops the program (as a reboot would) instead of leaving the menu loop running.
			var watchdog = new Timer { Interval = 60000 };
			watchdog.Tick += (sender, e) =>
			{
				watchdog.Stop();
				AppGlobals.SetStopApplication("Reboot", "TestTimeout", null, false);
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					open.Close();
			};
			try
			{
				watchdog.Start();
				Program.MenuController.ProcessFlow();
			}
			finally
			{
				watchdog.Dispose();
				// The device would reboot now (into the main menu); the program of the other tests goes on running.
				typeof(AppGlobals).GetField("stopRunning", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
				((EpodMenuControllerProcess)Program.MenuController).CurrentMenus.Clear();
			}
		}

		/// <summary>Selects the item by its menu item class, as the cursor keys would, and presses Select.</summary>
		private static void Choose(MenuForm menu, string item)
		{
			Highlight(menu, item);
			Right(menu);
		}

		/// <summary>Moves the menu's list to the item with the menu item class, as the cursor keys would.</summary>
		private static MenuBarList Highlight(MenuForm menu, string item)
		{
			var list = FormDriver.Find<MenuBarList>(menu, "menuBarList1");
			list.ActiveRowIndex = ((System.Collections.IEnumerable)list.DataSource).Cast<Evvinia.CEApp.Menu.MenuItem>().ToList().FindIndex(i => i.Name == item);
			return list;
		}

		private static void Enter(Form form, string password)
		{
			FormDriver.Find<Control>(form, "txtPassword").Text = password;
		}

		// The soft keys are pressed after the driver's answer returns, so that a screen they open is answered in turn.
		private static void Right(LayoutBaseForm form)
		{
			form.BeginInvoke(new Action(() => form.RightSoftKeyAction.Handler(form, EventArgs.Empty)));
		}

		private static void Left(LayoutBaseForm form, string item)
		{
			form.BeginInvoke(new Action(() => form.LeftSoftKeyAction.Children.First(key => key.Text == item).Handler(form, EventArgs.Empty)));
		}
	}
}
