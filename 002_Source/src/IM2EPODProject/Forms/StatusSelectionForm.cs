/*
 * A selection screen that shows a list of status items from the process observer and lets the user
 * pick one with the arrow keys and Enter, the Select soft key, or a digit from 1 to 9. On Load it
 * reads the titles, help text and list from the observer as IStatusSelectionParams, prefixes the
 * first nine items with their digit, binds the list and selects row 0. Every selection path ends
 * in ListSelected(), which stores the chosen item in EnteredItem and calls Next(1), while Back
 * calls Next(0). The observer must implement IStatusSelectionParams before Load runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Extended layout form used to display lists of <code>StatusListItem</code>s
    /// </summary>
    public class StatusSelectionForm : LayoutBaseForm
    {
        #region Constructor & Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public StatusSelectionForm()
        {
            InitializeComponent();
            BorderWidth = 2;
            // Add global navigation events
            BackKey += menuBack_Click;
            EnterKey += EnterPressed;
        }

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        /// <summary>
        /// The left soft key opens a menu built from LeftSoftKeyMenu, which holds only a Back
        /// entry.
        /// </summary>
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get { return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, true); }
        }

        /// <summary>
        /// Each enumeration yields one new Back SoftKey.
        /// </summary>
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get { yield return new LayoutBaseForm.SoftKey("Back", menuBack_Click, true); }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get { return new LayoutBaseForm.SoftKey("Select", menuSelect_Click, true); }
        }

        #endregion

        #region Properties 

        // Contains the list of items that will be available for selection
        private List<StatusListItem> StatusList { get; set; }
        // Contains the screen Title
        private string ScreenTitle { get; set; }
        // Contains the list header Title
        private string HeaderTitle { get; set; }

        #endregion

        #region Form Event Handlers

        /// <summary>
        /// The order matters here: StatusList must be read before AddKeyLegendToList and binding
        /// use it, and the legend must be added before binding so the bound rows show the prefixed
        /// text. If the observer lacks IStatusSelectionParams, the 'as' cast yields null and the
        /// next line throws.
        /// </summary>
        private void StatusSelectionForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Set values from the process parameters
            IStatusSelectionParams myProcessParams = ProcessObserver as IStatusSelectionParams;
            ScreenTitle = myProcessParams.ScreenTitle;
            HeaderTitle = myProcessParams.HeaderTitle;
            StatusList = myProcessParams.StatusList;

            lblHelpText.Text = myProcessParams.ExplanatoryText;
            Visible = true;
            panelLayout.Visible = true;
            listCodes.Visible = true;

            // Set up footer text to reflect options available from theis screen
            // i.e. Use keys to move through the list and select an item
            Evvinia.CEApp.ProcessControl.LayoutBase.IScreenFooter myFooter = LayoutBaseForm
                .LayoutManager.GetScreenFooter(this);
                // The footer advertises up/down movement and ENT to select, matching the key
                // handling below.
                myFooter.UpDown = true;
                myFooter.UpDownText = "move";
                myFooter.HelpText = "/bENT/b select";

            // Loading of Process Observer
            ProcessObserver.Loading(this);
            
            // Setup theme colours
            listCodes.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
            // The selected-row template takes the theme highlight, so the active row stands out
            // from the gradient list.
            DataRowSelected.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;

            // Set Screen & Header Titles
            LayoutManager.GetScreenHeader(this).Text = ScreenTitle;
            // The header row's single cell shows constant text rather than bound data.
            cellHeader.CellSource.ConstantData = HeaderTitle;

            // Nmerically identify the first nine items on the list so they can be selected directly
            AddKeyLegendToList();
            // Bind the list
            listCodes.DataSource = StatusList;
            
            // Row 0 is selected so Enter works at once; with an empty list the bounds check in
            // ListSelected() turns every select into a no-op.
            listCodes.Focus();
            // Explicitly select the first item in the list
            listCodes.ActiveRowIndex = 0;

            // Restore default cursor
            Cursor.Current = Cursors.Default;
        }

        // Adds a numeric legend to the first nine items in the list so they can be selected via the numeric keys
        private void AddKeyLegendToList()
        {
            // This changes DisplayText on the list's own item objects, so it must run only once
            // per load or the prefixes would stack. Example: with three items "Open", "Closed",
            // "Held" they become "[1] Open", "[2] Closed", "[3] Held", and the loop returns at
            // count 3 because 3 > 2. Items after the ninth keep their plain text.
            for (int count = 0; count < 9; count++)
            {
                if (count > StatusList.Count -1) { return;  }

                StatusList[count].DisplayText = String.Format("[{0}] {1}",
                    count+1, StatusList[count].DisplayText);
            }
        }

        #region Soft Key Event Handlers

        private void menuBack_Click(object sender, EventArgs e)
        {
            Next(0);
        }

        // Performs the action of selecting an item from the list
        // and hands the selected item back to the parent process
        private void ListSelected()
        {
            // Get reference to process parameters and set the selected item
            IStatusSelectionParams myProcessParams = (IStatusSelectionParams)ProcessObserver;
            // A negative or out-of-range active row ends the call without setting EnteredItem or
            // moving on.
            if (listCodes.ActiveRowIndex < 0 || listCodes.ActiveRowIndex >= StatusList.Count) { return; }
            // Let pending events for this screen complete before moving on
            Application.DoEvents();
            // EnteredItem is set before Next(1) so the parent process can read the choice when it
            // resumes.
            myProcessParams.EnteredItem = StatusList[listCodes.ActiveRowIndex];
            
            // Trigger the parent process
            Next(1);
        }

        // As above but if the user selects one of the items via the numeric keys
        private void ListSelected(int i)
        {
            // i is the 1-based digit that was pressed. With three items, pressing 5 is ignored,
            // and pressing 2 sets ActiveRowIndex to 1 and selects "[2] Closed". KeyUp only passes
            // 1 to 9, so i - 1 is never negative.
            if (i <= StatusList.Count)
            {
                // Cause the correct item on the list to become selected
                listCodes.ActiveRowIndex = i -1 ;
                Application.DoEvents();
                ListSelected();
            }
        }

        /// <summary>
        /// Focus is pulled back so the arrow and digit keys keep reaching listCodes, because the
        /// digit handling is attached to the list's KeyUp.
        /// </summary>
        private void listCodes_LostFocus(object sender, EventArgs e)
        {
            // Don't steal focus back if the lock screen is active
            if (!AppWide.AutoLockProcess.LockScreenActive)
            {
                listCodes.Focus();
            }
        }

        // Right soft key event
        private void menuSelect_Click(object sender, EventArgs e)
        {
            ListSelected();
        }

        // Delegated enter key event
        private void EnterPressed(object sender, EventArgs e)
        {
            ListSelected();
        }

        // Key handler to capture numeric selections
        private void listCodes_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the top-row digit keys D1 to D9 are handled; any other key falls through with
            // no effect.
            if (e.KeyCode == Keys.D1)
            {
                ListSelected(1);
                return;
            }
            if (e.KeyCode == Keys.D2)
            {
                ListSelected(2);
                return;
            }
            if (e.KeyCode == Keys.D3)
            {
                ListSelected(3);
                return;
            }
            if (e.KeyCode == Keys.D4)
            {
                ListSelected(4);
                return;
            }
            if (e.KeyCode == Keys.D5)
            {
                ListSelected(5);
                return;
            }
            if (e.KeyCode == Keys.D6)
            {
                ListSelected(6);
                return;
            }
            if (e.KeyCode == Keys.D7)
            {
                ListSelected(7);
                return;
            }
            if (e.KeyCode == Keys.D8)
            {
                ListSelected(8);
                return;
            }
            if (e.KeyCode == Keys.D9)
            {
                ListSelected(9);
                return;
            }
        }

        // OnRowSelected Processed - Used to capture ENTER & RIGHT Keys
        private void listCodes_OnMNRowSelected(object o, EventArgs e)
        {
            ListSelected();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The data source is cleared on dispose so the list control drops its reference to
            // StatusList.
            if (disposing && (listCodes != null) && (listCodes.DataSource != null))
            {
                listCodes.DataSource = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        // Windows Designer Code

        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.lblHelpText = new System.Windows.Forms.Label();
            this.listCodes = new Evvinia.Controls.MNAdvancedList();
            this.HeaderTemplate = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellHeader = new Renvaren.Controls.AdvancedList.TextCell();
            this.DataRow = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellCode = new Renvaren.Controls.AdvancedList.TextCell();
            this.DataRowSelected = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellCodeSelected = new Renvaren.Controls.AdvancedList.TextCell();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.lblHelpText);
            this.panelLayout.Controls.Add(this.listCodes);
            this.panelLayout.Location = new System.Drawing.Point(2, 28);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(236, 239);
            this.panelLayout.Controls.SetChildIndex(this.listCodes, 0);
            this.panelLayout.Controls.SetChildIndex(this.lblHelpText, 0);
            // 
            // lblHelpText
            // 
            this.lblHelpText.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.lblHelpText.Location = new System.Drawing.Point(0, 4);
            this.lblHelpText.Name = "lblHelpText";
            this.lblHelpText.Size = new System.Drawing.Size(237, 37);
            this.lblHelpText.Text = "";
            this.lblHelpText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // listCodes
            // 
            this.listCodes.ActiveTemplateIndex = 2;
            this.listCodes.AutoSelectRow = true;
            this.listCodes.BackColor = System.Drawing.Color.White;
            this.listCodes.BackgroundImage = null;
            this.listCodes.DataSource = null;
            this.listCodes.DelayLoad = true;
            this.listCodes.KeyNavigation = true;
            this.listCodes.Location = new System.Drawing.Point(0, 42);
            this.listCodes.Name = "listCodes";
            this.listCodes.ScrollbarSmallChange = 16;
            this.listCodes.ScrollbarWidth = 5;
            this.listCodes.SelectedTemplateIndex = 2;
            this.listCodes.ShowHeader = true;
            this.listCodes.ShowScrollbar = false;
            this.listCodes.Size = new System.Drawing.Size(236, 176);
            this.listCodes.TabIndex = 12;
            this.listCodes.TemplateIndex = 1;
            this.listCodes.Templates.Add(this.HeaderTemplate);
            this.listCodes.Templates.Add(this.DataRow);
            this.listCodes.Templates.Add(this.DataRowSelected);
            this.listCodes.ToolTipAllCell = false;
            this.listCodes.TooltipBackColor = System.Drawing.SystemColors.Info;
            this.listCodes.TooltipForeColor = System.Drawing.SystemColors.InfoText;
            this.listCodes.ToolTipType = Renvaren.Controls.AdvancedList.ToolTipType.Scrolling;
            this.listCodes.TouchScrolling = true;
            this.listCodes.OnMNRowSelected += new Evvinia.Controls.MNAdvancedList.MNRowSelected(this.listCodes_OnMNRowSelected);
            this.listCodes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listCodes_KeyUp);
            this.listCodes.LostFocus += new System.EventHandler(this.listCodes_LostFocus);
            // 
            // HeaderTemplate
            // 
            this.HeaderTemplate.BackColor = System.Drawing.Color.FromArgb(168, 168, 168);
            this.HeaderTemplate.CellTemplates.Add(this.cellHeader);
            this.HeaderTemplate.Height = 20;
            this.HeaderTemplate.Name = "HeaderTemplate";
            // 
            // cellHeader
            // 
            this.cellHeader.CellSource.ConstantData = "";
            this.cellHeader.DesignName = "cellHeader";
            this.cellHeader.ForeColor = System.Drawing.Color.White;
            this.cellHeader.Location = new System.Drawing.Point(1, 0);
            this.cellHeader.Name = "cellHeader";
            this.cellHeader.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellHeader.Size = new System.Drawing.Size(229, 18);
            this.cellHeader.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // DataRow
            // 
            this.DataRow.CellTemplates.Add(this.cellCode);
            this.DataRow.Height = 24;
            this.DataRow.Name = "DataRow";
            // 
            // cellCode
            // 
            this.cellCode.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.cellCode.CellSource.ColumnIndex = 0;
            this.cellCode.DesignName = "cellCode";
            this.cellCode.Location = new System.Drawing.Point(4, 0);
            this.cellCode.Selectable = true;
            this.cellCode.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellCode.Size = new System.Drawing.Size(-1, 24);
            this.cellCode.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // DataRowSelected
            // 
            this.DataRowSelected.CellTemplates.Add(this.cellCodeSelected);
            this.DataRowSelected.Height = 24;
            this.DataRowSelected.Name = "DataRowSelected";
            // 
            // cellCodeSelected
            // 
            this.cellCodeSelected.Alignment = Renvaren.Controls.AdvancedList.Alignment.MiddleLeft;
            this.cellCodeSelected.CellSource.ColumnIndex = 0;
            this.cellCodeSelected.DesignName = "cellCodeSelected";
            this.cellCodeSelected.Location = new System.Drawing.Point(4, 0);
            this.cellCodeSelected.Selectable = true;
            this.cellCodeSelected.SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase;
            this.cellCodeSelected.Size = new System.Drawing.Size(-1, 24);
            this.cellCodeSelected.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // StatusSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackKeyIsEnabled = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "StatusSelectionForm";
            this.PhoneKeyIsEnabled = true;
            this.Load += new System.EventHandler(this.StatusSelectionForm_Load);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelLayout;       
        private Evvinia.Controls.MNAdvancedList listCodes;
        private System.Windows.Forms.Label lblHelpText;
        private Renvaren.Controls.AdvancedList.RowTemplate HeaderTemplate;
        private Renvaren.Controls.AdvancedList.TextCell cellHeader;
        private Renvaren.Controls.AdvancedList.RowTemplate DataRow;
        private Renvaren.Controls.AdvancedList.TextCell cellCode;
        /// <summary>
        /// Template index 2, the third one added, is the one set as both SelectedTemplateIndex and
        /// ActiveTemplateIndex, so it is what draws the highlighted row.
        /// </summary>
        private Renvaren.Controls.AdvancedList.RowTemplate DataRowSelected;
        private Renvaren.Controls.AdvancedList.TextCell cellCodeSelected;
        #endregion

        #region Inner Classes

        /// <summary>
        /// The base type for list entries: DisplayText holds the label, and subclasses carry either
        /// a Category or a Code. A consumer of EnteredItem can test the subclass to get that
        /// payload.
        /// </summary>
        abstract public class StatusListItem
        {
            public string DisplayText { get; set; }
        }

        public class CategoryListItem : StatusListItem
        {
            public Category Category { get; set; }
        }

        public class CodeListItem : StatusListItem
        {
            public Code Code { get; set; }
        }

        #endregion

    }

}
