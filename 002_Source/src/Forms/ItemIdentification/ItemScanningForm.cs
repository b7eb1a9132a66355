/*
 * Runs a handheld item-scanning screen made of a list of expected items, an entry box fed by
 * scanner or keypad, an overlaid quantity box and a status button. Most user actions (scan, Enter,
 * Back, Done, menu choices, row taps, digit keys) become an ItemStateId passed to the observer
 * through StateMachineNext. The observer calls back through public members such as
 * StartQuantityEditing, EndQuantityEditing, AddNewItem and MoveHighlightToNext. SetupProperties is
 * expected to set the title, data and read-only flag before Load runs, because Load reads them.
 * The shared flags ReadOnly, EditingQty, KeyInputVisible and Paused gate the handlers, and the
 * on-screen keyboard's state drives the panel layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.ItemIdentification;
using Renvaren.Controls.AdvancedList;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.CEApp.ProcessControl.LayoutBase;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms.ItemIdentification
{
    public partial class ItemScanningForm : EPODLayoutBaseForm, IIdentifierForm, IItemScanningForm, IProgressReporter
    {
        /// <summary>
        /// Longest status caption that keeps the format prefix; SetStatusButtonText drops the
        /// prefix for anything longer.
        /// </summary>
        private const int MaxStatusLength = 23;
        /// <summary>
        /// Last scanned or keyed entry that carried an ItemID capture, exposed through
        /// LatestScanningEvent; bad entries leave it unchanged.
        /// </summary>
        private MNTextBoxEvent latestScanningEvent;
    	private readonly ItemScanningTemplateFactory templateFactory;
        /// <summary>
        /// Same object as ProcessObserver, cast once in Load, so every handler that uses it depends
        /// on Load having run.
        /// </summary>
        private IItemScanningProcessObserver observer;
        /// <summary>
        /// Last seen keyboard height; inputPanel_Tick compares against it to detect resizing.
        /// </summary>
        private int inputPanelHeight;
        /// <summary>
        /// These menu flags are set by the ReadOnly setter, and setStatusEnabled is also recomputed
        /// by EnableSetStatus; the soft-key menu reads them each time it is built.
        /// </summary>
        private bool setStatusEnabled;
        private bool setStatusAllEnabled;
        private bool restartScanningEnabled;
        private bool manualEntryEnabled;
        private bool doneEnabled;
        private bool readOnly;
        private readonly ConfigurationLoader configurationLoader;
        private string statusButtonFormatText;
        private string setStatusButtonText;
        /// <summary>
        /// Designer position of panelLower, captured before any keyboard-driven move, so every
        /// layout can return to it.
        /// </summary>
        private readonly int lowerPanelOrigPos;
        private bool keyInputVisible = false;
        private bool paused = false;
        /// <summary>
        /// Reads the two quantity options from the ItemScanning configuration, records the panel
        /// sizes before anything resizes them, and wires the hardware keys to their handlers.
        /// </summary>
        public ItemScanningForm()
        {
            InitializeComponent();
			BorderWidth = 2;

            configurationLoader = new ConfigurationLoader("ItemScanning");
            AutoCalculateQty = configurationLoader.BoolConfigValue("AutoCalculateQty", true);
            PrePopulatePendingQty = configurationLoader.BoolConfigValue("PrePopulatePendingQty", true);

			templateFactory = new ItemScanningTemplateFactory(listItems);
            // Captured from the designer height (174) before KeyInputVisible ever shrinks
            // panelUpper; it is the baseline for later height calculations.
            PanelUpperAnchorHeight = panelUpper.Height;
            EscapeKeyIsEnabled = true;
            EscapeKey += EscapePressed;
            BackKey += menuBack_Click;
			EnterKey += EnterPressed;

            // The timer goes into this container so that Dispose releases it along with the form.
            components = new System.ComponentModel.Container();
            components.Add(inputPanelTimer);

            lowerPanelOrigPos = panelLower.Top;
            // Subscribed before the keyboard is switched off; OnClosing removes the subscription
            // again.
            LayoutManager.InputPanel.AddEnableChangedEvent(inputPanel_EnabledChanged);
            LayoutManager.InputPanel.Enabled = false;
        }

        #region BaseForm Overrides

        public override Control InitialContent
        {
            get { return panelUpper; }
        }

        /// <summary>
        /// Defines the Left SoftKey Action
        /// </summary>
        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get { return new SoftKey("Menu", this.LeftSoftKeyMenu, this.menuMenu_Popup, true); }
        }

        /// <summary>
        /// Defines the Left SoftKey Sub menus
        /// </summary>
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            // Rebuilt on every request, so each menu open reflects the current enable flags. The
            // set-all entry appears only when the observer's options mark it visible, and Manual
            // Entry receives the current keyInputVisible value.
            get
            {
                yield return new SoftKey("Back", this.menuBack_Click, true);
                yield return new SoftKey("Set Status", false, setStatusEnabled, this.menuSetStatus_Click, true);

                var observer = (IItemScanningProcessObserver)ProcessObserver;
                var SetStatusOptions = observer.SetStatusForAllItemsOptions;
                if (SetStatusOptions.MenuItemVisible)
                    yield return new SoftKey(SetStatusOptions.MenuItemText, false, setStatusAllEnabled, this.menuSetAllStatus_Click, false);

                yield return SoftKey.MenuDivider;
                yield return new SoftKey("Restart Scanning", false, restartScanningEnabled, this.menuRestartScanning_Click, true);
                yield return new SoftKey("Manual Entry", keyInputVisible, manualEntryEnabled, this.menuManualEntry_Click, true);
            } 
        }

        /// <summary>
        /// Defines the Right SoftKey Action
        /// </summary>
        public override SoftKey RightSoftKeyAction
        {
            // Done is disabled whenever the form is read-only, through doneEnabled.
            get { return new SoftKey("Done", false, doneEnabled, this.menuDone_Click, true); }
        }

        #endregion BaseForm Overrides

        /// <summary>
        /// Order matters here. The observer is cast before anything that uses it, the footer texts
        /// are placed in FooterBundle before the first UpdateKeyLegend, and the status format
        /// strings are translated before SetStatusButtonText reads them. The list is bound and the
        /// state machine resumed only after the footer and layout are prepared.
        /// </summary>
        private void ItemScanningForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            this.inputPanelHeight = LayoutManager.InputPanel.Height;
            this.observer = (IItemScanningProcessObserver)ProcessObserver;

            LayoutManager.GetScreenFooter(this).UpdateFooterBarcode(true);

            FooterMoveText = Translator.Translate("FooterMoveText", "move");

            // FooterBundle maps each KeyLegendType to the help text that UpdateKeyLegend places in
            // the footer.
            FooterBundle[KeyLegendType.Default] = Translator.Translate("DefaultFooterText", "Scan or key items");
            FooterBundle[KeyLegendType.CanSelectItem] = Translator.Translate("CanSelectFooterText", @"/bENT/b select item");
            FooterBundle[KeyLegendType.CanEditQuantity] = Translator.Translate("CanEditQtyFooterText", @"/bENT/b edit quantity");
            FooterBundle[KeyLegendType.EditingQuantity] = Translator.Translate("EditingQtyFooterText", @"Key quantity and press /bENT/b      /bESC/b to cancel");
            FooterBundle[KeyLegendType.ReadOnly] = Translator.Translate("ReadOnlyFooterText", "Read Only");

            UpdateKeyLegend(KeyLegendType.Default);

			ProcessObserver.Loading(this);

			LayoutManager.GetScreenHeader(this).Text = Translator.Translate(ScreenTitle, ScreenTitle);

			listItems.DataSource = DataCollection;

			UpKey += this.UpPressed;
			DownKey += this.DownPressed;
            
            statusButtonFormatText = Translator.Translate("StatusButtonFormatText", "Status: {0}");
            setStatusButtonText = Translator.Translate("SetStatusButton", "Set Status");

            txtItemEntry.IdentifierTypes = IdentifierTypes;
            IdentifierGlue.Glue(IdentifiersSource.Instance, this);

            // Starts with the keypad entry hidden, which also lays out the list and footer for
            // that state.
            this.KeyInputVisible = false;

			listItems.GradientBackColor = Program.ThemeColours.StandardSelectionListGradientBackGround;
            observer.StateMachineResume();

            SetStatusButtonText();

            Cursor.Current = Cursors.Default;
			txtQtyEntry.KeyPress += new KeyPressEventHandler(this.txtQtyEntry_KeyPress);
        }

        /// <summary>
        /// Lets only backspace, '.' and the digits 0 to 9 into the quantity box; any other
        /// character is marked handled and dropped. For example, typing '1', 'a', '.', '5' leaves
        /// "1.5".
        /// </summary>
        private void txtQtyEntry_KeyPress(Object o, KeyPressEventArgs e)
        {
            char K = e.KeyChar;
            switch (K) {
                case (char)8:
                    break;
                case '.':
                    break;
                default:
                    if (K < '0' || K > '9') {
                        e.Handled = true;
                    }
                    break;
            }
        }

		public IEnumerable<IIdentifierControl> GetIdentifierControls()
		{
			yield return txtItemEntry;
		}

		/// <summary>
		/// SelectBeforeUse shows the current default status. With the format "Status: {0}" and a
		/// 16-character LongText the result is 24 characters, over MaxStatusLength, so only the
		/// LongText is shown. UseOnSelect shows the plain Set Status caption, and any other mode
		/// leaves the label unchanged. Set Status availability is refreshed afterwards.
		/// </summary>
		private void SetStatusButtonText()
        {
            switch (observer.StatusMode)
            {
                case StatusMode.SelectBeforeUse:
                    var code = this.observer.CurrentDefaultStatus;
                    var statusButtonText = string.Format(statusButtonFormatText, code.LongText);
                    lblStatus.Text = statusButtonText.Length > MaxStatusLength ? code.LongText : statusButtonText;
                    break;
                case StatusMode.UseOnSelect:
                    lblStatus.Text = setStatusButtonText;
                    break;
            }
            EnableSetStatus();
        }

        /// <summary>
        /// If there is a line to be scanned, move highlight to it, otherwise move 
        /// highlight to end of list to allow the list to auto-scroll
        /// </summary>
        public void MoveHighlightToNext()
        {
            // Example: with rows 0 to 4 and none pending, the highlight goes to row 4; with an
            // empty collection the index becomes -1.
            int indexOfNextNonCompletedLine = this.DataCollection.IndexOfNextNonCompletedLine();
            if (indexOfNextNonCompletedLine < 0)
                indexOfNextNonCompletedLine = this.DataCollection.Count - 1;
            listItems.ActiveRowIndex = indexOfNextNonCompletedLine;
        }
		
        /// <summary>
        /// Runs only while the keyboard is enabled. It polls the keyboard height and re-applies the
        /// KeyInputVisible layout whenever the height changes.
        /// </summary>
        private void inputPanel_Tick(object sender, EventArgs e)
        {
            if (LayoutManager.InputPanel.Height != inputPanelHeight)
            {
                inputPanelHeight = LayoutManager.InputPanel.Height;
                KeyInputVisible = true;
            }
        }

        /// <summary>
        /// Ignored while Paused. Enabling the keyboard shows the entry area above it and starts
        /// height polling; disabling it stops polling and restores the hidden layout if the entry
        /// area was showing.
        /// </summary>
        private void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (!Paused)
            {
                if (LayoutManager.InputPanel.Enabled)
                {
                    inputPanelHeight = LayoutManager.InputPanel.Height;
                    KeyInputVisible = true;
                    inputPanelTimer.Enabled = true;
                }
                else
                {
                    inputPanelTimer.Enabled = false;
                    if (KeyInputVisible)
                    {
                        this.KeyInputVisible = false;
                    }
				}
            }
        }

        /// <summary>
        /// Setting this re-lays out the screen. Showing shrinks panelUpper from
        /// PanelUpperAnchorHeight by the keyboard height (when the keyboard is enabled) and by the
        /// footer height, and lifts panelLower by the keyboard height. For example, anchor 174,
        /// keyboard 80 and footer 20 give a panelUpper of 74. The list then fills panelUpper, the
        /// footer sits under it, the entry box takes focus and the soft keys are repositioned.
        /// </summary>
        private bool KeyInputVisible
        {
            get { return keyInputVisible; }
            set
            {
                keyInputVisible = value;
                if (!value)
                {
                    panelLower.Top = lowerPanelOrigPos;
                    // panelUpper reaches down to the entry box's bottom offset below panelLower,
                    // less the footer: with the designer values 200 + 31 - 28 and a 20-pixel
                    // footer it becomes 183.
                    panelUpper.Height = panelLower.Top + txtItemEntry.Bottom - panelUpper.Top - footerPanel.Height;
                    LayoutManager.InputPanel.Enabled = false;
                }
                else
                {
                    panelUpper.Height = PanelUpperAnchorHeight - (LayoutManager.InputPanel.Enabled ? LayoutManager.InputPanel.Height : 0) - footerPanel.Height;
                    txtItemEntry.BringToFront();

                    panelLower.Top = lowerPanelOrigPos;
                    if (LayoutManager.InputPanel.Enabled)
                        panelLower.Top = panelLower.Top - LayoutManager.InputPanel.Height;
                }

                listItems.Top = 0;
                listItems.Left = 0;
                listItems.Width = panelUpper.Width;
                listItems.Height = panelUpper.Height;
                listItems.BringToFront();
                txtItemEntry.Focus();

                footerPanel.Location = new Point(footerPanel.Location.X, panelUpper.Bottom);
                footerPanel.BringToFront();

                LayoutManager.PositionSoftKeys(this);
            }
        }

        /// <summary>
        /// Touch scrolling is off while a quantity is being edited, because the quantity box is
        /// placed over the active row's cell bounds.
        /// </summary>
        private bool EditingQty
        {
            get { return this.editingQty; }
            set
            {
            	listItems.TouchScrolling = !value;
                this.editingQty = value;
            }
        }

        private void UpPressed(object sender, EventArgs e)
        {
            MoveListHighlight(-1);
        }

        private void DownPressed(object sender, EventArgs e)
        {
            MoveListHighlight(1);
        }

        /// <summary>
        /// Moves the highlight by i rows, clamped to the list: with 5 rows, Down from row 4 stays
        /// at 4 and Up from row 0 stays at 0.
        /// </summary>
        private void MoveListHighlight(int i)
        {
            int newIndex = listItems.ActiveRowIndex + i;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            else if (newIndex > listItems.DataRows.Count - 1)
            {
                newIndex = listItems.DataRows.Count - 1;
            }
            listItems.ActiveRowIndex = newIndex;
        }

		/// <summary>
		/// Escape has an effect only while a quantity is being edited, where it cancels the edit.
		/// </summary>
		private void EscapePressed(object sender, EventArgs e)
		{
			if (EditingQty)
			{
                AbortQtyEntry();
			}
        }

        private void AbortQtyEntry()
        {
            observer.StateMachineNext(ItemStateId.ST_LST_ND_ABORT_QTY_BOX);
        }

        /// <summary>
        /// While a quantity is being edited, Back cancels the edit instead of leaving the screen.
        /// </summary>
        private void menuBack_Click(object sender, EventArgs e)
        {
            if (EditingQty)
            {
                AbortQtyEntry();
                return;
            }
            observer.StateMachineNext(ItemStateId.ST_BACK_PRESSED);
        }

        private void btnShowHideInput_Click(object sender, EventArgs e)
        {
            KeyInputVisible = !KeyInputVisible;
        }

        /// <summary>
        /// As the list validates each row, that row gets its normal and selected templates from
        /// AssignRowTemplate, using its insert index.
        /// </summary>
        private void listItems_ValidateData(object sender, ValidateDataArgs e)
        {
            AssignRowTemplate(e.InsertIndex, e.DataRow);
            listItems.ScrollBar = null;
        }

        /// <summary>
        /// Single-line items use the consignor variant when Consignor is non-empty and an
        /// additional-data selected variant when AdditionalData is non-empty; for example,
        /// consignor "X" with no additional data gives S_Normal_Con and S_Normal_Con_Selected.
        /// Other items always use N_Normal when unselected and vary only the selected template, by
        /// masking and additional data.
        /// </summary>
        private void AssignRowTemplate(int rowIndex, Renvaren.Controls.AdvancedList.Row dataRow)
        {
            var di = DataCollection[rowIndex];
            int templateIndex;
            int activeTemplateIndex;
            // SingleLineOnly is tested before Masked, so any single-line item takes the S_
            // templates whatever its masking.
            if (di.MatchMode.SingleLineOnly)
            {
                if (di.Consignor.Length == 0 && di.AdditionalData.Length == 0)
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Selected);
                }
                else if (di.Consignor.Length == 0 && di.AdditionalData.Length > 0)
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Add_Selected);
                }
                else if (di.Consignor.Length > 0 && di.AdditionalData.Length == 0)
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Con);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Con_Selected);
                }
                else if (di.Consignor.Length > 0 && di.AdditionalData.Length > 0)
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Con);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Con_Add_Selected);
                }
                else
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.S_Normal_Selected);
                }
            }
            else if (di.MatchMode == MatchMode.Masked)
            {
                templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal);
                if (di.AdditionalData.Length > 0)
                {
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal_Add_Masked_Selected);
                }
                else
                {
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal_Masked_Selected);
                }
            }
            else
            {
                if (di.AdditionalData.Length > 0)
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal_Add_Selected);
                }
                else
                {
					templateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal);
					activeTemplateIndex = templateFactory.TemplateIndex(listItems, ItemTemplate.N_Normal_Selected);
                }
            }
            dataRow.TemplateIndex = templateIndex;
            dataRow.ActiveTemplateIndex = activeTemplateIndex;
        }

        /// <summary>
        /// Ignored when read-only. A scan is accepted only if validation captured an ItemID. That
        /// capture replaces the box text, and the event is kept for LatestScanningEvent before the
        /// state machine is told an item was scanned.
        /// </summary>
        private void txtItemEntry_OnScanEvent(object source, MNTextBoxEvent e)
        {
            if (ReadOnly)
                return;

            if (e.Validated.Captures.ContainsKey("ItemID"))
            {
                latestScanningEvent = e;
                // Set before StateMachineNext, so the captured id is already in place if the
                // observer reads GetItemEntryFieldValue.
                txtItemEntry.Text = e.Validated.Captures["ItemID"];
                observer.StateMachineNext(ItemStateId.ST_ITEM_SCANNED);
            }
            else
            {
                observer.StateMachineNext(ItemStateId.ST_BAD_ITEM_ENTERED);
            }
        }

        private void txtItemEntry_OnBadScanEvent(object source, MNTextBoxEvent e)
        {
            if (ReadOnly)
                return;

            observer.StateMachineNext(ItemStateId.ST_BAD_ITEM_ENTERED);
        }

        /// <summary>
        /// An empty box is ignored here, which leaves EnterPressed to treat Enter as list
        /// selection. Otherwise the entry counts as keyed or bad depending on the ItemID capture.
        /// Unlike a scan, the box keeps the text as typed.
        /// </summary>
        private void txtItemEntry_EnterEvent(object source, MNTextBoxEvent e)
        {
            if (ReadOnly)
                return;

            if (txtItemEntry.Text.Length > 0)
            {
               if (e.Validated.Captures.ContainsKey("ItemID"))
               {
                    latestScanningEvent = e;
                   observer.StateMachineNext(ItemStateId.ST_ITEM_KEYED);
               }
               else
               {
                   observer.StateMachineNext(ItemStateId.ST_BAD_ITEM_ENTERED);
               }
            }
        }

        /// <summary>
        /// Enter confirms the quantity while editing, and selects the highlighted row when the
        /// entry box is empty. Handled is set in both cases so the key goes no further. When the
        /// box holds text, this handler does nothing and the entry box's own EnterEvent deals with
        /// it.
        /// </summary>
        private void EnterPressed(object sender, EventArgs e)
        {
			var ke = e as System.Windows.Forms.KeyEventArgs;

            if (ReadOnly)
                return;

			if (EditingQty)
			{
				observer.StateMachineNext(ItemStateId.ST_LST_ND_QTY_ENTERED);
				ke.Handled = true;
				return;
			}

			if (txtItemEntry.Text.Length == 0)
			{
            	observer.StateMachineNext(ItemStateId.ST_LIST_SELECTED);
            	ke.Handled = true;
			}
        }

		/// <summary>
		/// With the keypad entry hidden and no edit open, a digit key reports ST_NUMBER_ENTERED. If
		/// that transition starts quantity editing, the box is seeded with the digit, using Keys.D0
		/// = 48: D7 gives 55 - 48 = 7, so the text is "7" with the caret after it.
		/// </summary>
		private void ItemScanningForm_KeyUp(object sender, KeyEventArgs e)
		{
			if (ReadOnly)
				return;

			if (!KeyInputVisible && !EditingQty && (e.KeyCode >= System.Windows.Forms.Keys.D0 && e.KeyCode <= System.Windows.Forms.Keys.D9) )
			{
				observer.StateMachineNext(ItemStateId.ST_NUMBER_ENTERED);
				if (EditingQty)
				{
					Int32 A = ((int) e.KeyCode) - 48;
					txtQtyEntry.Text = A.ToString("0");
					txtQtyEntry.SelectionStart = 1;
				}
			}
			else if (!KeyInputVisible && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
			{
				// Reached with the keypad hidden for any key other than Up and Down, including
				// digits while a quantity is being edited; it clears the entry box.
				txtItemEntry.Text = "";
				e.Handled = true;
			}
		}

        /// <summary>
        /// Both the status button and the status label route here, so the read-only check blocks
        /// all three entry points.
        /// </summary>
        private void menuSetStatus_Click(object sender, EventArgs e)
        {
            if (!ReadOnly)
            {
                observer.StateMachineNext(ItemStateId.ST_SET_STATUS_FORM);
            }
        }

        /// <summary>
        /// This has no read-only check of its own; its menu entry is disabled through
        /// setStatusAllEnabled instead.
        /// </summary>
        private void menuSetAllStatus_Click(object sender, EventArgs e)
        {
            observer.StateMachineNext(ItemStateId.ST_SET_STATUS_ALL);
        }

        /// <summary>
        /// Moving off a row while editing commits the quantity and returns focus to the entry box;
        /// otherwise the footer legend follows the new row. Set Status availability is recomputed
        /// in either case.
        /// </summary>
        private void listItems_ActiveRowChanged(object sender, EventArgs e)
        {
            if (ReadOnly)
            {
                UpdateKeyLegend(KeyLegendType.ReadOnly);
                return;
            }

            if (EditingQty)
            {
                observer.StateMachineNext(ItemStateId.ST_LST_ND_QTY_ENTERED);
                this.txtItemEntry.Focus();
            }
			else
			{
				UpdateStandardModeKeyLegend();
			}

            EnableSetStatus();
        }

        /// <summary>
        /// The legend is chosen in priority order: read-only first, then editing, then the selected
        /// item's match mode, where CanEditQuantity wins over SingleLineOnly. An empty list keeps
        /// the Default legend.
        /// </summary>
        private void UpdateStandardModeKeyLegend()
        {
            if (ReadOnly)
            {
                UpdateKeyLegend(KeyLegendType.ReadOnly);
                return;
            }

            if (EditingQty)
            {
                UpdateKeyLegend(KeyLegendType.EditingQuantity);
                return;
            }

            var l = KeyLegendType.Default;
            if (listItems.DataRows.Count > 0)
            {
                var itm = DataCollection[listItems.SelectedRow.Index];
                if (itm.MatchMode.CanEditQuantity)
                {
                    l = KeyLegendType.CanEditQuantity;
                }
                else if (itm.MatchMode.SingleLineOnly)
                {
                    l = KeyLegendType.CanSelectItem;
                }
            }

            UpdateKeyLegend(l);
        }

        /// <summary>
        /// Acts only in UseOnSelect mode. The button, label and menu flag are enabled together, and
        /// only when the form is not read-only, the active row lies inside DataCollection, and its
        /// item has no masked identifiers. The item must also be single-line, expect 0, or have the
        /// observer's auto-prompt for a second status turned off. For example, a multi-line item
        /// expecting 3 with auto-prompt on stays disabled.
        /// </summary>
        private void EnableSetStatus()
        {
            if (observer.StatusMode == StatusMode.UseOnSelect)
            {
                bool enableButton = false;
                if (!ReadOnly && listItems.ActiveRowIndex >= 0 && DataCollection.Count > listItems.ActiveRowIndex)
                {
					if (DataCollection.Count > 0)
                    {
		                var itm = this.DataCollection[listItems.ActiveRowIndex];
                        if (itm != null)
                        {
                        	if (itm.MatchMode.HasMaskedIdentifiers == false)
                          	{
                            	if (itm.MatchMode.SingleLineOnly == true || itm.ExpectedQty == 0 || !this.observer.AutoPromptForSecondStatus)
                            	{
                              	  	enableButton = true;
                            	} 
                        	}
                        }
                    }
                }
                btnStatus.Enabled = enableButton;
                lblStatus.Enabled = enableButton;
                setStatusEnabled = enableButton;

                LayoutManager.PositionSoftKeys(this);
            }
        }

        /// <summary>
        /// Cases that don't set StartOffset or ReadOnly keep whatever the previous call left;
        /// Default and ReadOnly set both. The two row legends show the up/down move hint and
        /// refresh the barcode icon from the entry box's BarcodeEnabled setting.
        /// </summary>
        public void UpdateKeyLegend(KeyLegendType l)
        {
            var sf = LayoutManager.GetScreenFooter(this);
            switch (l)
            {
                // Also covers any value not listed below.
                default:
                    sf.UpDown = false;
                    sf.ShowIcon(true);
                   
                    sf.HelpMargin = 0f;
                    sf.StartOffset = 10;
                    sf.HelpText = FooterBundle[KeyLegendType.Default];
                    sf.ReadOnly = false;
                    sf.ShowHelp = true;
                    break;
                case KeyLegendType.CanSelectItem:
                    sf.UpDown = true;
                    sf.UpdateFooterBarcode(txtItemEntry.BarcodeEnabled);
                    sf.UpDownText = FooterMoveText;
                    sf.HelpMargin = 10.0f;
                    sf.HelpText = FooterBundle[KeyLegendType.CanSelectItem];
                    sf.ShowHelp = true;
                    break;
                case KeyLegendType.CanEditQuantity:
                    sf.UpDown = true;
                    sf.UpdateFooterBarcode(txtItemEntry.BarcodeEnabled);
                    sf.UpDownText = FooterMoveText;
                    sf.HelpMargin = 10.0f;
                    sf.HelpText = FooterBundle[KeyLegendType.CanEditQuantity];
                    sf.ShowHelp = true;
                    break;
                case KeyLegendType.EditingQuantity:
                    sf.UpDown = false;
                    sf.ShowIcon(false);
                    sf.HelpMargin = 0f;
                    sf.HelpText = FooterBundle[KeyLegendType.EditingQuantity];
                    sf.ShowHelp = true;
                    break;
                case KeyLegendType.ReadOnly:
                    sf.UpDown = false;
                    sf.ShowIcon(false);
                    sf.HelpMargin = 0f;
                    sf.StartOffset = 20;
                    sf.HelpText = FooterBundle[KeyLegendType.ReadOnly];
                    sf.ReadOnly = true;
                    sf.ShowHelp = true;
                    break;
            }
        }

        /// <summary>
        /// A tap on any cell selects the row through the state machine, the same as Enter with an
        /// empty entry box.
        /// </summary>
        private void listItems_CellClick(object sender, CellEventArgs e)
        {
            if (ReadOnly)
                return;

            observer.StateMachineNext(ItemStateId.ST_LIST_SELECTED);
        }

        /// <summary>
        /// Done acts in priority order: it commits an open quantity edit, submits typed text
        /// through the entry box's enter path, or otherwise reports Done unless the observer says
        /// the items are already saved.
        /// </summary>
        private void menuDone_Click(object sender, EventArgs e)
        {
            if (EditingQty)
            {
                observer.StateMachineNext(ItemStateId.ST_LST_ND_QTY_ENTERED);
            }
            else if (KeyInputVisible && txtItemEntry.Text.Length > 0)
            {
                txtItemEntry.EnterKeyEvent();
            }
            else
            {
                if (!observer.ItemsSaved)
                {
                    observer.StateMachineNext(ItemStateId.ST_DONE_PRESSED);
                }
            }
        }

        private void menuRestartScanning_Click(object sender, EventArgs e)
        {
            observer.StateMachineNext(ItemStateId.ST_RESTART_SCANNING_WARN);
        }

        private void menuManualEntry_Click(object sender, EventArgs e)
        {
            KeyInputVisible = !KeyInputVisible;
        }

        /// <summary>
        /// Opening the menu cancels any open quantity edit.
        /// </summary>
        private void menuMenu_Popup(object sender, EventArgs e)
        {
            if (EditingQty)
            {
                this.AbortQtyEntry();
            }
        }

        /// <summary>
        /// Called by the process to move the workflow back, or forward with a result code.
        /// </summary>
        public void WorkFlowBack()
        {
            Back();
        }
        public void WorkFlowNext(int resultCode)
        {
            Next(resultCode);
        }

        public void AddNewItem(IdentifiableItem itemToAdd)
        {
        	//This hack is to resync the scroll bar
            listItems.DataSource = null;
			observer.DataCollection.Add(itemToAdd);
            listItems.DataSource = observer.DataCollection;
        }

        /// <summary>
        /// Reinitialises the shared scanner, then clears and focuses the entry box for the next
        /// item.
        /// </summary>
        public void InitialiseItemEntryField()
        {
        	Evvinia.WindowsCE.ScanningCF2.Scanner.getScanner().Initialise();

        	txtItemEntry.Text = "";
            txtItemEntry.Focus();
        }


        public void StartQuantityEditing(int line, string statusText)
        {
            EditingQty = true;

            listItems.EnsureVisible(listItems.ActiveRowIndex);

            System.Drawing.Rectangle r = listItems.GetCellBounds(listItems.ActiveRowIndex, 0);

            int clLeft = this.listItems.Left + this.listItems.Width;
            int qtyWidth = txtQtyEntry.Width;
            txtQtyEntry.Top = line == 1 ? r.Top : r.Top + r.Height;
            txtQtyEntry.Left = clLeft - (qtyWidth + this.GetTextWidth(statusText) + 3);
            txtQtyEntry.Visible = true;
            txtQtyEntry.Focus();
            txtQtyEntry.BringToFront();

            this.UpdateKeyLegend(KeyLegendType.EditingQuantity);
        }

        /// <summary>
        /// Measures the text in 8-point Tahoma and truncates the width to an integer; the graphics
        /// object and font are disposed on return.
        /// </summary>
        int GetTextWidth(string text)
        {
            using (Graphics graphics = CreateGraphics())
            {
                using (Font f = new Font("Tahoma", 8.0f, FontStyle.Regular))
                {
                    SizeF textSize = graphics.MeasureString(text, f);
                    return (int)textSize.Width;
                }
            }
        }

        /// <summary>
        /// Does nothing unless a quantity is being edited. Otherwise it hides the box, turns touch
        /// scrolling back on through EditingQty and restores the legend for the current row.
        /// </summary>
        public void EndQuantityEditing()
        {
            if (EditingQty)
            {
                txtQtyEntry.Visible = false;
                EditingQty = false;
                UpdateStandardModeKeyLegend();
            }
        }

        public string QuantityEntryFieldValue
        {
            get { return txtQtyEntry.Text; }
            // The setter puts the caret after the text so that further keys append to it.
            set { txtQtyEntry.Text = value; txtQtyEntry.SelectionStart = txtQtyEntry.Text.Length; }
        }


        public string GetItemEntryFieldValue()
        {
            return txtItemEntry.Text;
        }

        /// <summary>
        /// Returns null when no row is selected or the selected index lies outside DataCollection.
        /// </summary>
        public IdentifiableItem GetSelectedItem()
        {
            if ((listItems.SelectedRow != null) && (listItems.SelectedRow.Index >= 0) && (listItems.SelectedRow.Index < DataCollection.Count))
            {
                return DataCollection[listItems.SelectedRow.Index];
            }
            else
            {
                return null;
            }
        }

        public int ActiveRowIndex
        {
            get { return listItems.ActiveRowIndex; }
            set { listItems.ActiveRowIndex = value; }
        }

        /// <summary>
        /// Both are read from configuration in the constructor and default to true.
        /// </summary>
        public bool AutoCalculateQty { get; set; }
        public bool PrePopulatePendingQty { get; set; }
        public MNTextBoxEvent LatestScanningEvent
        {
            get { return latestScanningEvent; }
        }

        /// <summary>
        /// Locks item entry while progress runs; each progress call repaints the footer
        /// immediately.
        /// </summary>
        public void BeginProgress(int maxValue)
        {
            this.txtItemEntry.Enabled = false;
            LayoutManager.GetScreenFooter(this).BeginProgress(maxValue);
            LayoutManager.GetScreenFooter(this).Refresh();
        }

        public void SetProgress(int currentValue)
        {
            LayoutManager.GetScreenFooter(this).SetProgress(currentValue);
            LayoutManager.GetScreenFooter(this).Refresh();
        }

        public void EndProgress()
        {
            LayoutManager.GetScreenFooter(this).EndProgress();
            LayoutManager.GetScreenFooter(this).Refresh();
        }

        /// <summary>
        /// Read by inputPanel_EnabledChanged, which ignores keyboard changes while paused; setting
        /// it makes the entry box refresh its state.
        /// </summary>
        public bool Paused
        {
            get { return this.paused; }
            set
            {
                this.paused = value;
                this.txtItemEntry.RefreshState();
            }
        }

        /// <summary>
        /// Removes the keyboard subscription made in the constructor, so the input panel stops
        /// calling this form once it closes.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            LayoutManager.InputPanel.RemoveEnableChangedEvent(inputPanel_EnabledChanged);
            base.OnClosing(e);
        }

        public bool Say(string warningName, string defaultText, params object[] args)
        {
            return Say(MessageBoxIcon.Information, warningName, defaultText, args);
        }

        /// <summary>
        /// Looks up the message for the observer's task type first, falling back to the plain text
        /// when that lookup is null or empty, and always returns true.
        /// </summary>
        public bool Say(MessageBoxIcon icon, string warningName, string defaultText, params object[] args)
        {
            string translation = Translator.TextWithParent(observer.ApplicableTaskType, warningName, args);
            if (string.IsNullOrEmpty(translation))
            {
                translation = Translator.Text(warningName, args);
            }
            MessagePanel.ShowOK(icon, translation);

            return true;
        }

        public bool Ask(string warningName, string defaultText, params object[] args)
        {
            return Ask(MessageBoxIcon.Question, warningName, defaultText, args);
        }

        /// <summary>
        /// Uses the same lookup as Say and returns true only for a Yes answer.
        /// </summary>
        public bool Ask(MessageBoxIcon icon, string warningName, string defaultText, params object[] args)
        {

            string translation = Translator.TextWithParent(observer.ApplicableTaskType, warningName, args);
            if (string.IsNullOrEmpty(translation))
            {
                translation = Translator.Text(warningName, args);
            }
            var result = MessagePanel.ShowYesNo(icon, translation);

            return result == System.Windows.Forms.DialogResult.Yes;

        }

        /// <summary>
        /// Uses the same lookup and returns true only when OK is chosen.
        /// </summary>
        public bool Confirm(string warningName, string defaultText, params object[] args)
        {
            string translation = Translator.TextWithParent(observer.ApplicableTaskType, warningName, args);
            if (string.IsNullOrEmpty(translation))
            {
                translation = Translator.Text(warningName, args);
            }
        	var result = MessagePanel.ShowOKCancel(MessageBoxIcon.Information, translation);

            return result == System.Windows.Forms.DialogResult.OK;
        }

		/// <summary>
		/// Unbinds the list before disposing the container, which holds the input panel timer added
		/// in the constructor.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				if (listItems != null && listItems.DataSource != null)
				{
					listItems.DataSource = null;
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        	Renvaren.Controls.AdvancedList.GradientColor a = new Renvaren.Controls.AdvancedList.GradientColor();
        	System.ComponentModel.ComponentResourceManager b = new System.ComponentModel.ComponentResourceManager(typeof(ItemScanningForm));
        	this.panelUpper = new System.Windows.Forms.Panel();
        	this.txtQtyEntry = new System.Windows.Forms.TextBox();
        	this.listItems = new Renvaren.Controls.AdvancedList.AdvancedList();
        	this.panelLower = new System.Windows.Forms.Panel();
        	this.txtItemEntry = new Evvinia.Controls.BarcodeEnabledMaskedTextBox();
        	this.btnStatus = new Renvaren.Controls.OutlookControls.ImageButton();
        	this.btnShowHideInput = new Renvaren.Controls.OutlookControls.ImageButton();
        	this.lblStatus = new System.Windows.Forms.LinkLabel();
        	this.inputPanelTimer = new System.Windows.Forms.Timer();
        	this.panelUpper.SuspendLayout();
        	this.panelLower.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize) (this.btnStatus)).BeginInit();
        	((System.ComponentModel.ISupportInitialize) (this.btnShowHideInput)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// panelUpper
        	// 
        	this.panelUpper.BackColor = System.Drawing.Color.White;
        	this.panelUpper.Controls.Add(this.txtQtyEntry);
        	this.panelUpper.Controls.Add(this.listItems);
        	this.panelUpper.Location = new System.Drawing.Point(2, 28);
        	this.panelUpper.Name = "panelUpper";
        	this.panelUpper.Size = new System.Drawing.Size(236, 174);
        	// 
        	// txtQtyEntry
        	// 
        	this.txtQtyEntry.Location = new System.Drawing.Point(183, 128);
        	this.txtQtyEntry.Name = "txtQtyEntry";
        	this.txtQtyEntry.Size = new System.Drawing.Size(80, 20);
        	this.txtQtyEntry.TabIndex = 12;
        	this.txtQtyEntry.TabStop = false;
        	this.txtQtyEntry.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
        	this.txtQtyEntry.Visible = false;
        	// 
        	// listItems
        	// 
        	this.listItems.AutoSelectRow = true;
        	this.listItems.BackColor = System.Drawing.Color.White;
        	this.listItems.BackgroundImage = null;
        	this.listItems.DataSource = null;
        	this.listItems.DelayLoad = true;
        	this.listItems.GradientBackColor = a;
        	this.listItems.KeyNavigation = true;
        	this.listItems.Location = new System.Drawing.Point(8, 0);
        	this.listItems.Name = "listItems";
        	this.listItems.ScrollbarSmallChange = 16;
        	this.listItems.SelectedTemplateIndex = 2;
        	this.listItems.ShowHeader = false;
        	this.listItems.ShowScrollbar = false;
        	this.listItems.Size = new System.Drawing.Size(221, 152);
        	this.listItems.TabIndex = 11;
        	this.listItems.TabStop = false;
        	this.listItems.TemplateIndex = 1;
        	this.listItems.ToolTipAllCell = false;
        	this.listItems.TooltipBackColor = System.Drawing.SystemColors.Info;
        	this.listItems.TooltipForeColor = System.Drawing.SystemColors.InfoText;
        	this.listItems.ToolTipType = Renvaren.Controls.AdvancedList.ToolTipType.Short;
        	this.listItems.TouchScrolling = true;
        	this.listItems.CellClick += new Renvaren.Controls.AdvancedList.CellEventHandler(this.listItems_CellClick);
        	this.listItems.ValidateData += new Renvaren.Controls.AdvancedList.ValidateDataEventHandler(this.listItems_ValidateData);
        	this.listItems.ActiveRowChanged +=new EventHandler(listItems_ActiveRowChanged);			
        	// 
        	// panelLower
        	// 
        	this.panelLower.BackColor = System.Drawing.Color.White;
        	this.panelLower.Controls.Add(this.txtItemEntry);
        	this.panelLower.Controls.Add(this.btnStatus);
        	this.panelLower.Controls.Add(this.btnShowHideInput);
        	this.panelLower.Controls.Add(this.lblStatus);
        	this.panelLower.Location = new System.Drawing.Point(2, 200);
        	this.panelLower.Name = "panelLower";
        	this.panelLower.Size = new System.Drawing.Size(236, 66);
        	// 
        	// txtItemEntry
        	// 
        	this.txtItemEntry.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        	this.txtItemEntry.BarcodeEnabled = false;
        	this.txtItemEntry.DenyFocusChange = true;
        	this.txtItemEntry.Device = null;
        	this.txtItemEntry.ErrorColour = System.Drawing.Color.Empty;
        	this.txtItemEntry.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
        	this.txtItemEntry.HandleEnter = true;
        	this.txtItemEntry.IdentifierTypes = new string[] {"UserID"};
        	this.txtItemEntry.LastInputMethod = Evvinia.Utils.HelperUtils.InputMethod.Unknown;
        	this.txtItemEntry.LastScannedSymbology = "";
        	this.txtItemEntry.Location = new System.Drawing.Point(4, 7);
        	this.txtItemEntry.Manufacturer = null;
        	this.txtItemEntry.MaxFieldLength = 32767;
        	this.txtItemEntry.MinFieldLength = 0;
        	this.txtItemEntry.Name = "txtItemEntry";
        	this.txtItemEntry.ScanValidators = null;
        	this.txtItemEntry.Size = new System.Drawing.Size(230, 24);
        	this.txtItemEntry.SuppressScannedText = false;
        	this.txtItemEntry.TabIndex = 15;
        	this.txtItemEntry.TruncateScannedInput = false;
        	this.txtItemEntry.UpperCase = true;
        	this.txtItemEntry.ValidColour = System.Drawing.Color.Empty;
        	this.txtItemEntry.EnterEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.EnteredEvent(this.txtItemEntry_EnterEvent);
        	this.txtItemEntry.OnScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.txtItemEntry_OnScanEvent);
        	this.txtItemEntry.OnBadScanEvent += new Evvinia.Controls.BarcodeEnabledMaskedTextBox.ScanEvent(this.txtItemEntry_OnBadScanEvent);
        	// 
        	// btnStatus
        	// 
        	this.btnStatus.AutoFocus = false;
        	this.btnStatus.BackColor = System.Drawing.Color.Transparent;
        	this.btnStatus.BorderColor = System.Drawing.Color.Transparent;
        	this.btnStatus.Checked = false;
        	this.btnStatus.Enabled = true;
        	this.btnStatus.FocusedBorderColor = System.Drawing.Color.Transparent;
        	this.btnStatus.ImageDefault = ((System.Drawing.Image) (b.GetObject("btnStatus.ImageDefault")));
        	this.btnStatus.Location = new System.Drawing.Point(2, 34);
        	this.btnStatus.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
        	this.btnStatus.Name = "btnStatus";
        	this.btnStatus.Size = new System.Drawing.Size(28, 28);
        	this.btnStatus.StretchImage = true;
        	this.btnStatus.TabIndex = 0;
        	this.btnStatus.TabStop = false;
        	this.btnStatus.VistaButtonInflate = new System.Drawing.Size(-4, -4);
        	this.btnStatus.Click += new System.EventHandler(this.menuSetStatus_Click);
        	// 
        	// btnShowHideInput
        	// 
        	this.btnShowHideInput.AutoFocus = false;
        	this.btnShowHideInput.BackColor = System.Drawing.Color.Transparent;
        	this.btnShowHideInput.BorderColor = System.Drawing.Color.Transparent;
        	this.btnShowHideInput.Checked = false;
        	this.btnShowHideInput.Enabled = true;
        	this.btnShowHideInput.FocusedBorderColor = System.Drawing.Color.Transparent;
        	this.btnShowHideInput.ImageDefault = ((System.Drawing.Image) (b.GetObject("btnShowHideInput.ImageDefault")));
        	this.btnShowHideInput.Location = new System.Drawing.Point(206, 34);
        	this.btnShowHideInput.MaxStretchImageSize = new System.Drawing.Size(-1, -1);
        	this.btnShowHideInput.Name = "btnShowHideInput";
        	this.btnShowHideInput.Size = new System.Drawing.Size(28, 29);
        	this.btnShowHideInput.StretchImage = true;
        	this.btnShowHideInput.TabIndex = 10;
        	this.btnShowHideInput.TabStop = false;
        	this.btnShowHideInput.VistaButtonInflate = new System.Drawing.Size(-4, -4);
        	this.btnShowHideInput.Click += new System.EventHandler(this.btnShowHideInput_Click);
        	// 
        	// lblStatus
        	// 
        	this.lblStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
        	this.lblStatus.ForeColor = System.Drawing.Color.Red;
        	this.lblStatus.Location = new System.Drawing.Point(29, 39);
        	this.lblStatus.Name = "lblStatus";
        	this.lblStatus.Size = new System.Drawing.Size(173, 20);
        	this.lblStatus.TabIndex = 16;
        	this.lblStatus.TabStop = false;
        	this.lblStatus.Click += new System.EventHandler(this.menuSetStatus_Click);
        	// 
        	// inputPanelTimer
        	// 
        	this.inputPanelTimer.Tick += new System.EventHandler(this.inputPanel_Tick);
        	// 
        	// ItemScanningForm
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.ClientSize = new System.Drawing.Size(240, 268);
        	this.Controls.Add(this.panelUpper);
        	this.Controls.Add(this.panelLower);
        	this.Name = "ItemScanningForm";
        	this.Load += new System.EventHandler(this.ItemScanningForm_Load);
        	this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ItemScanningForm_KeyUp);
			this.Controls.SetChildIndex(this.headerPanel, 0);
			this.Controls.SetChildIndex(this.softKeyPanel, 0);
			this.Controls.SetChildIndex(this.footerPanel, 0);
			this.Controls.SetChildIndex(this.infoBarPanel, 0);
        	this.Controls.SetChildIndex(this.panelLower, 0);
        	this.Controls.SetChildIndex(this.panelUpper, 0);
        	this.panelUpper.ResumeLayout(false);
        	this.panelLower.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize) (this.btnStatus)).EndInit();
        	((System.ComponentModel.ISupportInitialize) (this.btnShowHideInput)).EndInit();
        	this.ResumeLayout(false);
        }
        #endregion
    }
}
