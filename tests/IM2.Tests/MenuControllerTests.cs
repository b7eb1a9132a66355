using System;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	[Collection("Program")]
	public class MenuControllerTests
	{
		private readonly ITestOutputHelper output;
		private readonly ProgramFixture program;
		public MenuControllerTests(ProgramFixture program, ITestOutputHelper output) { this.program = program; this.output = output; }

		private static void Choose(MenuForm menu, string item)
		{
			var list = FormDriver.Find<MenuBarList>(menu, "menuBarList1");
			list.ActiveRowIndex = ((System.Collections.IEnumerable)list.DataSource).Cast<Evvinia.CEApp.Menu.MenuItem>().ToList().FindIndex(i => i.Name == item);
			Right(menu);
		}

		private static void Right(LayoutBaseForm form)
		{
			form.RightSoftKeyAction.Handler(form, EventArgs.Empty);
		}

		private static void Left(LayoutBaseForm form, string child)
		{
			form.LeftSoftKeyAction.Children.First(k => k.Text == child).Handler(form, EventArgs.Empty);
		}

		[Fact]
		public void Explore()
		{
			Exception loadError = null;
			Application.ThreadException += (a, b) => { loadError = b.Exception; Console.Error.WriteLine("LOAD " + b.Exception); };
			using (var driver = new FormDriver(10)
				.Answer<Evvinia.CEApp.Menu.MainMenu>(f => Choose(f, "SettingsMenuItem"))
				.Answer<SettingsMenu>(f => Choose(f, "ClockSetMenuItem"))
				.Answer<PasswordProtect>(f => { FormDriver.Find<Control>(f, "txtPassword").Text = "0"; Right(f); })
				.Answer<Form>(f => { Console.Error.WriteLine("FORM " + f.GetType()); })
				)
			{
				Program.MenuController.ProcessFlow();
				output.WriteLine(string.Join(",", driver.Shown));
			}
			output.WriteLine("" + loadError);
		}
	}
}
