/*
 * Lets the user pick a transfer type from a list, then enter a time and choose a run date, and
 * turns the two into SelectedTransferTime. Load binds the type list to TransferTypeCol and the
 * date list, fills the time box with the current clock time and opens the type list. Enter with a
 * type selected stores SelectedTransferType and switches to the time and date view; Escape
 * switches back. SendRequest joins the chosen date and typed time and parses them, leaving the
 * result in SelectedTransferTime only on success.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.Utils;
using Renvaren.Controls.AdvancedComboBox;
using Renvaren.Controls.AdvancedList;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.Resources;
using BraneRio;

#endregion

namespace Evvinia.CEApp.Forms
{
    public partial class TransferRequestForm : JobProcessForm
    {
        #region Private Vars

        /// <summary>
        /// Assigned only by a successful SendRequest; until then it holds the DateTime default.
        /// </summary>
        private DateTime selectedTransferTime;
        private string selectedTransferType;
        private string jobNumber;
        /// <summary>
        /// Read once in Load as the type list data source, so it must be set before the form loads.
        /// </summary>
        private STypeDescriptionCollection transferTypeCol;
        /// <summary>
        /// Both formats are loaded from Translator in Load and are used together by SendRequest,
        /// which parses DateFormat followed by TimeFormat.
        /// </summary>
        private string dateFormat;
        private string timeFormat;


        #endregion

        #region Public Variables

        public DateTime SelectedTransferTime
        {
            get { return selectedTransferTime; }
            private set { selectedTransferTime = value; }
        }

        public string SelectedTransferType
        {
            get { return selectedTransferType; }
            private set { selectedTransferType = value; }
        }

        /// <summary>
        /// Publicly write-only; its only reader is the info bar subtitle set in Load, so it needs a
        /// value before the form is shown.
        /// </summary>
        public string JobNumber
        {
            private get { return jobNumber; }
            set { jobNumber = value; }
        }

        public STypeDescriptionCollection TransferTypeCol
        {
            get { return transferTypeCol; }
            set
            {
                transferTypeCol = value;
            }
        }

        private string DateFormat
        {
            get { return dateFormat; }
            set { dateFormat = value; }
        }

        private string TimeFormat
        {
            get { return timeFormat; }
            set { timeFormat = value; }
        }


        #endregion


        #region Constructors

        /// <summary>
        /// The container is created after InitializeComponent, and adding the image list to it lets
        /// Dispose release it.
        /// </summary>
        public TransferRequestForm()
        {
            InitializeComponent();
            components = new System.ComponentModel.Container();
            components.Add(imageListIcons);
        }

        #endregion

        #region IStandardTemplateUser Members

        public RowTemplate StandardTemplate { get; set; }

        #endregion

        #region Getters and Setters


        public override Control InitialContent
        {
            get { return taskProcessPanel; }
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }

        #endregion

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return new TransferRequestMenuItem();
        }

        
        /// <summary>
        /// The two-element HelpElements array built here is later overwritten in place, index 0 and
        /// 1, by ShowDisplayAsList.
        /// </summary>
        private void DefaultText()
        {
            LayoutManager.GetScreenHeader(this).Text = "TRANSFER REQUEST";

            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            
            footer.HelpText = "/bKey/b new Time";
            footer.UpDown = true;
            footer.UpDownText = "select type";
            footer.HelpElements = new string[2] { "/bENT/b", "continue" };
            footer.HelpSpacers = new int[2] { 5, 3 };
        }

        #region Event Handlers

        private void TransferRequestForm_Load(object sender, EventArgs e)
        {
            DefaultText();
            ProcessObserver.Loading(this);
            LayoutManager.GetInfoBar(this).SubTitle = string.Format(Translator.TranslateWithParent("InfoBar", "FunctionHelp", "Job Number: {0}"), JobNumber);


            // Register the various events
            EnterKey += new EventHandler(EnterHandler);
            EscapeKey += new EventHandler(EscapeKeyClicked);
            RegisterSimpleBack();

            Cursor.Current = Cursors.Default;
            cmbTransferType.DataSource = TransferTypeCol;
            cmbTransferType.DisplayMember = "LongText";
            cmbTransferType.ValueMember = "CodeID";

            // SendRequest casts the selected Value to DateTime, so the Value member of these items
            // must hold a DateTime.
            lstRunDates.DataSource = DateList.GetDatesForList(1);
            lstRunDates.DisplayMember = "Display";
            lstRunDates.ValueMember = "Value";

            TimeFormat = Translator.Translate("TimeFormat", "HHmm");
            DateFormat = Translator.Translate("DateFormat", "ddMMyyyy");

            // Replaces the designer mask; ReformatControlText depends on the mask positions lining
            // up one-to-one with the box text.
            txtTime.Mask = DateFormatting.TimeEntryMask;
            // Must run after TimeFormat is assigned above, because it formats the clock time with
            // it.
            SetCurrentDtTm();
            ShowDisplayAsList(true);
        }


        private void SetCurrentDtTm()
        {
            // With the HHmm fallback, 14:05 becomes "1405", which the masked box shows as 14:05.
            txtTime.Text = Evvinia.CEApp.Clock.Now.ToString(TimeFormat);
        }

        /// <summary>
        /// true shows type selection with the side menu disabled; false shows time and date entry
        /// with the side menu enabled.
        /// </summary>
        private void ShowDisplayAsList(bool bshow)
        {
            RHSMenu.Enabled = !bshow;
            LayoutManager.PositionSoftKeys(this);

            cmbTransferType.Visible = bshow;
            lblSelectedTransferType.Visible = !bshow;
            txtTime.Visible = !bshow;
            lblTransferTime.Visible = !bshow;
            lstRunDates.Visible = !bshow;

            

            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            if (bshow)
            {
                footer.ShowHelp = false;
                footer.UpDownText = Translator.Translate("TransferSelectType", "select type");
                
                footer.HelpElements[0] = Translator.TranslateIndexed("TransferSelectEnt", 0, "/bENT/b");
                footer.HelpElements[1] = Translator.TranslateIndexed("TransferSelectCont", 1, "Continue");
                cmbTransferType.Focus();
                cmbTransferType.DroppedDown = true;
            }
            else
            {
                footer.ShowHelp = true;
                footer.UpDownText = Translator.Translate("TransferSelectDay", "select day");
                footer.HelpElements[0] = Translator.TranslateIndexed("TransferSelectEsc", 0, "/bESC/b");
                footer.HelpElements[1] = Translator.TranslateIndexed("TransferSelectCanc", 1, "Cancel");
                txtTime.Focus();
            }
        }

        public IEnumerable<IIdentifierControl> GetIdentifierControls()
        {
            yield break;
        }

        private void EnterHandler(object sender, EventArgs e)
        {
            // While the date dropdown is open, Enter changes nothing here but is still marked
            // handled below.
            if (!lstRunDates.DroppedDown)
            {

                // A visible time box means the form is already in time and date entry mode.
                if (txtTime.Visible == true)
                {
                    HandleKey(Keys.Enter);
                }
                else if (cmbTransferType.SelectedValue != null)
                {
                    // Reached only when a type is selected; the label shows its long text while
                    // the stored value is its code.
                    STypeDescription typeDesc = (STypeDescription)(cmbTransferType.SelectedItem);
                    lblSelectedTransferType.Text = typeDesc.LongText;
                    SelectedTransferType = cmbTransferType.SelectedValue.ToString();
                    ShowDisplayAsList(false);
                }
            }
            ((KeyEventArgs)e).Handled = true;
        }

        private void EscapeKeyClicked(object sender, EventArgs e)
        {
            ShowDisplayAsList(true);
        }

        /// <summary>
        /// Example with the fallback formats: mask "00:00" and text "14:05" give "1405", the date
        /// gives eight digits, and the twelve-digit string is parsed against "ddMMyyyyHHmm". A time
        /// such as "2575" fails ParseExact, shows the message, refocuses the time box and returns
        /// false without changing SelectedTransferTime.
        /// </summary>
        public bool SendRequest()
        {
            string clockSetTime = ReformatControlText(txtTime.Mask, txtTime.Text);
            DateTime dt = (DateTime)lstRunDates.SelectedValue;
            string clockSetDate;
            clockSetDate = dt.ToString(DateFormat);

            try
            {
                DateTime newTime = DateTime.ParseExact(clockSetDate + clockSetTime, DateFormat + TimeFormat, null);

                SelectedTransferTime = newTime;
                return true;
            }
            catch (FormatException)
            {
                MessagePanel.ShowOK (Translator.Text("InvalidTime"));
                txtTime.Focus();
                return false;
            }
        }

        private void txtTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {

                // Up steps to the previous run date, staying at index 0 at the top.
                lstRunDates.SelectedIndex = lstRunDates.SelectedIndex > 0 ? lstRunDates.SelectedIndex - 1 : 0;
                e.Handled = true;
                return;
            }
            if (e.KeyCode == Keys.Down)
            {
                // Down steps to the next run date, staying on the last item at the bottom.
                lstRunDates.SelectedIndex = lstRunDates.SelectedIndex < lstRunDates.Items.Count - 1 ? lstRunDates.SelectedIndex + 1 : lstRunDates.Items.Count - 1;
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Keeps only the characters at positions where the mask holds the digit placeholder '0',
        /// dropping literals such as the colon; controlText must be at least as long as the mask.
        /// </summary>
        private string ReformatControlText(string inputMask, string controlText)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < inputMask.Length; i++)
            {
                if (inputMask[i] == (char)0x30)
                    sb.Append(controlText[i]);
            }
            return sb.ToString();
        }

        private void cmbTransferType_LostFocus(object sender, EventArgs e)
        {
            // Pulls focus back to the type list while it is shown, but not while the lock screen
            // is active so that screen can keep focus.
            if ((cmbTransferType.Visible) && (!AutoLockProcess.LockScreenActive))
                cmbTransferType.Focus();
        }


        private void TransferRequestForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Up always steps the date list here; Down does so only when the list is dropped down,
            // otherwise txtTime_KeyDown deals with it.
            if (e.KeyCode == Keys.Up ||
                (e.KeyCode == Keys.Down && lstRunDates.DroppedDown == true))
            {
                if (e.KeyCode == Keys.Up)
                {
                    if (lstRunDates.SelectedIndex > 0)
                    {
                        lstRunDates.SelectedIndex--;
                    }
                }
                else
                {
                    if (lstRunDates.SelectedIndex < lstRunDates.Items.Count - 1)
                    {
                        lstRunDates.SelectedIndex++;
                    }
                }
                e.Handled = true;
                // Focus returns to the time box so further typing edits the time.
                txtTime.Focus();
                return;
            }

            // Any other key except Enter moves focus to the time box so keystrokes land there.
            if (e.KeyCode != Keys.Enter && !txtTime.Focused)
            {
                txtTime.Focus();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The images are cleared before the container disposes the image list.
                if (imageListIcons != null)
                    imageListIcons.Images.Clear();
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
