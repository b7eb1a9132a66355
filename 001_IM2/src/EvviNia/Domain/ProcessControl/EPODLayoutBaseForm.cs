/*
 * Base form for the app's screens. It applies theme colours, fills the screen height and centres
 * itself on Pocket PC, and wraps message panel prompts with translated, formatted text. It can
 * hold one timer whose ticks run the virtual TimerHandler inside a lock shared by all instances.
 * KillTimer takes the same lock. Design-time checks keep runtime-only calls out of the designer
 * and supply theme colours there.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Evvinia.NativeMethods;
using Evvinia.Utils;
using Evvinia.Controls;

using Microsoft.WindowsCE.Forms;
using Renvaren.Controls.CommonControls;
using Environment = Evvinia.NativeMethods.Environment;

namespace Evvinia.CEApp.ProcessControl
{
    public class EPODLayoutBaseForm : LayoutBaseForm
    {
        #region Fields

        /// <summary>
        /// Static, so one lock is shared by every form of this type. It is protected, so derived
        /// code can lock it too.
        /// </summary>
        protected readonly static object syncObject = new object();
        private Timer timer;

        #endregion

        #region Constructors
        public EPODLayoutBaseForm()
        {
            if (!Environment.DesignTime)
            {
                this.ShowWaitCursor = true;
            }

            // ThemeColours is read below without a null check, so at design time it is filled in
            // first.
            if (Environment.DesignTime && Program.ThemeColours == null)
            {
                Program.ThemeColours = new DesignTimeThemeColourData();
            }

            this.InitializeComponent();

            if (Environment.Platform == Environment.PlatformType.PocketPC)
            {
                // Load later stretches the form to the full screen height and centres it.
                this.AutoScroll = false;
            }

            this.footerPanel.BackColor = Program.ThemeColours.FooterPanelBG;
            this.footerPanel.ForeColor = Program.ThemeColours.FooterPanelText;
            this.BackColor = Program.ThemeColours.BaseFormBackColor;

            if (!Environment.DesignTime)
            {
                // The runtime title replaces the designer text set in InitializeComponent.
                this.Text = Program.BackingForm.SetupApplicationTitle();
            }
        }

        #endregion

        #region Timer Related

        /// <summary>
        /// Does nothing when no timer exists, so repeated calls, such as the one in Dispose, are
        /// harmless.
        /// </summary>
        protected void KillTimer()
        {
            if (this.timer != null)
            {
                lock (syncObject)
                {
                    this.timer.Enabled = false;
                    this.timer.Dispose();
                    this.timer = null;
                }
            }
        }

        /// <summary>
        /// The field is simply overwritten, so call KillTimer first if a timer may already exist.
        /// For example, TimeSpan.FromSeconds(5) gives an Interval of 5000.
        /// </summary>
        protected void CreateTimer(TimeSpan interval)
        {
            this.timer = new Timer();
            this.timer.Interval = (int)interval.TotalMilliseconds;
            this.timer.Enabled = true;
            this.timer.Tick += this.BPFTimerHandler;
        }

        /// <summary>
        /// Override this to do periodic work. It runs on each tick of the CreateTimer timer while
        /// syncObject is held.
        /// </summary>
        protected virtual void TimerHandler(object sender, EventArgs e)
        {

        }

        private void BPFTimerHandler(object sender, EventArgs e)
        {
            lock (syncObject)
            {
                this.TimerHandler(sender, e);
            }
        }

        #endregion

        protected int ControlHorzMargin
        {
            get { return (int)(2 * Utils.Scale.Factor.Width); }
        }

        protected int ControlVertMargin
        {
            get { return (int)(2 * Utils.Scale.Factor.Height); }
        }

        private void EPODLayoutBaseForm_Load(object sender, EventArgs e)
        {
            if (!Environment.DesignTime)
            {
                Input.ClearInputQueue();
            }

            if (Environment.Platform == Environment.PlatformType.PocketPC)
            {
                // Keeps the width, takes the full screen height and centres the form horizontally
                // at the top. A 240-wide form on a 480-wide screen gets x = 120.
                Size = new Size(Width, Screen.PrimaryScreen.Bounds.Height);
                int x = (Screen.PrimaryScreen.Bounds.Width - Width) / 2;
                Location = new Point(x, 0);
            }
            this.BackColor = Program.ThemeColours.BaseFormBackColor;
        }

        private void BaseProcessForm_Closing(object sender, CancelEventArgs e)
        {
            // Turns the soft input panel off as the form closes.
            Input.SipShowIM(Input.SIPF.OFF);
        }

        public new bool Say(string warningName, string defaultText, params object[] args)
        {
            return this.Say(MessageBoxIcon.Information, warningName, defaultText, args);
        }

        public new bool Say(MessageBoxIcon icon, string warningName, string defaultText, params object[] args)
        {
            // The text is translated by warningName with defaultText passed along, then used as a
            // String.Format pattern over args. A placeholder index beyond args throws
            // FormatException.
            string text = this.Translator.Translate(warningName, defaultText);
            text = String.Format(text, args);

            MessagePanel.ShowOK(icon, text);

            // The result is always true because only OK is offered.
            return true;
        }

        public new bool Ask(string warningName, string defaultText, params object[] args)
        {
            return this.Ask(MessageBoxIcon.Question, warningName, defaultText, args);
        }

        public new bool Ask(MessageBoxIcon icon, string warningName, string defaultText, params object[] args)
        {

            string text = this.Translator.Translate(warningName, defaultText);
            text = String.Format(text, args);

            DialogResult result = MessagePanel.ShowYesNo(icon, text);

            // Only Yes counts as agreement; any other result gives false.
            return result == DialogResult.Yes;
        }

        public new bool Confirm(string warningName, string defaultText, params object[] args)
        {

            string text = this.Translator.Translate(warningName, defaultText);
            text = String.Format(text, args);

            // Same as Ask, but with OK/Cancel and a fixed Information icon.
            DialogResult result = MessagePanel.ShowOKCancel(MessageBoxIcon.Information, text);

            return result == DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null))
            {
                components.Dispose();
            }

            // KillTimer runs whether or not disposing is true.
            this.KillTimer();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
          this.backgroundTimer = new System.Windows.Forms.Timer();
          this.SuspendLayout();
          // 
          // backgroundTimer
          // 
          this.backgroundTimer.Interval = 1000;
          // 
          // EPODLayoutBaseForm
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.ClientSize = new System.Drawing.Size(240, 268);
          this.ControlBox = false;
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
          this.KeyPreview = true;
          this.Name = "EPODLayoutBaseForm";
          this.Text = "ePOD IM2";
          this.Load += new System.EventHandler(this.EPODLayoutBaseForm_Load);
          this.Closing += new System.ComponentModel.CancelEventHandler(this.BaseProcessForm_Closing);
          this.ResumeLayout(false);

        }

        private IContainer components;

        #endregion Windows Designer Generated Code
        private Timer backgroundTimer;
    }
}
