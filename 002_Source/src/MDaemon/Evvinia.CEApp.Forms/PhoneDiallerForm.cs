/*
 * Shows a list of phone numbers, with an optional free-entry box, and dials the chosen one through
 * the Windows Mobile phone API. DataCollection must be assigned before the form loads, because
 * Load sorts it and binds it to the list. Up and Down move the highlight. Enter or the Dial soft
 * key dials typed digits first, otherwise the highlighted row, and asks for confirmation on
 * emergency-only numbers. Subclasses hook ReadyToDial, raised once on the layout panel's first
 * paint, and may override PhoneState_Changed, which two system state watchers call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.WindowsMobile.Telephony;
using Renvaren.Controls.AdvancedList;
using Microsoft.WindowsMobile.Status;

using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp;
using Evvinia.Controls;
using Evvinia.Utils;

using IM2.MAIN;

namespace Evvinia.CEApp.Forms
{
    public class PhoneDiallerForm : LayoutBaseForm
    {
        private SystemState phoneConnectingState;
        private SystemState phoneConnectedState;

        /// <summary>
        /// Set on the first raise of ReadyToDial so that later repaints never raise it again.
        /// </summary>
        private bool readyToDialRaised;
        public event EventHandler ReadyToDial;

        #region Windows Form Designer generated code

        IContainer components;
        private Panel panelLayout;
        private AdvancedList lstPhoneNumbers;
        private Renvaren.Controls.MaskedTextBox.MaskedTextBox txtDialler;

        private RowTemplate rowData;
        private TextCell cellName;
        private TextCell cellNumber;

        private RowTemplate rowHeader;
        private TextCell hdr1;
        private TextCell hdr2;

        private RowTemplate rowSelected;
        private TextCell cellNameSelected;
        private TextCell cellNumberSelected;

        public PhoneDiallerForm()
        {
            InitializeComponent();

            UpKey += UpPressed;
            DownKey += DownPressed;
            EnterKey += EnterPressed;
            BackKey += menuBack_Click;

            // Both watchers route their changes to the virtual PhoneState_Changed, which does
            // nothing in this class.
            phoneConnectingState = new SystemState((SystemProperty)74);
            phoneConnectingState.Changed += PhoneState_Changed;
            phoneConnectedState = new SystemState((SystemProperty)80);
            phoneConnectedState.Changed += PhoneState_Changed;

            // The theme highlight replaces the designer's gradient. Load assigns it again.
            rowSelected.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }

                //Detach the data source from the phone list
                if (lstPhoneNumbers != null && lstPhoneNumbers.DataSource != null)
                {
                    // Clears the DataSource so the list lets go of the bound collection before the
                    // form is disposed.
                    lstPhoneNumbers.DataSource = null;
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneDiallerForm));
            panelLayout = new System.Windows.Forms.Panel();
            txtDialler = new Renvaren.Controls.MaskedTextBox.MaskedTextBox();
            lstPhoneNumbers = new Renvaren.Controls.AdvancedList.AdvancedList();
            cellName = new Renvaren.Controls.AdvancedList.TextCell();
            cellNumber = new Renvaren.Controls.AdvancedList.TextCell();
            rowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            hdr1 = new Renvaren.Controls.AdvancedList.TextCell();
            hdr2 = new Renvaren.Controls.AdvancedList.TextCell();
            rowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
            cellNameSelected = new Renvaren.Controls.AdvancedList.TextCell();
            cellNumberSelected = new Renvaren.Controls.AdvancedList.TextCell();
            rowSelected = new Renvaren.Controls.AdvancedList.RowTemplate();
            panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            panelLayout.Controls.Add(txtDialler);
            panelLayout.Controls.Add(lstPhoneNumbers);
            panelLayout.Location = new System.Drawing.Point(0, 29);
            panelLayout.Name = "panelLayout";
            panelLayout.Size = new System.Drawing.Size(239, 236);
            panelLayout.Paint += new System.Windows.Forms.PaintEventHandler(PanelLayout_OnPaint);
            // 
            // txtDialler
            // 
            txtDialler.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            txtDialler.Location = new System.Drawing.Point(1, 195);
            txtDialler.Mask = "9999999999999999999999";
            txtDialler.Name = "txtDialler";
            txtDialler.PromptChar = '\0';
            txtDialler.Size = new System.Drawing.Size(238, 23);
            txtDialler.TabIndex = 4;
            txtDialler.TextMaskFormat = Renvaren.Controls.MaskedTextBox.MaskFormat.ExcludePromptAndLiterals;
            // 
            // lstPhoneNumbers
            // 
            lstPhoneNumbers.BackColor = System.Drawing.Color.White;
            ((System.Collections.CollectionBase)(lstPhoneNumbers.DataRows)).Clear();
            lstPhoneNumbers.GridLines = false;
            lstPhoneNumbers.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(1, new string[] { resources.GetString("lstPhoneNumbers.HeaderRow"), resources.GetString("lstPhoneNumbers.HeaderRow1") });
            lstPhoneNumbers.Location = new System.Drawing.Point(2, 1);
            lstPhoneNumbers.Name = "lstPhoneNumbers";
            lstPhoneNumbers.ScrollbarOverlap = false;
            lstPhoneNumbers.SelectedTemplateIndex = 2;
            lstPhoneNumbers.ShowHeader = true;
            lstPhoneNumbers.ShowScrollbar = false;
            lstPhoneNumbers.Size = new System.Drawing.Size(236, 194);
            lstPhoneNumbers.TabIndex = 3;
            lstPhoneNumbers.Templates.Add(rowData);
            lstPhoneNumbers.Templates.Add(rowHeader);
            lstPhoneNumbers.Templates.Add(rowSelected);
            lstPhoneNumbers.TouchScrolling = true;
            // 
            // cellName
            // 
            cellName.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
            cellName.DesignName = "cellName";
            cellName.ForeColor = System.Drawing.Color.Black;
            cellName.Location = new System.Drawing.Point(2, 0);
            cellName.Size = new System.Drawing.Size(114, 20);
            cellName.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular);
            // 
            // cellNumber
            // 
            cellNumber.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
            cellNumber.DesignName = "cellNumber";
            cellNumber.ForeColor = System.Drawing.Color.Black;
            cellNumber.Location = new System.Drawing.Point(116, 0);
            cellNumber.Size = new System.Drawing.Size(116, 20);
            cellNumber.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // rowData
            // 
            rowData.CellTemplates.Add(cellName);
            rowData.CellTemplates.Add(cellNumber);
            rowData.Height = 20;
            rowData.Name = "rowData";
            // 
            // hdr1
            // 
            hdr1.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
            hdr1.CellSource.ConstantData = "NAME";
            hdr1.DesignName = "hdr1";
            hdr1.Location = new System.Drawing.Point(2, 0);
            hdr1.Size = new System.Drawing.Size(114, 20);
            hdr1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // hdr2
            // 
            hdr2.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
            hdr2.CellSource.ConstantData = "NUMBER";
            hdr2.DesignName = "hdr2";
            hdr2.Location = new System.Drawing.Point(116, 0);
            hdr2.Size = new System.Drawing.Size(117, 20);
            hdr2.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // rowHeader
            // 
            rowHeader.BackColor = System.Drawing.Color.FromArgb(173, 173, 173);
            rowHeader.CellTemplates.Add(hdr1);
            rowHeader.CellTemplates.Add(hdr2);
            rowHeader.ForeColor = System.Drawing.Color.White;
            rowHeader.Height = 20;
            rowHeader.Name = "rowHeader";
            // 
            // cellNameSelected
            // 
            cellNameSelected.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
            cellNameSelected.DesignName = "cellNameSelected";
            cellNameSelected.Location = new System.Drawing.Point(2, 0);
            cellNameSelected.Size = new System.Drawing.Size(114, 20);
            cellNameSelected.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular);
            // 
            // cellNumberSelected
            // 
            cellNumberSelected.Alignment = Renvaren.Controls.AdvancedList.Alignment.Center;
            cellNumberSelected.DesignName = "cellNumberSelected";
            cellNumberSelected.Location = new System.Drawing.Point(116, 0);
            cellNumberSelected.Size = new System.Drawing.Size(116, 20);
            cellNumberSelected.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // 
            // rowSelected
            // 
            rowSelected.CellTemplates.Add(cellNameSelected);
            rowSelected.CellTemplates.Add(cellNumberSelected);
            rowSelected.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.Red, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(128, 64, 0), Renvaren.Controls.AdvancedList.FillDirection.TopBottom);
            rowSelected.Height = 20;
            rowSelected.Name = "rowSelected";
            // 
            // PhoneDiallerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(panelLayout);
            this.Name = "PhoneDiallerForm";
            this.Load += new System.EventHandler(this.PhoneDiallerForm_Load);
            this.Controls.SetChildIndex(panelLayout, 0);
            panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #endregion

        #region Properties

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override SoftKey LeftSoftKeyAction
        {
            get
            {
                // The Menu soft key opens the entries from LeftSoftKeyMenu, which yields only
                // Back.
                return new SoftKey("Menu", LeftSoftKeyMenu, true);
            }
        }

        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", menuBack_Click, true);
            }
        }

        public override SoftKey RightSoftKeyAction
        {
          get
          {
            // Dial follows the same path as the Enter key.
            return new SoftKey("Dial", new EventHandler(menuDial_Click), true);
          }
        }

        private PhoneNumberBoundList dataCollection;
        public PhoneNumberBoundList DataCollection
        {
            get { return dataCollection; }
            // Load sorts and binds this collection, and EnterPressed indexes into it using the
            // list's active row.
            set { dataCollection = value; }
        }

        private bool freeDialEnabled;
        public bool FreeDialEnabled
        {
            get { return freeDialEnabled; }
            set { freeDialEnabled = value; }
        }

        private string jobSetID;
        public string JobSetID
        {
            get { return jobSetID; }
            set { jobSetID = value; }
        }
        #endregion

        private void PhoneDiallerForm_Load(object sender, System.EventArgs e)
        {
            ConfigurationLoader telephonyConfLoader = new ConfigurationLoader("Telephony");
            // The configured value overwrites anything assigned to FreeDialEnabled before loading.
            // It defaults to false when the setting is absent.
            FreeDialEnabled = telephonyConfLoader.BoolConfigValue("AllowFreeNumberKey", false);

            IScreenHeader header = LayoutManager.GetScreenHeader(this);
            header.Text = "DIAL NUMBER";

            ProcessControl.LayoutBase.IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.UpDown = true;
            footer.UpDownText = "select number";
            footer.HelpText = "/bENT/b dial number";
            footer.ShowHelp = true;
            footer.HelpMargin = Evvinia.Utils.Scale.Width(30);

            if (FreeDialEnabled)
            {
                footer.UpDownText = Translator.Translate("UpDownTextFreeDial", "select or key number");
                txtDialler.Focus();
            }
            else
            {
                // Without free dialling the entry box is hidden, and the list grows by the box's
                // height to fill the space.
                txtDialler.Visible = false;

                lstPhoneNumbers.Height += txtDialler.Height;
                footer.UpDownText = Translator.Translate("UpDownTextNonFreeDial", "select number");
            }

            // The list shows DataCollection in its own order, so a row index is also a collection
            // index, which EnterPressed relies on.
            DataCollection.Sort();

            lstPhoneNumbers.DataSource = DataCollection;

            rowSelected.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;
            panelLayout.BackColor = Program.ThemeColours.BaseFormBackColor;

            PhoneKeyIsEnabled = false;
        }

        private void PanelLayout_OnPaint(object sender, PaintEventArgs paintEventArgs)
        {
            // Raised on paint so that subscribers run once the panel is actually drawn. Without
            // subscribers it stays unraised until one is attached.
            if (!readyToDialRaised && ReadyToDial != null)
            {
                readyToDialRaised = true;
                ReadyToDial(sender, EventArgs.Empty);
            }
        }

        private void EnterPressed(object sender, EventArgs e)
        {
            // Typed text takes priority over the highlighted row. The list selection is dialled
            // only when the trimmed box is empty, and nothing happens if there is no active row or
            // the collection is empty.
            if (txtDialler.Text.Trim().Length > 0)
            {
                DialNumber(txtDialler.Text.Trim());
            }
            else
            {
                if (lstPhoneNumbers.ActiveRowIndex >= 0 && DataCollection.Count > 0)
                {
                    PhoneNumber pn = DataCollection[lstPhoneNumbers.ActiveRowIndex];

                    DialNumber(pn);
                }
            }
        }

        /// <summary>
        /// Dials the number given, with confirmation emergency number
        /// </summary>
        private void DialNumber(PhoneNumber pn)
        {
            // Emergency-only numbers need a Yes on the confirmation. Any other result returns
            // without dialling.
            if (pn.IsEmergencyOnly)
            {
                String msg = Translator.TranslateFormat("EmergencyDialWarn", "Confirm that you wish to call [{0}/{1}]", pn.ContactName, pn.Number);
                DialogResult result = MessagePanel.ShowYesNo(MessageBoxIcon.Exclamation, msg);
                if (result != DialogResult.Yes)
                    return;
            }
            DialNumber(pn.Number);
        }

        protected void DialNumber(string number)
        {
            // Clearing TopMost lets other windows appear above this form once the call starts.
            TopMost = false;

            Microsoft.WindowsMobile.Telephony.Phone phone = new Microsoft.WindowsMobile.Telephony.Phone();
            // The PhoneCall event is recorded before Talk is issued. Talk's false argument
            // requests no confirmation prompt.
            EventRecording.Instant(
                                IM2.MAIN.Events.Instant.PhoneCall,
                                new EventData(number),
                                Context.Inferred
                                );
            phone.Talk(number, false);
        }

        /// <summary>
        /// Called when the phone state changes.
        /// </summary>
        protected virtual void PhoneState_Changed(object sender, ChangeEventArgs args) { }

        /// <summary>
        /// Intercepts up key press
        /// </summary>
        private void UpPressed(object sender, EventArgs e)
        {
          MoveListHighlight(-1);
        }

        /// <summary>
        /// Intercepts down key press
        /// </summary>
        private void DownPressed(object sender, EventArgs e)
        {
            MoveListHighlight(1);
        }

        /// <summary>
        /// Highlights a different element in the list
        /// </summary>
        private void MoveListHighlight(int i)
        {
            //Move the highlight the required amount (positive or negative)
            int toSelect = lstPhoneNumbers.ActiveRowIndex + i;

            //Make sure it's within range.
            if (toSelect < 0)
                toSelect = 0;
            else if (toSelect > lstPhoneNumbers.DataRows.Count - 1)
                toSelect = lstPhoneNumbers.DataRows.Count - 1;

            // Example: with 3 rows and row 2 active, Down gives 3, which is clamped to 2. With row
            // 0 active, Up gives -1, which is clamped to 0.
            lstPhoneNumbers.ActiveRowIndex = toSelect;
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            AppSounds.UserAction.Emit();
            Close();
        }

        private void menuDial_Click(object sender, EventArgs e)
        {
            // Null sender and args are passed because EnterPressed reads neither.
            EnterPressed(null, null);
        }
    }
}
