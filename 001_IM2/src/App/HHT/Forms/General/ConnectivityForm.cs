/*
 * Lets the user choose one of three communications profiles from a combo box while a list below
 * shows WIFI, mobile and Bluetooth status. On load the form fills the combo with texts from
 * ConnectivityFmtProv, preselects the entry matching CommsProfile.CurrentProfile, builds the
 * status list and starts a two-second timer that rebuilds it; changing the selection rebuilds it
 * too. Confirm maps the selected index back to a profile name in SelectedProfile, stops the timer
 * and calls Next, while Back stops the timer and calls Back. The format provider is created in the
 * load handler, so every list-building call depends on Load having run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvaren.Controls.AdvancedList;
using System.Collections;
using Renvaren.Controls.AdvancedComboBox;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.FormatProviders;


namespace Evvinia.CEApp.Forms
{
    public partial class ConnectivityForm : TaskProcessForm
    {
        /// <summary>
        /// Stays null until ConnectivityForm_Load; PopulateList and UpdateRadioData both pass it to
        /// string.Format.
        /// </summary>
        ConnectivityFmtProv fmt = null;
        public ConnectivityForm()
        {
            InitializeComponent();

            // The field starts null and InitializeComponent never sets it, so the container is
            // made here to let Dispose also dispose the timer.
            this.components = new System.ComponentModel.Container();
            this.components.Add(tmrData);
      
            //Themed
            selectedTemplate.GradientBackColor = Program.ThemeColours.StandardComboBoxGradientBackGround;
            // These theme colours overwrite the values InitializeComponent set, so they must come
            // after it.
            rowData.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
            lstRadioData.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
            radioDataNameCell.ForeColor = Program.ThemeColours.ConnectivtyDeviceText;
            radioDataStatusCell.ForeColor = Program.ThemeColours.ConnectivtyStatusText;

            // The hardware back key uses the same handler as the Back soft key, so the timer is
            // stopped either way.
            this.BackKey += new EventHandler(menuBack_Click);
        }

        public override Control InitialContent
        {
            get
            {
                return panelConnectivity;
            }
        }

        /// <summary>
        /// Pressing Menu itself only plays a sound; its entries come from LeftSoftKeyMenu.
        /// </summary>
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, new EventHandler(menuMenu_Click), true);
            }
        }

        /// <summary>
        /// An iterator with a single entry, Back.
        /// </summary>
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(this.menuBack_Click), true);

            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Confirm", new EventHandler(this.menuConfirm_Click), true);
            }
        }

        public override bool UsesInfoBar
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Order matters: fmt is created before PopulateList and UpdateRadioData use it, and the
        /// timer starts only after the first list has been built.
        /// </summary>
        private void ConnectivityForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            LayoutManager.GetScreenHeader(this).Text = this.Translator.Translate("ScreenHeader", "CHANGE PROFILE");
            LayoutBase.IScreenFooter csf = LayoutManager.GetScreenFooter(this);

            csf.UpDown = true;
            csf.UpDownText = this.Translator.Translate("Footer_UpDownText", "move");
            csf.HelpMargin = 10;
            csf.HelpText = this.Translator.Translate("Footer_HelpText", "ENT show list");
            csf.ShowHelp = true;

            fmt = new ConnectivityFmtProv();

            ProcessObserver.Loading(this);

            PopulateList();

            // rowHeader is the second template, at index 1, added to lstRadioData.Templates in the
            // designer.
            lstRadioData.HeaderRow = new HeaderRow(1, new string[] { Translator.TextWithDefault("HeaderSetting","SETTING"), Translator.TextWithDefault("HeaderStatus", "STATUS")});

            UpdateRadioData();
            // Ticks every 2000 ms until Confirm or Back turns it off.
            tmrData.Enabled = true;
            // cmbProfiles_LostFocus then keeps focus here while the lock screen is not shown.
            cmbProfiles.Focus();


            Cursor.Current = Cursors.Default;



        }

        /// <summary>
        /// Template indexes follow the designer order of cmbProfiles.Templates: 0 is
        /// normalTemplete, 1 is selectedTemplate.
        /// </summary>
        private ListItem CreateItem(string s)
        {

            ListItem li = new ListItem();
            li.StringData = new string[] { s };
            li.TemplateIndex = 0;
            li.SelectedTemplateIndex = 1;

            return li;
        }

        /// <summary>
        /// Items are appended without clearing, so this runs once, from Load. Their order must
        /// match the index switch in ConfirmPressed; each text is chosen by ConnectivityFmtProv
        /// from the format name, and the argument is empty.
        /// </summary>
        private void PopulateList()
        {
            cmbProfiles.BeginUpdate();

            cmbProfiles.Items.Add(CreateItem(string.Format(fmt, "{0:internal}", "")));
            cmbProfiles.Items.Add(CreateItem(string.Format(fmt, "{0:external}", "")));
            cmbProfiles.Items.Add(CreateItem(string.Format(fmt, "{0:flight}", "")));

            cmbProfiles.EndUpdate();


            int i = 0;
            // A null or unrecognised profile (the match is case-sensitive) leaves i at 0, which
            // selects the first entry.
            switch (CommsProfile.CurrentProfile)
            {
                case "Internal":
                    i = 0; break;
                case "External":
                    i = 1; break;
                case "Flight":
                    i = 2; break;

            }

            cmbProfiles.SelectedIndex = i;
        }

        /// <summary>
        /// Rebuilds all three rows on every call and rebinds them, so each timer tick shows fresh
        /// values from the provider.
        /// </summary>
        private void UpdateRadioData()
        {
            List<ListSetting> listItems = new List<ListSetting>();

            string wifi = Translator.TextWithDefault("WIFI", "WIFI");
            string mobile = Translator.TextWithDefault("Mobile", "Mobile");
            string bluetooth = Translator.TextWithDefault("Bluetooth", "Bluetooth");

            string mobilestatus = "";

            listItems.Add(new ListSetting(wifi, string.Format(fmt, "{0:wifistatus}", "")));

            mobilestatus = string.Format(fmt, "{0:mobileoperator}", "");
            // With an empty operator the row reads just "Mobile"; an operator text of "NetA" makes
            // it "Mobile (NetA)".
            if (mobilestatus == string.Empty)
            {
                listItems.Add(new ListSetting(mobile, string.Format(fmt, "{0:mobilestatus}", "")));
            }
            else
            {
                listItems.Add(new ListSetting(mobile + " (" + mobilestatus + ")", string.Format(fmt, "{0:mobilestatus}", "")));
            }

            listItems.Add(new ListSetting(bluetooth, string.Format(fmt, "{0:bluetoothstatus}", "")));


            lstRadioData.DataSource = null;
            lstRadioData.DataSource = listItems;

        }

        /// <summary>
        /// Null until Confirm, and left unchanged if the combo index is outside 0 to 2.
        /// </summary>
        string profile = null;

        public string SelectedProfile
        {
            get { return profile; }
            set { profile = value; }
        }
        private void menuConfirm_Click(object sender, EventArgs e)
        {
            ConfirmPressed();

        }

        /// <summary>
        /// SelectedProfile is set before Next and ProcessObserver.Update run, and the timer is
        /// stopped first so no refresh runs after leaving.
        /// </summary>
        private void ConfirmPressed()
        {
            switch (cmbProfiles.SelectedIndex)
            {
                case 0:
                    SelectedProfile = "Internal"; break;
                case 1:
                    SelectedProfile = "External"; break;
                case 2:
                    SelectedProfile = "Flight"; break;

            }

            tmrData.Enabled = false;

            Next();

            ProcessObserver.Update(this);
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            tmrData.Enabled = false;
            Back();
        }

        private void cmbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRadioData();
        }

        private void tmrData_Tick(object sender, EventArgs e)
        {
            UpdateRadioData();
        }

        /// <summary>
        /// Only gives audible feedback.
        /// </summary>
        private void menuMenu_Click(object sender, EventArgs e)
        {
            AppSounds.UserAction.Emit();
        }

        private void cmbProfiles_LostFocus(object sender, EventArgs e)
        {

            // While the lock screen is active the combo may lose focus; otherwise focus is pulled
            // back at once.
            if (!AutoLockProcess.LockScreenActive)
            {
                cmbProfiles.Focus();
            }
        }


        /// <summary>
        /// components holds only the timer, added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            if (disposing && (cmbProfiles != null)) cmbProfiles.DataSource = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// One row of the status list: a setting name and its status text.
        /// </summary>
        public class ListSetting
        {
            string setting;
            public string Setting
            {
                get { return setting; }
                set { setting = value; }
            }
            string status;
            public string Status
            {
                get { return status; }
                set { status = value; }
            }

            public ListSetting(string setting, string status)
            {
                this.Setting = setting;
                this.Status = status;

            }

        }

    }
}
