/*
 * Shows a one-row status list while starting satellite navigation, then returns to the previous
 * screen. Load writes the starting message and queues Start, which checks the GPS fix, tries to
 * start the sat nav (first with PostCode, then without it if the user agrees) and, on success,
 * marks the app as in sat nav, disables auto lock and sets waiting. The next Activated event with
 * waiting set calls HandleClose. HandleClose shows a closing message and calls Stop, which
 * restores both settings and calls Back. Failure paths also go through HandleClose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Microsoft.WindowsMobile;
using Microsoft.WindowsMobile.Status;

using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.AdvancedComboBox;
using TextCell = Renvaren.Controls.AdvancedList.TextCell;

using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.GlobalPositioning;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.SatNavHAL;

using Evvinia.GlobalPositioning;

using log4net;

namespace Evvinia.CEApp.Forms
{
	/// <summary>
	/// Screen that starts the satellite navigation and waits for it to close.
	/// </summary>
	public class SatNavForm : TaskProcessForm
	{
        private static readonly ILog Log = log4net.LogManager.GetLogger(typeof(SatNavForm));

        /// <summary>
        /// Data source of listLogView, assigned in Load; adding a LogInfo adds a visible row, and
        /// HandleClose clears it to swap in the closing message.
        /// </summary>
        LogViewBoundList DataCollection = new LogViewBoundList();

        #region Events
        public delegate void InvokeDelegate();
        #endregion
 
		private System.ComponentModel.IContainer components;
        private Panel panelLayout;
        private AdvancedList listLogView;
        private RowTemplate rowData;
        private TextCell cellData;

		#region Constructors and Destructors
		public SatNavForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

        #region Properties
        public override Control InitialContent
        {
            get { return panelLayout; }
        }

        public override bool UsesInfoBar
        {
            get
            {
                return false;
            }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                return new SoftKey("Menu", LeftSoftKeyMenu, true);
            }
        }

        /// <summary>
        /// Iterator yielding a single Back item, used as the item list of the left Menu soft key.
        /// </summary>
        public IEnumerable<SoftKey> LeftSoftKeyMenu
        {
            get
            {
                // Both soft key handlers call Back directly rather than HandleClose, so they do
                // not go through Stop.
                yield return new SoftKey("Back", new EventHandler(menuBack_Click), true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                return new SoftKey("Done", new EventHandler(menuDone_Click), true);
            }
        }
        #endregion

        private string postCode;
        /// <summary>
        /// Read in Load and Start; null or empty means no route is shown and the sat nav is started
        /// with a null or empty code.
        /// </summary>
        public string PostCode
        {
            get { return postCode; }
            set { postCode = value; }
        }

		#region Private Methods
        private void SatNavForm_Load(object sender, EventArgs e)
        {
            LayoutManager.GetScreenHeader(this).Text = "Sat Nav";
            ProcessObserver.Loading(this);

            listLogView.DataSource = DataCollection;

            // With PostCode "X1" and the default texts, the row reads "Starting Sat Nav", "Sending
            // route information", "(X1)", a blank line, then "Please wait...".
            StringBuilder sb = new StringBuilder();

            sb.Append(Translator.Translate("StartingSatNav", "Starting Sat Nav"));
            sb.Append("\r\n");
            if (!string.IsNullOrEmpty(PostCode))
            {
                sb.Append(Translator.Translate("AddingRoute", "Sending route information\r\n"));
                sb.AppendFormat("({0})\r\n", PostCode);
            }
            sb.Append(Translator.Translate("PleaseWait", "\r\nPlease wait..."));

            DataCollection.Add(new LogInfo() { Display = sb.ToString() });

            LayoutManager.PositionInfoBar(this, Translator.Translate("Satellite Navigation", "Satellite Navigation"), "", false);

            // Queues Start on the UI thread so Load can return and the status row is painted
            // before the GPS check and any dialogs run.
            BeginInvoke(new InvokeDelegate(Start));
        }

        /// <summary>
        /// Set only after a successful start and cleared by the next Activated that sees it, so
        /// activations before that do nothing.
        /// </summary>
        bool waiting = false;
        private void Start()
        {
            //checks to see if we got a valid GPS lock
            Application.DoEvents();
            Position latest = Program.GPSManager.Latest;
            // A missing position or one without a valid solution asks the user; answering No
            // closes the screen without trying to start.
            if (latest == null || !latest.Valid(GPSValidity.Solution))
            {
                string warning = Translator.Translate("NoLockWarn", "No current GPS satellite lock.  Continue anyway?");
                DialogResult dr = Evvinia.Controls.MessagePanel.ShowYesNo(warning);
                if (dr == DialogResult.No)
                {
                    HandleClose();
                    return;
                }
                Application.DoEvents();
            }

            // The first attempt passes PostCode. If it fails with a non-empty code and the user
            // answers Yes, the loop runs again with a null code. If that attempt also fails, the
            // code is empty, so the generic error is shown and the screen closes.
            string code = PostCode;
            bool retry = false;
            do
            {
                retry = false;
                Cursor.Current = Cursors.WaitCursor;

                bool continuePaddy;
                try
                {
                    continuePaddy = SatNav.Instance.Start(code);
                }
                catch (Exception e)
                {
                    Log.Warn("Failed to start SatNav", e);
                    continuePaddy = false;

                    // Clearing the code after an exception sends a throw to the generic start
                    // error instead of the address prompt.
                    code = null;
                }

                if (continuePaddy)
                {
                    // Both settings are reversed in Stop.
                    Program.Inactivity.InSatNav = true;

                    //turning off our AutoLockProcess so it doesn't kick in and pop up on top of our SatNav process
                    AppWide.AutoLockProcess.Enabled = false;

                    Cursor.Current = Cursors.Default;
                    waiting = true;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    if (string.IsNullOrEmpty(code))
                    {
                        string err = Translator.Translate("SatNavStartError", "Sat Nav could not be started.  If this happens repeatedly please check installation or reboot and try again.");
                        Evvinia.Controls.MessagePanel.ShowOK(err);
                        HandleClose();
                    }
                    else
                    {
                        string err = Translator.Translate("SatNavAddressError", "Address information could not be found.  Would you like to try and enter the address manually?");
                        DialogResult dr = Evvinia.Controls.MessagePanel.ShowYesNo(err);
                        if (dr == DialogResult.Yes)
                        {
                            retry = true;
                            code = null;
                            Application.DoEvents();
                        }
                        else
                        {
                            HandleClose();
                        }
                    }
                }
            } while (retry == true);
        }

        /// <summary>
        /// Reached only through HandleClose, on both success and failure. On failure paths it still
        /// writes InSatNav false and re-enables auto lock, even though Start never changed them.
        /// </summary>
        private void Stop()
        {
            Cursor.Current = Cursors.Default;
            Application.DoEvents();

            Program.Inactivity.InSatNav = false;

            //turning on our AutoLockProcess
            AppWide.AutoLockProcess.Enabled = true;

            // Pop back to where you came from
            Back();
        }

        /// <summary>
        /// A wait cursor is shown and the form is made TopMost before closing. Because waiting is
        /// reset first, a second activation cannot start another close.
        /// </summary>
        private void SatNavForm_Activated(object sender, EventArgs e)
        {
            if (waiting)
            {
                Cursor.Current = Cursors.WaitCursor;
                TopMost = true;
                waiting = false;

                HandleClose();
            }
        }

        /// <summary>
        /// Clears the list before adding the closing row, so only that row remains visible while
        /// Stop runs.
        /// </summary>
        private void HandleClose()
        {
            DataCollection.Clear();
            DataCollection.Add(new LogInfo() { Display = "Closing Please wait..." });

            Stop();
        }

        private void menuBack_Click(object sender, EventArgs e)
        {
            Back();
        }

        private void menuDone_Click(object sender, EventArgs e)
        {
            Back();
        }
		#endregion

        #region OLD STUFF
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">deterministic</param>
		protected override void Dispose( bool disposing )
		{
            // Clearing the data source stops the list from referencing DataCollection before the
            // controls are disposed.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (listLogView != null)
                {
                    if (listLogView.DataSource != null)
                        listLogView.DataSource = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLayout = new System.Windows.Forms.Panel();
            this.listLogView = new Renvaren.Controls.AdvancedList.AdvancedList();
            this.rowData = new Renvaren.Controls.AdvancedList.RowTemplate();
            this.cellData = new Renvaren.Controls.AdvancedList.TextCell();
            this.panelLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLayout
            // 
            this.panelLayout.BackColor = System.Drawing.Color.White;
            this.panelLayout.Controls.Add(this.listLogView);
            this.panelLayout.Location = new System.Drawing.Point(0, 59);
            this.panelLayout.Name = "panelLayout";
            this.panelLayout.Size = new System.Drawing.Size(239, 206);
            // 
            // listLogView
            // 
            this.listLogView.BackColor = System.Drawing.Color.White;
            this.listLogView.DataRows.Clear();
            this.listLogView.Location = new System.Drawing.Point(5, 10);
            this.listLogView.Name = "listLogView";
            this.listLogView.Size = new System.Drawing.Size(229, 175);
            this.listLogView.TabIndex = 0;
            this.listLogView.Templates.Add(this.rowData);
            // 
            // rowData
            // 
            this.rowData.CellTemplates.Add(this.cellData);
            this.rowData.Height = 25;
            this.rowData.Name = "rowData";
            // 
            // cellData
            // 
            this.cellData.AutoHeight = true;
            this.cellData.DesignName = "cellData";
            this.cellData.Location = new System.Drawing.Point(0, 0);
            this.cellData.Size = new System.Drawing.Size(-1, 25);
            this.cellData.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // SatNavForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelLayout);
            this.Name = "SatNavForm";
            this.Load += new System.EventHandler(this.SatNavForm_Load);
            this.Activated += new System.EventHandler(this.SatNavForm_Activated);
            this.Controls.SetChildIndex(this.panelLayout, 0);
            this.panelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        } 
        #endregion
	}


    /// <summary>
    /// Holds the text of one row in the status list.
    /// </summary>
    public class LogInfo
    {
        private string display;
        public string Display
        {
            get { return display; }
            set { display = value; }
        }
    }

    /// <summary>
    /// BindingList raises list-change notifications, which is how the Add and Clear calls in the
    /// form update the bound list view.
    /// </summary>
    public class LogViewBoundList : BindingList<LogInfo>
    {
        public LogViewBoundList()
            : base()
        {
        }
    }
}
