/*
 * Lets the user pick an operating site from a list and hands the choice back to the running
 * process. On load, PopulateOperatingSiteList reads the configured site and asks the process
 * observer, cast to IChangeOperatingSiteObserver, for the available sites. It binds them to the
 * selection list and preselects the configured one, or the first site if none is configured.
 * Pressing ENT on the list or the Confirm soft key both go through ConfirmPressed, which stores
 * the chosen ID in OperatingSiteID, calls Next and then ProcessObserver.Update. Back disables the
 * list before leaving. Showing or hiding the input panel resizes the list, measured against the
 * height recorded at load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using EntitySpaces.Core;

using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;

using Evvinia.Controls;

using BraneRio;

using Renvaren.Controls.AdvancedComboBox;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Allows the user to select the operating site
    /// </summary>
    public class ChangeOperatingSiteForm : LayoutBaseForm
    {
        /// <summary>
        /// Starts as the configured site when the list is populated and is replaced by the selected
        /// site ID on confirm; callers read it through OperatingSiteID.
        /// </summary>
        private string operatingSiteID;
        #region Controls & Designer

        private IContainer components;
        private Panel panel;
        private Label lblSite;
        private SelectionList sitesList;
        private ItemTemplate normalTemplete;
        private TextCell textCell1;
        private ItemTemplate selectedTemplate;
        private TextCell textCell2;
        private InputPanel sipControl;
        /// <summary>
        /// List height recorded at the end of Load, restored when the input panel is hidden.
        /// </summary>
        private int defaultListHeight;

        #endregion

        /// <summary>
        /// The gradient is assigned after InitializeComponent because selectedTemplate does not
        /// exist before it runs; the hardware back key shares the Back soft key's handler.
        /// </summary>
        public ChangeOperatingSiteForm()
        {
            BorderWidth = 2;
            InitializeComponent();

            selectedTemplate.GradientBackColor = Program.ThemeColours.StandardComboBoxGradientBackGround;

            BackKey += new EventHandler(menuBack_Click);
        }

        public override bool UsesInfoBar { get { return true; } }

        public override Control InitialContent { get { return panel; } }

        public override bool CompactInfoBar { get { return true; } }

        #region Soft Key Menu

        /// <summary>
        /// The left soft key opens a menu whose only entry is Back.
        /// </summary>
        public override SoftKey LeftSoftKeyAction { get { return new SoftKey("Menu", LeftSoftKeyMenu, true); } }

        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", new EventHandler(menuBack_Click), true);
            }
        }

        public override SoftKey RightSoftKeyAction
        {
            get
            {
                return new SoftKey("Confirm", new EventHandler(menuConfirm_Click), true);
            }
        }

        #endregion

        public string OperatingSiteID
        {
            get { return this.operatingSiteID; }
            set { this.operatingSiteID = value; }
        }

        private void ChangeOperationSiteForm_Load(object sender, EventArgs e)
        {
            // Create hourglass cursor object
            Cursor.Current = Cursors.WaitCursor;

            // The list must be populated before the footer and observer setup below, and before
            // defaultListHeight is recorded.
            PopulateOperatingSiteList();

            IScreenHeader header = LayoutManager.GetScreenHeader(this);
            header.Text = Translator.Translate("Title", "CHANGE DEPOT");

            lblSite.Text = Translator.Translate("Description", "Select required depot:");

            IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.UpDown = true;
            footer.UpDownText = "move";
            footer.HelpMargin = 10;
            footer.HelpText = Translator.Translate("FooterHelpText", "ENT select depot");
            footer.ShowHelp = true;

            ProcessObserver.Loading(this);

            defaultListHeight = this.sitesList.Height;

            // Set cursor back to normal
            Cursor.Current = Cursors.Default;
        }

        private void PopulateOperatingSiteList()
        {
            // An empty configured site means nothing is preselected, and the first site is chosen
            // further down.
            operatingSiteID = Program.BaseConfig.ActiveSettings.OperatingSite; ;

            // This cast throws if the observer of this process does not implement
            // IChangeOperatingSiteObserver.
            IChangeOperatingSiteObserver observer = (IChangeOperatingSiteObserver)ProcessObserver;
            VSitesCollection sites = observer.GetOperatingSites();

            try
            {
                sitesList.LoadDefaultTemplates(Program.ThemeColours.ThemeStandardMiddleDark, Program.ThemeColours.ThemeStandardMiddleLight, Program.ThemeColours.FooterPanelBG, Program.ThemeColours.ThemeStandardText, Program.ThemeColours.ThemeStandardReverseText, Program.ThemeColours.ThemeStandardText, Program.ThemeColours.ThemeStandardBackground);

                // There will always be at least one site
                sitesList.DataSource = null;

                // Each site becomes an item carrying its position, its DisplayField1 column as the
                // shown text and its SiteID as the value; for example, the third site gets index
                // 2. ToList builds the items before the collection is disposed in the finally
                // block.
                sitesList.DataSource =
                    new BindingList<SelectionList.Item>(sites
                        .Select((item, index) => new SelectionList.Item(index, (string)item.GetColumn("DisplayField1"), item.SiteID))
                        .ToList());

                // Indexing sites[0] depends on the collection holding at least one site whenever
                // no site is configured.
                sitesList.CurrentValue_Set<string>(operatingSiteID == string.Empty ? sites[0].SiteID : operatingSiteID);

                sitesList.OnItemSelected += new SelectionList.ItemSelectedDelegate(SitesList_OnItemSelected);

                sitesList.TakeFocus(this, string.Empty);
            }
            finally
            {
                // The collection is disposed even if binding throws; the list keeps only the
                // copied items.
                if (sites != null)
                {
                    sites.Dispose();
                    sites = null;
                }
            }
        }

        /// <summary>
        /// Checking IsDisposed ignores input panel events that arrive after the form is torn down.
        /// </summary>
        private void sipControl_EnabledChanged(object sender, EventArgs e)
        {
            if (!sitesList.IsDisposed)
            {
                if (sipControl.Enabled == true)
                {
                    Rectangle rect = sipControl.Bounds;

                    // For example, with a panel 80 high and shortcut and footer panels 20 high
                    // each, the list's height changes by 20 + 20 − 80, so it shrinks by 40. A
                    // panel no taller than those two bars leaves the list unchanged.
                    if (rect.Height > shortcutsPanel.Height + footerPanel.Height)
                    {
                        sitesList.Height = sitesList.Height + shortcutsPanel.Height + footerPanel.Height - sipControl.Bounds.Height;
                    }
                }
                else
                {
                    sitesList.Height = defaultListHeight;
                }
            }
        }

        /// <summary>
        /// A selection event with no item is treated like Back; otherwise it confirms the current
        /// value.
        /// </summary>
        private void SitesList_OnItemSelected(SelectionList.ItemSelectedEventArgs args)
        {
            if (args.ItemSelected == null)
            {
                menuBack_Click(this, null);
            }
            else
            {
                ConfirmPressed();
            }
        }

        /// <summary>
        /// The wait cursor is shown only while the list reports Busy.
        /// </summary>
        private void SitesList_FilterStatusChanged(SelectionList.FilterStatusEventArgs args)
        {
            if (args.Status == SelectionList.LoadStatus.Busy)
                this.ShowWaitCursor = true;
            else
                this.ShowWaitCursor = false;
        }


        private void menuConfirm_Click(object sender, EventArgs e)
        {
            ConfirmPressed();
        }


        /// <summary>
        /// A null or empty current value only plays a warning sound and leaves the form open. Next
        /// is called before the observer is updated.
        /// </summary>
        private void ConfirmPressed()
        {
            string opsite = sitesList.CurrentValue_Get<string>();

            if (!string.IsNullOrEmpty(opsite))
            {
                OperatingSiteID = opsite;

                Next();
                ProcessObserver.Update(this);
            }
            else
            {
                AppSounds.MinorWarning.Emit();
            }
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            // The list is disabled so it takes no further input while the form goes back.
            sitesList.Enabled = false;
            Back();
        }

        #region SELECT LIST FOCUS STUFF

        private void cmbSites_LostFocus(object sender, EventArgs e)
        {
            // Focus returns to the list unless the lock screen is active, so the list does not
            // take focus from the lock screen.
            if (!AutoLockProcess.LockScreenActive)
            {
                this.sitesList.Focus();
            }
        }

        #endregion SELECT LIST FOCUS STUFF

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            // Clearing the DataSource releases the bound items before the base class disposes the
            // form.
            if (disposing && sitesList != null)
                this.sitesList.DataSource = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Renvaren.Controls.AdvancedComboBox.GradientColor gradientColor1 = new Renvaren.Controls.AdvancedComboBox.GradientColor();
            this.panel = new System.Windows.Forms.Panel();
            this.sitesList = new Evvinia.Controls.SelectionList();
            this.normalTemplete = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell1 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.selectedTemplate = new Renvaren.Controls.AdvancedComboBox.ItemTemplate();
            this.textCell2 = new Renvaren.Controls.AdvancedComboBox.TextCell();
            this.lblSite = new System.Windows.Forms.Label();
            this.sipControl = new Microsoft.WindowsCE.Forms.InputPanel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.White;
            this.panel.Controls.Add(this.sitesList);
            this.panel.Controls.Add(this.lblSite);
            this.panel.Location = new System.Drawing.Point(0, 32);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(239, 215);
            // 
            // sitesList
            // 
            this.sitesList.SelectionListMode = Evvinia.Controls.SelectionList.ListMode.Filter;
            this.sitesList.Size = new System.Drawing.Size(239, 205);
            this.sitesList.Location = new System.Drawing.Point(0, 0);
            this.sitesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
            this.sitesList.ScrollbarWidth = 0;
            this.sitesList.AlwaysVisible = true;
            this.sitesList.FilterStatusChanged += new Evvinia.Controls.SelectionList.FilterStatusDelegate(this.SitesList_FilterStatusChanged);
            // 
            // normalTemplete
            // 
            this.normalTemplete.CellTemplates.Add(this.textCell1);
            this.normalTemplete.Height = 22;
            this.normalTemplete.Name = "normalTemplete";
            // 
            // textCell1
            // 
            this.textCell1.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.MiddleLeft;
            this.textCell1.CellSource.DisplayMember = true;
            this.textCell1.DesignName = "textCell1";
            this.textCell1.Location = new System.Drawing.Point(0, 0);
            this.textCell1.Size = new System.Drawing.Size(-1, 22);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // selectedTemplate
            // 
            this.selectedTemplate.BackColor = System.Drawing.Color.Transparent;
            this.selectedTemplate.CellTemplates.Add(this.textCell2);
            this.selectedTemplate.GradientBackColor = gradientColor1;
            this.selectedTemplate.Height = 22;
            this.selectedTemplate.Name = "selectedTemplate";
            this.selectedTemplate.UseGradient = true;
            // 
            // textCell2
            // 
            this.textCell2.Alignment = Renvaren.Controls.AdvancedComboBox.Alignment.MiddleLeft;
            this.textCell2.CellSource.DisplayMember = true;
            this.textCell2.DesignName = "textCell2";
            this.textCell2.Location = new System.Drawing.Point(0, 0);
            this.textCell2.SelectedBackColor = System.Drawing.Color.Transparent;
            this.textCell2.SelectedForeColor = System.Drawing.Color.Transparent;
            this.textCell2.Size = new System.Drawing.Size(-1, 22);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // lblSite
            // 
            this.lblSite.BackColor = System.Drawing.Color.Transparent;
            this.lblSite.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblSite.Location = new System.Drawing.Point(15, 3);
            this.lblSite.Name = "lblSite";
            this.lblSite.Size = new System.Drawing.Size(187, 20);
            this.lblSite.Text = "Select required depot:";
            // 
            // sipControl
            // 
            this.sipControl.EnabledChanged += new System.EventHandler(this.sipControl_EnabledChanged);
            // 
            // ChangeOperatingSiteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeOperatingSiteForm";
            this.Load += new System.EventHandler(this.ChangeOperationSiteForm_Load);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
