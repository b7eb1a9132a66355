/*
 * Shows a full-screen, topmost lock form that stays in front until the user unlocks it with a
 * slider, optionally after entering a password, or powers the device down from it. On load it
 * reads the Config, Security and Logon settings to pick the slider's locked or powered-down state,
 * the unlock text and the password masking, and, when nobody is logged on, an inactivity reboot
 * window. A one-second timer keeps the form in front, polls background timers and refreshes the
 * battery and lock info, and it may close the form for a restart or an application stop. Every
 * exit goes through CloseScreen, which restores radios after a power-down, releases keys, clears
 * the lock flag, refocuses the previous window and records a WorkflowResults before closing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using static Evvinia.CEApp.Clock;
using Evvinia.CEApp.ProcessControl.KeyHandling;
using Evvinia.CEApp.Processes.ScreenLock;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Controls;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.NativeMethods;
using Evvinia.Utils;
using Evvinia.WindowsCE.Controls;
using Evvinia.WindowsCE.RadioManager;
using Microsoft.WindowsMobile.Status;
using Renvaren.Controls.OutlookControls;
using System.Threading;

namespace Evvinia.CEApp.Forms.ScreenLock {
    public class ScreenLock : System.Windows.Forms.Form {
        /// <summary>
        /// Set as the form's Menu only while password entry is shown and removed again when it is
        /// hidden.
        /// </summary>
        MainMenu keyboard = new MainMenu();
        private string statusText;
        string statusTextPower;
        string statusTextPassword;
        string statusTextComm;
        string statusTextCommDis;
        /// <summary>
        /// Chosen once in Load and reapplied to the unlock bar after a failed password, so the
        /// slider returns to its starting state.
        /// </summary>
        Unlock.ControlState screenState;
        bool formClosing;
        /// <summary>
        /// Captured once at load; it picks the unlock and status texts, allows password entry when
        /// noUserPassword is false, and selects workflow value 0 (logged on) or 1 (nobody) in
        /// NormalExit.
        /// </summary>
        bool anyoneLoggedOn;
        bool noUserPassword;
        /// <summary>
        /// Set after a power-down cycle so CloseScreen restores the radio profile that DisableComms
        /// saved.
        /// </summary>
        bool poweredDown;
        /// <summary>
        /// Defaults to AirplaneMode in Load and is overwritten with the live profile just before
        /// radios are switched off.
        /// </summary>
        RadioManager.RadioProfile radioProfile;
        /// <summary>
        /// The window that was active when the form was constructed; it is dropped from topmost in
        /// MakeFullScreen and refocused in CloseScreen.
        /// </summary>
        IntPtr lastWindow;
        /// <summary>
        /// Saved in Load so that shrinking the form for password entry can be undone exactly.
        /// </summary>
        Size origScreenSize;
        Size origBotPanelSize;
        private ITranslator translator;
        private ProcessControl.WorkflowResults workflowResult;
        private readonly FormKeyProcessor keyProcessor = new FormKeyProcessor();
        /// <summary>
        /// Null disables the reboot check; it is only set when nobody is logged on and the
        /// configured minutes are positive, e.g. 15 minutes gives 900.
        /// </summary>
        private int? inactiveSecondsBeforeReboot;
        /// <summary>
        /// Device uptime must exceed this many hours before an inactivity reboot happens; the
        /// default is 18.
        /// </summary>
        private int minHoursRunningBeforeReboot;
        
        private ILockScreenInfoProvider lockInfoProvider;

        private readonly IconStrip syncIcons = new IconStrip();
        private readonly IconStripSyncIconHandler syncIconHandler;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private RoundedPanel unlockPanel;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.PictureBox picboxCustLogo;
        private System.Windows.Forms.Timer tmrClockRefresh;
        private Unlock unlockBar;
        private System.Windows.Forms.Label lblPasswordText;
        private System.Windows.Forms.TextBox tbPassword;
        private ImageButton btnPassword;
        private BatteryMeter batteryMeter;
        private System.Windows.Forms.Label lblLockInfoStatus;
        private RoundedPanel pnlLockInfo;
        private System.Windows.Forms.Label lblLockInfoBanner;
        private System.Windows.Forms.Panel pnlSyncStatus;

        /// <summary>
        /// Hides the input panel and marks the lock screen active before building controls, then
        /// replaces the components container with one holding the timer and menu so Dispose
        /// releases them. MakeFullScreen comes last because it needs the form's Handle.
        /// </summary>
        public ScreenLock() {
            Input.SipShowIM((int)Input.SipState.SIPF_OFF);
            AutoLockProcess.LockScreenActive = true;
            InitializeComponent();
            components = new System.ComponentModel.Container();
            components.Add(tmrClockRefresh);
            components.Add(keyboard);

            // Subscribing before Initialise means any change raised during initialisation still
            // repaints the sync panel.
            syncIcons.IconsChanged += SyncIcons_Changed;
            syncIconHandler = new IconStripSyncIconHandler(Program.SyncMonitor, syncIcons, false);
            syncIconHandler.Initialise();

            MakeFullScreen();
        }

        public ProcessControl.WorkflowResults WorkflowResult
        {
            get { return workflowResult; }
            private set { workflowResult = value; }
        }

        public ILockScreenInfoProvider LockInfoProvider
        {
            get { return lockInfoProvider; }
            set { lockInfoProvider = value; }
        }
        
        /// <summary>
        /// Records the window that was active before this form is shown, pushes it out of the
        /// topmost band without moving or resizing it, then raises this form above everything.
        /// </summary>
        private void MakeFullScreen() {
            lastWindow = Windows.GetActiveWindow();
            // HWND_NOTOPMOST; SWP_NOSIZE | SWP_NOMOVE | SWP_NOOWNERZORDER
            Windows.SetWindowPos(lastWindow, new IntPtr(-2), 0, 0, 0, 0, 0x0203);
            // SWP_SHOWWINDOW | SWP_ASYNCWINDOWPOS
            Windows.SetWindowPos(this.Handle, Windows.HWND_TOPMOST, 0, 0, 0, 0, 0x4040);
        }
        
        private void ScreenLock_Load(object sender, EventArgs e) {
            radioProfile = RadioManager.RadioProfile.AirplaneMode;
            origScreenSize = this.Size;
            origBotPanelSize = this.bottomPanel.Size;
            var configLoader = new ConfigurationLoader("Config");
            var securityConfigLoader = new ConfigurationLoader("Security");
            var settings = new ConfigurationLoader("Logon");
            
            // With masking off, '\0' shows typed characters plainly, overriding the designer's
            // '*'.
            if (settings.BoolConfigValue("PasswordMask", false)) {
                this.tbPassword.PasswordChar = '*';
            } else {
                this.tbPassword.PasswordChar = '\0';
            }
            unlockBar.PasswordProtected = securityConfigLoader.BoolConfigValue("UnlockPasswordEntryRequired", false);
            noUserPassword = securityConfigLoader.BoolConfigValue("UnlockPasswordIfNoUserLogged", true);
            anyoneLoggedOn = UserAPI.LoggedOn.Any();
            
            // For example, with a user logged on and AllowLockScreenPowerDown true, the slider
            // starts PoweredDown; otherwise Locked.
            if (anyoneLoggedOn) {
                screenState = configLoader.BoolConfigValue("AllowLockScreenPowerDown", false) ? Unlock.ControlState.PoweredDown : Unlock.ControlState.Locked;
            } else {
                var inactiveMinutesBeforeReboot = configLoader.IntConfigValue("InactiveMinutesBeforeReboot", 0);
                // The cast to int? gives the conditional a nullable type; zero or negative minutes
                // yield null, so RebootIfTimesUp never fires.
                inactiveSecondsBeforeReboot = inactiveMinutesBeforeReboot > 0 ? (int?) inactiveMinutesBeforeReboot*60 : null;
                minHoursRunningBeforeReboot = configLoader.IntConfigValue("MinHoursRunningBeforeReboot", 18);
                screenState = configLoader.BoolConfigValue("LoggedOffLockScreenPowerDown", false) ? Unlock.ControlState.PoweredDown : Unlock.ControlState.Locked;
            }
            BackColor = Program.ThemeColours.ScreenLockBottomColor;
            unlockPanel.BackColor = Program.ThemeColours.ScreenLockBottomColor;
            unlockPanel.BorderColor = Program.ThemeColours.ScreenLockRoundedPanelColor;
            unlockPanel.InsideColor = Program.ThemeColours.ScreenLockBottomColor;
            topPanel.BackColor = Program.ThemeColours.ScreenLockTopColor;
            bottomPanel.BackColor = Program.ThemeColours.ScreenLockBottomColor;
            unlockBar.BackColor = Program.ThemeColours.ScreenLockBottomColor;
            unlockBar.ForeColor = Program.ThemeColours.ScreenLockBarText;
            batteryMeter.BackColor = Program.ThemeColours.ScreenLockBottomColor;
            pnlSyncStatus.BackColor = Program.ThemeColours.ScreenLockBottomColor;
            lblStatus.ForeColor = Program.ThemeColours.ScreenLockStatusColor;
            lblStatus.BackColor = Program.ThemeColours.ScreenLockBottomColor;
            picboxCustLogo.Image = Program.BaseConfig.CustomerLogo;
            translator = TranslatorFactory.ForName(Name);
            // The slider state is applied before the handlers are attached, so the initial state
            // change cannot trigger unlock or power-down.
            unlockBar.ChangeState(screenState);
            unlockBar.PasswordEntryShown += this.unlockBar_PasswordEntryShown;
            unlockBar.Unlocked += this.unlockBar_Unlocked;
            unlockBar.PowerDown += this.unlockBar_PowerDown;
            
            // A logged in user must be logged out first so don't change status and unlock text
            if (anyoneLoggedOn) {
                unlockBar.UnlockText = translator.Translate("UnlockBarTextUnlock", "unlock");
                statusText = translator.Translate("StatusTextLocked", "This terminal has been locked");

            } else {
                unlockBar.UnlockText = translator.Translate("LogOnText", "logon");
                statusText = translator.Translate("StatusText", "This device is logged off");
            }
            unlockBar.PowerOffText = translator.Translate("UnlockBarText", "power off");
            statusTextPower = translator.Translate("StatusTextPoweringDown", "Powering down...");
            statusTextPassword = translator.Translate("StatusText", "Please enter password");
            statusTextComm = translator.Translate("StatusTextDisablingComms", "Disabling communications...");
            statusTextCommDis = translator.Translate("StatusTextCommDisabled", "Communication disabled");
            lblStatus.Text = statusText;
            batteryMeter.Refresh();
            // The timer starts only once texts and colours are set; from here it ticks every 1000
            // ms until the form closes.
            this.tmrClockRefresh.Enabled = true;

            UpdateLockInfo();
            Cursor.Current = Cursors.Default;

            SetupHotKeys();
        }

        /// <summary>
        /// AllKeys(true) captures all keys for this form until CloseScreen calls AllKeys(false).
        /// The emergency key is only wired when enabled in the Emergency group, and the same
        /// handler serves both key values; the second value is registered only when it is positive.
        /// </summary>
        private void SetupHotKeys() {
            Input.AllKeys(true);

            var configLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.Emergency);
            if (configLoader.BoolConfigValue("EmergencyButton", "Enabled", false)) {
                // The first lambda supplies OnEmergencyKey as the action, and the last one gates
                // the handler on HotKeys.PhoneKeyEnabled for this form's name.
                var handler = new KeyPressAndHoldHandler(() => OnEmergencyKey, 1000, 5000, true, () => HotKeys.PhoneKeyEnabled(Name));
                keyProcessor.RegisterPressAndHoldHandler(AppKeys.EmergencyKeyValue, handler);
                Input.RegisterKey(Handle, Input.KeyModifiers.None, (int)AppKeys.EmergencyKeyValue);

                if ((int) AppKeys.EmergencyKeyDownValue > 0) {
                    keyProcessor.RegisterPressAndHoldHandler(AppKeys.EmergencyKeyDownValue, handler);
                    Input.RegisterKey(Handle, Input.KeyModifiers.None, (int)AppKeys.EmergencyKeyDownValue);
                }
            }
        }

        /// <summary>
        /// The timer is paused while the dialler is shown so its ticks do not pull this form back
        /// in front of it.
        /// </summary>
        private void OnEmergencyKey(object sender, EventArgs e) {
            tmrClockRefresh.Enabled = false;
            Program.AppEntryPoint.ShowPhoneDialler(this, true);
            tmrClockRefresh.Enabled = true;
        }
        
        /// <summary>
        /// Shows the powering-down text and pauses so the label paints before the suspend; the call
        /// returns only after the device wakes, and the result of SetSystemPowerState is passed
        /// back.
        /// </summary>
        public int ForcePower() {
            lblStatus.Text = statusTextPower;
            Pause(500);
            
            // POWER_STATE_SUSPEND
            return Power.SetSystemPowerState(null, 0x00200000, (int)Power.POWER_FORCE.POWER_FORCE);
        }

        /// <summary>
        /// Saves the current radio profile, switches to airplane mode, then polls in a loop until
        /// the connection count is at most 1 when cradled (0 otherwise) and the phone radio, if
        /// present, reports off.
        /// </summary>
        private void DisableComms() {
            radioProfile = RadioManager.GetCurrentProfile();
            RadioManager.SetCurrentProfile(RadioManager.RadioProfile.AirplaneMode);
            lblStatus.Text = statusTextComm;

            Pause(500);
            int connectionsToCheck;
            bool phoneSatisfied;
            // A cradle is allowed to keep its own connection, e.g. cradled with one connection
            // left still satisfies the loop.
            int modifiedCradleCheck = (SystemState.CradlePresent) ? 1 : 0;
            
            do {
                connectionsToCheck = SystemState.ConnectionsCount;
                phoneSatisfied = (SystemState.PhoneRadioPresent) ? SystemState.PhoneRadioOff : true; 
            } while (!(connectionsToCheck <= modifiedCradleCheck && phoneSatisfied));

            lblStatus.Text = statusTextCommDis;
            Pause(500);
        }

        /// <summary>
        /// Pumps pending messages first so label changes are drawn, then blocks the UI thread for
        /// the given milliseconds.
        /// </summary>
        private void Pause(int time) {
            ForcePaint.MyDoEvents();
            System.Threading.Thread.Sleep(time);
        }

        /// <summary>
        /// Order matters: user-activity wakeup and the slider are disabled before comms are turned
        /// off and the device suspends. Everything after ForcePower runs on resume, re-enabling the
        /// slider and wakeup and resetting the status text.
        /// </summary>
        private void unlockBar_PowerDown(object sender, EventArgs e) {
            DevicePowerControl.SetUserActivityWakeupState(DevicePowerControl.WakeupState.Disabled);
            unlockBar.enableSlider = false;
            AppSounds.UserAction.Emit();
            
            lblStatus.Text = statusTextPower;
            Pause(500);

            DisableComms();
            ForcePower();
            poweredDown = true;
            unlockBar.enableSlider = true;
            
            // Power back up here causes UI to update and reset to screen lock
            lblStatus.Text = statusText;
            DevicePowerControl.SetUserActivityWakeupState(DevicePowerControl.WakeupState.Enabled);
            ForcePaint.MyDoEvents();
        }

        /// <summary>
        /// When no user is logged on and password-on-unlock is not required for that case, the form
        /// exits at once instead of asking for a password.
        /// </summary>
        void unlockBar_PasswordEntryShown(object sender, EventArgs e) {
            if (noUserPassword || anyoneLoggedOn) {
                this.PasswordEntryDisplay(true);
            } else {
                this.NormalExit();
            }
        }

        /// <summary>
        /// Showing hides the unlock and lock-info panels, shrinks the form and bottom panel by a
        /// scaled 34 pixels, focuses the text box and attaches the menu; hiding restores the sizes
        /// saved in Load. The text box is cleared in both cases.
        /// </summary>
        private void PasswordEntryDisplay(bool show) {
            unlockPanel.Visible = !show;
            pnlLockInfo.Visible = !show;
            if (show) {
                var newBottomPanelSize = this.bottomPanel.Size;
                var newScreenSize = this.Size;

                newScreenSize.Height -= Utils.Scale.Height(34);
                newBottomPanelSize.Height -= Utils.Scale.Height(34);
                bottomPanel.Size = newBottomPanelSize;
                this.Size = newScreenSize;

                this.tbPassword.Focus();
                this.Menu = this.keyboard;
            } else {
                this.Menu = null;
                this.Size = origScreenSize;
                this.bottomPanel.Size = origBotPanelSize;
            }
            lblPasswordText.Text = statusTextPassword;
            lblPasswordText.Visible = show;
            btnPassword.Visible = show;
            tbPassword.Text = "";
            tbPassword.Visible = show;
        }

        /// <summary>
        /// Does nothing without a provider. Colours are only reassigned when they differ from the
        /// current ones, while both texts are rewritten on every call from Load and each timer
        /// tick.
        /// </summary>
        private void UpdateLockInfo() {
            if (LockInfoProvider != null) {
                var lockInfo = LockInfoProvider.GetLockScreenInfo();
                if (lockInfo.BackgroundColor != pnlLockInfo.InsideColor) {
                    // One chained assignment sets the border, inside and both label backgrounds to
                    // the same colour.
                    pnlLockInfo.BorderColor = pnlLockInfo.InsideColor = lblLockInfoBanner.BackColor = lblLockInfoStatus.BackColor = lockInfo.BackgroundColor;
                }

                if (lockInfo.ForegroundColour != lblLockInfoBanner.ForeColor) {
                    lblLockInfoBanner.ForeColor = lblLockInfoStatus.ForeColor = lockInfo.ForegroundColour;
                }

                lblLockInfoBanner.Text = lockInfo.BannerText;
                lblLockInfoStatus.Text = lockInfo.StatusText;
            }
        }

        private void unlockBar_Unlocked(object sender, EventArgs e) {
            NormalExit();
        }

        /// <summary>
        /// Workflow value 0 means a user was logged on and 1 means nobody was.
        /// </summary>
        private void NormalExit() {
            CloseScreen(anyoneLoggedOn ? 0 : 1);
        }

        /// <summary>
        /// Shared exit path for unlock, valid password, restart and stop requests.
        /// </summary>
        private void CloseScreen(int workflowValue) {
            AppSounds.UserAction.Emit();
            
            // Radios are only restored after a power-down, since only DisableComms stores a real
            // profile.
            if (poweredDown) {
                RadioManager.SetCurrentProfile(radioProfile);
            }
			
            // Stops the timer tick from forcing the form to the foreground while it closes.
            formClosing = true;
            Input.AllKeys(false);
            AutoLockProcess.LockScreenActive = false;
            Windows.SetFocus(lastWindow);

            WorkflowResult = new ProcessControl.WorkflowResults(ProcessResults.Next, workflowValue);

            Close();
        }

        /// <summary>
        /// Each tick brings the form to the front, then either closes for a restart or polls
        /// background timers and either stops the application or refreshes the battery meter and
        /// lock info.
        /// </summary>
        void tmrClockRefresh_Tick(object sender, EventArgs e) {
            if (!this.formClosing) {
                NativeMethods.Graphics.SetForegroundWindow(this.Handle);
            }

            if (RebootIfTimesUp()) {
                CloseScreen((int) ScreenLockInitiatedTransitions.Restart);
            } else { 
                BackgroundProcess.PollTimers();

                if (AppGlobals.StopRunning) {
                    this.CloseScreen((int)MenuScreens.ScreenLock.ScreenLockResults.StopApplication);
                    // This overwrites the result CloseScreen just stored, so the caller sees
                    // AbortTask.
                    WorkflowResult = new ProcessControl.WorkflowResults(ProcessResults.AbortTask);
                } else {
                    batteryMeter.Refresh();
                    UpdateLockInfo();
                }
            }
        }

        /// <summary>
        /// True only when a reboot window is configured, the inactivity check passes for that many
        /// seconds, and uptime exceeds the minimum. For example, with 900 seconds idle and a
        /// minimum of 18 hours, an uptime of 20 hours gives true and 17 hours gives false.
        /// </summary>
        private bool RebootIfTimesUp()
        {
            if (this.inactiveSecondsBeforeReboot != null && Program.Inactivity.ExternalInactivityCheck((int) inactiveSecondsBeforeReboot)) {
                // Only restart if we've been running long enough
                return DeviceUpTime.TotalHours > minHoursRunningBeforeReboot;
            }
            return false;
        }

        private void btnPassword_Click(object sender, EventArgs e) {
            this.CheckPassword();
        }

        /// <summary>
        /// Accepts the system password first, then any logged-on user's credentials; with nobody
        /// logged on, only the system password can pass. A failure plays a warning, hides the entry
        /// and resets the slider.
        /// </summary>
        private void CheckPassword() {
            bool passwordIsValid = tbPassword.Text == SystemPassword.SelectPasswordAlgorithm("System");

            if (!passwordIsValid) {
                passwordIsValid = UserAPI.LoggedOn.Select(user => new UserDetails(user, tbPassword.Text)).Any(userDetails => LogonStrategy.ValidateLogonCredentials(userDetails));
            }

            if (passwordIsValid) {
                NormalExit();
            } else {
                AppSounds.MinorWarning.Emit();
                this.PasswordEntryDisplay(false);
                unlockBar.ChangeState(screenState);
            }
        }

        private void tbPassword_KeyPress(object sender, KeyPressEventArgs e) {
            // The Enter key submits the password like the button does.
            if (e.KeyChar == '\r') {
                this.CheckPassword();
            }
        }

        private void ScreenLock_KeyDown(object sender, KeyEventArgs e)
        {
            this.keyProcessor.OnKeyDown(sender, e);
        }

        private void ScreenLock_KeyUp(object sender, KeyEventArgs e)
        {
            this.keyProcessor.OnKeyUp(sender, e);
        }

        /// <summary>
        /// Invoke runs the repaint on the UI thread, and it is skipped until the handle exists
        /// because Invoke needs one.
        /// </summary>
        private void SyncIcons_Changed()
        {
            if (IsHandleCreated) this.Invoke(new Action(pnlSyncStatus.Invalidate));
        }

        /// <summary>
        /// Only the first icon is drawn, at the panel's top-left corner.
        /// </summary>
        private void PnlSyncStatus_Paint(object sender, PaintEventArgs e)
        {
            var icon = this.syncIcons.Icons.FirstOrDefault();
            if(icon != null)
                e.Graphics.DrawIcon(icon.Icon, 0, 0);
        }

        /// <summary>
        /// A tap anywhere on the panel is forwarded as a press on the first icon, by its name.
        /// </summary>
        private void PnlSyncStatus_MouseDown(object sender, MouseEventArgs e)
        {
            var iconState = this.syncIcons.Icons.FirstOrDefault();
            if (iconState != null) {
                this.syncIcons.OnIconMouseDown(sender, e, iconState.Name);
            }
        }

        /// <summary>
        /// The sync icon handler is disposed whether or not disposing is true; the container holds
        /// the timer and menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            syncIconHandler.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls at 96 DPI and lets AutoScaleMode.Dpi scale them; KeyPreview sends
        /// key events to the form's handlers, and so to keyProcessor, before child controls see
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenLock));
            this.topPanel = new System.Windows.Forms.Panel();
            this.pnlLockInfo = new RoundedPanel();
            this.lblLockInfoBanner = new System.Windows.Forms.Label();
            this.lblLockInfoStatus = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btnPassword = new ImageButton();
            this.lblPasswordText = new System.Windows.Forms.Label();
            this.picboxCustLogo = new System.Windows.Forms.PictureBox();
            this.pnlSyncStatus = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.batteryMeter = new BatteryMeter();
            this.lblStatus = new System.Windows.Forms.Label();
            this.unlockPanel = new RoundedPanel();
            this.unlockBar = new Unlock();
            this.tmrClockRefresh = new System.Windows.Forms.Timer();
            this.topPanel.SuspendLayout();
            this.pnlLockInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnPassword)).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.unlockPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.pnlLockInfo);
            this.topPanel.Controls.Add(this.tbPassword);
            this.topPanel.Controls.Add(this.btnPassword);
            this.topPanel.Controls.Add(this.lblPasswordText);
            this.topPanel.Controls.Add(this.picboxCustLogo);
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(240, 180);
            // 
            // pnlLockInfo
            // 
            this.pnlLockInfo.BorderColor = System.Drawing.Color.Pink;
            this.pnlLockInfo.BorderWidth = 2;
            this.pnlLockInfo.Controls.Add(this.lblLockInfoBanner);
            this.pnlLockInfo.Controls.Add(this.lblLockInfoStatus);
            this.pnlLockInfo.InsideColor = System.Drawing.Color.Pink;
            this.pnlLockInfo.Location = new System.Drawing.Point(18, 79);
            this.pnlLockInfo.Name = "pnlLockInfo";
            this.pnlLockInfo.Size = new System.Drawing.Size(204, 90);
            // 
            // lblLockInfoBanner
            // 
            this.lblLockInfoBanner.BackColor = System.Drawing.Color.Black;
            this.lblLockInfoBanner.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
            this.lblLockInfoBanner.ForeColor = System.Drawing.Color.White;
            this.lblLockInfoBanner.Location = new System.Drawing.Point(6, 4);
            this.lblLockInfoBanner.Name = "lblLockInfoBanner";
            this.lblLockInfoBanner.Size = new System.Drawing.Size(192, 67);
            this.lblLockInfoBanner.Text = "MALMO 1 18/12/2012";
            this.lblLockInfoBanner.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblLockInfoStatus
            // 
            this.lblLockInfoStatus.BackColor = System.Drawing.Color.Black;
            this.lblLockInfoStatus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblLockInfoStatus.ForeColor = System.Drawing.Color.White;
            this.lblLockInfoStatus.Location = new System.Drawing.Point(6, 71);
            this.lblLockInfoStatus.Name = "lblLockInfoStatus";
            this.lblLockInfoStatus.Size = new System.Drawing.Size(192, 30);
            this.lblLockInfoStatus.Text = "Pre Departure Needs Synching";
            this.lblLockInfoStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbPassword
            // 
            this.tbPassword.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.tbPassword.Location = new System.Drawing.Point(11, 117);
            this.tbPassword.MaxLength = 50;
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(168, 49);
            this.tbPassword.TabIndex = 11;
            this.tbPassword.Visible = false;
            this.tbPassword.WordWrap = false;
            this.tbPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPassword_KeyPress);
            // 
            // btnPassword
            // 
            this.btnPassword.BorderColor = System.Drawing.Color.Transparent;
            this.btnPassword.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.btnPassword.ImageAlignment = (Renvaren.Controls.OutlookControls.Alignment)5;
            this.btnPassword.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnPassword.ImageDefault")));
            this.btnPassword.ImagePressed = ((System.Drawing.Image)(resources.GetObject("btnPassword.ImagePressed")));
            this.btnPassword.Location = new System.Drawing.Point(185, 112);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(44, 49);
            this.btnPassword.StretchImage = true;
            this.btnPassword.TabIndex = 12;
            this.btnPassword.Visible = false;
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            // 
            // lblPasswordText
            // 
            this.lblPasswordText.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.lblPasswordText.Location = new System.Drawing.Point(12, 91);
            this.lblPasswordText.Name = "lblPasswordText";
            this.lblPasswordText.Size = new System.Drawing.Size(216, 21);
            this.lblPasswordText.Text = "Please enter password";
            this.lblPasswordText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPasswordText.Visible = false;
            // 
            // picboxCustLogo
            // 
            this.picboxCustLogo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picboxCustLogo.BackColor = System.Drawing.Color.Transparent;
            this.picboxCustLogo.Location = new System.Drawing.Point(21, 10);
            this.picboxCustLogo.Name = "picboxCustLogo";
            this.picboxCustLogo.Size = new System.Drawing.Size(198, 59);
            this.picboxCustLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pnlSyncStatus
            // 
            this.pnlSyncStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSyncStatus.BackColor = System.Drawing.Color.Transparent;
            this.pnlSyncStatus.Location = new System.Drawing.Point(213, 11);
            this.pnlSyncStatus.Name = "pnlSyncStatus";
            this.pnlSyncStatus.Size = new System.Drawing.Size(16, 16);
            this.pnlSyncStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.PnlSyncStatus_Paint);
            this.pnlSyncStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PnlSyncStatus_MouseDown);
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = System.Drawing.Color.DarkGreen;
            this.bottomPanel.Controls.Add(this.batteryMeter);
            this.bottomPanel.Controls.Add(this.pnlSyncStatus);
            this.bottomPanel.Controls.Add(this.lblStatus);
            this.bottomPanel.Controls.Add(this.unlockPanel);
            this.bottomPanel.Location = new System.Drawing.Point(0, 180);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(240, 140);
            // 
            // batteryMeter
            // 
            this.batteryMeter.ChargeLevel = 0;
            this.batteryMeter.Location = new System.Drawing.Point(83, 11);
            this.batteryMeter.MeterPosition = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.batteryMeter.Name = "batteryMeter";
            this.batteryMeter.Size = new System.Drawing.Size(75, 33);
            this.batteryMeter.TabIndex = 2;
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.lblStatus.ForeColor = System.Drawing.Color.Yellow;
            this.lblStatus.Location = new System.Drawing.Point(12, 48);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(216, 22);
            this.lblStatus.Text = "This terminal has been locked";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // unlockPanel
            // 
            this.unlockPanel.BackColor = System.Drawing.Color.Green;
            this.unlockPanel.BorderColor = System.Drawing.Color.Empty;
            this.unlockPanel.BorderWidth = 2;
            this.unlockPanel.Controls.Add(this.unlockBar);
            this.unlockPanel.InsideColor = System.Drawing.Color.Empty;
            this.unlockPanel.Location = new System.Drawing.Point(11, 73);
            this.unlockPanel.Name = "unlockPanel";
            this.unlockPanel.Size = new System.Drawing.Size(218, 57);
            // 
            // unlockBar
            // 
            this.unlockBar.Location = new System.Drawing.Point(4, 4);
            this.unlockBar.Name = "unlockBar";
            this.unlockBar.PasswordProtected = false;
            this.unlockBar.PowerOffText = "power off";
            this.unlockBar.Size = new System.Drawing.Size(210, 50);
            this.unlockBar.TabIndex = 0;
            this.unlockBar.UnlockText = "unlock";
            // 
            // tmrClockRefresh
            // 
            this.tmrClockRefresh.Interval = 1000;
            this.tmrClockRefresh.Tick += new System.EventHandler(this.tmrClockRefresh_Tick);
            // 
            // ScreenLock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ScreenLock";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ScreenLock_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ScreenLock_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenLock_KeyDown);
            this.topPanel.ResumeLayout(false);
            this.pnlLockInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnPassword)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.unlockPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
