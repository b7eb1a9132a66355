/*
 * Collects a free-text comment on a soft-key screen whose process observer also implements
 * IEnterCommentParams. On load the form copies the title, length limits, instruction and error
 * text from that observer and wires the Enter key. When the minimum length is zero, it treats the
 * comment as optional and relabels the right soft key. Next, or Enter when configured, checks the
 * trimmed length, writes the comment back to the observer and calls Next with 1 or 2 depending on
 * its EndCapture flag, while Back calls Next(0). The input panel is enabled during Load and
 * disabled on close or on a validation error.
 */
namespace Evvinia.CEApp.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Evvinia.CEApp;
    using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp.Processes;
    using Evvinia.Controls;
    
    public class EnterCommentForm : LayoutBaseForm
    {
        /// <summary>
        /// Set only in Load when MinLength is zero; after that, text changes swap the right soft
        /// key label.
        /// </summary>
        private bool optional;
        /// <summary>
        /// Read by RightSoftKeyAction, so a new value shows only after PositionSoftKeys is called.
        /// </summary>
        private string rightSoftKeyText = "Next";
        private IContainer components;
        private Panel panelLayout;
        private Label lblInstructions;
        private Label lblTitle;
        private TextBox txtComment;
        private string ScreenTitle { get; set; }
        private int MinLength { get; set; }
        private int MaxLength { get; set; }
        private string CommentTitle { get; set; }
        private string CommentInstruction { get; set; }
        private string ErrorMessage { get; set; }
        private bool EnterActsLikeNext { get; set; }
        /// <summary>
        /// Back is hooked here but Enter only in Load; the 0 and 50 limits are defaults that Load
        /// replaces with the observer's values.
        /// </summary>
        public EnterCommentForm()
        {
            this.InitializeComponent();
            base.BorderWidth = 2;
            base.BackKey = (EventHandler) Delegate.Combine(base.BackKey, new EventHandler(this.menuBack_Click));
            this.MinLength = 0;
            this.MaxLength = 50;
        }

        public override Control InitialContent
        {
            get
            {
                return this.panelLayout;
            }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey("Menu", this.LeftSoftKeyMenu, true);
            }
        }

        /// <summary>
        /// Menu behind the left soft key; its single Back entry shares menuBack_Click with the back
        /// key.
        /// </summary>
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Back", new EventHandler(this.menuBack_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new LayoutBaseForm.SoftKey(this.rightSoftKeyText, new EventHandler(this.menuNext_Click), true);
            }
        }

        private void EnterCommentForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Cast without a check, so the observer must implement IEnterCommentParams or the next
            // line throws a NullReferenceException.
            IEnterCommentParams processObserver = base.ProcessObserver as IEnterCommentParams;
            this.ScreenTitle = processObserver.ScreenTitle;
            this.MinLength = processObserver.MinLength;
            this.MaxLength = processObserver.MaxLength;
            this.CommentTitle = processObserver.CommentTitle;
            this.CommentInstruction = processObserver.CommentInstruction;
            this.ErrorMessage = processObserver.ErrorMessage;
            // Runs after the parameters are copied but before the header, footer and labels are
            // filled in.
            base.ProcessObserver.Loading(this);
            IScreenHeader screenHeader = LayoutBaseForm.LayoutManager.GetScreenHeader(this);
            screenHeader.Text = this.ScreenTitle;
            LayoutBase.IScreenFooter footerForm = LayoutBaseForm.LayoutManager.GetScreenFooter(this);
            footerForm.HelpText = "/bENT/b store comment";
            this.lblTitle.Text = this.CommentTitle;
            this.lblInstructions.Text = this.CommentInstruction;
            this.EnterActsLikeNext = new ConfigurationLoader(ConfigurationLoader.GroupName.Add_Comment).BoolConfigValue("EnterActsLikeNext", false);
            // A zero minimum lets an empty comment pass validation, so the key starts with the
            // translated Skip text; for example, MinLength 0 shows Skip, while MinLength 3 keeps
            // Next.
            if (this.MinLength == 0)
            {
                this.optional = true;
                this.rightSoftKeyText = base.Translator.Text("menuSkip");
                LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
            }
            this.txtComment.Focus();
            // Replaces the designer default of 50 with the observer's limit on typed length.
            this.txtComment.MaxLength = this.MaxLength;
            LayoutBaseForm.LayoutManager.InputPanel.Enabled = true;
            base.EnterKey = (EventHandler) Delegate.Combine(base.EnterKey, new EventHandler(this.EnterPressed));
            Cursor.Current = Cursors.Default;
        }

        private void menuNext_Click(object sender, EventArgs e)
        {
            this.NextPressed();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            this.Next(0);
        }

        private void EnterPressed(object sender, EventArgs e)
        {
            // Read from the Add_Comment configuration group in Load, defaulting to false; when
            // true, Enter submits exactly like the right soft key.
            if (this.EnterActsLikeNext)
            {
                this.NextPressed();
            }
            else
            {
                int startIndex = (this.txtComment.Text.Length == 0) ? 0 : (this.txtComment.Text.Length - 1);
                this.txtComment.Text.Insert(startIndex, "\r\n");
            }
        }

        private void NextPressed()
        {
            // Whitespace does not count toward the minimum: with MinLength 3, the input "  ab  "
            // trims to 2 characters and is rejected. The comment stored below, however, uses the
            // untrimmed text.
            string text = this.txtComment.Text.Trim();
            if (text.Length < this.MinLength)
            {
                // Hides the input panel before the message is shown and clears the box so entry
                // starts over.
                LayoutBaseForm.LayoutManager.InputPanel.Enabled = false;
                MessagePanel.ShowOK(MessageBoxIcon.Hand, this.ErrorMessage);
                this.txtComment.Text = "";
            }
            else
            {
                (base.ProcessObserver as IEnterCommentParams).EnteredComment = new Comment { Text = this.txtComment.Text };
                // EndCapture picks the argument for Next: 2 when set, 1 otherwise.
                if ((base.ProcessObserver as IEnterCommentParams).EndCapture)
                {
                    this.Next(2);
                }
                else
                {
                    this.Next(1);
                }
            }
        }

        private void EnterCommentForm_Closed(object sender, EventArgs e)
        {
            // Undoes the input panel enabling done in Load.
            LayoutBaseForm.LayoutManager.InputPanel.Enabled = false;
        }

        private void txtComment_TextChanged(object sender, EventArgs e)
        {
            if (this.optional)
            {
                // Repositions soft keys only when the label actually changes: the first non-blank
                // character switches it to Next, and clearing back to blanks switches it to Skip.
                if ((this.txtComment.Text.Trim().Length > 0) && (this.rightSoftKeyText != "Next"))
                {
                    this.rightSoftKeyText = "Next";
                    LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
                }
                else if ((this.txtComment.Text.Trim().Length == 0) && (this.rightSoftKeyText != "Skip"))
                {
                    this.rightSoftKeyText = "Skip";
                    LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
                }
            }
        }
        
        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the white panel returned by InitialContent, holding the title, the instructions
        /// and a multiline box, and hooks the Load, Closed and TextChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new Panel();
            this.lblInstructions = new Label();
            this.txtComment = new TextBox();
            this.lblTitle = new Label();
            this.panelLayout.SuspendLayout();
            base.SuspendLayout();
            this.panelLayout.BackColor = Color.White;
            this.panelLayout.Controls.Add(this.lblInstructions);
            this.panelLayout.Controls.Add(this.txtComment);
            this.panelLayout.Controls.Add(this.lblTitle);
            this.panelLayout.Location = new Point(2, 0x1c);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new Size(0xec, 0xef);
            this.panelLayout.Controls.SetChildIndex(this.lblTitle, 0);
            this.panelLayout.Controls.SetChildIndex(this.txtComment, 0);
            this.panelLayout.Controls.SetChildIndex(this.lblInstructions, 0);
            this.lblInstructions.Font = new Font("Tahoma", 10f, FontStyle.Regular);
            this.lblInstructions.Location = new Point(7, 0x19);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new Size(0xe4, 0x20);
            this.lblInstructions.Text = "";
            this.txtComment.Location = new Point(6, 60);
            this.txtComment.MaxLength = 50;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new Size(0xe1, 0x42);
            this.txtComment.TabIndex = 14;
            this.txtComment.TextChanged += new EventHandler(this.txtComment_TextChanged);
            this.lblTitle.Font = new Font("Tahoma", 11.5f, FontStyle.Bold);
            this.lblTitle.Location = new Point(7, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(0xe8, 0x17);
            this.lblTitle.Text = "";
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new Size(240, 0x10c);
            base.Controls.Add(this.panelLayout);
            base.Name = "EnterCommentForm";
            base.Load += new EventHandler(this.EnterCommentForm_Load);
            base.Closed += new EventHandler(this.EnterCommentForm_Closed);
            base.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
