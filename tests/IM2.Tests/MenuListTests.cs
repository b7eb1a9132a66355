/*
 * Two tests drive the program's own list controls the way the keypad does. Small subclasses expose
 * each list's protected key handlers, and the main menu list also exposes its menu items. The main
 * menu list is loaded from the shipped menus file and checked for its rows, arrow movement and
 * Enter selection. The controls' list is bound to a small collection through a one-cell template
 * and checked for its rows, remembered previous row and selection event.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.Menu;
using Evvinia.Controls;
using Xunit;

namespace IM2.Tests
{
	/// <summary>The program's own lists on the control suite's AdvancedList (the main menu's MenuBarList, the controls'
	/// MNAdvancedList) as the driver uses them.</summary>
	[Collection("Program")]
	public class MenuListTests
	{
		private class MainMenuList : MenuBarList
		{
			public MenuItemBoundList Items { get { return MenuItems; } }

			/// <summary>
			/// Raises the key's down event and then its up event, the order a keypad sends them.
			/// </summary>
			public void Press(Keys key)
			{
				OnKeyDown(new KeyEventArgs(key));
				OnKeyUp(new KeyEventArgs(key));
			}
		}

		private class KeyedList : MNAdvancedList
		{
			public void Press(Keys key)
			{
				OnKeyDown(new KeyEventArgs(key));
				OnKeyUp(new KeyEventArgs(key));
			}
		}

		/// <summary>
		/// The bound cell's ColumnName "Text" reads this public property for each row's value.
		/// </summary>
		public class Question
		{
			public string Text { get; set; }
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

				// The main menu in the shipped menus file has nine items, and each row's Title
				// cell shows its item's title in the same order.
				Assert.Equal(9, list.DataRows.Count);
				Assert.Equal(list.Items.Select(i => i.Title), list.DataRows.Cast<Renvaren.Controls.AdvancedList.Row>().Select(r => (string)r["Title"]));
				list.ActiveRowIndex = 0; // as MenuForm shows it

				// Starting from row 0, the keys go Down to 1, Down to 2, Up to 1 and Down to 2;
				// moving alone selects nothing.
				list.Press(Keys.Down);
				list.Press(Keys.Down);
				list.Press(Keys.Up);
				list.Press(Keys.Down);
				Assert.Equal(2, list.ActiveRowIndex);
				Assert.Null(selected);

				// Enter on row 2 selects the third item, and its selection names the submenu that
				// item opens.
				list.Press(Keys.Enter);
				Assert.Equal("RunActivitiesMenuItem", selected.MenuItemName);
				Assert.Equal("RunActivitiesMenu", selected.SubMenu);
			}
		}

		[Fact]
		public void ControlsListShowsBoundRowsRemembersTheRowItCameFromAndRaisesTheSelectionOnEnter()
		{
			using (var form = new Form())
			{
				var template = new Renvaren.Controls.AdvancedList.RowTemplate { Name = "Question", Height = 20 };
				var text = new Renvaren.Controls.AdvancedList.TextCell { Name = "Text", Bounds = new System.Drawing.Rectangle(0, 0, -1, 20) };
				text.CellSource.SourceType = Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
				text.CellSource.ColumnName = "Text";
				template.CellTemplates.Add(text);
				var list = new KeyedList { Dock = DockStyle.Fill, KeyNavigation = true };
				list.Templates.Add(template);
				form.Controls.Add(list);
				form.Show();
				var questions = new System.ComponentModel.BindingList<Question> { new Question { Text = "Tyres" }, new Question { Text = "Lights" }, new Question { Text = "Mirrors" } };
				list.DataSource = questions;
				int selections = 0;
				list.OnMNRowSelected += (o, e) => selections++;

				Assert.Equal(new[] { "Tyres", "Lights", "Mirrors" }, list.DataRows.Cast<Renvaren.Controls.AdvancedList.Row>().Select(r => (string)r["Text"]));
				list.ActiveRowIndex = 0;
				// Starting from row 0, two Downs reach row 2, and PreviousActiveRow keeps row 1,
				// the row last left.
				list.Press(Keys.Down);
				list.Press(Keys.Down);
				Assert.Equal(2, list.ActiveRowIndex);
				Assert.Equal(1, list.PreviousActiveRow);
				Assert.Equal(0, selections);

				// Enter raises the row selection once and leaves the active row where it was.
				list.Press(Keys.Enter);
				Assert.Equal(1, selections);
				Assert.Equal(2, list.ActiveRowIndex);
			}
		}
	}
}
