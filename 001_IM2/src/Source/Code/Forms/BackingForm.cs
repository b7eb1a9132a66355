/*
 * Runs the application's whole startup and main workflow from the first activation of a
 * full-screen, borderless backing form, then closes the form when that workflow returns or fails.
 * A startup failure counter kept in the registry across runs decides whether a failure prompt
 * offers a reboot or a database or device reset. Calls from other threads are queued and replayed
 * on the UI thread by a timer. GPS fixes from initialisation come back through GPSUpdate, which
 * picks a footer icon from fix quality.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Controls.CommonControls;
using System.ComponentModel;

using Evvinia.GlobalPositioning;
using Evvinia.CEApp.ProcessControl;
using static Evvinia.Controls.FooterPanel;
using Evvinia.Utils;
using Evvinia.Resources;
using Evvinia.Synchronization.Client;
using System.Data.SqlServerCe;

namespace Evvinia.CEApp.Forms
{
    /// <summary Evvinia="N">
    /// 
    /// </summary>
    public class BackingForm : Form
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(BackingForm));

        #region Global Variables / Settings

        private IContainer components;
        private Label messageLabel;
        private ITranslator _translator;

        private ITranslator Translator
        {
            get { return _translator; }
            set { _translator = value; }
        }

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so each tick drains the queue there;
        /// queued work waits up to one interval.
        /// </summary>
        private readonly Timer _backgroundTimer;
        private readonly ActionQueue _uiChangesQueue;
        
        /// <summary>
        /// Lets OnActivated run startup only once, because later activations raise the same event
        /// again.
        /// </summary>
        private bool _showMainMenu = true;
        /// <summary>
        /// Holds the last icon passed to the footer, so GPSUpdate sets the icon only when its
        /// choice changes; it starts as the blank icon.
        /// </summary>
        private IconResourceCache _gpsIcon = FooterPanelIcons.NormalSize.Blank;
        #endregion

        #region Constructor
        
        /// <summary Evvinia="N">
        /// The default constructor for the backing form.
        /// </summary>
        public BackingForm()
        {
            //Create the visual elements
            InitializeComponent();

            // Runs after InitializeComponent because it reads the Name that method assigns.
            Translator = TranslatorFactory.ForName(this.Name);

            _uiChangesQueue = new ActionQueue();
            _backgroundTimer = new Timer();

            // InitializeComponent never creates a container, so one is made here; adding the timer
            // lets Dispose dispose it with the form.
            if (components == null) components = new Container();
            components.Add(_backgroundTimer);

            // Queued UI changes are applied every 1800 ms (1.8 s).
            _backgroundTimer.Interval = 1800;
            _backgroundTimer.Tick += BackgroundTimerTick;
            _backgroundTimer.Enabled = true;
        }
        private void BackgroundTimerTick(object sender, EventArgs e)
        {
            _uiChangesQueue.ProcessActions();
        }

        /// <summary Evvinia="N">
        /// Sets the title and colours of the application on either the Browser or the background form.
        /// </summary>
        /// <returns>The application title on PPC, null on SPR</returns>
        public string SetupApplicationTitle()
        {
            // Off the UI thread the call is queued and this returns null at once; the queued
            // call's return value is discarded, so only the colours and form Text get applied
            // later.
            if (InvokeRequired)
            {
                _uiChangesQueue.Enqueue(() => SetupApplicationTitle());
            }
            else
            {
                messageLabel.ForeColor = ForeColor = Program.ThemeColours.FooterPanelText;
                messageLabel.BackColor = BackColor = Program.ThemeColours.BaseFormBackColor;

                // A non-default profile name is shown as the title; otherwise the translated
                // "Title", defaulting to "IM2".
                string theTitle = (Program.BaseConfig.Profile != Program.BaseConfig.DefaultProfile) ? Program.BaseConfig.Profile : TranslatorFactory.ForName("Application").Translate("Title", "IM2");

                // On SmartPhone the form's Text is left alone and the title is only returned.
                if (Evvinia.NativeMethods.Environment.Platform == Evvinia.NativeMethods.Environment.PlatformType.SmartPhone)
                    return theTitle;
                else
                    return Text = theTitle;
            }
            return null;
        }
        #endregion


        #region Events
        private void BackingForm_Load(object sender, EventArgs e)
        {
            //setup display scaling
            Utils.Scale.Factor = CurrentAutoScaleDimensions;
            // The scale factor is set first because the resource scaling converter reads it.
            Evvinia.Resources.Manager.Scale(new Converter<int, int>(Utils.Scale.Width));
            Size = Screen.PrimaryScreen.Bounds.Size;
        }

        /// <summary Evvinia="N">
        /// Start of the application on either the browser or on the backing form.
        /// </summary>

        private void OnActivated(object sender, EventArgs e)
        {
            bool appStarted = false;
            if (_showMainMenu)
            {
                _showMainMenu = false;
                // Becomes true only just before ProcessFlow, so an exception from the running
                // workflow gets the OK-then-reboot prompt, while an earlier one counts as a
                // startup failure.
                bool startupComplete = false;
                try
                {
                    Program.IM2PreInitialise();

                    using (log4net.ThreadContext.Stacks["NDC"].Push("Main()"))
                    {
                        Program.BaseConfig = new BaseConfigurationData();
                        // A missing base configuration is raised as an exception so it takes the
                        // same failure path and failure count as any startup error.
                        if (!Program.BaseConfig.HasBaseConfiguration)
                            throw new System.IO.FileNotFoundException("Base configuration not present");

                        IM2.MAIN.Events.Sync.Completed.AddHandler(AppWide.TimeZoneControl.OnSyncChanges, "TimeZoneControl.OnSyncChanges");
                        
                        AudioQueue.ChangeLanguage(Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

                        Log.Info("IM2 Starting Device Initialisation");
                        Program.DeviceSpecificInitialise();

                        Log.Info("IM2 Starting Application Initialisation");

                        // A true result from the time zone check closes the form quietly, without
                        // calling IM2Initialise because of short-circuiting; a false result from
                        // IM2Initialise also closes it without an error prompt.
                        if (AppWide.TimeZoneControl.SetTimeZoneIfDifferent(false) || !Program.IM2Initialise(GPSUpdate))
                        {
                            Close();
                            return;
                        }

                        ThreadQueue.ThreadException += ThreadQueueOnThreadException;

                        Log.InfoFormat("IM2 Completed Initialisation - SN {0}", HHT.Hardware.Instance.Device.ESN);

                        AppSounds.Startup.Emit();

                        Evvinia.CEApp.Program.SignalSplash();
                        appStarted = true;
                        IWorkFlow controller = Program.StartupController;
                        // A completed startup clears the count, so only consecutive failed starts
                        // add up.
                        ResetStartupFailureCount();
                        startupComplete = true;
                        // Blocks until the main workflow ends; the form then closes below.
                        controller.ProcessFlow();
                    }

                    Log.Info("IM2 ending");
                }
                catch (Exception ex)
                {
                    // Placeholder {0} takes the exception type name and {1} its message.
                    string message = startupComplete ? 
                        "An unexpected error has occurred in the application. The device will now reboot.\n\nTechnical information: {0}\n{1}" : 
                        "An unexpected error has occurred in the application.\n\nTechnical information: {0}\n{1}\nReboot now (recommended)?";
                    bool factoryResetAllowed = false;
                    bool databaseError = (ex is SqlCeException && ((SqlCeException) ex).NativeError == 25017); // System cannot find database indicated in connection string
                    if (!startupComplete)
                    {
                        // The persisted count makes the third consecutive failure the first to
                        // offer a reset: counts 1 and 2 keep the reboot prompt, 3 and above switch
                        // to the reset question.
                        int failureCount = IncrementStartupFailureCount();
                        if (failureCount > 2)
                        {
                            // This text uses only {1}, so the exception type name is left out.
                            message = "A repeated error ({1}) has occurred on startup, do you want to reset the " + (databaseError ? "database" : "device") + "?\n\nA reset will require all data to be downloaded again.";
                            factoryResetAllowed = true;
                            try
                            {
                                // Any upload error is swallowed so it cannot replace the original
                                // exception being reported.
                                FileManager.QueueUpload(new FileManager.FileUploadRequest()  { FileName = "IM2-Log.txt", FileType = "Logging" });
                            }
                            catch
                            {
                                // ignore all errors during upload
                            }
                        }
                    }
                    string text = String.Format(message, ex.GetType().Name, ex.Message);

                    Log.FatalFormat("Unexpected exception caught by primary thread default exception handler\r\n{0}", ex.AllStackTraces());

                    //output memory usage
                    Log.DebugFormat("[Memory] Unexpected exception\t{0:N0}", GC.GetTotalMemory(true) / 1024L);

                    #region Capture Exception Report

                    try
                    {
                        // If the splash was never signalled, it is signalled now so the error
                        // details can be seen.
                        if (!appStarted)
                            Program.SignalSplash(); // show the screen so that we can see the error info
                    }
                    catch (Exception)
                    {
                        // ignore this one
                    }

                    // The desktop snapshot is skipped for OutOfMemoryException and for the
                    // SqlCeException with this HResult.
                    if (!(ex is OutOfMemoryException))
                    {
                        // do not take snapshots of out of memory as it possibly has to many stuff in memory
                        if (!(ex is SqlCeException && ((SqlCeException)ex).HResult == unchecked((int)0x8007000E)))
                        {
                            Evvinia.Utils.Image.DesktopSnapshot(System.IO.Path.Combine(AppFolders.LoggingFolder, "Exception.png"));
                        }
                    }

                    #endregion

                    // After startup the dialog has only OK; before it, Yes/No lets the user
                    // decline the reboot or reset.
                    MessageBoxButtons buttons = startupComplete ? MessageBoxButtons.OK : MessageBoxButtons.YesNo;

                    // Ensure form is painted before showing message box to avoid blitting artefacts
                    try
                    {
                        // Exceptions here are ignored so the error prompt is still shown.
                        Application.DoEvents();
                    }
                    catch
                    {
                    }

                    DialogResult dr = MessageBox.Show(text, "Unexpected error", buttons, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    Log.Info("IM2 Stopping due to fatal error in main thread");
                    Program.FlushLogBuffers();

                    Context context = Evvinia.CEApp.EventRecording.ExceptionContext(ex);

                    // No means a normal exit. Yes on the reset prompt aborts any sync and then
                    // either resets the database and reboots or asks for a factory reset. Any
                    // other answer, including OK, reboots.
                    if (dr == DialogResult.No)
                    {
                        AppGlobals.SetStopApplication("NormalExit", "Exception", context);
                    }
                    else if (factoryResetAllowed)
                    {
                        // if we are in a data synchronisation, abort it
                        IM2SyncManager.AbortSynchronisation();

                        if (databaseError)
                        {
                            Program.DatabaseStrategy.FactoryReset();
                            AppGlobals.SetStopApplication("Reboot", "Exception", context);
                        }
                        else
                        {
                            AppGlobals.SetStopApplication("Reboot", "FactoryReset", context);
                        }
                        // Clears the count after a reset so the next failure starts counting again
                        // from one.
                        ResetStartupFailureCount();
                    }
                    else
                    {
                        // close the form, this will trigger the reboot enforcer to restart us again
                        AppGlobals.SetStopApplication("Reboot", "Exception", context);
                    }
                }
                // Reached after the workflow ends and after the error handling, so the form closes
                // in both cases; the early return above has already closed it.
                Close();
            }
        }

        /// <summary>
        /// Exceptions from background threads are only recorded as non-fatal; no prompt or shutdown
        /// follows.
        /// </summary>
        private void ThreadQueueOnThreadException(string threadName, Exception exception)
        {
            EventRecording.RecordNonFatalException("BackgroundThread - " + threadName, exception);
        }

        public void GPSUpdate(Position pos, SignalStrength str)
        {
            if (this.InvokeRequired)
            {
                // Returns right after queuing; the replay on the UI thread does the icon work with
                // the same arguments.
                _uiChangesQueue.Enqueue(() => GPSUpdate(pos, str));
                return;
            }
            IconResourceCache gpsIcon;
            // A missing or cached position shows no fix; a fix type other than "3" or a position
            // that fails the precision check shows a bad fix.
            if (pos == null || pos.Cached)
            {
                gpsIcon = FooterPanelIcons.NormalSize.GPSNone;
            }
            else if (pos.FixType != "3" || !pos.Valid(GPSValidity.Precision))
            {
                gpsIcon = FooterPanelIcons.NormalSize.GPSBad;
            }
            else
            {
                // Horizontal precision bands map to icons: 2.0 falls to GPSGood (over 1.5, at most
                // 3.5), 12 to GPSPoor (over 10, at most 40), and 50 to GPSBad.
                if (pos.Precision.Horizontal <= 1.5)
                {
                    gpsIcon = FooterPanelIcons.NormalSize.GPSBest;
                }
                else if (pos.Precision.Horizontal <= 3.5)
                {
                    gpsIcon = FooterPanelIcons.NormalSize.GPSGood;
                }
                else if (pos.Precision.Horizontal <= 10)
                {
                    gpsIcon = FooterPanelIcons.NormalSize.GPSMid;
                }
                else if (pos.Precision.Horizontal <= 40)
                {
                    gpsIcon = FooterPanelIcons.NormalSize.GPSPoor;
                }
                else
                {
                    gpsIcon = FooterPanelIcons.NormalSize.GPSBad;
                }
            }

            if (gpsIcon != _gpsIcon)
            {
                FooterIcons.SetIcon("GPS", (Icon)gpsIcon);
                _gpsIcon = gpsIcon;
            }
        }

        private static int GetStartupFailureCount()
        {
            const string mValueName = "StartupFailureCount";

            using (var settings = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EVVINIA\IM2", true))
            {
                // The value defaults to 0 when it is absent and is cast to int, so it must be
                // stored as an integer.
                return (int)settings.GetValue(mValueName, 0);
            }
        }


        private static void SetStartupFailureCount(int value)
        {
            const string mValueName = "StartupFailureCount";

            using (var settings = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EVVINIA\IM2", true))
            {
                // The registry key is opened writable, so the count persists across application
                // restarts and reboots.
                settings.SetValue(mValueName, value);
            }
        }

        private static int IncrementStartupFailureCount()
        {
            // A read then a write of the registry value; the count rises by one for each failed
            // startup.
            int failures = GetStartupFailureCount() + 1;
            SetStartupFailureCount(failures);
            return failures;
        }

        private static void ResetStartupFailureCount()
        {
            SetStartupFailureCount(0);
        }

        #endregion

        #region Dispose/InitialiseComponent

        /// <summary Evvinia="M:Evvinia.CEApp.BackingForm.Dispose(System.Boolean)">
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary Evvinia="M:Evvinia.CEApp.BackingForm.InitializeComponent">
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.messageLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.messageLabel.ForeColor = System.Drawing.Color.Red;
            this.messageLabel.Location = new System.Drawing.Point(3, 224);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(234, 44);
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BackingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BackingForm";
            this.Text = "IM2";
            this.Load += new System.EventHandler(this.BackingForm_Load);
            this.Activated += OnActivated;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
