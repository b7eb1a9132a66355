/*
 * Shows one menu item as a fixed, non-interactive header bar built on the menu list control. Load
 * binds a single item as row 0 with MenuNumber 0, so its icon is image 0 in IconImageList, and
 * hides the padlock and number cue cells. The Icon, Title and SubTitle properties then edit that
 * one row and call Update after each change. When the item raises Changed, the handler swaps or
 * appends the icon image and resets the bound row. Key presses are swallowed, so the base list's
 * Enter and digit-key selection never runs here.
 */
using Renvaren.Controls.AdvancedList;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.NativeMethods;

namespace Evvinia.CEApp.Menu
{
    using Evvinia.Resources;


    public class InfoBar : MenuBarList
	{
		public InfoBar() : base()
		{
		}
        /// <summary>
        /// Must run before Icon, Refresh or PadLock are used, since they index MenuItems[0] or
        /// Templates[0] without checks; Title and SubTitle instead return placeholder text while
        /// MenuItems is still null.
        /// </summary>
        public void Load(MenuItem m)
        {
            MenuItems = new MenuItemBoundList();
            BackColor = Color.White;
            m.Changed += new MenuItem.ItemChangedDelegate(MenuBarList_Changed);
            m.MenuNumber = 0;
            MenuItems.Add(m);
            m.Activate();
            
                var icon = (Image)m.Icon;
                // The image is added only when the item has an icon; if it had none,
                // MenuBarList_Changed later appends it instead of replacing index 0.
                if (icon != null)
                {
                    IconImageList.Images.Add(icon);
                }
            

            // DataSource is cleared before the new list is assigned so the control drops rows from
            // any earlier binding.
            DataSource = null;
            DataSource = MenuItems;
		    TouchScrolling = false;
		    ActiveTemplateIndex = 0;
		    SelectedTemplateIndex = 0;
            // No row is active; both template indexes are 0, so the row would look the same even
            // if it were selected.
            ActiveRowIndex = -1;
            SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.FullRow;
            // Snapshot of the icon now shown, compared in MenuBarList_Changed to tell whether the
            // image must be rebuilt.
            this.iconList = new ImageResourceCache[] { m.Icon };
            Templates[0].CellTemplates["Padlock"].Visible = false;
            Templates[0].CellTemplates["NumberCue"].Visible = false;
        }

        public void Load(ImageResourceCache icon, string title, string subTitle)
        {
            Load(
                new DefaultInfoBarItem(icon, title, subTitle));
        }

        public class DefaultInfoBarItem : MenuItem
        {
            public DefaultInfoBarItem(ImageResourceCache icon, string title, string subTitle)
            {
                Title = title;
                SubTitle = subTitle;
                Icon = icon;
            }
        }

        /// <summary>
        /// Write-only; it shows or hides the padlock cell for the whole bar, not per row.
        /// </summary>
        public bool PadLock
        {
            set { Templates[0].CellTemplates["Padlock"].Visible = value; }
        }

        public ImageResourceCache Icon {
            get {
                return MenuItems[0].Icon;
            }
            set {
                MenuItems[0].Icon = value;
                MenuItems[0].Update();
            }
        }

        public string Title
        {
            get {
                if (MenuItems != null) { return MenuItems[0].Title; }
                return "Title...";
            }
            set
            {
                if (MenuItems != null)
                {
                    MenuItems[0].Title = value;                   
                    MenuItems[0].Update();                    
                }
            }
        }

        public string SubTitle
        {
            get {
                if (MenuItems != null) { return MenuItems[0].SubTitle; }
                return "Subtitle...";
            }
            set
            {
                if (MenuItems != null)
                {
                    MenuItems[0].SubTitle = value;                    
                    MenuItems[0].Update();
                }
            }
        }

        public void Refresh()
        {
            MenuItems[0].Refresh();
            MenuItems[0].Update();
        }

        void MenuBarList_Changed(int menuNumber)
        {
            // E.g. if the item's Icon becomes a different object, iconList[0] no longer matches,
            // so image 0 is replaced (or appended when Load skipped a null icon) and the snapshot
            // updated; otherwise only the row is reset so text changes show.
            if (iconList[menuNumber] != MenuItems[menuNumber].Icon)
            {
                // Build the menu images
                var icon = (Bitmap)MenuItems[menuNumber].Icon;
                if (menuNumber < IconImageList.Images.Count)
                {
                    IconImageList.Images[menuNumber] = icon;
                }
                else
                {
                    IconImageList.Images.Add(icon);
                }
                iconList[menuNumber] = MenuItems[menuNumber].Icon;
            }
            MenuItems.ResetItem(menuNumber);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            //Do nothing with key input, we are only an infobar.
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            //Do nothing with key input, we are only an infobar.
        }

    }
}
