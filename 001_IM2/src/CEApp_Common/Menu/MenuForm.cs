/*
 * Menu screens that list the items of one section of IM2-Menus.xml and report the user's choice to
 * the process flow. The base constructor sets XmlSection to the form's runtime type name. Subclass
 * constructors run afterwards, so they can replace the title or the section. DynamicMenu takes
 * both from the controller's selected item instead. The list is loaded only in the Load handler,
 * so values set before the form is shown take effect. Choosing an item stores it in
 * SelectedMenuItem, calls ProcessObserver.Update and then Next(0). Going back calls Next(1),
 * except in MainMenu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;

namespace Evvinia.CEApp.Menu
{
    public class MenuForm : LayoutBaseForm
    {
        /// <summary>Result index when a menu item is chosen (Next(0)).</summary>
        public const int ActionSelected = 0;
        /// <summary>Result index when the menu is left (Next(1)).</summary>
        public new const int Back = 1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private MenuBarList menuBarList1;

        /// <summary>
        /// Name of the section read from IM2-Menus.xml when the form loads; it defaults to the
        /// form's Name.
        /// </summary>
        private string _xmlSection;
        private string _menuTitle;
        private bool _directBackOption = false;
        /// <summary>
        /// Row index that is made active when the list loads; 0 is the first row.
        /// </summary>
        int _defaultSelectedRow = 0;
        MenuItemSelected _selectedMenuItem;

        /// <summary>
        /// Fallback text source under the key "MenuForm". The form's own Translator is asked first,
        /// and this one only supplies its default text.
        /// </summary>
        private readonly ITranslator baseTranslator = TranslatorFactory.ForName("MenuForm");

        public MenuForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // With no further change, a SettingsMenu reads the "SettingsMenu" section.
            this.Name = GetType().Name;
            //special check for DynamicMenu
            if (this is DynamicMenu)
            {
                // Reads the static field "SelectedDynamicMenu" declared on the base type of the
                // menu controller's runtime class. That item's SubMenu becomes the form name, and
                // therefore the xml section, and its upper-cased Title becomes the header.
                MenuItemSelected selected = Program.MenuController.GetType().BaseType.GetField(
                    "SelectedDynamicMenu").GetValue(null) as MenuItemSelected;
                this.Name = selected.SubMenu;
				MenuTitle = selected.Title.ToUpper();
            }

            // This runs before subclass constructor bodies, so MainMenu's own XmlSection
            // assignment replaces it.
            XmlSection = Name;
			// Routes the hardware back key through the virtual OnBack, so MainMenu's override also
			// applies to the key.
			BackKey += OnBack;
        }


        public string XmlSection
        {
            get { return _xmlSection; }
            set { _xmlSection = value; }
        }

        public string MenuTitle
        {
            get { return _menuTitle; }
            set { _menuTitle = value; }
        }

        public bool DirectBackOption
        {
            get { return _directBackOption; }
            set { _directBackOption = value; }
        }

        private void MenuForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);


            if(DirectBackOption)
            {
                // Soft keys are positioned only in direct-back mode, where the left key is a plain
                // Back key.
                LayoutManager.PositionSoftKeys(this);
            }

            panel1.BackColor = Program.ThemeColours.BaseFormBackColor;

            menuBarList1.KeyNavigation = true;
            // Loading happens at form load rather than in the constructor, so XmlSection reflects
            // any change made before the form is shown.
            menuBarList1.Load(System.IO.Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Menus.xml"), XmlSection);

            var screenHeader = LayoutManager.GetScreenHeader(this);
            screenHeader.AllowMixedCase = true;
            // MenuTitle serves as both the translation key and the fallback text. For example,
            // "SETTINGS" is shown as is when the form's translator has no "SETTINGS" entry.
            screenHeader.Text = this.Translator.Translate(MenuTitle, MenuTitle);


            var screenFooter = LayoutManager.GetScreenFooter(this);
            screenFooter.UpDown = true;
            screenFooter.UpDownText = baseTranslator.TextWithDefault("UpDownText", "move");
            screenFooter.HelpMargin = 10f;
            screenFooter.HelpText = baseTranslator.TextWithDefault("HelpText", "/bENT/b select option");
            screenFooter.ShowHelp = true;

            // The handler is attached here at load, not in the constructor.
            menuBarList1.OnMenuSelected += new MenuBarList.MenuSelectedDelegate(menuBarList1_OnMenuSelected);
            // DefaultSelectedRow must be set before the form loads to have any effect.
            menuBarList1.ActiveRowIndex = DefaultSelectedRow;
            menuBarList1.Focus();

            Program.Inactivity.Enabled = true;
        }

        public override Control InitialContent
        {
            get { return this.panel1; }
        }

        public override bool UsesInfoBar
        {
            get { return false; }
        }

        #region SoftKeys

        /// <summary>
        /// In direct-back mode the left key calls OnBack at once. Otherwise it opens
        /// LeftSoftKeyMenu, whose only entry is a Back key that also calls OnBack. Each label tries
        /// the form's translator first, then baseTranslator, then the literal text.
        /// </summary>
        public override SoftKey LeftSoftKeyAction
        {
            get
            {
                if(DirectBackOption)
                {
                    return new SoftKey(Translator.Translate("LeftSoftKeyBackText", baseTranslator.Translate("LeftSoftKeyBackText", "Back")), OnBack);
                }
                else
                {
                    return new SoftKey(Translator.Translate("LeftSoftKeyMenuText", baseTranslator.Translate("LeftSoftKeyMenuText", "Menu")), LeftSoftKeyMenu);
                }
            }
        }

        private System.Collections.Generic.IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                return new[]
                        {
                            new SoftKey( Translator.Translate("MenuBackText", baseTranslator.Translate("MenuBackText", "Back")), OnBack )
                        };
            }
        }

        public override SoftKey RightSoftKeyAction
        {
            get
            {
                // Select hands off to the list control's ExternalSelect instead of setting
                // SelectedMenuItem itself.
                return new SoftKey(Translator.Translate("RightSoftKeyText", baseTranslator.Translate("RightSoftKeyText", "Select")), OnSelect );
            }
        }
        #endregion // SoftKeys

		public int DefaultSelectedRow
        {
            get { return _defaultSelectedRow; }
            set { _defaultSelectedRow = value; }
        }

        /// <summary>
        /// The selected menu item...
        /// </summary>
        public MenuItemSelected SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set { _selectedMenuItem = value; }
        }

        #region UI Handlers

        void menuBarList1_OnMenuSelected(MenuBarList.MenuSelectedEventArgs args)
        {
            // The item is stored before ProcessObserver.Update so that the observer can read
            // SelectedMenuItem; Next(0) matches ActionSelected.
            SelectedMenuItem = args.MenuItemSelected;
            ProcessObserver.Update(this);
            Next(0);
        }

        private void OnSelect(object sender, System.EventArgs e)
        {
            menuBarList1.ExternalSelect();
        }

        protected virtual void OnBack(object sender, System.EventArgs e)
        {
            // Next(1) matches Back.
            Next(1);
        }
        #endregion //UI Handlers

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuBarList1 = new Evvinia.CEApp.Menu.MenuBarList();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.Maroon;
            this.panel1.Controls.Add(this.menuBarList1);
            this.panel1.Location = new System.Drawing.Point(0, 20);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 219);
            //
            // menuBarList1
            //
            this.menuBarList1.AutoSelectRow = true;
            this.menuBarList1.BackColor = System.Drawing.Color.White;
            this.menuBarList1.DelayLoad = true;
            this.menuBarList1.FocusOnClick = true;
            this.menuBarList1.GridLines = false;
            this.menuBarList1.KeyNavigation = true;
            this.menuBarList1.Location = new System.Drawing.Point(2, 2);
            this.menuBarList1.Name = "menuBarList1";
            this.menuBarList1.ScrollbarSmallChange = 16;
            this.menuBarList1.SelectedTemplateIndex = 1;
            this.menuBarList1.ShowScrollbar = false;
            this.menuBarList1.Size = new System.Drawing.Size(236, 215);
            this.menuBarList1.TabIndex = 0;
            this.menuBarList1.ToolTipAllCell = false;
            this.menuBarList1.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.menuBarList1.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.menuBarList1.TouchScrolling = true;
            //
            // MenuForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuForm";
            this.Text = "IM2";
            this.Load += new System.EventHandler(this.MenuForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Subclasses menuForm for those special cases where we might want to do something different based upon the
    /// launched menu, particularly in the Inactivity class...
    /// </summary>
    public class MainMenu : MenuForm
    {
        public MainMenu()
        {
            // A fixed title and the "MainMenu" section replace the values the base constructor
            // derived from the type name.
            this.MenuTitle = "MAIN MENU";
            this.XmlSection = "MainMenu";
        }

        public override SoftKey LeftSoftKeyAction
        {
            get
            {
                // The left key's label and action come from the entry point, with OnLeftSelect as
                // the handler.
                return Program.AppEntryPoint.MainMenuSoftKey(OnLeftSelect);
            }
        }

        protected override void OnBack(object sender, EventArgs e)
        {
            // Main Menu is a home screen, so this is the default.
            AppSounds.MinorWarning.Emit();
        }

        private void OnLeftSelect( object sender, EventArgs e )
        {
            this.SelectedMenuItem = Program.AppEntryPoint.MainMenuSoftKeyInfo();
            // The flow advances with Next(0) only when the entry point supplies an item; for null,
            // the press does nothing.
            if (this.SelectedMenuItem != null )
            {
                ProcessObserver.Update(this);
                Next(0);
            }
        }
    }

    public class UserActivitiesMenu : MenuForm
    {
        public UserActivitiesMenu()
        {
            // Builds the header from the user strategy's format string with the current user
            // context's description as its argument.
            this.MenuTitle = String.Format(Processes.UserActivity.UserStrategy.HeaderTextFormat, 
                Processes.UserActivity.UserStrategy.CurrentUserContext.ContextDescription);
        }
    }

    public class SettingsMenu : MenuForm
    {
        public SettingsMenu()
        {
            this.MenuTitle = "SETTINGS";
        }
    }

    public class AdvancedSettingsMenu : MenuForm
    {
        public AdvancedSettingsMenu()
        {
            this.MenuTitle = "ADVANCED SETTINGS";
        }
    }

    public class BluetoothMenu : MenuForm
    {
        public BluetoothMenu()
        {
            this.MenuTitle = "BLUETOOTH DEVICES";
        }
    }

    public class DynamicMenu : MenuForm
    {
        /// <summary>
        /// Its name and title are set by the DynamicMenu check in the base constructor.
        /// </summary>
        public DynamicMenu()
        {
        }
    }
}
