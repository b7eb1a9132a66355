/*
 * Renders a named menu as a list of rows, each with an icon, title, subtitle, number cue and
 * padlock cell, and raises OnMenuSelected when a row is chosen. Load reads a menu once from an XML
 * file through a pluggable loader, numbers its items and stores a snapshot of each in a static
 * cache shared by all instances; later loads of the same name rebuild the items from that cache
 * through FactoryX. Each item's MenuNumber is both its row position and its image index in
 * IconImageList, and iconList keeps the icon last pushed for each index so Changed events replace
 * only images that really changed. Enter, digit keys and entering a row all go through
 * SelectCurrentMenu, which copies the active item into a MenuItemSelected and raises the event.
 */
using System;
using System.Collections.Generic;
using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using System.Drawing;
using Evvinia.NativeMethods;
using Evvinia.Resources;
using Evvinia.Utils;

namespace Evvinia.CEApp.Menu
{
    public class MenuBarList : Renvaren.Controls.AdvancedList.AdvancedList
    {
        /// <summary>
        /// Handlers receive a MenuItemSelected built from the chosen item, not the live MenuItem.
        /// </summary>
        public delegate void MenuSelectedDelegate(MenuSelectedEventArgs args);
        private MenuSelectedDelegate OnMenuSelectedEvent;

        /// <summary>
        /// The setter is private, so the payload is fixed once the args are constructed.
        /// </summary>
        public class MenuSelectedEventArgs : EventArgs
        {
            private MenuItemSelected m_menuSelected;

            public MenuSelectedEventArgs(MenuItemSelected m)
            {
                MenuItemSelected = m;
            }
            public MenuItemSelected MenuItemSelected
            {
                get {return m_menuSelected;}
                private set {m_menuSelected = value;}
            }

        }

        /// <summary>
        /// Reads the row at ActiveRowIndex, so a valid active row is needed; InfoBar sets it to -1.
        /// </summary>
        public Evvinia.CEApp.Menu.MenuItem SelectedMenuItem { 
            get { return (MenuItems[ActiveRowIndex]); } 
        }

        /// <summary>
        /// Wraps a private delegate field, which SelectCurrentMenu null-checks and invokes
        /// directly.
        /// </summary>
        public event MenuSelectedDelegate OnMenuSelected
        {
            add { OnMenuSelectedEvent += value; }
            remove { OnMenuSelectedEvent -= value; }
        }

        /// <summary>
        /// One image per menu number; the icon cell of every template binds the MenuNumber column
        /// as an index into this list.
        /// </summary>
        protected Renvaren.Controls.ImageListEx IconImageList;
        /// <summary>
        /// Holds one padlock image, drawn by the Padlock cell of each template.
        /// </summary>
        protected ImageList PadLockImageList;
        /// <summary>
        /// Icon last pushed into IconImageList at each menu number, compared with the item's
        /// current Icon in MenuBarList_Changed.
        /// </summary>
        public ImageResourceCache[] iconList;
        
        /// <summary>
        /// Static and keyed by menu name, so all instances share it; once a name has an entry, Load
        /// builds that menu from the cache and no longer reads the file until ResetCache runs.
        /// </summary>
        private static Dictionary<string, List<MenuItemSelected>> MenuCache = new Dictionary<string, List<MenuItemSelected>>();

        protected MenuItemBoundList MenuItems { get { return menuItems; } set { menuItems = value; } }
        private int selectedIdx = -1;

        public MenuBarList() : base()
        {
            // Build the menu images
            IconImageList = new Renvaren.Controls.ImageListEx();
            // Pad locks
            PadLockImageList = new ImageList();

			IconImageList.ImageSize = new System.Drawing.Size(64, 58);

            var key = (System.Drawing.Bitmap)Evvinia.Resources.MenuIcons.Overlay.Padlock;
            this.PadLockImageList.ImageSize = new System.Drawing.Size(14, 24); 

            this.PadLockImageList.Images.Add(key);
                  
            // At design time no templates are added and no Program settings are read.
            if (Evvinia.NativeMethods.Environment.DesignTime == false)
            {
                // The order fixes the template indexes: 0 normal with cue, 1 selected with cue, 2
                // normal without cue, 3 selected without cue, 4 compact. TemplateIndex 0 and
                // SelectedTemplateIndex 1 below and the 2 and 3 in OnValidateData rely on it.
                Templates.Add(MenuItemTemplateWithNumberCue);
                Templates.Add(SelectedTemplateWithNumberCue);
                Templates.Add(MenuItemTemplateWithoutNumberCue);
                Templates.Add(SelectedTemplateWithoutNumberCue);
                Templates.Add(MenuItemTemplateCompact);
                BackColor = Program.ThemeColours.ThemeStandardBackground;
            }
			
            base.ShowScrollbar = false;
            base.DelayLoad = true;
            base.FocusOnClick = true;
            base.KeyNavigation = true;
            base.GridLines = false;
            base.KeyNavigation = true;
            base.SelectedTemplateIndex = 1;
            base.TemplateIndex = 0;
            base.TouchScrolling = true;
			if (Evvinia.NativeMethods.Environment.DesignTime == false)
			{
				base.TouchSensitivity = Program.BaseConfig.TouchSensitivity;
			}
        }

        /// <summary>
        /// Clears the cache for every instance, so the next Load of any name reads its XML file
        /// again.
        /// </summary>
        public static void ResetCache()
        {
            MenuCache.Clear();
        }

        /// <summary>
        /// Builds a fresh bound list; images are appended to IconImageList in item order, so item n
        /// uses image n through its MenuNumber.
        /// </summary>
        public void Load(string filePath, string menuName)
        {
            menuItems = new MenuItemBoundList();

            List<ImageResourceCache> iconsList = new List<ImageResourceCache>();
            // The cache entry is created before the file is read, so a name with no matching Menu
            // element is cached as an empty list and later loads of it give no rows.
            if (!MenuCache.ContainsKey(menuName))
            {
                MenuCache[menuName] = new List<MenuItemSelected>();
                var r = new System.Xml.XmlTextReader(filePath);
                r.WhitespaceHandling = System.Xml.WhitespaceHandling.Significant;
                // The first Read moves onto the first node; the loop then reads node by node until
                // a Menu element whose Name attribute equals menuName, and stops there.
                r.Read();

                //Search for actual menu entry
                var found = false;
                while (r.Read() && !found)
                {
                    r.MoveToElement();
                    if (r.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (r.Name == "Menu")
                        {
                            if (r["Name"] == menuName)
                            {
                                // The Loader attribute names the IMenuLoader type that FactoryX
                                // creates, with "XmlMenuLoader" used when it is absent; the loader
                                // fills menuItems from the reader positioned on this element.
                                var loader = FactoryX.Create<IMenuLoader>(r["Loader"] ?? "XmlMenuLoader");

                                loader.LoadMenuItems(r, menuItems);

                                var number = 0;
                                foreach (var i in menuItems)
                                {
                                    i.Changed += new MenuItem.ItemChangedDelegate(MenuBarList_Changed);
                                    i.Activate();
                                    // Cues follow keypad order: positions 0 to 8 get cues 1 to 9,
                                    // position 9 gets 0, and from position 10 on the cue is -1,
                                    // e.g. an eleventh item gets -1, which OnValidateData turns
                                    // into the templates without a cue.
                                    if (number < 9)
                                    {
                                        i.NumberCue = number + 1;
                                    }
                                    else if (number == 9)
                                    {
                                        i.NumberCue = 0;
                                    }
                                    else
                                    {
                                        i.NumberCue = -1;
                                    }
                                    i.MenuNumber = number;
                                    var icon = (Bitmap)i.Icon;
                                    //not generally ideal, but menus are processed here -> ok
                                    iconsList.Add(i.Icon);
                                    IconImageList.Images.Add(icon);
                                    //Update the menu cache
                                    MenuCache[menuName].Add(new MenuItemSelected(i));

                                    number++;

                                }
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Items are recreated by type name in cached order and reuse the cached MenuNumber
                // and NumberCue, so image and row positions still line up.
                foreach (var m in MenuCache[menuName])
                {
                    var mi = FactoryX.Create<Evvinia.CEApp.Menu.MenuItem>(m.MenuItemName);
                    mi.SubMenu = m.SubMenu;
                    mi.SubMenuDynamic = m.SubMenuDynamic;
                    mi.PasswordScheme = m.PasswordScheme;
                    mi.ProcessController = m.ProcessController;
                    mi.Sentry = m.Sentry;
                    mi.NumberCue = m.NumberCue;
                    mi.MenuNumber = m.MenuNumber;
                    // Title, subtitle, icon and parameters are copied from the cache only for
                    // ConfiguredMenuItem; other item types are not given them here.
                    if (mi is Evvinia.CEApp.ConcreteMenuItems.ConfiguredMenuItem)
                    {
                        mi.Title = m.Title;
                        mi.SubTitle = m.SubTitle;
                        mi.Icon = m.Icon;
                        mi.Parameters = m.Parameters;
                    }
					
                    mi.Activate();
                    var icon = (Bitmap)mi.Icon;
                    iconsList.Add(mi.Icon);
                    IconImageList.Images.Add(icon);

                    mi.Changed += new MenuItem.ItemChangedDelegate(MenuBarList_Changed);
                    MenuItems.Add(mi);
                }
            }
            
            // Icons lined up by menu number, used by MenuBarList_Changed to detect a changed icon.
            iconList = iconsList.ToArray();
            
            // DataSource is cleared before the new list is assigned so the control drops rows from
            // any earlier binding.
            DataSource = null;
            DataSource = MenuItems;
        }

        /// <summary>
        /// Called by an item's Changed event with its MenuNumber. If the item's Icon is a different
        /// object from the one in iconList, image menuNumber is overwritten and the record updated;
        /// either way ResetItem makes the bound row redraw. Unlike InfoBar's version it overwrites
        /// in place, so an image must already sit at that index, as Load adds one per item.
        /// </summary>
        private void MenuBarList_Changed(int menuNumber)
        {
            if (iconList[menuNumber] != MenuItems[menuNumber].Icon)
            {
                // Build the menu images
                var icon = (Bitmap)MenuItems[menuNumber].Icon;
                IconImageList.Images[menuNumber] = icon;
                iconList[menuNumber] = MenuItems[menuNumber].Icon;
            }
            MenuItems.ResetItem(menuNumber);
        }

	    /// <summary>
	    /// Items are deactivated and unsubscribed so they no longer call back into this list;
	    /// removing with a new delegate instance works because delegates compare by target and
	    /// method.
	    /// </summary>
	    protected override void Dispose(bool disposing)
	    {
            if (disposing)
            {
                if (MenuItems != null)
                {
                    for (int i = 0; i < MenuItems.Count; ++i)
                    {
                        MenuItems[i].DeActivate();
                        MenuItems[i].Changed -= new MenuItem.ItemChangedDelegate(MenuBarList_Changed);
                    }
                }
            }

            base.Dispose(disposing);
	    }

	    /// <summary>
	    /// Builds a new template on each read, so the getters below and InfoBar can change their
	    /// copy without touching another. In the 36-pixel row the title spans y 2 to 20 and the
	    /// subtitle y 20 to 32, both from x 54, right of the icon at x 15.
	    /// </summary>
	    protected RowTemplate MenuItemTemplateWithNumberCue
        {
            get
            {
                RowTemplate MenuItemTemplate;
                TextCell titleText;
                TextCell subTitleText;
                ImageCell iconText;
                TextCell numberCueText;
                ImageCell keyIcon;

                MenuItemTemplate = new RowTemplate();
                MenuItemTemplate.Name = "MenuItemTemplate";
                MenuItemTemplate.Height = 36;
                MenuItemTemplate.BackColor = Color.White;
                // 
                // titleText
                // 
                titleText = new TextCell();
                titleText.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
                titleText.TextFont = new Font("Tahoma",
                                              11F,
                                              FontStyle.Bold);
                titleText.Name = "Title";
                titleText.Bounds = new System.Drawing.Rectangle(54, 2, -1, 18);
                titleText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                titleText.CellSource.ColumnName = "Title";
                // 
                // subTitleText
                // 
                subTitleText = new TextCell();
                subTitleText.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                subTitleText.TextFont = new Font("Tahoma",
                                              8F,
                                              FontStyle.Regular);
                subTitleText.ForeColor = Program.ThemeColours.MenuItemHelp;
                subTitleText.Name = "SubTitle";
                subTitleText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                subTitleText.CellSource.ColumnName = "SubTitle";
                subTitleText.Bounds = new System.Drawing.Rectangle(54, 20, -1, 12);
                // 
                // iconText
                // 
                iconText = new ImageCell();
                iconText.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                iconText.AutoHeight = true;
                iconText.AutoResize = true;
                iconText.AutoTransparent = true;
                // The image index comes from the row's MenuNumber column, tying each row to the
                // image Load added at that position.
                iconText.ImageList = IconImageList;
                iconText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                iconText.CellSource.ColumnName = "MenuNumber";
                iconText.Name = "MenuNumber";
                iconText.Bounds = new System.Drawing.Rectangle(15, 1, 29, 32);
                // 
                // numberCueText
                // 
                numberCueText = new TextCell();
                numberCueText.Alignment = Renvaren.Controls.AdvancedList.Alignment.BottomLeft;
                numberCueText.Bounds = new System.Drawing.Rectangle(0, 0, 16, 16);
                numberCueText.Name = "NumberCue";
                numberCueText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                numberCueText.CellSource.ColumnName = "NumberCue";
                numberCueText.TextFont = new Font("Tahoma",
                                              8.25F,
                                              FontStyle.Bold);
                //
                //  icon cell
                // 
                keyIcon = new ImageCell();
                keyIcon.Name = "Padlock";
                keyIcon.Bounds = new System.Drawing.Rectangle(41, 22, 7, 12);
                keyIcon.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                keyIcon.AutoHeight = true;
                keyIcon.AutoResize = true;
                keyIcon.AutoTransparent = true;
                // Draws from the one-image padlock list, bound to the item's Padlock column.
                keyIcon.ImageList = PadLockImageList;
                keyIcon.BackColor = Program.ThemeColours.ThemeStandardTransparent;
                keyIcon.ForeColor = Program.ThemeColours.ThemeStandardTransparent;
                keyIcon.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;

                keyIcon.CellSource.ColumnName = "Padlock";
                //
                //MenuItemTemplate
                //
                MenuItemTemplate.CellTemplates.Add(titleText);
                MenuItemTemplate.CellTemplates.Add(subTitleText);
                MenuItemTemplate.CellTemplates.Add(iconText);
                MenuItemTemplate.CellTemplates.Add(numberCueText);
                MenuItemTemplate.CellTemplates.Add(keyIcon);
                
                return MenuItemTemplate;
            }
	    }

        protected RowTemplate MenuItemTemplateWithoutNumberCue
        {
            get
            {
                var template = MenuItemTemplateWithNumberCue;
                // Same layout with the cue cell hidden, used for items whose cue is -1.
                template["NumberCue"].Visible = false;
                return template;
            }
        }

        protected RowTemplate SelectedTemplateWithNumberCue
        {
            get
            {
                // Starts from a fresh copy of the normal layout, then adds a second SubTitle cell
                // with the same bounds but the selected help colour.
                var selected = MenuItemTemplateWithNumberCue;

                selected.BackColor = Program.ThemeColours.ThemeStandardTransparent;
                
                selected.GradientBackColor = Program.ThemeColours.MenuHighlightGradient;
                //
                //MenuItemTemplate
                //
                var subTitleText = new TextCell();
                subTitleText.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                subTitleText.TextFont = new Font("Tahoma",
                                              8F,
                                              FontStyle.Regular);
                subTitleText.ForeColor = Program.ThemeColours.MenuItemHelpSelected;
                subTitleText.Name = "SubTitle";
                subTitleText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                subTitleText.CellSource.ColumnName = "SubTitle";
                subTitleText.Bounds = new System.Drawing.Rectangle(54, 20, -1, 12);
                selected.CellTemplates.Add(subTitleText);
                return selected;
            }
        }

        protected RowTemplate SelectedTemplateWithoutNumberCue
        {
            get
            {
                var selected = MenuItemTemplateWithoutNumberCue;
                
                selected.BackColor = Program.ThemeColours.ThemeStandardTransparent;
                
                selected.GradientBackColor = Program.ThemeColours.MenuHighlightGradient;
                //
                //MenuItemTemplate
                //
                var subTitleText = new TextCell();
                subTitleText.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                subTitleText.TextFont = new Font("Tahoma",
                                                 8F,
                                                 FontStyle.Regular);
                subTitleText.ForeColor = Program.ThemeColours.MenuItemHelpSelected;
                subTitleText.Name = "SubTitle";
                subTitleText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                subTitleText.CellSource.ColumnName = "SubTitle";
                subTitleText.Bounds = new System.Drawing.Rectangle(54, 20, -1, 12);
                selected.CellTemplates.Add(subTitleText);

                return selected;
            }
        }

        /// <summary>
        /// Same cells as the cue layout, squeezed: title 14 high, subtitle at y 16 and 10 high, cue
        /// 12 high, padlock at y 16; the row stays 36 high. It becomes template 4, which no code
        /// here selects.
        /// </summary>
        protected RowTemplate MenuItemTemplateCompact
        {
            get 
            {
                var MenuItemTemplate = new RowTemplate();
                var titleText = new TextCell();
                var subTitleText = new TextCell();
                var iconText = new ImageCell();
                var numberCueText = new TextCell();
                var keyIcon = new ImageCell();

                MenuItemTemplate.Name = "MenuItemTemplate";
                MenuItemTemplate.Height = 36;
                MenuItemTemplate.BackColor = Color.White;
                titleText.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
                titleText.TextFont = new Font("Tahoma",
                                              11F,
                                              FontStyle.Bold);
                titleText.Name = "Title";
                titleText.Bounds = new System.Drawing.Rectangle(54, 2, -1, 14);
                titleText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                titleText.CellSource.ColumnName = "Title";
                // 
                // subTitleText
                // 
                subTitleText.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                subTitleText.TextFont = new Font("Tahoma",
                                              8F,
                                              FontStyle.Regular);
                subTitleText.ForeColor = Program.ThemeColours.MenuItemHelp;
                subTitleText.Name = "SubTitle";
                subTitleText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                subTitleText.CellSource.ColumnName = "SubTitle";
                subTitleText.Bounds = new System.Drawing.Rectangle(54, 16, -1, 10);
                // 
                // iconText
                // 
                iconText.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                iconText.AutoHeight = true;
                iconText.AutoResize = true;
                iconText.AutoTransparent = true;
                iconText.ImageList = IconImageList;
                iconText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                iconText.CellSource.ColumnName = "MenuNumber";
                iconText.Name = "MenuNumber";
                iconText.Bounds = new System.Drawing.Rectangle(15, 0, 29, 32);
                // 
                // numberCueText
                // 
                numberCueText.Alignment = Renvaren.Controls.AdvancedList.Alignment.BottomLeft;
                numberCueText.Bounds = new System.Drawing.Rectangle(0, 0, 16, 12);
                numberCueText.Name = "NumberCue";
                numberCueText.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                numberCueText.CellSource.ColumnName = "NumberCue";
                numberCueText.TextFont = new Font("Tahoma",
                                              8.25F,
                                              FontStyle.Bold);
                //
                //  icon cell
                // 
                keyIcon.Name = "Padlock";
                keyIcon.Bounds = new System.Drawing.Rectangle(41, 16, 7, 10);
                keyIcon.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopLeft;
                keyIcon.AutoHeight = true;
                keyIcon.AutoResize = true;
                keyIcon.AutoTransparent = true;
                keyIcon.ImageList = PadLockImageList;
                keyIcon.BackColor = Program.ThemeColours.ThemeStandardTransparent;
                keyIcon.ForeColor = Program.ThemeColours.ThemeStandardTransparent;
                keyIcon.CellSource.SourceType = global::Renvaren.Controls.AdvancedList.CellSourceType.DataBinding;
                
                keyIcon.CellSource.ColumnName = "Padlock";
                //
                //MenuItemTemplate
                //
                MenuItemTemplate.CellTemplates.Add(titleText);
                MenuItemTemplate.CellTemplates.Add(subTitleText);
                MenuItemTemplate.CellTemplates.Add(iconText);
                MenuItemTemplate.CellTemplates.Add(numberCueText);
                MenuItemTemplate.CellTemplates.Add(keyIcon);
                
                return MenuItemTemplate;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.DataRows.Clear();
            this.Name = "MenuBarList";
            this.LostFocus += new System.EventHandler(this.MenuBarList_LostFocus);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// keyHandled marks that the last key-down was acted on so its key-up is swallowed;
        /// keyDownStackCount drops key-downs while positive; handledKey is the key compared at
        /// key-up to decide on the warning sound.
        /// </summary>
        bool keyHandled = false;
        int keyDownStackCount = 0;
        Keys handledKey;
        private MenuItemBoundList menuItems;
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter or a digit raises the counter, so repeated key-downs are dropped until a
            // key-up arriving with keyHandled false lowers it again.
            if (keyDownStackCount > 0) return;
            handledKey = e.KeyCode;
            //If there are dubplicate key events, ignore them.
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:
                    keyHandled = true;
                    e.Handled = true;
                    keyDownStackCount++;
                    SelectCurrentMenu();
                    break;
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                    keyHandled = true;
                    e.Handled = true;
                    keyDownStackCount++;
                    // HotKeyIndexer turns the digit key into a row index; SelectMenu returns early
                    // when it is past the last row.
                    SelectMenu(HotKeyIndexer.HotKeyToIndex(e.KeyCode));
                    break;
            }
        }

        private void SelectMenu(int i)
        {
            // An index past the end clears keyHandled, so the key-up takes the unhandled path and
            // plays the warning, e.g. a digit mapping to index 5 in a 3-item menu.
            if (i > MenuItems.Count - 1)
            {
                keyHandled = false;
                return;
            }
            ActiveRowIndex = i;
            // Pumps pending window messages so the new active row is processed before
            // SelectCurrentMenu raises the event.
            Application.DoEvents();
            SelectCurrentMenu();
        }

        /// <summary>
        /// Does nothing without handlers or with an empty list; otherwise copies the active item's
        /// fields into a new MenuItemSelected and raises OnMenuSelected with it.
        /// </summary>
        private void SelectCurrentMenu()
        {
            if (OnMenuSelectedEvent != null && MenuItems.Count > 0)
            {
                Application.DoEvents();
                MenuItemSelected m = new MenuItemSelected();
                MenuItem source = MenuItems[ActiveRowIndex];
                m.MenuItemName = source.Name;
                m.MenuNumber = source.MenuNumber;
                m.PasswordScheme = source.PasswordScheme;
                m.ProcessController = source.ProcessController;
                m.Parameters = source.Parameters;
                m.Sentry = source.Sentry;
                m.SubMenu = source.SubMenu;
                m.SubMenuDynamic = source.SubMenuDynamic;
                m.Icon = source.Icon;
                m.Title = source.Title;

                OnMenuSelectedEvent(new MenuSelectedEventArgs(m));
            }
        }

        /// <summary>
        /// Lets other code raise the selection for the current active row, as Enter does.
        /// </summary>
        public void ExternalSelect()
        {
            SelectCurrentMenu();
        }

        protected override void OnClick(EventArgs e)
        {
            selectedIdx = ActiveRowIndex;
            base.OnClick(e);
        }

        /// <summary>
        /// Each row the list reports as entered also raises OnMenuSelected, alongside Enter and
        /// digit keys.
        /// </summary>
        protected override void OnRowEntered(Renvaren.Controls.AdvancedList.RowEnteredEventArgs e)
        {
            base.OnRowEntered(e);
            SelectCurrentMenu();
        }

        /// <summary>
        /// A key-up after a handled key-down only records the key and clears keyHandled, leaving
        /// the counter as is. E.g. after Enter is handled the counter is still 1, so the next
        /// key-down is dropped and its key-up lowers the counter to 0.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (keyHandled)
            {
                handledKey = e.KeyCode;
                keyHandled = false;
                return;
            }
            keyDownStackCount--;
            //If there are duplicate key events, ignore them

            base.OnKeyUp(e);

            // Back, the phone keys, Up, Down and F21 never sound a warning.
            if (e.KeyCode == AppKeys.BackKeyValue ||
                e.KeyCode == AppKeys.GreenPhoneKeyValue ||
                e.KeyCode == AppKeys.RedPhoneKeyValue ||
                e.KeyCode == Keys.Up ||
                e.KeyCode == Keys.Down ||
                e.KeyCode == Keys.F21)
            {
                return;
            }

            // Any other key whose key-down was not acted on plays the minor warning, e.g. Left
            // pressed on the menu.
            if (e.KeyCode == handledKey)
            {
                AppSounds.MinorWarning.Emit();
            }
        }

        /// <summary>
        /// Runs as each row is bound: items with cue -1 switch to templates 2 and 3, which hide the
        /// cue; e.g. in a 12-item menu rows 10 and 11.
        /// </summary>
        protected override void OnValidateData(Renvaren.Controls.AdvancedList.ValidateDataArgs e)
        {
            base.OnValidateData(e);
            if (MenuItems[e.InsertIndex].NumberCue == -1)
            {
                e.DataRow.TemplateIndex = 2;
                e.DataRow.SelectedTemplateIndex = 3;
            }
        }

        private void MenuBarList_LostFocus(object sender, EventArgs e)
        {

        }
    }
}
