using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Menu;
using Evvinia.Controls;
using Xunit;

namespace IM2.Tests
{
	/// <summary>The main menu's list (MenuBarList, on the control suite's AdvancedList) as the driver uses it.</summary>
	[Collection("Program")]
	public class MenuListTests
	{
		private class MainMenuList : MenuBarList
		{
			public MenuItemBoundList Items { get { return MenuItems; } }

			public void Press(Keys key)
			{
				OnKeyDown(new KeyEventArgs(key));
				OnKeyUp(new KeyEventArgs(key));
			}
		}

		public MenuListTests(ProgramFixture program)
		{
		}

		[Fact]
		public void MainMenuListsItsItemsMovesWithTheArrowKeysAndSelectsOnEnter()
		{
			using (var form = new Form())
			{
				var list = new MainMenuList { Dock = DockStyle.Fill };
				form.Controls.Add(list);
				form.Show();
				list.Load(Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Menus.xml"), "MainMenu");
				MenuItemSelected selected = null;
				list.OnMenuSelected += args => selected = args.MenuItemSelected;

				Assert.Equal(9, list.DataRows.Count);
				Assert.Equal(list.Items.Select(i => i.Title), list.DataRows.Cast<Renvaren.Controls.AdvancedList.Row>().Select(r => (string)r["Title"]));
				list.ActiveRowIndex = 0; // as MenuForm shows it

				list.Press(Keys.Down);
				list.Press(Keys.Down);
				list.Press(Keys.Up);
				list.Press(Keys.Down);
				Assert.Equal(2, list.ActiveRowIndex);
				Assert.Null(selected);

				list.Press(Keys.Enter);
				Assert.Equal("RunActivitiesMenuItem", selected.MenuItemName);
				Assert.Equal("RunActivitiesMenu", selected.SubMenu);
			}
		}
	}
}
