/*
 * Shows a live status list for three network adapters (WiFi, mobile and cradle) and lets the user
 * start a sync or reset the radios. On load it binds a list of status items to the list control,
 * and each cell reads an item property by column name. A 5000 ms timer then calls ResetBindings,
 * and because the item getters build their text on every read, the rows follow the current radio
 * state. The Enter key, the right soft key and its menu item all reach SyncNowPressed. Closing
 * stops the timer, and Dispose disposes the timer's container and detaches the list's data source.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls.AdvancedList;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.CEApp.FormatProviders;
using Evvinia.Controls;
using Evvinia.WindowsCE.RadioManager;


namespace Evvinia.CEApp.Forms
{
    public class CommsStatusForm : TaskProcessForm
	{
        #region Members
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelLayout;
        private Renvaren.Controls.AdvancedList.AdvancedList lstRadioData;
        private System.Windows.Forms.Timer tmrRefresh;
        private Renvaren.Controls.AdvancedList.RowTemplate rowData;
        private Renvaren.Controls.AdvancedList.TextCell cellRadioStatus;
        private Renvaren.Controls.AdvancedList.TextCell cellIP;
        private Renvaren.Controls.AdvancedList.TextCell cellSig;
        private Renvaren.Controls.AdvancedList.RowTemplate rowHeader;
        private Renvaren.Controls.AdvancedList.TextCell cellHeader;
        private Renvaren.Controls.AdvancedList.RowTemplate rowDataAlt;
        private Renvaren.Controls.AdvancedList.TextCell cellRadioStatusAlt;
        private Renvaren.Controls.AdvancedList.TextCell cellIPAlt;
        private Renvaren.Controls.AdvancedList.TextCell cellSigAlt;
        #endregion

        #region Constructors
        public CommsStatusForm()
        {
            //Required for windows Form  Designer support
            InitializeComponent();
            // The hardware back key and the "Back" menu entry share one handler, so both end in
            // Back().
            BackKey += new EventHandler(menuBack_Click);


            // InitializeComponent never assigns components. The container is created here and the
            // timer added to it so that Dispose(true) also disposes the timer.
            components = new System.ComponentModel.Container();
            components.Add(tmrRefresh);

            // dynamic columns
            cellRadioStatus.CellSource.ColumnName = CommsStatusMetaData.StatusLine;
            // ColumnName must equal a property name on the bound items. CommsStatusMetaData holds
            // these names, so renaming a property in the status classes breaks the cell binding.
            cellRadioStatus.CellSource.SourceType = CellSourceType.DataSource;

            cellIP.CellSource.ColumnName = CommsStatusMetaData.IPLine;
            cellIP.CellSource.SourceType = CellSourceType.DataSource;

            cellSig.CellSource.ColumnName = CommsStatusMetaData.SigLine;
            cellSig.CellSource.SourceType = CellSourceType.DataSource;

            // ...for alternate template

            cellRadioStatusAlt.CellSource.ColumnName = CommsStatusMetaData.StatusLine;
            // The alternate row template has its own cell objects, so the same three bindings are
            // set again for it.
            cellRadioStatusAlt.CellSource.SourceType = CellSourceType.DataSource;

            cellIPAlt.CellSource.ColumnName = CommsStatusMetaData.IPLine;
            cellIPAlt.CellSource.SourceType = CellSourceType.DataSource;

            cellSigAlt.CellSource.ColumnName = CommsStatusMetaData.SigLine;
            cellSigAlt.CellSource.SourceType = CellSourceType.DataSource;
        }
        #endregion

        #region BaseForm Overrides
        public override Control InitialContent
        {
            get { return this.panelLayout; }
        }
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            // Each read builds a new SoftKey. Its menu entries come from the LeftSoftKeyMenu
            // iterator, which yields new SoftKey objects each time it is enumerated.
            get { return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true); }
        }
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                // The yield order is the menu order: Back, a divider, then Reset Radios.
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(menuBack_Click), true);
                yield return LayoutBaseForm.SoftKey.MenuDivider;
                yield return new LayoutBaseForm.SoftKey("Reset Radios", new EventHandler(menuResetRadios_Click), true);
            }
        }
        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            // Sync Now takes the same path as the Enter key: menuSyncNow_Click, then EnterPressed,
            // then SyncNowPressed.
            get { return new LayoutBaseForm.SoftKey("Sync Now", new EventHandler(menuSyncNow_Click), true); }
        }
        public override Boolean UsesInfoBar
        {
            get { return true; }
        }
        #endregion

        #region Event Handlers
        private void CommsStatusForm_Load(object sender, EventArgs e)
        {
            this.ProcessObserver.Loading(this);
            // Enter is wired here at load time, not in the constructor, so it only triggers a sync
            // once the form has loaded.
            this.EnterKey += new EventHandler(this.EnterPressed);

            // screen header
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = this.Translator.TextWithDefault("ScreenHeader", "COMMUNICATION STATUS");

            LayoutBase.IScreenFooter scrFooter = LayoutBaseForm.LayoutManager.GetScreenFooter(this);
            scrFooter.UpDown = true;
            scrFooter.UpDownMargin = 10;
            scrFooter.UpDownText = this.Translator.TextWithDefault("Footer_UpDownText", "move");
            scrFooter.HelpText = this.Translator.TextWithDefault("Footer_HelpText", "/bENT/b Sync now");
            scrFooter.ShowHelp = true;


            // List

            ConnectivityFmtProv connectivityFmt = new ConnectivityFmtProv();

            // format the header row
            String profileLegend = this.Translator.Translate("ProfileLegend", "Comms Profile");
            // The argument is an empty string, so the profile text comes from how
            // ConnectivityFmtProv handles the "profile" format, not from the argument.
            String connectivityProfile = String.Format(connectivityFmt, "{0:profile}", "");
            // Replaces the header text that InitializeComponent loaded from the resources.
            this.lstRadioData.HeaderRow[0] = String.Format("{0}: {1}", profileLegend, connectivityProfile);

            
            // The items are created once and kept in li so the timer can refresh them. The Add
            // order sets the row order: WiFi, mobile, cradle.
            li = new CommsStatusBoundList<ICommsStatusListItem>();

            // each radio provides its own status item...
            li.Add(new WLANStatus());
            li.Add(new MobileStatus());
           
            li.Add(new CradleStatus());
            this.lstRadioData.DataSource = li;

            // The timer is enabled only after li is assigned and bound.
            tmrRefresh.Enabled = true;


            // Custom colours handled by ThemeColours class
            rowHeader.GradientBackColor = Evvinia.CEApp.Program.ThemeColours.ConnectivityBGGradient;
            lstRadioData.GradientBackColor = Evvinia.CEApp.Program.ThemeColours.ConnectivityBGGradient;
            rowDataAlt.GradientBackColor = Evvinia.CEApp.Program.ThemeColours.ConnectivityBGGradient;

            rowDataAlt.GradientBackColor = Evvinia.CEApp.Program.ThemeColours.StandardSelectionListGradientBackGround;            
        }

        private void SyncNowPressed()
        {
            this.ProcessObserver.Update(this);  // this will do the sync      
            Next();                                   // ... and return to the menu
        }

        private void EnterPressed(object sender, EventArgs e)
        {
            SyncNowPressed();   
        }

        private void menuSyncNow_Click(object sender, EventArgs e)
        {
            EnterPressed(sender, e);
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            Back();
        }
        
        #endregion

        CommsStatusBoundList<ICommsStatusListItem> li;
        /// <summary>
        /// Runs every 5000 ms (the interval set in InitializeComponent).
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            // li stays null until Load has run, so a tick before that does nothing.
            if (li != null)
                li.ResetBindings();
        }

        private void CommsStatusForm_Closing(object sender, CancelEventArgs e)
        {
            // Stops further refresh ticks while the form closes. Dispose later disposes the timer
            // through components.
            tmrRefresh.Enabled = false;
        }

        private void menuResetRadios_Click(object sender, EventArgs e)
        {
            // The warning is shown before the reset starts.
            String msg = this.Translator.Translate("ResetRadioWarningBefore", "This operation will take approximately 30 seconds");
            MessagePanel.ShowOK(MessageBoxIcon.Information, msg);

            // The finally block restores the cursor even if ResetNetworkRadios throws. In that
            // case the exception propagates and the after-reset message is not shown.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                RadioManager.ResetNetworkRadios();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            msg = this.Translator.Translate("ResetRadioWarningAfter",
                                       "The radios have now been reset.\n\nCommunications can take several minutes to reestablish.\n\nDo not reset the radios again within this period.");
            MessagePanel.ShowOK(MessageBoxIcon.Exclamation, msg);
        }
        #region protected

        /// <summary>
        /// Disposes the container that holds the timer, then clears the list's DataSource, then
        /// calls the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true && components != null)
            {
                components.Dispose();
            }

            if (disposing == true && lstRadioData != null && lstRadioData.DataSource != null)
            {
                lstRadioData.DataSource = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Layout: a 240x268 client area with the list panel at y 59. The two 44-pixel data
        /// templates each show a bold status line at the top, then a second line at y 21 with the
        /// IP (188 wide, left) and the signal (right-aligned from x 188). The header template is 22
        /// high.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommsStatusForm));
            this.panelLayout = new System.Windows.Forms.Panel();
            this.lstRadioData = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.rowDataAlt = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellRadioStatusAlt = new Renvaren.Controls.AdvancedList.TextCell();
            this.cellIPAlt = new Renvaren.Controls.AdvancedList.TextCell();
            this.cellSigAlt = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowHeader = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellHeader = new Renvaren.Controls.AdvancedList.TextCell();
            this.rowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellRadioStatus = new Renvaren.Controls.AdvancedList.TextCell();
            this.cellIP = new Renvaren.Controls.AdvancedList.TextCell();
            this.cellSig = new Renvaren.Controls.AdvancedList.TextCell();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.lstRadioData);
            this.panelLayout.Location = new System.Drawing.Point(0, 59);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(239, 206);
            // 
            // lstRadioData
            // 
            this.lstRadioData.AlternateTemplateIndex = 2;
            this.lstRadioData.BackColor = System.Drawing.Color.Transparent;
            this.lstRadioData.DataRows.Clear();
            this.lstRadioData.HeaderRow = new Renvaren.Controls.AdvancedList.HeaderRow(1, new string[] {
                       resources.GetString("lstRadioData.HeaderRow")});
            this.lstRadioData.Location = new System.Drawing.Point(1, 6);
            this.lstRadioData.Name = "lstRadioData";
            this.lstRadioData.ScrollbarOverlap = false;
            this.lstRadioData.SelectionMode = Renvaren.Controls.AdvancedList.SelectionMode.None;
            this.lstRadioData.ShowHeader = true;
            this.lstRadioData.ShowScrollbar = false;
            this.lstRadioData.Size = new System.Drawing.Size(236, 180);
            this.lstRadioData.TabIndex = 3;
            this.lstRadioData.Templates.Add(this.rowDataAlt);
            this.lstRadioData.Templates.Add(this.rowHeader);
            this.lstRadioData.Templates.Add(this.rowData);
            this.lstRadioData.TouchScrolling = true;
            // 
            // rowDataAlt
            // 
            this.rowDataAlt.CellTemplates.Add(this.cellRadioStatusAlt);
            this.rowDataAlt.CellTemplates.Add(this.cellIPAlt);
            this.rowDataAlt.CellTemplates.Add(this.cellSigAlt);
            this.rowDataAlt.Height = 44;
            this.rowDataAlt.Name = "rowDataAlt";
            // 
            // cellRadioStatusAlt
            // 
            this.cellRadioStatusAlt.DesignName = "cellRadioStatusAlt";
            this.cellRadioStatusAlt.Location = new System.Drawing.Point(0, 0);
            this.cellRadioStatusAlt.Name = "cellRadioStatusAlt";
            this.cellRadioStatusAlt.Size = new System.Drawing.Size(-1, 44);
            this.cellRadioStatusAlt.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            // 
            // cellIPAlt
            // 
            this.cellIPAlt.DesignName = "cellIPAlt";
            this.cellIPAlt.Location = new System.Drawing.Point(0, 21);
            this.cellIPAlt.Name = "cellIPAlt";
            this.cellIPAlt.Size = new System.Drawing.Size(188, 22);
            this.cellIPAlt.TextFont = new System.Drawing.Font("Tahoma", 10F);
            // 
            // cellSigAlt
            // 
            this.cellSigAlt.Alignment = Renvaren.Controls.AdvancedList.Alignment.Right;
            this.cellSigAlt.DesignName = "cellSigAlt";
            this.cellSigAlt.Location = new System.Drawing.Point(188, 21);
            this.cellSigAlt.Name = "cellSigAlt";
            this.cellSigAlt.Size = new System.Drawing.Size(-1, 22);
            this.cellSigAlt.TextFont = new System.Drawing.Font("Tahoma", 10F);
            // 
            // rowHeader
            // 
            this.rowHeader.CellTemplates.Add(this.cellHeader);
            this.rowHeader.Height = 22;
            this.rowHeader.Name = "rowHeader";
            // 
            // cellHeader
            // 
            this.cellHeader.DesignName = "cellHeader";
            this.cellHeader.Location = new System.Drawing.Point(0, 0);
            this.cellHeader.Size = new System.Drawing.Size(-1, 22);
            this.cellHeader.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            // 
            // rowData
            // 
            this.rowData.CellTemplates.Add(this.cellRadioStatus);
            this.rowData.CellTemplates.Add(this.cellIP);
            this.rowData.CellTemplates.Add(this.cellSig);
            this.rowData.Height = 44;
            this.rowData.Name = "rowData";
            // 
            // cellRadioStatus
            // 
            this.cellRadioStatus.DesignName = "cellRadioStatus";
            this.cellRadioStatus.Location = new System.Drawing.Point(0, 0);
            this.cellRadioStatus.Size = new System.Drawing.Size(-1, 44);
            this.cellRadioStatus.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            // 
            // cellIP
            // 
            this.cellIP.DesignName = "cellIP";
            this.cellIP.Location = new System.Drawing.Point(0, 21);
            this.cellIP.Size = new System.Drawing.Size(188, 22);
            this.cellIP.TextFont = new System.Drawing.Font("Tahoma", 10F);
            // 
            // cellSig
            // 
            this.cellSig.Alignment = Renvaren.Controls.AdvancedList.Alignment.Right;
            this.cellSig.DesignName = "cellSig";
            this.cellSig.Location = new System.Drawing.Point(188, 21);
            this.cellSig.Size = new System.Drawing.Size(-1, 22);
            this.cellSig.TextFont = new System.Drawing.Font("Tahoma", 10F);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Interval = 5000;
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // CommsStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "CommsStatusForm";
            this.Load += new System.EventHandler(this.CommsStatusForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.CommsStatusForm_Closing);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }

    /// <summary>
    /// These names serve both as the cell ColumnName values and as the item property names the
    /// cells read, so both must stay identical.
    /// </summary>
    public class CommsStatusMetaData
    { 
        public const string
            StatusLine="StatusLine",
            IPLine="IPLine",
            SigLine="SigLine"
        ;
    }
}
