using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.HHT;
using Evvinia.DeviceFactory.Interfaces;

namespace Evvinia.CEApp.Forms.SignatureCapture
{
    /// <summary>
    /// Allows the entry of a name if required
    /// </summary>
    public class NameEntryForm : LayoutBaseForm, IIdentifierForm
    {
        /// <summary>
        /// Back button pressed
        /// </summary>
        public const int BackRC = 0;

        /// <summary>
        /// Normal return code
        /// </summary>
        public const int NormalExitRC = 1;

        /// <summary>
        /// The form data for this form
        /// </summary>
        private INameEntryForm processForm;
        /// <summary>
        /// Signature results
        /// </summary>
        private ISignatureCaptureFormResults processSignatureResults;
        /// <summary>
        /// Activity summary data
        /// </summary>
        private ISignatureCaptureSummaryData processSummary;

        /// <summary>
        /// creates the nameEntryForm form 
        /// </summary>
        public NameEntryForm()
        {
            InitializeComponent();
            inputPanelCheck = new Timer { Interval = 100, Enabled = false };
            inputPanelCheck.Tick += new EventHandler(inputPanelCheck_Tick);
            components = new Container();
            components.Add(inputPanelCheck);
            BorderWidth = 2;

            BackKey += new EventHandler(menuBack_Click);
        }
        
        /// <summary>
        /// Gets the initial content control.
        /// </summary>
        /// <value>
        /// The initial content control.
        /// </value>
        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        /// <summary>
        /// Supplies the information for the left soft key.
        /// </summary>
        /// <value>
        /// The left soft key.
        /// </value>
        public override SoftKey LeftSoftKeyAction
        {
            get { return new SoftKey("Menu", LeftSoftKeyMenu, true); }
        }

        /// <summary>
        /// Data for the left soft key menu.
        /// </summary>
        /// <value>
        /// The left soft key menu.
        /// </value>
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", false, allowBackToSignature, menuBack_Click, true);
            }
        }

        /// <summary>
        /// Supplies the information for the right soft key.
        /// </summary>
        /// <value>
        /// The right soft key.
        /// </value>
        public override SoftKey RightSoftKeyAction
        {
            get { return new SoftKey("Next", menuNext_Click, true); }
        }

        /// <summary>
        /// Returns the input screen controls that are associated with identifier types.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IIdentifierControl> GetIdentifierControls()
        {
            yield return txtName;
        }

        #region Private MEthods

        /// <summary>
        /// Populates the activity summary from the supplied list
        /// </summary>
        /// <param name="list"></param>
        private void SetActivitySummary(IEnumerable<string> list)
        {
            listDetails.DataRows.Clear();
            foreach (string s in list)
            {
                listDetails.DataRows.Add(CreateActivityListItem(s, 0));
            }
        }

        /// <summary>
        /// Creates an activity list item from the supplied string and in the supplied format
        /// </summary>
        /// <param name="s"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        private Row CreateActivityListItem(string s, int template)
        {
            return new Row { StringData = new string[] { s }, TemplateIndex = template, SelectedTemplateIndex = template, ActiveTemplateIndex = template };
        }

        /// <summary>
        /// Sets up the name picker controls
        /// </summary>
        /// <param name="names"></param>
        /// <param name="config"></param>
        private void InitialiseNames(IEnumerable<string> names, ConfigurationLoader config)
        {
            List<string> nameList = names.ToList();
            if (nameList.Count > 1)
            {
                listNames.DataRows.Clear();
                foreach (string s in nameList)
                {
                    listNames.DataRows.Add(CreateNameListItem(s));
                }
                btnDropDown.Visible = true;
                btnDropDown.BringToFront();
                listNames.ActiveRowIndex = 0;
                ListShown = true;
            }
            else
            {
                ListShown = false;
                LayoutManager.InputPanel.Enabled = true;
                btnDropDown.Visible = false;
                txtName.Width += (btnDropDown.Width + 1);
                txtName.BringToFront();
                txtName.Focus();
            }
            txtName.Text = config.IntConfigValue("DefaultSignatory", 0) == 1 && processSignatureResults.SignatureImage == null ? this.Translator.Text("DefaultDriverName") : nameList.FirstOrDefault();
        }

        /// <summary>
        /// Creates a name list item from the string supplied
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private Row CreateNameListItem(string s)
        {
            return new Row { StringData = new string[] { s }, TemplateIndex = 0, SelectedTemplateIndex = 1, ActiveTemplateIndex = 1 };
        }

        /// <summary>
        /// Handles the LOad event of nameEntryForm form.
        /// </summary>
        private void NameEntryFormLoad(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            defaultPanelHeight = panelLayout.Height;
            defaultFooterLocation = new Point(footerPanel.Location.X, footerPanel.Location.Y);
            inputPanelHeight = LayoutManager.InputPanel.Height;

            if (Hardware.Instance.Device.ScreenAspectRatio == AspectRatio.Portrait)
            {
                LayoutManager.InputPanel.AddEnableChangedEvent(InputPanelEnableChanged);
            }

            //casts the process observer to the form data interfaces
            processForm = (INameEntryForm)ProcessObserver;
            processSignatureResults = (ISignatureCaptureFormResults)ProcessObserver;
            processSummary = (ISignatureCaptureSummaryData)ProcessObserver;

            //sets the help text
            EnterNameHelpText = this.Translator.Text("EnterNameHelpText");
            EnterOrSelectNameHelpText = this.Translator.Text("EnterOrSelectNameHelpText");

            //displays loading screen when it's being initialsed
            ProcessObserver.Loading(this);

            //sets the header of the screen
            LayoutManager.GetScreenHeader(this).Text = processForm.NameScreenTitle;

            ConfigurationLoader config = new ConfigurationLoader("Signature");
            allowBackToSignature = config.IntConfigValue("AllowBackToSignature") == 1;

            LayoutManager.PositionSoftKeys(this);

            txtName.IdentifierTypes = new string[] { "SignatoryName" };
            IdentifierGlue.Glue(IdentifiersSource.Instance, this);

            SetActivitySummary(processSummary.ActivitySummary);
            InitialiseNames(processForm.SigneeData.Signees, config);

            rowSelected.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;

            // If we are showing the drop down then set "either" text otherwise just name entry text.
            SetFooter();

            Cursor.Current = Cursors.Default;
        }

        private void SetFooter()
        {
            LayoutManager.GetScreenFooter(this).HelpText = btnDropDown.Visible ? EnterOrSelectNameHelpText : EnterNameHelpText;
        }

        /// <summary>
        /// Handles the Click event of the menuNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuNext_Click(object sender, EventArgs e)
        {
            NextPressed();
        }

        /// <summary>
        /// Handles the Click event of the menuBack_Click control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void menuBack_Click(object sender, EventArgs e)
        {
            if (allowBackToSignature)
            {
                Next(BackRC);
            }
        }

        /// <summary>
        /// Handles the Next event.
        /// </summary>
        private void NextPressed()
        {
            if (txtName.Text.Length == 0)
            {
                if (processForm.MandatoryName != SigNameEntry.Optional)
                {
                    MessagePanel.ShowOK(MessageBoxIcon.Exclamation, processForm.MandatoryNameError);
                }
                else
                {
                    DialogResult skip = MessagePanel.ShowYesNo(MessageBoxIcon.Question, this.Translator.Text("SkipNamePrompt"));
                    if (skip == DialogResult.Yes)
                    {
                        processForm.NameEntrySkipped = true;
                        Next(NormalExitRC);
                    }
                }
            }
            else
            {
                processForm.EnteredName = txtName.Text;
                processForm.SigneeData.AddSignee(processForm.EnteredName);
                Next(NormalExitRC);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [list shown].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [list shown]; otherwise, <c>false</c>.
        /// </value>
        private bool ListShown
        {
            get { return listNames.Visible; }

            set
            {
                listNames.Visible = value;

                LayoutManager.InputPanel.Enabled = !value;
                txtName.Focus();
            }
        }

        /// <summary>
        /// Handles the Click event of the btnDropDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDropDown_Click(object sender, EventArgs e)
        {
            ListShown = !ListShown;
        }

        /// <summary>
        /// Selects the name.
        /// </summary>
        private void SelectName()
        {
            if (listNames.ActiveRowIndex >= 0)
            {
                this.txtName.Text = listNames.SelectedRow[0].ToString();
                this.txtName.SelectAll();
            }

            ListShown = false;
        }

        /// <summary>
        /// Handles the EnterEvent event of the txtName control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="Evvinia.Controls.MNTextBoxEvent"/> instance containing the event data.</param>
        private void txtName_EnterEvent(object source, MNTextBoxEvent e)
        {
            if (ListShown)
            {
                SelectName();
            }
            else if (btnDropDown.Visible)
            {
                ListShown = true;
                return;
            }

            NextPressed();
        }

        /// <summary>
        /// Handles the KeyUp event of the txtName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void txtName_KeyUp(object sender, KeyEventArgs e)
        {
            if (btnDropDown.Visible)
            {
                switch (e.KeyCode)
                {
                    case Keys.Enter:
                        break;
                    case Keys.Up:
                        {
                            if (listNames.ActiveRowIndex > 0)
                            {
                                listNames.ActiveRowIndex--;
                                ListShown = true;
                            }
                        }
                        break;
                    case Keys.Down:
                        {
                            if (listNames.ActiveRowIndex < listNames.DataRows.Count - 1)
                            {
                                listNames.ActiveRowIndex++;
                                ListShown = true;
                            }
                        }
                        break;
                    default:
                        ListShown = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the ActiveRowChanged event of the listNames control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void listNames_ActiveRowChanged(object sender, EventArgs e)
        {
            SelectName();
        }

        /// <summary>
        /// Handles the GotFocus event of the txtName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void txtName_GotFocus(object sender, EventArgs e)
        {
            LayoutManager.GetScreenFooter(this).UpdateFooterBarcode(txtName.ScannerEnabled);
        }

        /// <summary>
        /// Handles the OnScanEvent event of the txtName control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="Evvinia.Controls.MNTextBoxEvent"/> instance containing the event data.</param>
        private void txtName_OnScanEvent(object source, MNTextBoxEvent e)
        {
            txtName.Text = e.BarcodeScanned;
            ListShown = false;
            NextPressed();
        }

        /// <summary>
        /// Handles the OnBadScanEvent event of the txtName control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="Evvinia.Controls.MNTextBoxEvent"/> instance containing the event data.</param>
        private void txtName_OnBadScanEvent(object source, MNTextBoxEvent e)
        {
            txtName.Text = "";
            ListShown = false;
            AppSounds.MinorWarning.Emit();
        }

        /// <summary>
        /// Closes nameEntryForm form.
        /// </summary>
        private void NameEntryForm_Closing(object sender, CancelEventArgs e)
        {
            // Unsubscribe inputpanel events
            LayoutManager.InputPanel.RemoveEnableChangedEvent(InputPanelEnableChanged);
            LayoutManager.InputPanel.Enabled = false;
        }

        private void InputPanelEnableChanged(object sender, EventArgs e)
        {
            if (LayoutManager.InputPanel.Enabled)
            {
                // Check if the input panel height has changed. If it has the InputPanelTimer_Tick fuction will
                // reposition the footer panel.
                inputPanelCheck.Enabled = true;

                // change footer position to default position so the screen doesn't look odd when reducing panel height
                // as that can take a short while.
                ChangeFooterPosition(false);
            }
            else
            {
                inputPanelCheck.Enabled = false;
                ChangeFooterPosition(true);
            }
        }

        private void inputPanelCheck_Tick(object sender, EventArgs e)
        {
            // Check if the input panel height has changed. If so reposition the footer panel.
            if (inputPanelHeight != LayoutManager.InputPanel.Height)
            {
                inputPanelHeight = LayoutManager.InputPanel.Height;

                // Need to position as default first so that the correct panel height is recalculated.
                ChangeFooterPosition(true);
                ChangeFooterPosition(false);
            } 
        }

        private void ChangeFooterPosition(bool defaultPosition)
        {
            if (defaultPosition)
            {
                panelLayout.Height = defaultPanelHeight;
                footerPanel.Location = new Point(defaultFooterLocation.X, defaultFooterLocation.Y);
            }
            else
            {
                panelLayout.Height -= LayoutManager.InputPanel.Height;
                footerPanel.Location = new Point(footerPanel.Location.X, footerPanel.Location.Y - LayoutManager.InputPanel.Height);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NameEntryForm));
            this.panelLayout = new System.Windows.Forms.Panel();
            this.txtName = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
            this.pnlButtonBorder = new System.Windows.Forms.Panel();
            this.btnDropDown = new Renvaren.Controls.OutlookControls.ImageButton();
            this.listNames = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.rowNormal = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellNormal = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowSelected = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellSelected = new Renvaren.Controls.AdvancedList.TextCell();
            this.lblName = new System.Windows.Forms.Label();
            this.listDetails = new Evvinia.CEApp.Forms.UpsideDownList();
            this.RowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellData = new Renvaren.Controls.AdvancedList.TextCell();
            this.RowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellHeader = new Renvaren.Controls.AdvancedList.TextCell();
            this.timerRotate = new System.Windows.Forms.Timer();
            this.panelLayout.SuspendLayout();
            this.pnlButtonBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnDropDown)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.txtName);
            this.panelLayout.Controls.Add(this.pnlButtonBorder);
            this.panelLayout.Controls.Add(this.listNames);
            this.panelLayout.Controls.Add(this.lblName);
            this.panelLayout.Controls.Add(this.listDetails);
            this.panelLayout.Location = new System.Drawing.Point(2, 28);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 239);
            this.panelLayout.Controls.SetChildIndex(this.listDetails, 0);
            this.panelLayout.Controls.SetChildIndex(this.lblName, 0);
            this.panelLayout.Controls.SetChildIndex(this.listNames, 0);
            this.panelLayout.Controls.SetChildIndex(this.pnlButtonBorder, 0);
            this.panelLayout.Controls.SetChildIndex(this.txtName, 0);
            // 
            // txtName
            // 
            this.txtName.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.txtName.BarcodeEnabled = false;
            this.txtName.DenyFocusChange = true;
            this.txtName.Device = null;
            this.txtName.ErrorColour = System.Drawing.Color.Empty;
            this.txtName.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.txtName_EnterEvent);
            this.txtName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.txtName.HandleEnter = true;
            this.txtName.IdentifierTypes = new string[] {
        "UserID"};
            this.txtName.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.NotDefined;
            this.txtName.LastScannedSymbology = "";
            this.txtName.Location = new System.Drawing.Point(69, 78);
            this.txtName.Manufacturer = null;
            this.txtName.MaxFieldLength = 50;
            this.txtName.MinFieldLength = 0;
            this.txtName.Name = "txtName";
            this.txtName.ScanValidators = null;
            this.txtName.Size = new System.Drawing.Size(135, 24);
            this.txtName.SuppressScannedText = false;
            this.txtName.TabIndex = 16;
            this.txtName.TruncateScannedInput = false;
            this.txtName.UpperCase = true;
            this.txtName.ValidColour = System.Drawing.Color.Empty;
            this.txtName.OnScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.txtName_OnScanEvent);
            this.txtName.OnBadScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.txtName_OnBadScanEvent);
            this.txtName.GotFocus += new System.EventHandler(this.txtName_GotFocus);
            this.txtName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtName_KeyUp);
            // 
            // pnlButtonBorder
            // 
            this.pnlButtonBorder.BackColor = System.Drawing.Color.Black;
            this.pnlButtonBorder.Controls.Add(this.btnDropDown);
            this.pnlButtonBorder.Location = new System.Drawing.Point(203, 78);
            this.pnlButtonBorder.Name = "pnlButtonBorder";
            this.pnlButtonBorder.Size = new System.Drawing.Size(26, 24);
            //
            // btnDropDown
            //
            this.btnDropDown.AutoFocus = false;
            this.btnDropDown.BackColor = System.Drawing.Color.White;
            this.btnDropDown.BorderColor = System.Drawing.Color.Black;
            this.btnDropDown.Checked = false;
            this.btnDropDown.Enabled = true;
            this.btnDropDown.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnDropDown.ImageDefault")));
            this.btnDropDown.Location = new System.Drawing.Point(1, 1);
            this.btnDropDown.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.Size = new System.Drawing.Size(24, 22);
            this.btnDropDown.StretchImage = true;
            this.btnDropDown.TabIndex = 24;
            this.btnDropDown.VistaButtonInflate = new System.Drawing.Size(-4, -4);
            this.btnDropDown.Click += new System.EventHandler(this.btnDropDown_Click);
            // 
            // listNames
            // 
            this.listNames.ActiveTemplateIndex = 1;
            this.listNames.AutoSelectRow = true;
            this.listNames.BackColor = System.Drawing.Color.White;
            this.listNames.BackgroundImage = null;
            this.listNames.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listNames.DataSource = null;
            this.listNames.Location = new System.Drawing.Point(69, 101);
            this.listNames.Name = "listNames";
            this.listNames.ScrollbarSmallChange = 16;
            this.listNames.SelectedTemplateIndex = 1;
            this.listNames.Size = new System.Drawing.Size(160, 88);
            this.listNames.TabIndex = 22;
            this.listNames.Templates.Add(this.rowNormal);
            this.listNames.Templates.Add(this.rowSelected);
            this.listNames.ToolTipAllCell = false;
            this.listNames.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.listNames.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.listNames.Visible = false;
            this.listNames.ActiveRowChanged += new System.EventHandler(this.listNames_ActiveRowChanged);
            // 
            // rowNormal
            // 
            this.rowNormal.CellTemplates.Add(this.cellNormal);
            this.rowNormal.Height = 20;
            this.rowNormal.Name = "rowNormal";
            // 
            // cellNormal
            // 
            this.cellNormal.DesignName = "cellNormal";
            this.cellNormal.Location = new System.Drawing.Point(0, 0);
            this.cellNormal.Selectable = true;
            this.cellNormal.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellNormal.Size = new System.Drawing.Size(-1, 20);
            this.cellNormal.TextFont = new System.Drawing.Font("Tahoma", 9F);
            // 
            // rowSelected
            // 
            this.rowSelected.CellTemplates.Add(this.cellSelected);
            this.rowSelected.Height = 20;
            this.rowSelected.Name = "rowSelected";
            // 
            // cellSelected
            // 
            this.cellSelected.DesignName = "cellSelected";
            this.cellSelected.Location = new System.Drawing.Point(0, 0);
            this.cellSelected.Selectable = true;
            this.cellSelected.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellSelected.Size = new System.Drawing.Size(-1, 20);
            this.cellSelected.TextFont = new System.Drawing.Font("Tahoma", 9F);
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(4, 80);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(63, 20);
            this.lblName.Text = "";
            // 
            // listDetails
            // 
            this.listDetails.AutoSelectRow = true;
            this.listDetails.BackColor = System.Drawing.Color.White;
            this.listDetails.BackgroundImage = null;
            this.listDetails.DataSource = null;
            this.listDetails.GridColor = System.Drawing.Color.Transparent;
            this.listDetails.GridLines = false;
            this.listDetails.Location = new System.Drawing.Point(2, 6);
            this.listDetails.Name = "listDetails";
            this.listDetails.ScrollbarSmallChange = 16;
            this.listDetails.ShowScrollbar = false;
            this.listDetails.Size = new System.Drawing.Size(232, 66);
            this.listDetails.TabIndex = 11;
            this.listDetails.Templates.Add(this.RowData);
            this.listDetails.Templates.Add(this.RowHeader);
            this.listDetails.ToolTipAllCell = false;
            this.listDetails.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.listDetails.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.listDetails.TouchScrolling = true;
            this.listDetails.UpSideDown = false;
            // 
            // RowData
            // 
            this.RowData.CellTemplates.Add(this.cellData);
            this.RowData.Name = "RowData";
            // 
            // cellData
            // 
            this.cellData.DesignName = "cellData";
            this.cellData.ForeColor = System.Drawing.Color.Red;
            this.cellData.Location = new System.Drawing.Point(0, 0);
            this.cellData.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellData.Size = new System.Drawing.Size(-1, 16);
            this.cellData.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // RowHeader
            // 
            this.RowHeader.CellTemplates.Add(this.cellHeader);
            this.RowHeader.Height = 30;
            this.RowHeader.Name = "RowHeader";
            // 
            // cellHeader
            // 
            this.cellHeader.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.cellHeader.DesignName = "cellHeader";
            this.cellHeader.ForeColor = System.Drawing.Color.Red;
            this.cellHeader.Location = new System.Drawing.Point(0, 0);
            this.cellHeader.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellHeader.Size = new System.Drawing.Size(-1, 32);
            this.cellHeader.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // NameEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "NameEntryForm";
            this.PhoneKeyIsEnabled = true;
            this.Load += new System.EventHandler(this.NameEntryFormLoad);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.NameEntryForm_Closing);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.pnlButtonBorder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnDropDown)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelLayout;
        private System.Windows.Forms.Timer timerRotate;
        private UpsideDownList listDetails;
        private Renvaren.Controls.AdvancedList.RowTemplate RowData;
        private Renvaren.Controls.AdvancedList.TextCell cellData;
        private System.Windows.Forms.Label lblName;
        Evvinia.Controls.BarcodeEnabledMaskedTextBox txtName;
        private Renvaren.Controls.AdvancedList.AdvancedList listNames;
        private Renvaren.Controls.AdvancedList.RowTemplate rowNormal;
        private Renvaren.Controls.AdvancedList.TextCell cellNormal;
        private Renvaren.Controls.AdvancedList.RowTemplate rowSelected;
        private Renvaren.Controls.AdvancedList.TextCell cellSelected;
        private Renvaren.Controls.OutlookControls.ImageButton btnDropDown;
        private System.Windows.Forms.Panel pnlButtonBorder;
        private Renvaren.Controls.AdvancedList.RowTemplate RowHeader;
        private Renvaren.Controls.AdvancedList.TextCell cellHeader;

        #endregion

        #region Member variables

        private string EnterNameHelpText { get; set; }
        private string EnterOrSelectNameHelpText { get; set; }
        private bool allowBackToSignature;

        private readonly Timer inputPanelCheck;
        private int inputPanelHeight; // Required to check if the input panel height changes
        private int defaultPanelHeight { get; set; } // Required to return the panel to the default size
        private Point defaultFooterLocation { get; set; } // Required to return the foot panel to the default position

        private IContainer components = null;

        #endregion
    }
}
