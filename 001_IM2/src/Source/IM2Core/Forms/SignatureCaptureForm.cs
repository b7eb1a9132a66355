/*
 * Drives a signature capture screen whose setup, results and summary all come from the single
 * ProcessObserver, cast to several interfaces when the form loads. Load reads the Allow flags,
 * builds either the compact summary list or a scrollable detailed list of activities and reasons,
 * and can flip the whole layout for a reader facing the other way. Next, Enter and the menu items
 * all pass through NextPressed and the confirmation and dispute flags. The path ends in
 * SaveSignature, a skip, or a call to Next with one of the return codes below. In the detailed
 * view, the list buttons, hardware Up/Down keys and touch scrolling all re-run
 * CheckListNavigation, which shows each arrow only while there are rows to scroll to in its
 * direction.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Evvinia.CEApp.Processes;
using Renvaren.Controls.AdvancedList;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using System.Linq;

using System.Collections;


namespace Evvinia.CEApp.Forms
{
    public partial class SignatureCaptureForm : LayoutBaseForm
    {
        /// <summary>
        /// Return codes handed to Next: BackRC from the back path, NormalExitRC after saving or an
        /// accepted skip, and NameEntryRC from the Enter Name item.
        /// </summary>
        public const int BackRC = 0;
        public const int NormalExitRC = 1;
        public const int NameEntryRC = 2;

        /// <summary>
        /// Copied from processSummary.DetailedView in Load. listDetailedItemList exists only when
        /// this is true, so every use of that list is guarded by a detailedView check first, and
        /// short-circuit evaluation keeps the null list from being touched.
        /// </summary>
        bool detailedView;

        /// <summary>
        /// Load replaces this with the translated "menuNext" when confirmation is off, and the
        /// Confirmed setter replaces it with "Next" once a signature is confirmed.
        /// </summary>
        string rightSoftKeyText = "Confirm";

        /// <summary>
        /// Built in code by CreateDetailedItemListView rather than by the designer, and only in the
        /// detailed view; otherwise it stays null.
        /// </summary>
        UpsideDownList listDetailedItemList;

        /// <summary>
        /// All four refer to the same ProcessObserver object. The first three are hard casts in
        /// Load and throw if it lacks the interface, while the configuration one uses "as" and may
        /// be null, which selects the ConfigurationLoader fallback.
        /// </summary>
        ISignatureCaptureFormSetup processSetup;
        ISignatureCaptureFormResults processResults;
        ISignatureCaptureSummaryData processSummary;
        ISignatureCaptureConfiguration processConfiguration;

        /// <summary>
        /// Assigned in Load before CreateDetailedItemListView runs, because that method and
        /// ShowDetailedListPanel show these texts.
        /// </summary>
        string tapToSign;
        string tapForDetails;

        bool confirmed;
        bool disputed;
        /// <summary>
        /// These all stay false until Load fills them from processConfiguration or from the
        /// "Signature" configuration section.
        /// </summary>
        bool AllowSkip {get;set;}
        bool AllowDisputed {get;set;}
        bool AllowConfirmed {get;set;}
        bool AllowEnterName {get;set;}
        bool PresentUpSideDown {get;set;}

        public SignatureCaptureForm()
        {
            InitializeComponent();
            BorderWidth = 2;
            BackKey += menuBack_Click;
            // Passes the designer pen width (2) through Utils.Scale.HeightF and stores the result
            // back on the ink control.
            im2Ink.PenWidth = Utils.Scale.HeightF(im2Ink.PenWidth);
        }

        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        /// <summary>
        /// A new SoftKey is created on every read, so the menu always reflects the current flags
        /// rather than a cached copy.
        /// </summary>
        public override SoftKey LeftSoftKeyAction
        {
            get { return new SoftKey("Menu",LeftSoftKeyMenu,true); }
        }

        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                // Because this is an iterator, Disputed and the Allow values are read each time
                // the menu is enumerated, not when the property getter is called.
                yield return new SoftKey("Back", menuBack_Click, true);
                yield return new SoftKey("Mark as Disputed", Disputed, AllowDisputed, menuDisputed_Click, true);
                yield return new SoftKey("Skip Signature", menuSkipSignature_Click, AllowSkip);
                yield return new SoftKey("Enter Name", menuEnterName_Click, AllowEnterName);
                yield return new SoftKey ("Clear Signature", menuClearSig_Click, true); 
            }
        }


        public override SoftKey RightSoftKeyAction
        {
            get { return new SoftKey (rightSoftKeyText, menuNext_Click, true); }
        }

        /// <summary>
        /// Replaces the single row of the instruction list above the ink box with s, using template
        /// 0, which is 38 px high with centred bold text.
        /// </summary>
        void SetSignatureInstruction(string s)
        {
            listSignatureInstructions.DataRows.Clear ();
            listSignatureInstructions.DataRows.Add (new Row {
                StringData = new string[1] {
                    s
                },
                TemplateIndex = 0
            }); 
        }

        /// <summary>
        /// Rebuilds the summary rows, then sets the list height to the sum of the row heights, so
        /// that every row fits without the scrollbar the designer turned off.
        /// </summary>
        void SetActivitySummary(IEnumerable<string> list)
        {
            listSummaryItemList.DataRows.Clear ();
            foreach (var s in list)
            {
                listSummaryItemList.DataRows.Add(CreateItem(s, 0));
            }
            listSummaryItemList.Height = listSummaryItemList.DataRows.Cast<Row>().Sum(r => r.Height);
        }

        /// <summary>
        /// Normal and selected templates are set to the same value, so selecting a row does not
        /// change how it looks. In the detailed list, template 0 is a reason row and template 1 is
        /// an activity header.
        /// </summary>
        Row CreateItem (string s, int template)
        {
            Row r = new Row
            {
                StringData = new string[1] { s },
                TemplateIndex = template,
                SelectedTemplateIndex = template,
            };
            return r;
        }

        /// <summary>
        /// The setter picks the instruction text: DisputeInstruction when confirmed and disputed,
        /// PostSignatureInstruction when only confirmed, and SignatureInstruction otherwise.
        /// Setting it true also locks the ink, clears the footer help and renames the right key.
        /// Setting it false only resets the text, and it needs processSetup to be assigned already.
        /// </summary>
        bool Confirmed
        {
            get
            {
                return confirmed;
            }
            set
            {
                confirmed = value;
                if (confirmed && Disputed)
                {
                    SetSignatureInstruction(processSetup.DisputeInstruction);
                }
                else if (confirmed)
                {
                    SetSignatureInstruction(processSetup.PostSignatureInstruction);
                }
                else
                {
                    SetSignatureInstruction (processSetup.SignatureInstruction);
                }

                if (confirmed)
                {
                    im2Ink.Enabled = false;
                    LayoutManager.GetScreenFooter(this).HelpText = "";
                    rightSoftKeyText = "Next";
                    LayoutManager.PositionSoftKeys(this);
                }
            }
        }

        /// <summary>
        /// The setter also shows or hides the red "Disputed" label, so the flag and the label
        /// always change together.
        /// </summary>
        bool Disputed
        {
            get 
            {
                return disputed;
            }
            set 
            {
                disputed = value;
                lblDisputed.Visible = value;
            }
        }

        void SignatureCaptureForm_Load (object sender, EventArgs e)
        {
            // set cursor to wait
            Cursor.Current = Cursors.WaitCursor;

            // All three casts run before anything reads processSetup; the Confirmed = false line
            // below depends on this.
            processSetup = (ISignatureCaptureFormSetup)ProcessObserver;
            processResults = (ISignatureCaptureFormResults)ProcessObserver;     
            processSummary = (ISignatureCaptureSummaryData)ProcessObserver;
            processConfiguration = ProcessObserver as ISignatureCaptureConfiguration;

            // Read before the view is built, because it decides which list is created and whether
            // TurnUpsideDown touches listDetailedItemList.
            detailedView = processSummary.DetailedView;

            // GENERIC INITIALIZATION
            ProcessObserver.Loading (this);

            // NEW INITIALIZATION

            LayoutManager.GetScreenHeader(this).Text = processSetup.SignatureScreenTitle;
            lblDisputed.Text = Translator.Text("Disputed");

            // At this point this only sets the initial signature instruction, since the locking
            // branch runs only for true.
            Confirmed = false;
            SetActivitySummary(processSummary.ActivitySummary);
            tapToSign = Translator.Text("TapToSign");
            tapForDetails = Translator.Text("TapForDetails");

            LayoutManager.GetScreenFooter(this).HelpText = Translator.Text("HelpText");

            if(processConfiguration != null)
            {
                AllowDisputed = processConfiguration.AllowDisputed;
                AllowConfirmed = processConfiguration.AllowConfirmed;
                AllowEnterName = processConfiguration.AllowEnterName;
                AllowSkip = processConfiguration.AllowSkip;
                PresentUpSideDown = processConfiguration.PresentUpSideDown;
            }
            else
            { // support for signature captures that are not processes.
                // Without a process configuration, Enter Name and Skip are always allowed, and the
                // other flags are on only when their setting equals 1.
                ConfigurationLoader cl = new ConfigurationLoader("Signature");
                AllowDisputed = cl.IntConfigValue("AllowDisputed") == 1;
                // AllowConfirmed passes an explicit default of 0, so a missing setting leaves
                // confirmation off.
                AllowConfirmed = cl.IntConfigValue("AllowConfirmed", 0) == 1;
                AllowEnterName = true;
                AllowSkip = true;
                PresentUpSideDown = cl.IntConfigValue("PresentUpsideDown") == 1;
            }


            if(!AllowConfirmed)
            {
                rightSoftKeyText = Translator.Text("menuNext"); 
            }

            EnterKey += EnterPressed;
            if (detailedView)
            {
                CreateDetailedItemListView ();
            }
            else
            {
                ShowSumaryListView ();
            }
            // Flipping comes after the view is built, because TurnUpsideDown also repositions the
            // detailed list and the change-panel button that CreateDetailedItemListView and
            // ShowSumaryListView set up.
            if (PresentUpSideDown)
            {
                TurnUpsideDown ();
            }
            im2Ink.ShowBackImage ();
            // In the summary view this hides the item panel and shows the signature panel; in the
            // detailed view the item list appears first and the signature panel waits for a tap or
            // Next.
            ShowDetailedListPanel = detailedView;

            LayoutManager.PositionSoftKeys(this);
            Cursor.Current = Cursors.Default;
        }

        void TurnUpsideDown ()
        {
            // Leaves room at the top of the client area for the footer, which is moved up to the
            // header's old place below.
            panelLayout.Top = footerPanel.Height;
            LayoutManager.GetScreenFooter(this).UpSideDown = true;
            LayoutManager.GetScreenHeader(this).UpSideDown = true;
            listSummaryItemList.UpSideDown = true;
            Invert(listSummaryItemList);
            listChangePanelInstructions.UpSideDown = true;
            Invert(listChangePanelInstructions);
            Invert(panelDetailedItemList);
            Invert(panelSignature);
            Invert(panelName);
            listSignatureInstructions.UpSideDown = true;
            Invert(listSignatureInstructions);
            im2Ink.UpSideDown = true;
            Invert(im2Ink);

            if (detailedView)
            {
                btnChangePanel.ImageList = imgUSDSigButton; 
                Invert(btnChangePanel);
                pnlLine.Dock = DockStyle.Bottom;
                listDetailedItemList.UpSideDown = true;
                listDetailedItemList.TouchScrollDirection = TouchScrollDirection.Up;
            }

            // swap header and footer
            Point p = footerPanel.Location;
            // Keeps the footer's old position before it is overwritten. The header is then placed
            // so its bottom lines up with the old footer's bottom; for example, footer Y 240 and
            // height 28 with header height 26 put the header at Y 242.
            Point newFooter = new Point (p.X, p.Y);
            footerPanel.Location = new Point (headerPanel.Location.X, headerPanel.Location.Y);
            headerPanel.Location = new Point(newFooter.X, newFooter.Y + footerPanel.Height - headerPanel.Height);
            }

        /// <summary>
        /// Mirrors a control through the centre of its parent. Example: listChangePanelInstructions
        /// at (172, 8), size 59x32, inside the 236x239 panelLayout has bottom 40 and right 231, so
        /// it moves to top 199 and left 5.
        /// </summary>
        void Invert(Control control)
        {
            control.Top = control.Parent.Height - control.Bottom;
            control.Left = control.Parent.Width - control.Right;
        }

        /// <summary>
        /// Builds two row templates in code, index 0 for 18 px reason rows and index 1 for 20 px
        /// activity headers, then a touch-scrolling list that is placed inside
        /// panelDetailedItemList.
        /// </summary>
        void CreateDetailedItemListView ()
        {
            RowTemplate RowData = new RowTemplate
            {
                Height = 18,
                Name = "detailedRowData",
            };
            RowData.CellTemplates.Add(new TextCell {
                AutoHeight = true,
                DesignName = "detailedCell",
                ForeColor = System.Drawing.Color.FromArgb(57, 81, 120),
                Location = new Point(5, 0),
                SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase,
                Size = new System.Drawing.Size(-1, 16),
                TextFont = new Font("Tahoma", 10F, FontStyle.Bold),
            });

            RowTemplate detailedHeader = new RowTemplate
            {
                Height = 20,
                Name = "detailedHeader",
            };
            detailedHeader.CellTemplates.Add(new TextCell {
                AutoHeight = true,
                DesignName = "headerCell",
                ForeColor = System.Drawing.Color.FromArgb(0, 45, 86),
                Location = new Point(5, 0),
                SelectedTextCompareOptions = System.Globalization.CompareOptions.IgnoreCase,
                Size = new System.Drawing.Size(-1, 18),
                TextFont = new Font("Tahoma", 12F, FontStyle.Bold),
            });
            listDetailedItemList = new UpsideDownList
            {
                AutoSelectRow = false,
                BackColor = System.Drawing.Color.White,
                BackgroundImage = null,
                DataSource = null,
                Dock = DockStyle.Fill,
                GridLines = false,
                KeyNavigation = true,
                Location = new Point(0, 54),
                Name = "listDetailedItemList",
                ScrollbarSmallChange = 16,
                ShowScrollbar = false,
                Size = new System.Drawing.Size(240, 153),
                TabIndex = 0,
                ToolTipAllCell = false,
                TooltipBackColor = System.Drawing.SystemColors.Info,
                TooltipForeColor = System.Drawing.SystemColors.InfoText,
                TouchScrolling = true,
                UpSideDown = false,
                Visible = true,
            };
            // Fits the list between the up and down arrows; with the designer sizes this gives top
            // 11 and height 177 - 11 - 11 = 155.
            listDetailedItemList.Top = btnListUp.Height;
            listDetailedItemList.Height = panelDetailedItemList.Height - btnListUp.Height - btnListDown.Height;
            listDetailedItemList.Scroll += new EventHandler (ListDetailedItemListScroll);
            listDetailedItemList.Templates.Add(RowData);
            listDetailedItemList.Templates.Add(detailedHeader);
            panelDetailedItemList.Controls.Add(listDetailedItemList);
            // Brings the line, the buttons and the list to the front in this order, which leaves
            // the list topmost.
            pnlLine.BringToFront();
            btnListUp.BringToFront();
            btnListDown.BringToFront();
            listDetailedItemList.BringToFront();

            // The hardware Up/Down keys reuse the button handlers, so they follow the same
            // upside-down swap.
            UpKey += new EventHandler(btnListUp_Click);
            DownKey += new EventHandler(btnListDown_Click);
            SetPanelInstructions(tapToSign);
            // CheckListNavigation needs the rows to be present, so it runs after the list is
            // populated.
            PopulateDetailedItemList(processSummary.DetailedSummary);
            CheckListNavigation();
        }

        /// <summary>
        /// Widens the summary list with an equal margin on both sides, 236 - 2 * 2 = 232, and hides
        /// the toggle, because there is no detailed panel to switch to.
        /// </summary>
        void ShowSumaryListView()
        {
            listSummaryItemList.Width = listSummaryItemList.Parent.Width - 2 * listSummaryItemList.Left;
            listSummaryItemList.BringToFront();
            btnChangePanel.Visible = false;
            listChangePanelInstructions.Visible = false;
        }

        /// <summary>
        /// Adds an activity header (template 1) followed by one row per reason, written as count
        /// then reason, for example "3 Damaged". One empty row always ends the list, even for an
        /// empty dictionary, so the list never has zero rows.
        /// </summary>
        void PopulateDetailedItemList(IDictionary<string, IDictionary<string, int>> detailedSummary)
        {
            listDetailedItemList.DataRows.Clear();
            foreach (KeyValuePair<string, IDictionary<string, int>> activity in detailedSummary)
            {
                listDetailedItemList.DataRows.Add(CreateItem(activity.Key, 1));
                foreach (KeyValuePair<string, int> reason in activity.Value)
                {
                    listDetailedItemList.DataRows.Add(CreateItem(string.Format("{0} {1}", reason.Value, reason.Key), 0));
                }
            }
            listDetailedItemList.DataRows.Add(CreateItem(string.Empty, 0));
        }

        void EnterPressed (object sender, EventArgs e)
        {
            NextPressed();
        }

        void menuNext_Click (object sender, EventArgs e)
        {
            NextPressed ();
        }

        /// <summary>
        /// In the detailed view with the signature panel showing, Back returns to the item list
        /// instead of leaving the form.
        /// </summary>
        void menuBack_Click (object sender, EventArgs e)
        {
            if (detailedView && !listDetailedItemList.Visible)
            {
                ShowDetailedListPanel = true;
                return;
            }
            Next (BackRC);
        }

        /// <summary>
        /// A mandatory signature only shows a warning and stays on the form. Otherwise the user is
        /// asked, and answering No also stays.
        /// </summary>
        void SkipSignatureIfPossible ()
        {
            if (processSetup.MandatorySignature)
            {
                MessagePanel.ShowOK (MessageBoxIcon.Warning, processSetup.MandatorySignatureError);
            }
            else
            {
                var mbr = MessagePanel.ShowYesNo (MessageBoxIcon.Question, Translator.Text("SkipSignaturePrompt"));
                if (mbr == DialogResult.Yes)
                {
                    processResults.SignatureSkipped = true;
                    // jump to next screen without saving the signature
                    Next (NormalExitRC);
                }
            }
        }

        /// <summary>
        /// With confirmation on, the first press on a drawn signature only confirms it and locks
        /// the ink, and a second press saves it. An empty ink box goes to the skip path in both
        /// modes.
        /// </summary>
        void NextPressed()
        {
            // While the item list is shown, Next just switches to the signature panel.
            if (detailedView && listDetailedItemList.Visible)
            {
                ShowDetailedListPanel = false;
                return;
            }

            if(AllowConfirmed)
            {
                // if the user has confirmed their signature let move on to the next processess
                if(Confirmed)
                {
                    SaveSignature ();
                    return;
                }

                // if the signature is empty, handle it accordingly
                if( im2Ink.IsEmpty )
                {
                    SkipSignatureIfPossible();
                    return;
                }

                // the user has provided a signature and must confirm that signature
                AppSounds.UserAction.Emit();
                Confirmed = true;
                return;
            }
            else
            {
                // handle an empty signature
                if (im2Ink.IsEmpty)
                {
                    SkipSignatureIfPossible();
                    return;
                }
            }

            // no further steps are needed save the signature and move on to the next screen
            SaveSignature();
        }


        void SaveSignature()
        {
            int width;
            int height;
            byte[] imageBytes = im2Ink.Save(out width, out height);
            // The image is stored as PNG bytes from im2Ink.Save, and the constructor receives
            // height before width.
            processResults.SignatureImage = new Evvinia.CEApp.Forms.ImageCapture.CapturedImage(imageBytes, ImageFormat.Png, height, width);
            processResults.Disputed = Disputed;
            Next(NormalExitRC);
        }


        /// <summary>
        /// Once a signature is confirmed under the confirmation mode, it can no longer be cleared.
        /// </summary>
        void menuClearSig_Click (object sender, EventArgs e)
        {
            if (AllowConfirmed && Confirmed)
            {
                MessagePanel.ShowOK (MessageBoxIcon.Hand, Translator.Text("CannotClearSignatureWarning"));
                return;
            }

            im2Ink.Clear ();
        }

        void menuSkipSignature_Click(object sender, EventArgs e)
        {
            SkipSignatureIfPossible();
        }

        /// <summary>
        /// With confirmation on, Disputed can be cleared before confirmation even when
        /// AllowDisputed is false, but it can only be set when AllowDisputed is true. Without
        /// confirmation, the flag simply toggles.
        /// </summary>
        void menuDisputed_Click(object sender, EventArgs e)
        {
            if(AllowConfirmed)
            {
                // if the signature has been confirmed and the app allows confirmation we can not change
                // dispute status, and we ignore the button press
                if(Disputed && !Confirmed)
                {
                    Disputed = false;
                }
                else if( AllowDisputed && !Confirmed )
                {
                    Disputed = true;
                }
            }
            else
            {
                // if there is no confirmation process, we can toggle the state
                Disputed = !Disputed;
            }
            LayoutManager.PositionSoftKeys(this);
        }

        /// <summary>
        /// After confirmation, Enter Name saves the signature instead of leaving with NameEntryRC.
        /// </summary>
        void menuEnterName_Click(object sender, EventArgs e)
        {
            if( AllowConfirmed && Confirmed)
            {
                SaveSignature();
                return;
            }
            Next(NameEntryRC);
        }

        void btnChangePanel_Click (object sender, EventArgs e)
        {
            ShowDetailedListPanel = !ShowDetailedListPanel;
        }

        /// <summary>
        /// Its state is held only in panel visibility. Image index 0 is used while the list is
        /// shown and 1 while the signature is shown, and the instruction tells the user what a tap
        /// will bring up.
        /// </summary>
        bool ShowDetailedListPanel
        {
            get
            {
                return panelDetailedItemList.Visible;
            }
            set
            {
                panelDetailedItemList.Visible = value;
                panelSignature.Visible = !value;
                SetPanelInstructions(value ? tapToSign : tapForDetails);
                int i = value ? 0 : 1;
                btnChangePanel.ImageIndexDefault = i;
                btnChangePanel.ImageIndexPressed = i;
            }
        }
       
        void SetPanelInstructions (string instructions)
        {
            listChangePanelInstructions.DataRows.Clear();
            listChangePanelInstructions.DataRows.Add(CreateItem(instructions, 0));
        }

        /// <summary>
        /// Returns the index of the first row the list reports as visible, or -1 when none is.
        /// </summary>
        int TopMostVisibleRow ()
        {
            int index = -1;
            for (int i = 0; i < listDetailedItemList.DataRows.Count; i++)
            {
                if (listDetailedItemList.IsVisible(i))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Returns one past the last visible row, or -1 when the final row is already visible.
        /// Example: with 10 rows and rows 3–7 visible it returns 8; with rows 5–9 visible, 10
        /// equals Count, so it returns -1. The loop stops before row 0, so the result stays -1 when
        /// no later row is visible.
        /// </summary>
        int BottomMostVisibleRow ()
        {
            int index = -1;
            for (int i = listDetailedItemList.DataRows.Count - 1; i != 0; i--)
            {
                if (listDetailedItemList.IsVisible(i))
                {
                    index = i + 1;
                    break;
                }
            }
            if (index == listDetailedItemList.DataRows.Count)
            {
                index = -1;
            }
            return index;
        }

        /// <summary>
        /// When the list is upside down, the two arrows swap roles, so the arrow nearer the list's
        /// start is the one hidden at the top.
        /// </summary>
        void CheckListNavigation ()
        {
            if (!PresentUpSideDown)
            {
                NormalListNavigation();
                return;
            }
            UpsideDownListNavigation();
        }

        /// <summary>
        /// Hides the up arrow when row 0 is visible and the down arrow when the last row is
        /// visible.
        /// </summary>
        void NormalListNavigation ()
        {
            if (TopMostVisibleRow() == 0)
            {
                SetImageButton(btnListUp, false);
            }
            else
            {
                SetImageButton(btnListUp, true);
            }
            if (BottomMostVisibleRow() == -1)
            {
                SetImageButton(btnListDown, false);
            }
            else
            {
                SetImageButton(btnListDown, true);
            }
        }

        void UpsideDownListNavigation ()
        {
            if (TopMostVisibleRow() == 0)
            {
                SetImageButton(btnListDown, false);
            }
            else
            {
                SetImageButton(btnListDown, true);
            }
            if (BottomMostVisibleRow() == -1)
            {
                SetImageButton(btnListUp, false);
            }
            else
            {
                SetImageButton(btnListUp, true);
            }
        }

        /// <summary>
        /// Shows and enables the button together, so a hidden arrow cannot be triggered.
        /// </summary>
        void SetImageButton (Renvaren.Controls.OutlookControls.ImageButton imgButton, bool enabled)
        {
            imgButton.Visible = enabled;
            imgButton.Enabled = enabled;
        }

        /// <summary>
        /// Mapping follows PresentUpSideDown, so the same button scrolls the opposite way on a
        /// flipped screen.
        /// </summary>
        void btnListUp_Click (object sender, EventArgs e)
        {
            if (!PresentUpSideDown)
            {
                MoveListUp();
                return;
            }
            MoveListDown();
        }

        void btnListDown_Click (object sender, EventArgs e)
        {
            if (!PresentUpSideDown)
            {
                MoveListDown();
                return;
            }
            MoveListUp();
        }

        /// <summary>
        /// Steps back one row by making the row before the topmost visible one visible, then
        /// refreshes the arrows.
        /// </summary>
        void MoveListUp ()
        {
            int index = TopMostVisibleRow();
            if (index > 0)
            {
                listDetailedItemList.EnsureVisible(index - 1, true);
            }
            CheckListNavigation();
        }

        /// <summary>
        /// Advances only while rows remain below, by asking EnsureVisible for the row after the
        /// current top.
        /// </summary>
        void MoveListDown ()
        {
            if (BottomMostVisibleRow() != -1)
            {
                listDetailedItemList.EnsureVisible(TopMostVisibleRow() + 1, true);
            }
            CheckListNavigation();
        }

        /// <summary>
        /// Touch scrolling moves the list without the arrows, so each Scroll event refreshes their
        /// visibility.
        /// </summary>
        void ListDetailedItemListScroll (object sender, EventArgs e)
        {
            CheckListNavigation();
        }
    }
}
