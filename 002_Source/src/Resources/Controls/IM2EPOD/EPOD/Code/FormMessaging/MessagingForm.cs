/*
 * Shows a list of messages one at a time and lets the user page left and right with wraparound,
 * delete the current message, or leave with Done or Back. The CurrentPage setter is the hub: every
 * change wraps the index and redraws the title, sender, received time and body. Viewing a message
 * marks it read both in memory and in its stored LMessages row, and saves an acknowledgement
 * record when a receipt is required. UpdateMenu then refreshes the info bar's counts and icon.
 * DataCollection must hold at least one message before the form loads, because every display path
 * indexes it at CurrentPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl;
using Renvaren.Controls.AdvancedList;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;
using BraneRio;
using static Evvinia.CEApp.Menu.InfoBar;
using EntitySpaces.DynamicQuery;
using Evvinia.CEApp;
using Evvinia.Controls;
using Evvinia.CEApp.AppWide;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms
{
	/// <summary>
	/// Displays the user's messages one at a time.
	/// </summary>
	public class MessagingForm : TaskProcessForm
	{
		#region Constructor and Init

		/// <summary>
		/// In-memory list shared by every display and count step. The current message's read flag
		/// is set here together with the database, so the counts in UpdateMenu and DonePressed
		/// reflect what was viewed during this visit.
		/// </summary>
		public List<Message> DataCollection;

		/// <summary>
		/// These three texts are translated once at construction and used by UpdateMenu to build
		/// the info bar subtitle.
		/// </summary>
		public string UnreadText { get; set; }
        public string MessageSingText { get; set; }
        public string MessagePlurText { get; set; }

		public MessagingForm()
		{
			InitializeComponent();

            // The hardware Back key closes the form directly, without the unread checks that
            // DonePressed runs.
            this.BackKey += new EventHandler(menuBack_Click);

            this.UnreadText = this.Translator.Translate("UnreadText", "Unread");
            this.MessageSingText = this.Translator.Translate("MessageSingText", "Message");            
            this.MessagePlurText = this.Translator.Translate("MessagePlurText", "Messages");
                       
            this.imgButtonLeft.Scale(Evvinia.Utils.Scale.Factor);
            this.imgButtonRight.Scale(Evvinia.Utils.Scale.Factor);

            this.imgButtonLeft.BackColor = Evvinia.CEApp.Program.ThemeColours.ScreenHeaderBG;
            this.imgButtonRight.BackColor = Evvinia.CEApp.Program.ThemeColours.ScreenHeaderBG;        

            // InitializeComponent adds the arrow buttons to no container, so they appear only
            // because they are placed in the screen header here.
            LayoutBaseForm.LayoutManager.GetScreenHeaderPanel(this).Controls.Add(this.imgButtonLeft);
            LayoutBaseForm.LayoutManager.GetScreenHeaderPanel(this).Controls.Add(this.imgButtonRight);
		}

		public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
		{
			return new DefaultInfoBarItem(MenuIcons.Messaging, Translator.Translate("MessagingInfoBarTitle", "Messaging"), "");
		}

		// proc control
		private void MessagingForm_Load(object sender, EventArgs e)
		{

            // DisplayCurrentPage replaces this header text as soon as CurrentPage is assigned
            // below.
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = "Set Current Time";
			LayoutBase.IScreenFooter footer = LayoutBaseForm.LayoutManager.GetScreenFooter(this);
			footer.UpDown = false;
			footer.LeftRight = true;
			footer.LeftRightText = Translator.Text("LeftRightText");
            footer.HelpMargin = 20;
            footer.HelpText = Translator.Text("HelpText");
            footer.ShowHelp = true;
            footer.LeftRightTextSpacer = 5;
            footer.StartOffset = 5;
   			
			ProcessObserver.Loading(this);
            this.RightKey += new EventHandler(RightPressed);
            this.LeftKey += new EventHandler(LeftPressed);

			// Assigning through the setter draws the first message; with an empty DataCollection
			// the index lookup throws. UpdateMenu then marks that first message read, since it is
			// now on screen.
			this.CurrentPage = 0;
			this.UpdateMenu();
		}
		#endregion

		#region TaskProcessForm Implementation

		public override Control InitialContent
		{
			get { return panelLayout; }
		}

		public override bool UsesInfoBar
		{
			get { return true; }
		}
		#endregion

		#region Custom Menu

		/// <summary>
		/// Describes the left SoftKey behaviour.
		/// </summary>
		/// <returns>Returns a SoftKey.</returns>
		public override LayoutBaseForm.SoftKey LeftSoftKeyAction
		{
			get
			{
				// The left soft key opens a menu built from LeftSoftKeyMenu instead of acting
				// directly.
				return new LayoutBaseForm.SoftKey("Menu", this.LeftSoftKeyMenu, true);
			}
		}

		public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
		{
			get
			{                
				yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(menuBack_Click), true);
                yield return new LayoutBaseForm.SoftKey("Delete", new EventHandler(menuDelete_Click), true);
			}
		}        

		/// <summary>
		/// Describes the right SoftKey behaviour.
		/// </summary>
		/// <returns>Returns a SoftKey.</returns>
		public override LayoutBaseForm.SoftKey RightSoftKeyAction				
		{
			get
			{
				// Done runs the unread checks in DonePressed, unlike Back.
				return new LayoutBaseForm.SoftKey("Done", new EventHandler(menuDone_Click), true);
			}
		}

        /// <summary>
        /// Marks the shown message read first so it is not counted, then counts what remains
        /// unread. Any unread message that needs a receipt blocks leaving with only an OK warning.
        /// Other unread messages trigger a yes/no question, and with none left the form goes back.
        /// Example: three messages with one unread and no receipt gives the question, and answering
        /// No keeps the form open.
        /// </summary>
        private void DonePressed()
        {
            int totalUnReadMessages = 0;
            int unreadReceiptRequiredMessages = 0;
            if (!DataCollection[CurrentPage].MessageRead)
            {                
                MarkMessageAsRead();
            }
            foreach (Message message in DataCollection)
            {
                if (!message.MessageRead)
                {
                    totalUnReadMessages++;
                    if (message.ReceiptRequired)
                    {
                        unreadReceiptRequiredMessages++;
                    }
                }
            }
            if (unreadReceiptRequiredMessages > 0)
            {
                string msg = Translator.Translate("UnreadMessagesReceiptWarning", "You have unread messages that you are required to view. Please ensure that all new messages have been viewed.");
                MessagePanel.ShowOK(MessageBoxIcon.Question, msg);
            }
            else
            {

                if (totalUnReadMessages > 0)
                {
                    string msg = Translator.Translate("UnreadMessagesWarning", "You still have unread messages. Do you wish to exit?");
                    DialogResult result = MessagePanel.ShowYesNo(MessageBoxIcon.Question, msg);
                    if (result == DialogResult.Yes)
                    {
                        Back();
                    }
                }
                else
                {
                    Back();
                }
            }
        }


		#endregion

		#region Input Control

		private void menuDone_Click(object sender, EventArgs e)
		{
            DonePressed();   
		}

		private void menuBack_Click(object sender, EventArgs e)
		{
			Back();
		}     

		#endregion

        #region Message Display/Selection

        private int currentPage_;
        /// <summary>
        /// The setter wraps out-of-range values: with 3 messages, 3 becomes 0 and -1 becomes 2.
        /// Every assignment redraws the page, even when the value is unchanged.
        /// </summary>
        private int CurrentPage
        {
            get { return currentPage_; }
            set 
            { 
                currentPage_ = value;
                if (currentPage_ < 0)
                {
                    currentPage_ = DataCollection.Count - 1;
                }
                else if (currentPage_ > DataCollection.Count - 1)
                {
                    currentPage_ = 0;
                }
                DisplayCurrentPage();
            }
        }

        /// <summary>
        /// Does nothing for a message that is already read. Otherwise it sets the in-memory flag,
        /// loads the matching LMessages row by MessageID and saves it as read. When a receipt is
        /// required, it also saves one new acknowledgement with a fresh ID, the UTC time and the
        /// active operating site.
        /// </summary>
        private void MarkMessageAsRead()
        {
            if (!DataCollection[CurrentPage].MessageRead)
            {                
                Message msg = DataCollection[CurrentPage];
                msg.MessageRead = true;
                LMessages messages = new LMessages();
                messages.LoadByPrimaryKey(msg.MessageID);
                messages.MessageRead = true;
                messages.Save();
                //---> SENT ACKNOWLEDGEMENT IF REQUIRED.
                if (msg.ReceiptRequired)
                {
                    using (CMessageAcknowledgementCollection messageAcknowledgements = new CMessageAcknowledgementCollection())
                    {
                        CMessageAcknowledgement item = messageAcknowledgements.AddNew();                        
                        item.AcknowledgementID = Guid.NewGuid();
                        item.MessageID = msg.MessageID;
                        item.UserID = msg.UserID;
                        item.AcknowledgementDate = Clock.UtcNow;
                        item.OperatingSiteID = Program.BaseConfig.ActiveSettings.OperatingSite;
                        messageAcknowledgements.Save();
                    }
                }

                // UpdateMenu calls back into this method, but the message is now read, so the call
                // returns at once.
                UpdateMenu();
            }
        }

        private void RightPressed(object sender, EventArgs e)
        {
            // The page moves first and the marking comes after, so the message just arrived at is
            // the one marked read.
            CurrentPage +=1;
            this.MarkMessageAsRead();
        }

        private void LeftPressed(object sender, EventArgs e)
        {
            CurrentPage -=1;
            this.MarkMessageAsRead();
        }

        /// <summary>
        /// ReceivedAt is a non-nullable DateTime that converts implicitly, so the empty-string
        /// branch is reached only when a caller passes null. ToLocalTime treats a value of
        /// Unspecified kind as UTC. With the default formats, the time comes first and the
        /// formatted day follows in parentheses.
        /// </summary>
        private string FormatMessageDate(DateTime? messageDate)
        {
            if (messageDate.HasValue)
            {
                DateTime d = messageDate.Value;
                d = d.ToLocalTime();
                string formattedDate =  Evvinia.CEApp.DateFormatting.SimpleDateFormatter(d, "ddd dd");
                string timeFormat = Translator.Translate("TimeFormat", "HH:mm");
                string formattedTime = d.ToString(timeFormat);
                return Translator.TranslateFormat("TimeLabelFormat", "{0} ({1})", formattedTime, formattedDate);
            }
            return "";
        }

        private void DisplayCurrentPage()
        {
            // CurrentPage is zero-based, so the header shows position plus one, for example
            // "Message 1 of 3".
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = Translator.TranslateFormat("HeaderText", "Message {0} of {1}", CurrentPage+1, DataCollection.Count);
            lblTitle.Text = DataCollection[CurrentPage].Title;
            lblFrom.Text = DataCollection[CurrentPage].From;
            lblReceived.Text = this.FormatMessageDate(DataCollection[CurrentPage].ReceivedAt);

            // The list is cleared first so that it only ever holds one row, the current message
            // body.
            lstMessage.DataRows.Clear();
            lstMessage.DataRows.Add(new Row(0, 0, -1, -1, new string[] {DataCollection[CurrentPage].MessageText}));
        }

        private void imgButtonLeft_Click(object sender, EventArgs e)
        {
            this.LeftPressed(sender, e);
        }

        private void imgButtonRight_Click(object sender, EventArgs e)
        {
            this.RightPressed(sender, e);
        }

        #endregion

        #region Message Deletion

        private void MessagingForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Backspace deletes the current message, the same as the Delete menu item.
            if (e.KeyCode == Keys.Back)
            {
                if (DataCollection.Count > 0)
                {
                    AppSounds.MinorWarning.Emit();
                    this.DeleteMsg();
                }
            }
        }

        /// <summary>
        /// Needs a non-empty DataCollection because it reads the current message before counting.
        /// With the default texts, 3 messages with 1 unread give "3 Messages - 1 Unread", and
        /// exactly one message uses the singular word. The icon takes its alert form while anything
        /// is unread.
        /// </summary>
        private void UpdateMenu()
        {
            int total = DataCollection.Count;
            int totalUnread = 0;

            if (!DataCollection[CurrentPage].MessageRead)
            {                
                MarkMessageAsRead();
            }
            foreach (Message message in DataCollection)
            {
                if (!message.MessageRead)
                {
                    totalUnread++;
                }
            }

            if (total > 0)
            {
                string singPlur = MessagePlurText;
                if (total == 1)
                {
                    singPlur = MessageSingText;
                }
                formInfoBar.SubTitle = string.Format("{0} {1} - {2} {3}", total, singPlur, totalUnread, UnreadText);
            }


            if (totalUnread > 0)
            {
                formInfoBar.Icon = MenuIcons.MessagingAlert;
            }
            else
            {
                formInfoBar.Icon = MenuIcons.Messaging;
            }
            formInfoBar.Refresh();
        }

        /// <summary>
        /// Deletion flags the stored row as Deleted "Y" and saves it, then removes the message from
        /// the in-memory list.
        /// </summary>
        private void DeleteMsg()
        {            
            // hide it in the database.
            LMessages message = new LMessages();
            message.LoadByPrimaryKey(DataCollection[CurrentPage].MessageID);            
            message.Deleted = "Y";
            message.Save();            
            DataCollection.RemoveAt(CurrentPage);
            // Removing the last message leaves nothing to show, so the form goes back before any
            // indexing.
            if (DataCollection.Count == 0)
            {
                this.Back();
                return;
            }
            // Above zero, the page steps back to the previous message through the setter, which
            // redraws. At zero the index stays the same but now holds the next message, so it is
            // redrawn directly. Example: deleting message 1 of 3 shows the old second message as 1
            // of 2.
            if (CurrentPage > 0)
            {
                CurrentPage--;
            }
            else
            {
                this.DisplayCurrentPage();
            }
            // This also marks the newly shown message read.
            this.UpdateMenu();
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            if (DataCollection.Count > 0)
            {
                AppSounds.MinorWarning.Emit();
                this.DeleteMsg();
            }
        }

        private void MessagingForm_Closed(object sender, EventArgs e)
        {
            MessagesHelper.Reload(true);
        }
        #endregion

        #region Designer

        private IContainer components;
        private Panel panelLayout;
        private Label lblFrom;
        private Label lblReceived;
        private Label lblTitle;
        private Label lblFromLegend;
        private Label lblReceivedLegend;
        private Label lblTitleLegend;
        private Renvaren.Controls.OutlookControls.ImageButton imgButtonLeft;
        private Renvaren.Controls.OutlookControls.ImageButton imgButtonRight;
        private AdvancedList lstMessage;
        private RowTemplate normalTemplate;
        private TextCell listCell;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessagingForm));
            this.panelLayout = new Panel();
            this.lstMessage = new AdvancedList();
            this.normalTemplate = new RowTemplate();
            this.listCell = new TextCell();
            this.lblFrom = new Label();
            this.lblReceived = new Label();
            this.lblTitle = new Label();
            this.lblFromLegend = new Label();
            this.lblReceivedLegend = new Label();
            this.lblTitleLegend = new Label();
            this.imgButtonLeft = new Renvaren.Controls.OutlookControls.ImageButton();
            this.imgButtonRight = new Renvaren.Controls.OutlookControls.ImageButton();
            this.panelLayout.SuspendLayout();
            ((ISupportInitialize)(this.imgButtonLeft)).BeginInit();
            ((ISupportInitialize)(this.imgButtonRight)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.lstMessage);
            this.panelLayout.Controls.Add(this.lblFrom);
            this.panelLayout.Controls.Add(this.lblReceived);
            this.panelLayout.Controls.Add(this.lblTitle);
            this.panelLayout.Controls.Add(this.lblFromLegend);
            this.panelLayout.Controls.Add(this.lblReceivedLegend);
            this.panelLayout.Controls.Add(this.lblTitleLegend);
            this.panelLayout.Location = new System.Drawing.Point(0, 89);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(239, 176);
            // 
            // lstMessage
            // 
            this.lstMessage.BackColor = System.Drawing.Color.White;
            this.lstMessage.BorderStyle = BorderStyle.FixedSingle;
            this.lstMessage.DataRows.Clear();
            this.lstMessage.GridLines = false;
            this.lstMessage.Location = new System.Drawing.Point(14, 59);
            this.lstMessage.Name = "lstMessage";
            this.lstMessage.ShowScrollbar = false;
            this.lstMessage.Size = new System.Drawing.Size(211, 97);
            this.lstMessage.TabIndex = 7;
            this.lstMessage.Templates.Add(this.normalTemplate);
            this.lstMessage.TouchScrolling = true;
            // 
            // normalTemplate
            // 
            this.normalTemplate.CellTemplates.Add(this.listCell);
            this.normalTemplate.Name = "normalTemplate";
            // 
            // listCell
            // 
            this.listCell.AutoHeight = true;
            this.listCell.DesignName = "listCell";
            this.listCell.Location = new System.Drawing.Point(0, 0);
            this.listCell.Size = new System.Drawing.Size(-1, 16);
            this.listCell.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            // 
            // lblFrom
            // 
            this.lblFrom.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblFrom.Location = new System.Drawing.Point(90, 40);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(144, 20);
            this.lblFrom.Text = "";
            // 
            // lblReceived
            // 
            this.lblReceived.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblReceived.Location = new System.Drawing.Point(90, 20);
            this.lblReceived.Name = "lblReceived";
            this.lblReceived.Size = new System.Drawing.Size(144, 20);
            this.lblReceived.Text = "";
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(90, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(144, 20);
            this.lblTitle.Text = "";
            // 
            // lblFromLegend
            // 
            this.lblFromLegend.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblFromLegend.Location = new System.Drawing.Point(6, 40);
            this.lblFromLegend.Name = "lblFromLegend";
            this.lblFromLegend.Size = new System.Drawing.Size(82, 20);
            this.lblFromLegend.Text = "";
            this.lblFromLegend.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblReceivedLegend
            // 
            this.lblReceivedLegend.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblReceivedLegend.Location = new System.Drawing.Point(5, 20);
            this.lblReceivedLegend.Name = "lblReceivedLegend";
            this.lblReceivedLegend.Size = new System.Drawing.Size(83, 20);
            this.lblReceivedLegend.Text = "";
            this.lblReceivedLegend.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTitleLegend
            // 
            this.lblTitleLegend.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lblTitleLegend.Location = new System.Drawing.Point(7, 0);
            this.lblTitleLegend.Name = "lblTitleLegend";
            this.lblTitleLegend.Size = new System.Drawing.Size(81, 20);
            this.lblTitleLegend.Text = "";
            this.lblTitleLegend.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // imgButtonLeft
            // 
            this.imgButtonLeft.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonLeft.ImageDefault")));
            this.imgButtonLeft.Location = new System.Drawing.Point(4, 2);
            this.imgButtonLeft.Name = "imgButtonLeft";
            this.imgButtonLeft.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonLeft.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonLeft.Size = new System.Drawing.Size(25, 25);
            this.imgButtonLeft.StretchImage = true;
            this.imgButtonLeft.TabIndex = 14;
            this.imgButtonLeft.Click += new EventHandler(this.imgButtonLeft_Click);
            // 
            // imgButtonRight
            // 
            this.imgButtonRight.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgButtonRight.ImageDefault")));
            this.imgButtonRight.Location = new System.Drawing.Point(211, 2);
            this.imgButtonRight.Name = "imgButtonRight";
            this.imgButtonRight.PressedBackColor = System.Drawing.Color.Transparent;
            this.imgButtonRight.PressedBorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.imgButtonRight.Size = new System.Drawing.Size(25, 25);
            this.imgButtonRight.StretchImage = true;
            this.imgButtonRight.TabIndex = 13;
            this.imgButtonRight.Click += new EventHandler(this.imgButtonRight_Click);
            // 
            // MessagingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "MessagingForm";
            this.Load += new EventHandler(this.MessagingForm_Load);
            this.Closed += new EventHandler(this.MessagingForm_Closed);
            this.KeyUp += new KeyEventHandler(this.MessagingForm_KeyUp);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            ((ISupportInitialize)(this.imgButtonLeft)).EndInit();
            ((ISupportInitialize)(this.imgButtonRight)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Message

        /// <summary>
        /// Per-message view data; MarkMessageAsRead sets MessageRead so it matches the stored flag.
        /// </summary>
        public class Message
        {
            public string MessageID { get; set; }
            public string UserID { get; set; }
            public string Title { get; set; }
            public DateTime ReceivedAt { get; set; }
            public string From { get; set; }
            public string MessageText { get; set; }
            public bool MessageRead { get; set; }
            public bool ReceiptRequired { get; set; }

            public Message()
            {
            }
        }

        #endregion
    }
}
