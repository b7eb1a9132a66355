/*
 * Shows a list of status items handed over by the process observer, lets the user pick one and
 * returns the choice. On load it reads the list, item ID, screen title and status text from the
 * observer as IItemTypeSelectionParams, numbers the first nine entries and binds the list. Enter,
 * the Select soft key, a cell click or digit keys 1 to 9 all end in the parameterless
 * ListSelected. That method writes EnteredItem back to the observer and calls Next(1), while Back
 * calls Next(0). The observer must implement IItemTypeSelectionParams before Load runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.AppWide;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.Forms
{
    public class ItemTypeSelectionForm : Evvinia.CEApp.ProcessControl.LayoutBaseForm
    {

        /// <summary>
        /// Row type bound to listCodes; cell column 0 shows DisplayText, which gets a "[n] " prefix
        /// on load.
        /// </summary>
        public class StatusListItem
        {
            public string DisplayText { get; set; }

            public string StatusCode { get; set; }
        }

        private List<StatusListItem> StatusList   { get; set; }
        private string               ItemID       { get; set; }
        private string               ScreenTitle  { get; set; }
        private string               StatusText   { get; set; }

        /// <summary>
        /// Row chosen by the user, also copied to the observer's EnteredItem before Next(1).
        /// </summary>
        private StatusListItem       EnteredItem  { get; set; }

        /// <summary>
        /// Hardware Back and Enter keys are routed to the same handlers as the soft keys.
        /// </summary>
        public ItemTypeSelectionForm()
        {
            InitializeComponent();

            BorderWidth = 2;
            this.BackKey += new System.EventHandler(menuBack_Click);
            this.EnterKey += new System.EventHandler(EnterPressed);
        }

        public override Control InitialContent { get { return panelUpper; } }

        /// <summary>
        /// The left soft key opens a menu whose single entry is Back.
        /// </summary>
        public override SoftKey LeftSoftKeyAction  { get { return new SoftKey("Menu", LeftSoftKeyMenu, true); } }

        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new SoftKey("Back", new EventHandler(menuBack_Click), true);
            }
        }

        public override SoftKey RightSoftKeyAction { get { return new SoftKey("Select", new EventHandler(menuSelect_Click), true); } }

        private void StatusSelectionForm_Load(object sender, EventArgs e)
        {
            // Following code in lieu of using Layout Base as to make this Form slightly smaller
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The upper panel loses the lower panel's height and the footer sits just above the
            // lower panel, leaving space for the status label; with designer sizes the upper panel
            // goes from 195 to 152.
            panelUpper.Height            = panelUpper.Height - panelLower.Height;
            footerPanel.Location = new Point(footerPanel.Location.X, panelLower.Top - footerPanel.Height);


            LayoutBase.IScreenFooter footer = Evvinia.CEApp.ProcessControl.LayoutBaseForm.LayoutManager.GetScreenFooter(this);
            footer.UpDown = true;
            footer.UpDownText = "move";
            footer.HelpText = "/bENT/b select";

            // The cast result is used unchecked, so a non-matching observer fails at the next
            // line.
            IItemTypeSelectionParams measurementParams = ProcessObserver as IItemTypeSelectionParams;
            
            StatusList      = measurementParams.StatusList;
            ItemID          = measurementParams.ItemID;
            ScreenTitle     = measurementParams.ScreenTitle;
            // The translated "StatusFormat" is used, falling back to "Status : {0}" filled with
            // the observer's status text.
            StatusText      = Translator.TranslateFormat("StatusFormat", "Status : {0}", measurementParams.StatusText);
            
           

            // Loading is called after the parameters are read but before any control is filled.
            ProcessObserver.Loading(this);

            listCodes.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
            DataRowSelected.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;
            
            lblItemID.Text = ItemID;

            LayoutManager.GetScreenHeader(this).Text = ScreenTitle;

            lblStatus.Text = StatusText;
            
            listCodes.Width     = panelUpper.Width;

            // Legend text must be added before binding so the rows show the key numbers.
            AddKeyLegendToList();
            listCodes.DataSource = StatusList;

            listCodes.Focus();
            // Row 0 starts active so Enter with no movement selects the first entry.
            listCodes.ActiveRowIndex = 0;

            Cursor.Current = Cursors.Default;
        }

        private void AddKeyLegendToList()
        {
            // Only the first nine entries are numbered, matching keys 1 to 9. With a list of
            // three, index 3 hits the early return and the rows read "[1] ...", "[2] ..." and "[3]
            // ...".
            for (int Index = 0; Index < 9; Index++)
            {
                if (Index > StatusList.Count - 1) { return; };
                StatusList[Index].DisplayText = string.Format("[{0}] {1}", Index + 1, StatusList[Index].DisplayText);
            }
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            Next(0);
        }

        private void ListSelected()
        {
            // The active row index indexes StatusList directly, so the rows and the list must keep
            // the same order.
            EnteredItem    = StatusList[listCodes.ActiveRowIndex];
            IItemTypeSelectionParams measurementParams = ProcessObserver as IItemTypeSelectionParams;
            measurementParams.EnteredItem = EnteredItem;
            Next(1);
        }

        /// <summary>
        /// Takes a 1-based key number; key 3 makes row 2 active. Keys beyond the list length are
        /// ignored, so key 5 does nothing with four entries.
        /// </summary>
        private void ListSelected(int i)
        {
            if (i <= StatusList.Count)
            {
                listCodes.ActiveRowIndex = i - 1;
                // Lets the highlight move to the chosen row before the screen advances.
                Application.DoEvents();
                ListSelected();
            };
        }

        /// <summary>
        /// Focus is pulled back to the list so digit keys keep reaching listCodes_KeyUp, except
        /// while the lock screen is shown.
        /// </summary>
        private void listCodes_LostFocus(object sender, EventArgs e)
        {
            if (!AutoLockProcess.LockScreenActive)
            {
                listCodes.Focus();
            };
        }

        private void menuSelect_Click(object sender, EventArgs e)                     
        { 
            ListSelected(); 
        }

        private void EnterPressed(object sender, EventArgs e)  
        { 
            ListSelected(); 
        }

        /// <summary>
        /// Maps digit keys to their 1-based list position; other keys are left to the list's own
        /// key navigation.
        /// </summary>
        private void listCodes_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.D1) { ListSelected(1); }
            else if (e.KeyCode == Keys.D2) { ListSelected(2); }
            else if (e.KeyCode == Keys.D3) { ListSelected(3); }
            else if (e.KeyCode == Keys.D4) { ListSelected(4); }
            else if (e.KeyCode == Keys.D5) { ListSelected(5); }
            else if (e.KeyCode == Keys.D6) { ListSelected(6); }
            else if (e.KeyCode == Keys.D7) { ListSelected(7); }
            else if (e.KeyCode == Keys.D8) { ListSelected(8); }
            else if (e.KeyCode == Keys.D9) { ListSelected(9); }
        }

        private void listCodes_CellClick(object sender, Renvaren.Controls.AdvancedList.CellEventArgs e)
        {
            ListSelected();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The data source is cleared so the list drops its reference to StatusList when the
            // form is disposed.
            if (disposing && listCodes != null && listCodes.DataSource != null)
            {
                listCodes.DataSource = null;
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Panel panelUpper;
        private Renvaren.Controls.AdvancedList.AdvancedList listCodes;
        private System.Windows.Forms.Panel panelLower;
        private System.Windows.Forms.Label lblItemID;
        private System.Windows.Forms.Label lblUserText;
        private System.Windows.Forms.Label lblStatus;
        private Renvaren.Controls.AdvancedList.RowTemplate DataRow;
        private Renvaren.Controls.AdvancedList.TextCell cellCode;
        private Renvaren.Controls.AdvancedList.RowTemplate DataRowSelected;
        private Renvaren.Controls.AdvancedList.TextCell cellCodeSelected;


        /// <summary>
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.panelUpper = new System.Windows.Forms.Panel();
            this.lblItemID = new System.Windows.Forms.Label();
            this.lblUserText = new System.Windows.Forms.Label();
            this.listCodes = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.DataRow = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellCode = new Renvaren.Controls.AdvancedList.TextCell();
            this.DataRowSelected = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellCodeSelected = new Renvaren.Controls.AdvancedList.TextCell();
            this.panelLower = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.panelUpper.SuspendLayout();
            this.panelLower.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelUpper
            // 
            this.panelUpper.BackColor = System.Drawing.Color.White;
            this.panelUpper.Controls.Add(this.lblItemID);
            this.panelUpper.Controls.Add(this.lblUserText);
            this.panelUpper.Controls.Add(this.listCodes);
            this.panelUpper.Location = new System.Drawing.Point(2, 28);
            this.panelUpper.Name = "panelUpper";
            this.panelUpper.Size = new System.Drawing.Size(236, 195);
            this.panelUpper.Controls.SetChildIndex(this.listCodes, 0);
            this.panelUpper.Controls.SetChildIndex(this.lblUserText, 0);
            this.panelUpper.Controls.SetChildIndex(this.lblItemID, 0);
            // 
            // lblItemID
            // 
            this.lblItemID.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblItemID.Location = new System.Drawing.Point(5, 28);
            this.lblItemID.Name = "lblItemID";
            this.lblItemID.Size = new System.Drawing.Size(228, 20);
            this.lblItemID.Text = "-- ITEM ID --";
            // 
            // lblUserText
            // 
            this.lblUserText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblUserText.Location = new System.Drawing.Point(6, 6);
            this.lblUserText.Name = "lblUserText";
            this.lblUserText.Size = new System.Drawing.Size(227, 20);
            this.lblUserText.Text = "Select the additional item type for";
            // 
            // listCodes
            // 
            this.listCodes.ActiveTemplateIndex = 1;
            this.listCodes.BackColor = System.Drawing.Color.White;
            this.listCodes.DataRows.Clear();
            this.listCodes.DelayLoad = true;
            this.listCodes.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255))))), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(232)))), ((int)(((byte)(200))))), Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
            this.listCodes.KeyNavigation = true;
            this.listCodes.Location = new System.Drawing.Point(0, 50);
            this.listCodes.Name = "listCodes";
            this.listCodes.ScrollbarWidth = 5;
            this.listCodes.SelectedTemplateIndex = 1;
            this.listCodes.ShowScrollbar = false;
            this.listCodes.Size = new System.Drawing.Size(231, 121);
            this.listCodes.TabIndex = 12;
            this.listCodes.Templates.Add(this.DataRow);
            this.listCodes.Templates.Add(this.DataRowSelected);
            this.listCodes.ToolTipType = Renvaren.Controls.AdvancedList.ToolTipType.Custom;
            this.listCodes.TouchScrolling = true;
            this.listCodes.LostFocus += new System.EventHandler(this.listCodes_LostFocus);
            this.listCodes.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listCodes_KeyUp);
            this.listCodes.CellClick += new Renvaren.Controls.AdvancedList.CellEventHandler(this.listCodes_CellClick);
            // 
            // DataRow
            // 
            this.DataRow.CellTemplates.Add(this.cellCode);
            this.DataRow.Height = 24;
            this.DataRow.Name = "DataRow";
            // 
            // cellCode
            // 
            this.cellCode.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopRight;
            this.cellCode.CellSource.ColumnIndex = 0;
            this.cellCode.DesignName = "cellCode";
            this.cellCode.Location = new System.Drawing.Point(4, 0);
            this.cellCode.Selectable = true;
            this.cellCode.Size = new System.Drawing.Size(-1, 24);
            this.cellCode.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // DataRowSelected
            // 
            this.DataRowSelected.CellTemplates.Add(this.cellCodeSelected);
            this.DataRowSelected.GradientBackColor = new Renvaren.Controls.AdvancedList.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.LightGray, Renvaren.Controls.AdvancedList.FillDirection.Horizontal);
            this.DataRowSelected.Height = 24;
            this.DataRowSelected.Name = "DataRowSelected";
            // 
            // cellCodeSelected
            // 
            this.cellCodeSelected.Alignment = Renvaren.Controls.AdvancedList.Alignment.TopRight;
            this.cellCodeSelected.CellSource.ColumnIndex = 0;
            this.cellCodeSelected.DesignName = "cellCodeSelected";
            this.cellCodeSelected.Location = new System.Drawing.Point(4, 0);
            this.cellCodeSelected.Selectable = true;
            this.cellCodeSelected.Size = new System.Drawing.Size(-1, 24);
            this.cellCodeSelected.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            // 
            // panelLower
            // 
            this.panelLower.Controls.Add(this.lblStatus);
            this.panelLower.Location = new System.Drawing.Point(1, 223);
            this.panelLower.Name = "panelLower";
            this.panelLower.Size = new System.Drawing.Size(238, 43);
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblStatus.ForeColor = System.Drawing.Color.Red;
            this.lblStatus.Location = new System.Drawing.Point(4, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(227, 20);
            this.lblStatus.Text = "Status: {0}";
            // 
            // ItemTypeSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLower);
            this.Controls.Add(this.panelUpper);
            this.Name = "ItemTypeSelectionForm";
            this.Load += new System.EventHandler(this.StatusSelectionForm_Load);
            this.Controls.SetChildIndex(this.panelUpper, 0);
            this.Controls.SetChildIndex(this.panelLower, 0);
            this.panelUpper.ResumeLayout(false);
            this.panelLower.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
