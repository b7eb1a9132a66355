/*
 * Lists the known Bluetooth devices and lets the user pair, discover, open or delete them, passing
 * each choice to the surrounding process through Next or Back. On Load it translates its text,
 * fills the footer, registers its row templates and builds the list in UpdateDevices, which puts
 * optional command rows before one row per device. Each row's Tag holds either an Action or the
 * IBluetoothDevice it shows, and ListItemSelected dispatches on that tag from both Enter and a
 * cell click. The device manager and the chosen device are read from and written to the process
 * observer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Processes.Bluetooth;
using Evvinia.CEApp.ProcessControl;
using Renvaren.Controls.AdvancedList;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms
{
    public class BluetoothListingForm : TaskProcessForm
    {

        /// <summary>
        /// Column names are shared by the mappings built in AddCommandRow and UpdateDevices and by
        /// the cell templates' ColumnName sources, so each row value lands in the matching cell.
        /// </summary>
        private const string AddressCell = "AddressCell";
        private const string CommandPromptCell = "CommandPromptCell";
        private const string NameCell = "NameCell";
        private const string StatusCell = "StatusCell";

        /// <summary>
        /// The template indexes stay 0 until AddListTemplates stores the values returned by
        /// Templates.Add.
        /// </summary>
        private int _commandTemplateIndex = 0;
        /// <summary>
        /// Drives the enabled state of the Delete menu entry; it is recomputed on every row
        /// selection and after each deletion.
        /// </summary>
        private bool _deleteMenuEnabled = false;
        private int _deviceTemplateIndex = 0;
        private string _discoverNewDevicesPrompt;
        private string _footerHelpText;
        private string _footerUpDownText;
        /// <summary>
        /// Set when the Menu popup opens and cleared by the next Enter press, so that press is
        /// swallowed instead of acting on the list.
        /// </summary>
        private bool _menuActivated = false;
        private string _pairNewDevicePrompt;
        private int _selectedCommandTemplateIndex = 0;
        private int _selectedDeviceTemplateIndex = 0;
        // used in language calling
        private string _statusActive;
        private string _statusInactive;

        private string _warningConfirmDelete;
        /// <summary>
        /// Protected so a derived form can replace the instructions in LoadLanguageSpecifc, which
        /// runs after the base value is assigned.
        /// </summary>
        protected string DiscoverDevicesInstructions;
        private System.ComponentModel.IContainer components;
        private Panel panelBluetoothDevices;
        private AdvancedList advListDevices;
        private RowTemplate headerTemplate;
        private TextCell deviceCell;
        private TextCell statusCell;
        private string title;

        /// <summary>
        /// Builds the designer controls and hooks the form's Back and Enter keys; templates and
        /// rows are only added later, in the Load handler.
        /// </summary>
        protected BluetoothListingForm()
        {
            InitializeComponent();
            this.components = new Container();
            this.BackKey += new EventHandler(this.MenuBackClick);
            this.EnterKey += new EventHandler(this.EnterPressed);           
        }

        public override Control InitialContent
        {
            get { return panelBluetoothDevices; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            // A new SoftKey is built on each read; opening this menu calls MenuMenuPopup, which
            // arms the Enter-swallowing flag.
            get { return new LayoutBaseForm.SoftKey("Menu", LeftSoftKeyMenu, new EventHandler(MenuMenuPopup), true); }
        }

        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            // As an iterator, the Delete entry reads _deleteMenuEnabled each time the menu is
            // enumerated, not once when the form is created.
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(this.MenuBackClick), true);
                yield return new LayoutBaseForm.SoftKey("Delete", false, _deleteMenuEnabled, new EventHandler(menuDelete_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get { return new LayoutBaseForm.SoftKey("Done", new EventHandler(MenuDoneClick), true); }
        }

        /// <summary>
        /// Use to set the header text from the calling form.
        /// </summary>
        protected string DefaultHeaderText
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Both properties cast ProcessObserver on every access, so an observer that does not
        /// implement IBluetoothProcessObserver makes the cast throw.
        /// </summary>
        private IBluetoothDeviceManager Devices
        {
            get{
                return this.Observer.Devices;
            }
        }

        private IBluetoothProcessObserver Observer
        {
            get { return (IBluetoothProcessObserver)ProcessObserver; }
        }

        /// <summary>
        /// Hook for derived forms, called at the end of LoadLanguage so its values overwrite the
        /// base translations; the handsfree form replaces DiscoverDevicesInstructions here.
        /// </summary>
        protected virtual void LoadLanguageSpecifc()
        {
        }

        /// <summary>
        /// Builds a one-cell row whose only value is the prompt, using the highlighted command
        /// template in the third position and the plain one elsewhere; the Action in Tag runs when
        /// the row is chosen.
        /// </summary>
        private void AddCommandRow(string prompt, Action action)
        {
            var mapping = new Mapping(CommandPromptCell);
            var row = new Row(_commandTemplateIndex, _commandTemplateIndex, _selectedCommandTemplateIndex, _commandTemplateIndex, new[] { prompt }, mapping);
            row.Tag = action;
            advListDevices.InsertRow(row, -1);
        }

        /// <summary>
        /// Registers the command and device templates plus a highlighted copy of each, keeping the
        /// indexes from Templates.Add because rows refer to templates by index. It must run before
        /// UpdateDevices creates any rows.
        /// </summary>
        private void AddListTemplates()
        {
            var commandTemplate = new global::Evvinia.CEApp.Forms.BluetoothListingForm.BluetoothCommandTemplate();
            var standardTemplate = new global::Evvinia.CEApp.Forms.BluetoothListingForm.BluetoothDeviceTemplate();

            // template for selected items
            var selectedDeviceTemplate = standardTemplate.Clone();
            // The highlight colour is applied to the clones only, so the originals keep the
            // standard gradient.
            selectedDeviceTemplate.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;
            var selectedCommandTemplate = commandTemplate.Clone();
            selectedCommandTemplate.GradientBackColor = Program.ThemeColours.StandardSelectionListHighlightColor;

            _commandTemplateIndex = advListDevices.Templates.Add(commandTemplate);
            _deviceTemplateIndex = advListDevices.Templates.Add(standardTemplate);
            _selectedCommandTemplateIndex = advListDevices.Templates.Add(selectedCommandTemplate);
            _selectedDeviceTemplateIndex = advListDevices.Templates.Add(selectedDeviceTemplate);
        }

        private void AdvListDevicesCellClick(object sender, CellEventArgs e)
        {
            ListItemSelected();
        }

        private void AdvListDevicesRowSelect(object sender, RowEventArgs e)
        {
            // Reset the menu activated flag, as the F1 key is now used for 
            // menu activation but the focused control is not the one on which 
            // the menu activator is implemented.
            _menuActivated = false;
            // Delete is offered only when the selected row uses either device template; command
            // rows use the command templates and turn it off. PositionSoftKeys then redraws the
            // keys with the new state.
            _deleteMenuEnabled = e.DataRow.SelectedTemplateIndex == _deviceTemplateIndex || e.DataRow.SelectedTemplateIndex == _selectedDeviceTemplateIndex;
            LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
        }

        /// <summary>
        /// Looks the key up in the shared BluetoothListingForm translator first and passes that
        /// result as the fallback to this form's own Translator. The order of preference is
        /// therefore a form-specific translation, then the shared one, then the English default.
        /// </summary>
        private string BaseTranslate(string transKey, ITranslator baseTranslator, string defaultText)
        {
            string trans = baseTranslator.TextWithDefault(transKey, defaultText);
            return Translator.Translate(transKey, trans);
        }

        private void BluetoothListingFormLoad(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The footer fields below read strings that LoadLanguage sets, so translation has to
            // come first.
            LoadLanguage();
            // Get footer control
            LayoutBase.IScreenFooter footer = LayoutBaseForm.LayoutManager.GetScreenFooter(this);
            footer.UpDown = true;
            footer.UpDownText = _footerUpDownText;
            footer.HelpMargin = 10f;
            footer.HelpText = _footerHelpText;
            footer.ShowHelp = true;
            LoadLanguage();

            // givin' it focus        
            advListDevices.Focus();

            ProcessObserver.Loading(this);

            // Templates are registered before UpdateDevices, since every row it builds refers to
            // these indexes.
            AddListTemplates();
            advListDevices.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
            UpdateDevices();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows the instructions, then clears TopMost on this form and the backing form while
        /// discovery runs; the finally block restores both even if DiscoverDevices throws. DoEvents
        /// lets pending window messages run before the blocking discovery call. The pairing sound
        /// plays only for a count above zero, and the list is rebuilt once discovery returns
        /// normally.
        /// </summary>
        private void DiscoverNewDevices()
        {
            MessagePanel.ShowOK(MessageBoxIcon.None, DiscoverDevicesInstructions);
            TopMost = false;
            Program.BackingForm.TopMost = false;

            try
            {
                Application.DoEvents();

                if (Devices.DiscoverDevices() > 0)
                {
                    AppSounds.PairingComplete.Emit();
                }
            }
            finally
            {
                Program.BackingForm.TopMost = true;
                TopMost = true;
            }

            UpdateDevices();
        }

        private void DonePressed()
        {
            // If the connection types were opened while this form was open, we need to 
            // reboot the HHT or the full interface will not start.
            if (Observer.NeedsReboot)
            {
                // Done and Back both take this same OpenBluetooth task whenever the observer
                // reports NeedsReboot.
                Next((int)ProcessTasks.OpenBluetooth);
            }
            else
            {
                Next((WorkflowResults)ProcessResults.Done);
            }            
        }

        private void EnterPressed(object sender, EventArgs e)
        {
            // This works around an "issue" where hitting enter with the 
            // menu activated causes the selected root node to be "entered".
            if (_menuActivated)
            {
                _menuActivated = false;
                return;
            }

            ListItemSelected();
        }

        /// <summary>
        /// Reached from both a cell click and Enter. A command row's Action is invoked, a device
        /// row opens its detail, and no selection or any other tag does nothing.
        /// </summary>
        private void ListItemSelected()
        {
            Row row = advListDevices.SelectedRow;

            if (row == null)
            {
                return;
            }

            if (row.Tag is Action)
            {
                Action action = (Action)row.Tag;
                action();
            }
            else if (row.Tag is IBluetoothDevice)
            {
                IBluetoothDevice device = row.Tag as IBluetoothDevice;
                ShowDetail(device);
            }
        }

        /// <summary>
        /// The header uses DefaultHeaderText as its fallback; for example, the handsfree form shows
        /// "Bluetooth - Handsfree" when ScreenHeader has no translation. All other strings go
        /// through BaseTranslate.
        /// </summary>
        private void LoadLanguage()
        {
            ITranslator translator = TranslatorFactory.ForName("BluetoothListingForm");

            // form header
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = Translator.Translate("ScreenHeader", this.DefaultHeaderText);
            _footerUpDownText = BaseTranslate("Footer_UpDownText", translator, "move");
            _footerHelpText = BaseTranslate("Footer_HelpText", translator, "/bENT/b select device");
            _statusActive = BaseTranslate("Status_Active", translator, "Active");
            _statusInactive = BaseTranslate("Status_Inactive", translator, "Inactive");
            _pairNewDevicePrompt = BaseTranslate("PairNewDevicePrompt", translator, "Pair barcoded device");
            _discoverNewDevicesPrompt = BaseTranslate("DiscoverNewDevicesPrompt", translator, "Discover new devices");
            DiscoverDevicesInstructions = BaseTranslate("DiscoverDevicesInstructions", translator, "Pair with the new devices");
            _warningConfirmDelete = BaseTranslate("Warning_ConfirmDelete", translator, "This will delete the selected device. Do you wish to continue?");

            // The header row is rebuilt on each call with the two translated column titles.
            advListDevices.HeaderRow = new HeaderRow(0, new string[] { BaseTranslate("HeaderDevice", translator, "DEVICE"), BaseTranslate("HeaderStatus", translator, "STATUS") });

            // Runs last so subclass text replaces the base values set above.
            LoadLanguageSpecifc();            
        }

        private void MenuBackClick(object sender, EventArgs e)
        {
            if (Observer.NeedsReboot)
            {
                // We must reboot on the way back out or the Bluetooth menus
                // will not work.
                Next((int)ProcessTasks.OpenBluetooth);
            }
            else
            {
                Back();
            }
        }

        /// <summary>
        /// Deletes only when the selected row carries a device and the user answers Yes. A command
        /// row or no selection plays the minor warning sound instead, and answering No changes
        /// nothing.
        /// </summary>
        private void menuDelete_Click(object sender, EventArgs e)
        {
            Row row = advListDevices.SelectedRow;
            
            if (row != null)
            {
                IBluetoothDevice bluetoothDevice = row.Tag as IBluetoothDevice;

                if (bluetoothDevice != null)
                {
                    string warningConfirmDelete = _warningConfirmDelete;
                    DialogResult answer = MessagePanel.ShowYesNo(MessageBoxIcon.Warning, warningConfirmDelete);

                    if (answer == DialogResult.Yes)
                    {
                        Devices.Delete(bluetoothDevice);
                        UpdateDevices();

                        // we will just calculate it instead of figuring if its there
                        _deleteMenuEnabled = advListDevices.DataRows.Count > 1;
                        LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
                    }
                }
                else
                {
                    AppSounds.MinorWarning.Emit();
                }
            }
            else
            {
                AppSounds.MinorWarning.Emit();
            }
        }

        private void MenuDoneClick(object sender, EventArgs e)
        {
            DonePressed();
        }

        private void MenuMenuPopup(object sender, EventArgs e)
        {
            _menuActivated = true;
        }

        /// <summary>
        /// Opens the detail task with no device set on the observer, where ShowDetail otherwise
        /// passes an existing device.
        /// </summary>
        private void PairNewDevice()
        {
            ShowDetail(null);
        }

        private void ShowDetail(IBluetoothDevice device)
        {
            // The device is stored on the observer before Next, since the observer is the only
            // thing this form hands to the detail task.
            Observer.SelectedDevice = device;
            Next((int)ProcessTasks.BluetoothShowDetail);
        }

        /// <summary>
        /// Rebuilds the list from scratch, adding command rows only for the capabilities the device
        /// manager reports, then one three-value row per device in GetAll order, tagged with that
        /// device. For example, with scanning but not discovery and two devices, the list holds
        /// three rows and row 0 is the pair command.
        /// </summary>
        private void UpdateDevices()
        {
            // clear all listItems
            advListDevices.DataRows.Clear();

            if (Devices.CanScanDevices)
            {
                AddCommandRow(_pairNewDevicePrompt, PairNewDevice);
            }

            if (Devices.CanDiscoverDevices)
            {
                AddCommandRow(_discoverNewDevicesPrompt, DiscoverNewDevices);
            }

            Mapping deviceMapping = new Mapping(NameCell, AddressCell, StatusCell);

            foreach (IBluetoothDevice device in Devices.GetAll())
            {
                // The value order matches the NameCell, AddressCell and StatusCell mapping; both
                // status texts get a trailing space.
                Row row = new Row(_deviceTemplateIndex, _deviceTemplateIndex, _selectedDeviceTemplateIndex, _deviceTemplateIndex,
                            new[] { device.Name, device.FormattedAddress, device.IsActive ? _statusActive + " " : _statusInactive + " " }, deviceMapping);

                row.Tag = device;
                advListDevices.InsertRow(row, -1);
            }

            // Selection returns to the first row after each rebuild, and focus goes back to the
            // list.
            advListDevices.ActiveRowIndex = 0;
            advListDevices.Focus();
        }

        /// <summary>
        /// Disposes the components container created in the constructor before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the panel holding the list, a header template with two bold cells, and the
        /// RowSelect, CellClick and Load handlers that drive the rest of the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBluetoothDevices = new Panel();
            this.advListDevices = new AdvancedList();
            this.headerTemplate = new RowTemplate();
            this.deviceCell = new TextCell();
            this.statusCell = new TextCell();
            this.panelBluetoothDevices.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBluetoothDevices
            // 
            this.panelBluetoothDevices.BackColor = Color.White;
            this.panelBluetoothDevices.Controls.Add(this.advListDevices);
            this.panelBluetoothDevices.Location = new Point(0, 25);
            this.panelBluetoothDevices.Name = "panelBluetoothDevices";
            this.panelBluetoothDevices.Size = new Size(239, 240);
            // 
            // advListDevices
            // 
            this.advListDevices.DataRows.Clear();
            this.advListDevices.KeyNavigation = true;
            this.advListDevices.Location = new Point(0, 0);
            this.advListDevices.Name = "advListDevices";
            this.advListDevices.SelectedTemplateIndex = -1;
            this.advListDevices.ShowHeader = true;
            this.advListDevices.ShowScrollbar = false;
            this.advListDevices.Size = new Size(240, 222);
            this.advListDevices.TabIndex = 0;
            this.advListDevices.Templates.Add(this.headerTemplate);
            this.advListDevices.TouchScrolling = true;
            this.advListDevices.RowSelect += new RowEventHandler(this.AdvListDevicesRowSelect);
            this.advListDevices.CellClick += new CellEventHandler(this.AdvListDevicesCellClick);
            // 
            // headerTemplate
            // 
            this.headerTemplate.BackColor = SystemColors.ControlDark;
            this.headerTemplate.CellTemplates.Add(this.deviceCell);
            this.headerTemplate.CellTemplates.Add(this.statusCell);
            this.headerTemplate.ForeColor = SystemColors.Menu;
            this.headerTemplate.GradientBackColor = new GradientColor(Color.Gray, Color.Transparent, Color.Transparent, Color.DarkGray, FillDirection.Horizontal);
            this.headerTemplate.Height = 20;
            this.headerTemplate.Name = "headerTemplate";
            // 
            // deviceCell
            // 
            this.deviceCell.Alignment = Alignment.TopRight;
            this.deviceCell.DesignName = "deviceCell";
            this.deviceCell.Location = new Point(2, 0);
            this.deviceCell.Size = new Size(-1, 20);
            this.deviceCell.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // statusCell
            // 
            this.statusCell.Alignment = Alignment.TopRight;
            this.statusCell.DesignName = "statusCell";
            this.statusCell.Location = new Point(175, 0);
            this.statusCell.Size = new Size(-1, 20);
            this.statusCell.TextFont = new Font("Tahoma", 8F, FontStyle.Bold);
            // 
            // BluetoothListingForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.panelBluetoothDevices);
            this.Name = "BluetoothListingForm";
            this.Load += new EventHandler(this.BluetoothListingFormLoad);
            this.Controls.SetChildIndex(this.panelBluetoothDevices, 0);
            this.panelBluetoothDevices.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A 40-pixel row with a single left-aligned cell bound by column name to
        /// CommandPromptCell; ScaleTemplate is called only after every size is set.
        /// </summary>
        private class BluetoothCommandTemplate : RowTemplate
        {
            public BluetoothCommandTemplate()
            {
                Name = "BluetoothCommandTemplate";
                Height = 40;
                GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
                CellTemplates.Add(new TextCell()
                {
                    Alignment = Alignment.TopLeft,
                    TextFont = new Font("Tahoma", 8F, FontStyle.Bold),
                    ForeColor = Program.ThemeColours.BTDeviceNameText,
                    Name = CommandPromptCell,
                    AutoHeight = true,
                    Bounds = new Rectangle(5, 0, -1, 40),
                    CellSource = { SourceType = CellSourceType.ColumnName, ColumnName = CommandPromptCell }
                });
                this.ScaleTemplate();
            }
        }

        /// <summary>
        /// Three cells bound to NameCell, AddressCell and StatusCell: the name and address stacked
        /// at the left at y 3 and 16, and the status at x 180 in regular weight.
        /// </summary>
        private class BluetoothDeviceTemplate : RowTemplate
        {
            public BluetoothDeviceTemplate()
            {
                Name = "BluetoothDeviceTemplate";
                Height = 40;
                GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
                CellTemplates.Add(new TextCell()
                {
                    Alignment = Alignment.BottomRight,
                    TextFont = new Font("Tahoma", 8F, FontStyle.Bold),
                    ForeColor = Program.ThemeColours.BTDeviceNameText,
                    Name = NameCell,
                    AutoHeight = true,
                    Bounds = new Rectangle(2, 3, -1, 20),
                    CellSource = { SourceType = CellSourceType.ColumnName, ColumnName = NameCell }
                });
                CellTemplates.Add(new TextCell()
                {
                    Alignment = Alignment.MiddleRight,
                    TextFont = new Font("Tahoma", 8F, FontStyle.Bold),
                    ForeColor = Program.ThemeColours.BTDeviceInfoText,
                    Name = AddressCell,
                    AutoHeight = true,
                    Bounds = new Rectangle(2, 16, -1, 20),
                    CellSource = { SourceType = CellSourceType.ColumnName, ColumnName = AddressCell }
                });
                CellTemplates.Add(new TextCell()
                {
                    Alignment = Alignment.BottomCenter,
                    TextFont = new Font("Tahoma", 8F, FontStyle.Regular),
                    ForeColor = Program.ThemeColours.BTDeviceStatusText,
                    Name = StatusCell,
                    AutoHeight = true,
                    Bounds = new Rectangle(180, 3, -1, 30),
                    CellSource = { SourceType = CellSourceType.ColumnName, ColumnName = StatusCell }
                });
                this.ScaleTemplate();
            }
        }
    }

    /// <summary>
    /// Handsfree variant that changes the header fallback and, through LoadLanguageSpecifc, the
    /// instructions shown before DiscoverNewDevices searches.
    /// </summary>
    public class BluetoothHandsfreeListingForm : BluetoothListingForm
    {

        public BluetoothHandsfreeListingForm()
        {
            Name = "BluetoothHandsfreeListingForm";
            DefaultHeaderText = "Bluetooth - Handsfree";
        }

        protected override void LoadLanguageSpecifc()
        {
            // Runs after the base translation, so this text replaces the generic pairing
            // instructions.
            DiscoverDevicesInstructions = Translator.Translate("DiscoverDevicesInstructions", "Pair and connect to the handsfree unit.");
        }

    }
}
