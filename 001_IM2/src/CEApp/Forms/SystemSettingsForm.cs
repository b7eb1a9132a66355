/*
 * Shows a list of setting profiles one page at a time and lets the user edit one setting in an
 * overlay panel. The CurrentPage setter checks the page is in range and then calls
 * DisplayCurrentPage, which binds the list to that profile's Settings. Paging works through the
 * Left and Right keys or the header image buttons. The Editing property switches the screen
 * between modes. Entering edit mode captures the selected setting, fills the text box or combo
 * box, and swaps the list templates. SaveChange writes the edited value into the captured setting
 * and leaves edit mode, and the soft keys and footer follow the Editing state.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.Processes;
using Renvaren.Controls.AdvancedList;
using Evvinia.CEApp;
using Evvinia.CEApp.ProcessControl;



namespace Evvinia.CEApp.Forms
{
    #region "Code"
    internal partial class SystemSettingsForm : TaskProcessForm
    {
        /// <summary>
        /// Each entry is one page: its ProfileName becomes the header text and its Settings become
        /// the list rows. Load reads Count, so this must be assigned before the form loads.
        /// </summary>
        public List<SettingProfile> Profiles { get; set; }
        #region "Declarations"
        /// <summary>
        /// Location of the edit panel as set by the designer, captured in Load; PositionEditPanel
        /// moves the panel back here when the input panel is hidden.
        /// </summary>
        private Point EditPanelDefaultPos;
        /// <summary>
        /// Index into Profiles, changed only through the CurrentPage setter, which rejects values
        /// out of range.
        /// </summary>
        private int currentPage_;
        private bool settingChangeInProgress_;
        /// <summary>
        /// The list's three template indexes, saved when editing starts and restored when it ends.
        /// </summary>
        private int altTempIndex;
        private int tempIndex;
        private int activeIndex;
        /// <summary>
        /// Setting being edited, taken from the selected row when Editing becomes true; SaveChange
        /// writes the new value to this object.
        /// </summary>
        private SettingKeyValue selectedRowData_;

        /// <summary>
        /// Written back into the footer when editing ends.
        /// </summary>
        string ftrUpDownText = "";
        string ftrLeftRightText = "";
        string ftrFooterText = "";



        #endregion

        #region "Constructor"
        public SystemSettingsForm()
        {
            InitializeComponent();
            // Assigned after InitializeComponent; Dispose disposes this container.
            this.components = new System.ComponentModel.Container();

            // The hardware Back key runs the same handler as the Back soft-key menu item.
            this.BackKey += new EventHandler(this.menuBack_Click);
            this.MoveEditPanelOnSip = true;

            // The input panel handler is added only on normal aspect ratio screens; Closing
            // removes it.
            if (HHT.Hardware.Instance.Device.ScreenAspectRatio == DeviceFactory.Interfaces.AspectRatio.Normal)
                LayoutManager.InputPanel.AddEnableChangedEvent(new EventHandler(inputPanel_EnabledChanged));

            LayoutManager.InputPanel.Enabled = false;

            this.imgButtonLeft.Scale(Utils.Scale.Factor);
            this.imgButtonRight.Scale(Utils.Scale.Factor);
            this.imgButtonLeft.BackColor = Program.ThemeColours.ScreenHeaderBG;
            this.imgButtonRight.BackColor = Program.ThemeColours.ScreenHeaderBG;

            // Moves the paging arrows from the form onto the shared screen header.
            LayoutManager.GetScreenHeaderPanel(this).Controls.Add(this.imgButtonLeft);
            LayoutManager.GetScreenHeaderPanel(this).Controls.Add(this.imgButtonRight);
        }
        #endregion
        #region "External Methods"
        private void OnSaveClick(object sender, EventArgs e)
        {
            this.SaveChange();
        }
        /// <summary>
        /// Leaves edit mode without writing the text box or combo value back to the setting.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.Editing = false;
            LayoutManager.PositionSoftKeys(this);
        }
        #endregion

        #region "Overrides/Event Handlers"
        public override Control InitialContent
        {
            get { return this.panelLayout; }
        }
        /// <summary>
        /// Both soft keys depend on Editing, so LayoutManager.PositionSoftKeys is called after
        /// every change of Editing to pick up the new labels.
        /// </summary>
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                if (!this.Editing)
                {
                    return new LayoutBaseForm.SoftKey("Menu", this.LeftSoftKeyMenu, true);
                }
                else
                {
                    return new LayoutBaseForm.SoftKey("Cancel", new EventHandler(OnCancelClick), true);
                }
            }
        }
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(this.menuBack_Click), true);
                yield return new LayoutBaseForm.SoftKey("Edit", new EventHandler(this.menuEdit_Click), true);
            }
        }
        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                if (!this.Editing)
                {
                    return new LayoutBaseForm.SoftKey("Confirm", new EventHandler(this.menuConfirm_Click), true);
                }
                else
                {
                    return new LayoutBaseForm.SoftKey("Save", new EventHandler(this.OnSaveClick), true);
                }
            }
        }
        /// <summary>
        /// Sets up the footer, then hides paging for a single profile. It captures the edit panel's
        /// default position before any edit can move it, shows page 0, and only then subscribes the
        /// key handlers.
        /// </summary>
        private void SystemSettingsForm_Load(object sender, EventArgs e)
        {
            LayoutBase.IScreenFooter footer = LayoutManager.GetScreenFooter(this);
            footer.HelpMargin = 10;

            footer.LeftRight = true;
            footer.LeftRightText = this.Translator.TextWithDefault("LeftRightText", "switch views");

            footer.UpDown = true;
            footer.UpDownText = this.Translator.TextWithDefault("Footer_UpDownText", "move");

            footer.HelpText = this.Translator.TextWithDefault("Footer_HelpText", "/bENT/b edit value");
            footer.ShowHelp = true;


            ProcessObserver.Loading(this);

            if (Profiles.Count == 1)
            {                
                footer.LeftRight = false;
                footer.LeftRightText = "";
                imgButtonLeft.Visible = false;
                imgButtonRight.Visible = false;
            }

            this.lstSettings.Focus();
            EditPanelDefaultPos = this.pnlChangeSetting.Location;
            // Going through the setter binds and shows the first profile; with an empty Profiles
            // list, page 0 is rejected with a beep and nothing is bound.
            this.CurrentPage = 0;


            this.RightKey += new EventHandler(RightPressed);
            this.LeftKey += new EventHandler(LeftPressed);
            this.EnterKey += new EventHandler(EnterPressed);

            // Stretches the list over the whole content panel.
            this.lstSettings.Top = 0;
            this.lstSettings.Height = this.panelLayout.Height;
            this.lstSettings.Width = this.panelLayout.Width;
            this.lstSettings.Left = 0;
            this.lstSettings.GradientBackColor = Program.ThemeColours.StandardFullScreenGradientBackGround;
            this.rowAlt.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;

            Cursor.Current = Cursors.Default;
        }
        private void EmitPageErrorBeep()
        {
            AppSounds.UserActionInvalid.Emit();
        }
        /// <summary>
        /// Keeps keyboard input on either the list or the edit text box, and does nothing while the
        /// auto-lock screen is shown.
        /// </summary>
        private void SetFocusToCorrectControl()
        {
            if (!AppWide.AutoLockProcess.LockScreenActive)
            {
                if (!this.Editing && !this.lstSettings.Focused)
                    this.lstSettings.Focus();
                else if (!this.txtSetting.Focused)
                    this.txtSetting.Focus();
            }
        }
        #endregion

        /// <summary>
        /// An out-of-range value beeps and leaves the page unchanged. For example, with 3 profiles
        /// on page 2, Right tries 3, and because 3 &gt; 2 the form beeps and stays on page 2. A
        /// valid value always rebinds, even if it equals the current page.
        /// </summary>
        private int CurrentPage
        {
            get { return this.currentPage_; }
            set
            {
                if (value > (this.Profiles.Count - 1) || value < 0)
                {
                    EmitPageErrorBeep();
                    return;
                }

                this.currentPage_ = value;
                this.DisplayCurrentPage();
            }
        }

        /// <summary>
        /// Works only outside edit mode, where it marks the key handled so the list does not act on
        /// it too. In edit mode the key passes through to the edit controls. The cast expects the
        /// key events to carry KeyEventArgs.
        /// </summary>
        private void RightPressed(object sender, EventArgs e)
        {
            if (!this.Editing)
            {
                if (this.Profiles.Count > 1)
                    this.CurrentPage += 1;

                KeyEventArgs a = (KeyEventArgs)e;
                a.Handled = true;
            }
        }
        private void LeftPressed(object sender, EventArgs e)
        {
            if (!this.Editing)
            {
                if (this.Profiles.Count > 1)
                    this.CurrentPage -= 1;

                KeyEventArgs a = (KeyEventArgs)e;
                a.Handled = true;
            }
        }
        /// <summary>
        /// Enter saves while editing; otherwise it asks to start editing the selected row.
        /// </summary>
        private void EnterPressed(object sender, EventArgs e)
        {
            if (this.Editing)
                this.SaveChange();
            else
                this.HandleEditRequest();
        }

        /// <summary>
        /// Clearing DataSource before assigning it again makes the list rebind even when the same
        /// Settings list is assigned. Editing also calls this method to repaint after swapping
        /// templates.
        /// </summary>
        private void DisplayCurrentPage()
        {
            LayoutManager.GetScreenHeader(this).SecondaryText = string.Empty;
            LayoutManager.GetScreenHeader(this).Text = this.Profiles[CurrentPage].ProfileName;

            this.lstSettings.DataSource = null;
            lstSettings.DataSource = Profiles[CurrentPage].Settings;
            this.lstSettings.Refresh();
            this.SetFocusToCorrectControl();
        }

        /// <summary>
        /// The early return for an unchanged value matters: setting true twice would otherwise save
        /// template 2 as the "previous" indexes and lose the real ones.
        /// </summary>
        private bool Editing
        {
            get { return this.settingChangeInProgress_; }
            set
            {
                if (value == this.settingChangeInProgress_)
                    return;
                this.settingChangeInProgress_ = value;

                this.pnlChangeSetting.Visible = value;
                var footer = LayoutManager.GetScreenFooter(this);

                if (value == true)
                {
                    this.imgButtonLeft.Enabled = false;
                    this.imgButtonRight.Enabled = false;
                    this.BackKeyIsEnabled = false;

                    // Looks up the row by the list's selected index in the bound Settings list.
                    // HandleEditRequest checks that a row is selected before Editing is set.
                    selectedRowData_ = Profiles[CurrentPage].Settings[lstSettings.SelectedRow.Index];
                    if (selectedRowData_ != null)
                    {
                        lblSettingName.Text = selectedRowData_.SettingName;
                        if (selectedRowData_.SettingType != SettingKeyValue.SettingTypeEnum.List)
                        {
                            cmbList.Visible = false;
                            txtSetting.Visible = true;
                            txtSetting.Text = selectedRowData_.SettingValue;
                        }
                        else if (selectedRowData_.SettingType == SettingKeyValue.SettingTypeEnum.List)
                        {
                            cmbList.Visible = true;
                            txtSetting.Visible = false;
                            cmbList.Items.Clear();
                            // Rebuilds the combo box from SettingList, then selects the entry that
                            // matches the current value.
                            foreach (string item in selectedRowData_.SettingList)
                            {
                                cmbList.Items.Add(this.CreateItem(item));
                            }

                            cmbList.SelectedIndex = this.CalcSelectedIndex(selectedRowData_.SettingValue,
                                                                           selectedRowData_.SettingList);
                        }
                    }

                    footer.UpDown     = false;

                    footer.LeftRight     = false;

                    footer.HelpText = "/bENT/b save change";

                    // In the designer's order, the templates are rowData 0, rowAlt 1, rowDisabled
                    // 2 and rowActive 3. While editing, all three indexes point to rowDisabled, so
                    // every row is drawn greyed.
                    this.altTempIndex = this.lstSettings.AlternateTemplateIndex;
                    this.tempIndex = this.lstSettings.TemplateIndex;
                    this.activeIndex = this.lstSettings.ActiveTemplateIndex;
                    this.lstSettings.AlternateTemplateIndex = 2;
                    this.lstSettings.TemplateIndex = 2;
                    this.lstSettings.ActiveTemplateIndex = 2;
                    this.PositionEditPanel();
                }
                else
                {
                    this.imgButtonLeft.Enabled = true;
                    this.imgButtonRight.Enabled = true;
                    this.BackKeyIsEnabled = true;

                    if (this.Menu != null) // the CE layout has soft keys, no MainMenu
                        foreach (MenuItem m in this.Menu.MenuItems)
                            m.Enabled = true;

                    footer.UpDown     = true;
                    footer.UpDownText = this.ftrUpDownText;

                    // Restores the left/right hint only when there is more than one profile,
                    // matching Load.
                    if (this.Profiles.Count > 1)
                    {
                        footer.LeftRight = true;
                        footer.LeftRightText = this.ftrLeftRightText;
                    }

                    this.footerPanel.Text = this.ftrFooterText;
                    this.lstSettings.AlternateTemplateIndex = this.altTempIndex;
                    this.lstSettings.TemplateIndex = this.tempIndex;
                    this.lstSettings.ActiveTemplateIndex = this.activeIndex;
                }

                this.DisplayCurrentPage(); //We need to do this to repaint the screen with our modified templates
                LayoutManager.PositionSoftKeys(this);
            }
        }
        /// <summary>
        /// Returns the position of the first item that equals s by string equality, or 0 if none
        /// matches. For example, "B" in {"A","B","C"} gives 1, and "Z" gives 0, so the first item
        /// is selected.
        /// </summary>
        private int CalcSelectedIndex(string s, string[] list)
        {
            int i=0;
            foreach(string sl in list)
            {
                if (s == sl)
                    return i;
                i++;
            }
            return 0;

        }
        /// <summary>
        /// Builds a one-string combo item. Template 0 and selected template 1 match the order of
        /// cmbList.Templates: normalTemplete, then selectedTemplate.
        /// </summary>
        private Renvaren.Controls.AdvancedComboBox.ListItem CreateItem(string s)
        {
            Renvaren.Controls.AdvancedComboBox.ListItem li = new Renvaren.Controls.AdvancedComboBox.ListItem();
            li.StringData = new[] { s };
            li.TemplateIndex = 0;
            li.SelectedTemplateIndex = 1;
            return li;
        }
        /// <summary>
        /// Sets ValueChanged whenever a save happens, even if the text is the same. List settings
        /// take the combo box's SelectedValue as a string, and other settings take the text box
        /// content.
        /// </summary>
        private void SaveChange()
        {
            if (selectedRowData_ != null)
            {
                selectedRowData_.ValueChanged = true;
                if (selectedRowData_.SettingType != SettingKeyValue.SettingTypeEnum.List)
                    selectedRowData_.SettingValue = this.txtSetting.Text;
                else
                    selectedRowData_.SettingValue = cmbList.SelectedValue.ToString();
            }
            this.Editing = false;
            LayoutManager.PositionSoftKeys(this);
        }
        /// <summary>
        /// Editing starts only when a row is selected and its setting is not ReadOnly; otherwise
        /// the user hears the invalid-action sound.
        /// </summary>
        private void HandleEditRequest()
        {
            if (this.lstSettings.SelectedRow != null && !this.Profiles[CurrentPage].Settings[lstSettings.SelectedRow.Index].ReadOnly)
                this.Editing = true;
            else
                EmitPageErrorBeep();

        }
        private void menuEdit_Click(object sender, EventArgs e)
        {
            this.HandleEditRequest();
        }

        private void lstSettings_RowEntered(object sender, RowEnteredEventArgs e)
        {
            SetFocusToCorrectControl();
        }

        private void lstSettings_LostFocus(object sender, EventArgs e)
        {
            SetFocusToCorrectControl();
        }

        /// <summary>
        /// Advances the process, then notifies the observer.
        /// </summary>
        private void menuConfirm_Click(object sender, EventArgs e)
        {
            this.Next();
            this.ProcessObserver.Update(this);
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            this.Back();
        }
        #region "moveEditPanelOnSip"
        /// <summary>
        /// Moves the edit panel when the input panel is shown or hidden; MoveEditPanelOnSip is
        /// turned on in the constructor.
        /// </summary>
        void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (MoveEditPanelOnSip)
                PositionEditPanel();
        }
        public bool MoveEditPanelOnSip { get; set; }
        /// <summary>
        /// While editing with the input panel shown, the panel is raised by the input panel height
        /// minus a scaled 20. For example, a height of 80 with Scale.Height(20) = 20 moves Top up
        /// 60. When the input panel is hidden, the default position is restored. Outside edit mode
        /// the panel is not moved.
        /// </summary>
        private void PositionEditPanel()
        {
            if (this.Editing && LayoutManager.InputPanel.Enabled)
                this.pnlChangeSetting.Top -= LayoutManager.InputPanel.Height - Utils.Scale.Height(20);
            else if (this.Editing && !LayoutManager.InputPanel.Enabled)
                this.pnlChangeSetting.Location = this.EditPanelDefaultPos;
        }
        #endregion
        private void lstSettings_CellClick(object sender, CellEventArgs e)
        {
            this.HandleEditRequest();
        }

        /// <summary>
        /// Does not check Editing; entering edit mode disables these buttons instead.
        /// </summary>
        private void imgButtonRight_Click(object sender, EventArgs e)
        {
            this.CurrentPage = this.CurrentPage + 1;
        }

        private void imgButtonLeft_Click(object sender, EventArgs e)
        {
            this.CurrentPage = this.CurrentPage - 1;
        }

        /// <summary>
        /// Detaches the input panel handler and hides the input panel so neither outlives the form.
        /// </summary>
        private void SystemSettingsForm_Closing(object sender, CancelEventArgs e)
        {
            LayoutManager.InputPanel.RemoveEnableChangedEvent(new EventHandler(inputPanel_EnabledChanged));
            LayoutManager.InputPanel.Enabled = false;
        }

        /// <summary>
        /// Clears the list's DataSource before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            if (disposing && this.lstSettings != null && this.lstSettings.DataSource != null)
                this.lstSettings.DataSource = null;
            
            base.Dispose(disposing);
        }

    }
    #endregion
}
