using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using static IM2.MAIN.Events.Instant;
using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Menu;
using Evvinia.Controls;
using Evvinia.CEApp.ProcessControl.KeyHandling;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.Resources;
using Evvinia.Utils;
using Evvinia.WindowsCE.Controls;
using BraneRio;

using NativeMethods = Evvinia.NativeMethods;


namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// A layout base class providing control of form layout, navigation and standard key handlings.
    /// </summary>
    /// <remarks>
    /// <para>Provides an implementation of the IProcessControlUI to support terminal process work flows.</para>
    /// <para>The central methods of the control are displayed below.
    /// <list type="table">
    /// <listheader>
    ///     <term>Virtual Method</term>
    ///     <description>Description</description>
    /// </listheader>
    /// <item>
    ///     <term>Next</term>
    ///     <description>Sets the workflow result to next, plays the next transition and closes the form.</description>
    /// </item>
    /// <item>
    ///     <term>Back</term>
    ///     <description>Sets the workflow result to back and closes the form.</description>
    /// </item>
    /// <item>
    ///     <term>Previous</term>
    ///     <description>Sets the workflow result to previous and closes the form.</description>
    /// </item>
    /// <item>
    ///     <term>PlayNextTransition</term>
    ///     <description>Default audible indicator for transition to next form.</description>
    /// </item>
    /// <item>
    ///     <term>AbortTask</term>
    ///     <description>Sets the workflow result to abort task and closes the form.</description>
    /// </item>
    /// </list>
    /// </para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class LayoutBaseForm : Form, IProcessControlUI, IProcessControl
    {
        /// <summary>
        /// Initialises the form, its timers and its key processor.
        /// </summary>
        public LayoutBaseForm()
        {
            InitializeComponent();
            components = new Container();

            inactivityTimer = new Timer
            {
                Interval = 1000
            };
            inactivityTimer.Tick += InactivityTimer;
            components.Add(inactivityTimer);

            swipeTimer = new Timer
            {
                Interval = 50
            };
            swipeTimer.Tick += SwipeTimer;
            components.Add(swipeTimer);

            components.Add(keyProcessor);

            if (!NativeMethods.Environment.DesignTime)
            {
                Text = Program.BackingForm.SetupApplicationTitle();
            }
        }


        public int BorderWidth { get; set; }

        public bool SkipHotKeySetUp { get; set; }

        private readonly FormKeyProcessor keyProcessor = new FormKeyProcessor();

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.Panel headerPanel;
        public System.Windows.Forms.Panel softKeyPanel;
        public System.Windows.Forms.Panel footerPanel;
        public System.Windows.Forms.Panel infoBarPanel;
        public System.Windows.Forms.Panel shortcutsPanel;
        public InfoBar formInfoBar;

        private ITranslator translator;
        private bool _hasWorkflowResult;
        private bool _nextSoundEmitted;


        /// <summary>
        /// Adds a new component to the list of components kept alive by this form.
        /// </summary>
        /// <param name="component">The component to keep a live reference to.</param>
        public void AddComponent(IComponent component)
        {
            components.Add(component);
        }


        /// <summary>
        /// Called when the form is first loaded.
        /// </summary>
        /// <param name="sender">The object posting the event</param>
        /// <param name="e">Event arguments</param>
        private void LayoutBaseForm_Load(object sender, EventArgs e)
        {
            if (!NativeMethods.Environment.DesignTime)
            {
                // Clear the input queue.
                NativeMethods.Input.ClearInputQueue();
            }

            // Optionally set up the hotkeys.
            if (!SkipHotKeySetUp)
            {
                SetupHotKeys();
            }

            LayoutForm();

            inactivityTimer.Enabled = true;
        }

        #region Translator

        /// <summary>
        ///  Translates the form and then reveals it to the end user
        ///  </summary>
        /// <param name="e">Event args</param>
        protected override void OnLoad(EventArgs e)
        {
            if (!NativeMethods.Environment.DesignTime)
            {
                base.OnLoad(e);

                // If form has closed whilst loading the form, don't translate.
                if (!closingForm)
                {
                    Translator.TranslateForm(this);

                    ShowWaitCursor = false;
                }
            }
        }

        /// <summary>
        /// Gets the translator for this form, created on first use.
        /// </summary>
        public ITranslator Translator
        {
            get { return translator ?? (translator = TranslatorFactory.ForName(Name)); }
        }

        #endregion


        /// <summary>
        /// Called when the form is called to close.
        /// </summary>
        /// <param name="sender">The object posting the event</param>
        /// <param name="e">Event arguments</param>
        private void LayoutBaseForm_Closing(object sender, CancelEventArgs e)
        {
            // Need to remove universal scope updates before deselecting the universal scope
            if (scopeID != null)
            {
                UniversalScopeChanged.RemoveHandler(scopePrefix + scopeID);
            }

            if (Program.AppEntryPoint.UniversalScopeEnabled && AllowScopeChange)
            {
                var header = LayoutManager.GetScreenHeader(this);
                header.OnSecondaryTextClicked -= ScopeHeader_Clicked;
            }

            closingForm = true;

            // Ensure the inactivity timer is swtiched off.
            inactivityTimer.Enabled = false;
        }


        private readonly Timer inactivityTimer;
        private readonly Timer swipeTimer;

        private bool closingForm;

        #region Wait cursor code

        /// <summary>
        /// Set to true to show the wait cursor, false otherwise.
        /// </summary>
        protected bool ShowWaitCursor
        {
            set
            {
                if (value)
                {
                    TopMost = false;

                    switch (Program.BaseConfig.Transitions)
                    {
                        case 0:
                            Cursor.Current = Cursors.WaitCursor;
                            break;
                        case 1:
                            MNCursor.ShowWaitCursor(0);
                            break;
                        default:
                        {
                            break;
                        }
                    }
                }
                else
                {
                    switch (Program.BaseConfig.Transitions)
                    {
                        case 0:
                            Cursor.Current = Cursors.Default;
                            break;
                    
                        case 1:
                            MNCursor.HideWaitCursor();
                            break;
                    }

                    TopMost = true;
                }
            }
        }

        #endregion

        private Nullable<Guid> scopeID = null;

        #region WipeContent
        private ScreenWipe currentWipe;
        private Size wipeSize;
        private Point wipeLocation;

        /// <summary>
        /// Returns true when no transition animation is currently in progress.
        /// </summary>
        public bool AllowSwitch
        {
            get { return !swipeTimer.Enabled; }
        }

        /// <summary>
        /// Switch a new content in to place with the cuttent using a transition animation.
        /// </summary>
        /// <param name="newContent">The new content control to transition to.</param>
        /// <param name="direction">The direction used by the transition animation.</param>
        public void SwitchContent(Control newContent, ScreenWipe.Direction direction)
        {
            // Ignore while a transition is in progress.
            if (swipeTimer.Enabled)
                return;

            if (CurrentContent == null)
            {
                CurrentContent = InitialContent;
                wipeSize = CurrentContent.Size;
                wipeLocation = CurrentContent.Location;
            }

            if (newContent != CurrentContent)
            {
                swipeTimer.Enabled = true;

                currentWipe = new ScreenWipe(this, wipeSize, wipeLocation, CurrentContent, newContent, direction);

                if (direction == ScreenWipe.Direction.None)
                {
                    SwipeTimer(this, new EventArgs());
                }

                CurrentContent = newContent;
            }
        }

        private void SwipeTimer(object sender, EventArgs e)
        {
            if ((currentWipe != null) && currentWipe.Tick())
            {
                return;
            }

            OnSwitchComplete();

            currentWipe = null;
            swipeTimer.Enabled = false;
        }

        /// <summary>
        /// Overridden by descendents to hook into notification of the completion of the transition animation.
        /// </summary>
        public virtual void OnSwitchComplete()
        {
            // Do nothing.
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.headerPanel = new System.Windows.Forms.Panel();
            this.softKeyPanel = new System.Windows.Forms.Panel();
            this.footerPanel = new System.Windows.Forms.Panel();
            this.infoBarPanel = new System.Windows.Forms.Panel();
            this.shortcutsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.Lime;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(240, 31);
            // 
            // softKeyPanel
            // 
            this.softKeyPanel.BackColor = System.Drawing.Color.Yellow;
            this.softKeyPanel.Location = new System.Drawing.Point(0, 246);
            this.softKeyPanel.Name = "softKeyPanel";
            this.softKeyPanel.Size = new System.Drawing.Size(240, 10);
            // 
            // footerPanel
            // 
            this.footerPanel.BackColor = System.Drawing.Color.Green;
            this.footerPanel.Location = new System.Drawing.Point(3, 215);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(240, 25);
            // 
            // infoBarPanel
            // 
            this.infoBarPanel.BackColor = System.Drawing.Color.White;
            this.infoBarPanel.Location = new System.Drawing.Point(0, 31);
            this.infoBarPanel.Name = "infoBarPanel";
            this.infoBarPanel.Size = new System.Drawing.Size(240, 10);
            // 
            // shortcutsPanel
            // 
            this.shortcutsPanel.BackColor = System.Drawing.Color.CornflowerBlue;
            this.shortcutsPanel.Location = new System.Drawing.Point(3, 215);
            this.shortcutsPanel.Name = "infoBarPanel";
            this.shortcutsPanel.Size = new System.Drawing.Size(240, 77);
            // 
            // LayoutBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.shortcutsPanel);
            this.Controls.Add(this.infoBarPanel);
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.softKeyPanel);
            this.Controls.Add(this.headerPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "LayoutBaseForm";
            this.Text = "LayoutBaseForm";
            this.Load += new System.EventHandler(this.LayoutBaseForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.LayoutBaseForm_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(LayoutBaseForm_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(LayoutBaseForm_KeyDown);
            this.ResumeLayout(false);
        }

        protected EvviNiaKeyHandler ExtraKeyHandler
        {
            get => keyProcessor.DefaultPressHandler;
            set => keyProcessor.DefaultPressHandler = value;
        }

        protected EventHandler UpKey { get; set; } = null;

        protected EventHandler DownKey { get; set; } = null;

        protected EventHandler EnterKey { get; set; } = null;

        protected EventHandler GreenPhoneKey { get; set; } = null;

        protected EventHandler RedPhoneKey { get; set; } = null;

        protected EventHandler RightKey { get; set; } = null;

        protected EventHandler LeftKey { get; set; } = null;

        protected EventHandler BackKey { get; set; } = null;

        protected EventHandler EscapeKey { get; set; } = null;

        protected EventHandler Action1Key { get; set; } = null;

        public EventHandler LeftSoftKey { get; set; } = null;

        public EventHandler RightSoftKey { get; set; } = null;

        protected virtual DeviceFactory.Interfaces.PreferredKeyboardMode PreferredKeyboardMode => DeviceFactory.Interfaces.PreferredKeyboardMode.AppDefault;

        public bool PhoneKeyIsEnabled { get; set; } = false;

        public bool EmergencyKeyIsEnabled { get; set; } = false;

        public bool BackKeyIsEnabled { get; set; } = false;

        public bool EscapeKeyIsEnabled { get; set; } = false;


        /// <summary>
        /// Sets up the hotkeys of the form.
        /// </summary>
        protected void SetupHotKeys()
        {
            GreenPhoneKey += new EventHandler(PhoneDialScreen);
            keyProcessor.RegisterPressHandler(AppKeys.LeftSoftKeyValue, new KeyPressHandler(() => LeftSoftKey));
            keyProcessor.RegisterPressHandler(AppKeys.RightSoftKeyValue, new KeyPressHandler(() => RightSoftKey));
            keyProcessor.RegisterPressHandler(AppKeys.EscapeKeyValue, new KeyPressHandler(() => EscapeKey, (() => EscapeKeyIsEnabled)));
            keyProcessor.RegisterPressHandler(AppKeys.Action1KeyValue, new KeyPressHandler(() => Action1Key));
            keyProcessor.RegisterPressHandler(Keys.Enter, new KeyPressHandler(() => EnterKey));
            keyProcessor.RegisterPressHandler(Keys.Up, new KeyPressHandler(() => UpKey));
            keyProcessor.RegisterPressHandler(Keys.Down, new KeyPressHandler(() => DownKey));
            keyProcessor.RegisterPressHandler(Keys.Right, new KeyPressHandler(() => RightKey));
            keyProcessor.RegisterPressHandler(Keys.Left, new KeyPressHandler(() => LeftKey));
            keyProcessor.RegisterPressHandler(AppKeys.BackKeyValue, new KeyPressHandler(() => BackKey, (() => BackKeyIsEnabled)));
            keyProcessor.RegisterPressHandler(AppKeys.GreenPhoneKeyValue, new KeyPressHandler(() => GreenPhoneKey, (() => PhoneKeyIsEnabled)));
            keyProcessor.RegisterPressHandler(AppKeys.RedPhoneKeyValue, new KeyPressHandler(() => RedPhoneKey, (() => PhoneKeyIsEnabled)));
            var backKeyAction = new KeyPressAndHoldHandler(() => new EventHandler(OnUniversalProcess), 1200);
            keyProcessor.RegisterPressAndHoldHandler(AppKeys.BackKeyValue, backKeyAction);

            var configLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.Emergency);
            var emergencyButtonEnabled = configLoader.BoolConfigValue("EmergencyButton", "Enabled", false);
            if (emergencyButtonEnabled)
            {
                var fireEmergencyOnKeyRelease = true;
                var emergencyAction = new KeyPressAndHoldHandler(() => new EventHandler(EmergencyButtonPressed), 1000, 5000, fireEmergencyOnKeyRelease, () => EmergencyKeyIsEnabled);

                keyProcessor.RegisterPressAndHoldHandler(AppKeys.EmergencyKeyValue, emergencyAction);
                NativeMethods.Input.RegisterKey(Handle, NativeMethods.Input.KeyModifiers.None, (int) AppKeys.EmergencyKeyValue);

                if ((int)AppKeys.EmergencyKeyDownValue > 0)
                {
                    keyProcessor.RegisterPressAndHoldHandler(AppKeys.EmergencyKeyDownValue, emergencyAction);
                    NativeMethods.Input.RegisterKey(Handle, NativeMethods.Input.KeyModifiers.None, (int) AppKeys.EmergencyKeyDownValue);
                }
            }

            NativeMethods.Input.RegisterKey(Handle, NativeMethods.Input.KeyModifiers.None, (int)AppKeys.BackKeyValue);
            NativeMethods.Input.RegisterKey(Handle, NativeMethods.Input.KeyModifiers.None, (int)AppKeys.GreenPhoneKeyValue);
            NativeMethods.Input.RegisterKey(Handle, NativeMethods.Input.KeyModifiers.None, (int)AppKeys.RedPhoneKeyValue);

            InitialiseKeyEnablement();

            HHT.Hardware.Instance.Device.Keyboard.SetPreferredKeyboardMode(PreferredKeyboardMode);
        }
        private void InitialiseKeyEnablement()
        {
            BackKeyIsEnabled = HotKeys.Key(Name, "BackHotKeyEnabled");
            PhoneKeyIsEnabled = HotKeys.PhoneKeyEnabled(Name);
            EmergencyKeyIsEnabled = true;
        }


        /// <summary>
        /// Handles incoming key down.
        /// </summary>
        /// <param name="sender">Form sending key press</param>
        /// <param name="e">Keyboard processing keypress</param>
        private void LayoutBaseForm_KeyDown(object sender, KeyEventArgs e)
        {
            // ensure this is the active form on the key press, 
            // and ignore any keys as directed by the form calling the key ignore
            if (AppGlobals.IsActiveForm(this) && ((int)AppKeys.IgnoreKeyValue != e.KeyValue))
            {
                keyProcessor.OnKeyDown(sender, e);
            }
        }


        /// <summary>
        /// Handles incoming key up.
        /// </summary>
        /// <param name="sender">Form sending key press</param>
        /// <param name="e">Keyboard processing keypress</param>
        private void LayoutBaseForm_KeyUp(object sender, KeyEventArgs e)
        {
            // ensure this is the active form on the key press, 
            // and ignore any keys as directed by the form calling the key ignore
            if (AppGlobals.IsActiveForm(this) && ((int)AppKeys.IgnoreKeyValue != e.KeyValue))
            {
                keyProcessor.OnKeyUp(sender, e);
            }
        }


        /// <summary>
        /// Local method for calling the AppEntryPoint Phone Dialler functionality
        /// </summary>
        /// <param name="sender">Calling form.</param>
        /// <param name="e">Encapsulates information from user input through an event handler.</param>
        private void PhoneDialScreen(object sender, EventArgs e)
        {
            Program.AppEntryPoint.ShowPhoneDialler(this, false);
            return;
        }


        /// <summary>
        /// Local method for calling the AppEntryPoint Phone Dialler functionality in emergency mode.
        /// </summary>
        /// <param name="sender">Calling form.</param>
        /// <param name="e">Encapsulates information from user input through an event handler.</param>
        private void EmergencyButtonPressed(object sender, EventArgs e)
        {
            Program.AppEntryPoint.ShowPhoneDialler(this, true);
        }


        /// <summary>
        /// Tick method for event timer.
        /// All background calls should handle the timer state as per ResetInactivityTimer.
        /// </summary>
        /// <param name="sender">object posting an event in designtime or runtime.</param>
        /// <param name="e">Encapsulates information from user input through an event handler.</param>
        private void InactivityTimer(object sender, EventArgs e)
        {
            if (AppGlobals.IsActiveForm(this))
            {
                BackgroundProcess.PollTimers();

                // check for stop by background process
                if (AppGlobals.StopRunning)
                {
                    AbortTask();
                }
                else
                {
                    // check for a requested screen lock
                    if (AutoLockProcess.ActivateScreenLock)
                    {
                        AutoLockProcess.ActivateScreenLock = false;
                        ShowScreenLock();
                    }
                    else
                    {
                        CheckInactivityTimers();
                    }
                }
            }
        }

        private void CheckInactivityTimers()
        {
            // do not time out on Auto Lock Screen or if timeout !Enabled
            if (AutoLockProcess.Enabled &&
                !AutoLockProcess.LockScreenActive &&
                !AppGlobals.StopRunning &&
                !Program.Inactivity.InPhoneCall &&
                Program.Inactivity.ExternalInactivityCheck(Program.BaseConfig.AutoScreenLock))
            {
                //Disable auto lock when connected to AC power
                var dontLock = true;
                var configLoader = new ConfigurationLoader("Config");
                string disableOnAC = configLoader["DisableAutoLockScreenOnAC"] ?? "false";
                switch (disableOnAC.ToLower())
                {
                    case "true":
                    case "1":
                        dontLock = !OnPower();
                        break;
                    case "ifloggedin":
                        dontLock = OnPower() ? !(UserActivity.UserAPI.LoggedOn.Any()) : true;
                        break;
                    default:
                        dontLock = true;
                        break;
                }

                if (!dontLock)
                {
                    // on power does not lock
                    Program.Inactivity.ResetInactivityTimer();
                    return;
                }
                else
                {
                    NativeMethods.Input.SendKey(Keys.Escape);
                    AutoLockProcess.ActivateScreenLock = true;
                }
            }
        }

        public void ShowScreenLock()
        {
            AutoLockProcess.LockScreenActive = true;

            bool input = LayoutManager.InputPanel.Enabled;
            if (input)
                LayoutManager.InputPanel.Enabled = false;

            ScreenLockProcess screenLock = new ScreenLockProcess();
            screenLock.ProcessFlow();

            if (screenLock.WorkFlowResult.First == ProcessResults.AbortTask)
                Next(screenLock.WorkFlowResult);

            if (input)
                LayoutManager.InputPanel.Enabled = true;

            AutoLockProcess.LockScreenActive = false;
        }


        private bool OnPower()
        {
            return (HHT.Hardware.Instance.Device.Battery.BatteryStatus == "A");
        }

        /// <summary>
        ///     Manages storage, layout and access to UI screen elements. 
        /// </summary>
        public static LayoutBase LayoutManager
        {
            get;
            private set;
        }

        static LayoutBaseForm()
        {
            switch (AppGlobals.Layout)
            {
                case "WindowsMobile":
                    LayoutManager = new WindowsMobileLayout();
                    break;
                case "EWP":
                    LayoutManager = new EWPLayout();
                    break;
                case "WindowsCE":
                    LayoutManager = new WindowsCELayout();
                    break;
                default:
                    LayoutManager = new WindowsMobileLayout();
                    break;
            }
        }

        /// <summary>
        /// Sets the layout of the form.
        /// </summary>
        public void LayoutForm()
        {
            SuspendLayout();

            LayoutManager.LayoutForm(this);

            // universal scope enabled check
            if (Program.AppEntryPoint.UniversalScopeEnabled)
            {
                if (scopeID == null)
                {
                    scopeID = Guid.NewGuid();

                    if (AllowScopeChange)
                    {
                        var header = LayoutManager.GetScreenHeader(this);
                        header.OnSecondaryTextClicked += ScopeHeader_Clicked;
                    }
                }

                UniversalScopeChanged.AddHandler(SetUniversalScopeHeading, scopePrefix + scopeID);
            }
            SetUniversalScopeHeading(null);

            ResumeLayout(true);
        }

        private const string scopePrefix = "LayoutBaseForm.ScopeChanged.";

        /// <summary>
        /// Updates the UI with the current universal scope description, if universal scopes are switched on.
        /// </summary>
        /// <param name="Event">The event associated with the notification. Current unused.</param>
        private void SetUniversalScopeHeading(CEvents Event)
        {
            if (Program.AppEntryPoint.UniversalScopeEnabled && AllowScopeChange)
            {
                if (headerPanel.InvokeRequired)
                {
                    try
                    {
                        headerPanel.Invoke(new ScopeHandler(SetUniversalScopeHeading), new object[] { Event });
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
                else
                {
                    // Need to set new header text
                    var header = LayoutManager.GetScreenHeader(this);

                    string ScopeDescription;
                    if (Program.AppEntryPoint.UniversalScope.TryGetValue("ScopeDescription", out ScopeDescription))
                    {
                        header.SecondaryText = ScopeDescription;
                    }
                    else
                    {
                        header.SecondaryText = " . . . ";
                    }
                }
            }
        }

        /// <summary>
        /// Responds to a scope header being clicked by starting the scope change process.
        /// </summary>
        /// <param name="sender">The object responsible for generating the event - the click event.</param>
        /// <param name="e">Event args, not used</param>
        protected void ScopeHeader_Clicked(object sender, EventArgs e)
        {
            AppSounds.UserAction.Emit();

            Program.AppEntryPoint.StartScopeProcess(null);

            if (AppGlobals.StopRunning)
            {
                AbortTask();
            }
        }

        private delegate void ScopeHandler(CEvents Event);

        /// <summary>
        /// Indicates whether the form uses the info bar.
        /// </summary>
        public virtual bool UsesInfoBar { get { return false; } }

        /// <summary>
        /// Indicates whether the info bar is shown in compact form.
        /// </summary>
        public virtual bool CompactInfoBar { get { return false; } }

        public virtual Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }

        public virtual bool UsesFooterPanel { get { return true; } }

        public virtual bool AllowScopeChange { get { return true; } }


        /// <summary>
        /// Gets the initial form content panel.
        /// </summary>
        public virtual Control InitialContent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Sets / gets the current form content panel.
        /// </summary>
        public Control CurrentContent
        {
            get;
            private set;
        }


        #region IProcessControlUI

        public IProcessObserverX ProcessObserver { get; private set; }

        public virtual IMemento CreateMemento()
        {
            return null;
        }

        public virtual void SetMemento(IMemento memento)
        {
        }

        public virtual void Attach(IProcessObserver observer)
        {
            ProcessObserver = (IProcessObserverX)observer;
        }

        public virtual void Detach()
        {
            ProcessObserver = null;
        }

        /// <summary>
        /// Gets or sets the results of this workflow step.
        /// </summary>
        /// <value>The results of the workflow step.</value>
        public WorkflowResults WorkflowResult { get; set; }

        /// <summary>
        /// Gets or sets the workflow sequence number.
        /// </summary>
        /// <value>The sequence no of the workflow eg. 1,2,3</value>
        public int Sequence { get; set; }

        DialogResult IProcessControlUI.ShowDialog()
        {
            return base.ShowDialog();
        }

        Form IProcessControl.Owner
        {
            get { return Owner; }
            set { Owner = value; }
        }

        bool IProcessControl.TopMost
        {
            get { return TopMost; }
            set { TopMost = value; }
        }
        #endregion


        #region Navigation

        /// <summary>
        /// Sets the workflow result to back and closes the form.
        /// </summary>
        protected virtual void Back()
        {
            if (_hasWorkflowResult)
                return;

            _hasWorkflowResult = true;
            ShowWaitCursor = true;
            WorkflowResult = (WorkflowResults)ProcessResults.Back;
            PlayUserActionSound();
            BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// Sets the workflow result to previous and closes the form.
        /// </summary>
        protected virtual void Previous()
        {
            if (_hasWorkflowResult)
                return;

            _hasWorkflowResult = true;
            ShowWaitCursor = true;
            WorkflowResult = (WorkflowResults)ProcessResults.Previous;
            PlayUserActionSound();
            BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// Sets the workflow result to next with the given result code and closes the form.
        /// </summary>
        /// <param name="resultCode">The result code passed on with the next result.</param>
        protected virtual void Next(int resultCode)
        {
            Next(new WorkflowResults(ProcessResults.Next, resultCode));
        }

        /// <summary>
        /// Sets the workflow result to next and closes the form.
        /// </summary>
        protected virtual void Next()
        {
            Next((WorkflowResults)ProcessResults.Next);
        }

        /// <summary>
        /// Sets the given workflow result, plays the next transition and closes the form.
        /// </summary>
        /// <param name="workflowResult">The result of the workflow step.</param>
        protected virtual void Next(WorkflowResults workflowResult)
        {
            if (_hasWorkflowResult)
                return;

            _hasWorkflowResult = true;
            WorkflowResult = workflowResult;
            PlayNextTransition();
            BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// Sets the workflow result to abort task and closes the form.
        /// </summary>
        protected virtual void AbortTask()
        {
            if (_hasWorkflowResult)
                return;

            _hasWorkflowResult = true;
            WorkflowResult = new WorkflowResults(ProcessResults.AbortTask);
            BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// Default audible indicator for transition to next form, emitted once per form.
        /// </summary>
        protected virtual void PlayNextTransition()
        {
            if (_nextSoundEmitted)
                return;

            _nextSoundEmitted = true;
            PlayUserActionSound();
            ShowWaitCursor = true;
        }

        private void PlayUserActionSound()
        {
            AppSounds.UserAction.Emit();
        }

        #endregion


        /// <summary>
        /// Override this method to apply any args to the universal process.
        /// </summary>
        protected virtual void OnUniversalProcess(object sender, EventArgs e)
        {
            Program.AppEntryPoint.StartUniversalProcess(GetUniversalProcessArgs(e));
            if (AppGlobals.StopRunning)
            {
                AbortTask();
            }
        }

        /// <summary>
        /// Override this method to supply special args for the universal process.
        /// </summary>
        protected virtual EventArgs GetUniversalProcessArgs(EventArgs e)
        {
            return e;
        }

        /// <summary>
        /// Access and alter this to change the left softkey.
        /// </summary>
        public virtual SoftKey LeftSoftKeyAction { get { return SoftKey.NullKey; } }

        /// <summary>
        /// Access and alter this to change the right softkey.
        /// </summary>
        public virtual SoftKey RightSoftKeyAction { get { return SoftKey.NullKey; } }



        #region Types

        /// <summary>
        /// The descendents of this control are constructed by composition of controls as well
        /// as inheritance, thus the structure of their UI elements is hidden within the descendent.
        /// When wishing to create UI transition animation (eg. bringing up and closing screens within
        /// a workflow) it is necessary to access this composite UI elements in order to define the
        /// animation parameters to apply to them. Within this class the composite is assumed to be
        /// composed of Control derived elements, and the animation uses the Location and Size
        /// properties of this structure.
        /// </summary>
        public class ScreenWipe
        {
            private Control oldContent;
            private Control newContent;
            private Point oldTarget;
            private Point newTarget;
            private int tickStepOldX;
            private int tickStepNewX;

            public ScreenWipe(LayoutBaseForm form, Size oldSize, Point oldLocation, Control oldContent, Control newContent, Direction direction)
            {
                this.oldContent = oldContent;
                this.newContent = newContent;

                switch (direction)
                {
                    case Direction.Left:
                        // Animate in new content from the right.
                        newContent.Location = new Point(oldSize.Width, oldLocation.Y);
                        oldTarget = new Point(-oldSize.Width, oldLocation.Y);
                        newTarget = oldLocation;
                        tickStepNewX = tickStepOldX = Evvinia.Utils.Scale.Width(-48);
                        break;

                    case Direction.Right:
                        // Animate in new content from the left.
                        oldTarget = new Point(oldSize.Width, oldLocation.Y);
                        newContent.Location = new Point(-oldSize.Width, oldLocation.Y);
                        newTarget = oldLocation;
                        tickStepNewX = tickStepOldX = Evvinia.Utils.Scale.Width(48);
                        break;

                    case Direction.None:
                        // No animation - progress immediately to final target.
                        oldTarget = newContent.Location;
                        newTarget = oldLocation;
                        tickStepNewX = tickStepOldX = 0;
                        break;

                    case Direction.LeftOverInfoBar:
                        // Animate new content overlaying info bar from the right.
                        newContent.BringToFront();
                        oldContent.SendToBack();

                        oldTarget = new Point(oldContent.Location.X, oldContent.Location.Y);
                        tickStepOldX = 0;

                        newContent.Location = new Point(oldSize.Width, form.infoBarPanel.Location.Y);
                        newTarget = new Point(form.infoBarPanel.Location.X, form.infoBarPanel.Location.Y);
                        tickStepNewX = Evvinia.Utils.Scale.Width(-48);
                        break;

                    case Direction.RightOverInfoBar:
                        // Animate new content overlaying info bar from the left.
                        newContent.BringToFront();
                        oldContent.SendToBack();

                        oldTarget = new Point(oldContent.Location.X, oldContent.Location.Y);
                        tickStepOldX = 0;
                        
                        newContent.Location = new Point(-oldSize.Width, form.infoBarPanel.Location.Y);
                        newTarget = new Point(form.infoBarPanel.Location.X, form.infoBarPanel.Location.Y);
                        tickStepNewX = Evvinia.Utils.Scale.Width(48);
                        break;
                        
                    case Direction.LeftUnderInfoBar:
                        // Place new content under the info bar and slide old content out to the left

                        newContent.SendToBack();
                        oldContent.BringToFront();

                        newTarget = newContent.Location = new Point(0, (form.infoBarPanel.Location.Y + form.infoBarPanel.Size.Height));
                        oldTarget = new Point(-oldSize.Width, oldLocation.Y);

                        tickStepOldX = Evvinia.Utils.Scale.Width(-48);
                        tickStepNewX = 0;
                        break;

                    case Direction.RightUnderInfoBar:
                        // Place new content under the info bar and slide old content out to the right

                        newContent.SendToBack();
                        oldContent.BringToFront();

                        newTarget = newContent.Location = new Point(Evvinia.Utils.Scale.Width(form.BorderWidth), (form.infoBarPanel.Location.Y + form.infoBarPanel.Size.Height));

                        oldTarget = new Point(oldSize.Width + (2*Evvinia.Utils.Scale.Width(form.BorderWidth)), oldLocation.Y);
                        tickStepOldX = Evvinia.Utils.Scale.Width(48);
                        tickStepNewX = 0;
                        break;
                }
            }

            public bool Tick()
            {
                if (tickStepNewX != 0 || tickStepOldX != 0)
                {
                    // Tick forward content locations
                    oldContent.Location = new Point(oldContent.Location.X + tickStepOldX, oldContent.Location.Y);
                    newContent.Location = new Point(newContent.Location.X + tickStepNewX, newContent.Location.Y);

                    // End wipe if both contents have reached their targets.
                    if ((oldContent.Location == oldTarget) && (newContent.Location == newTarget))
                    {
                        oldContent.SendToBack();
                        newContent.BringToFront();

                        return false;
                    }

                    // Check if new content will overshoot its target progressing at the current tick rate.
                    if (Math.Abs(newTarget.X - newContent.Location.X) < Math.Abs(tickStepNewX))
                    {
                        tickStepNewX = Math.Sign(tickStepNewX) * Math.Abs(newTarget.X - newContent.Location.X);
                    }
 
                    // Check if old content will overshoot its target progressing at the current tick rate.
                    if (Math.Abs(oldTarget.X - oldContent.Location.X) < Math.Abs(tickStepOldX))
                    {
                        tickStepOldX = Math.Sign(tickStepOldX) * Math.Abs(oldTarget.X - oldContent.Location.X);
                    }

                    // Wipe still in progress.
                    return true;
                }
                // Animation off - go immediately to the target locations
                oldContent.Location = oldTarget;
                newContent.Location = newTarget;
                return false;
            }

            public enum Direction
            {
                None,
                Left,
                Right,
                LeftOverInfoBar,
                RightOverInfoBar,
                LeftUnderInfoBar,
                RightUnderInfoBar
            }
        }

        /// <summary>
        /// A softkey is defined as UI elements placed on the left and right side of a screen labelling
        /// them with one of two possible texts with an optionally assigned action handler.
        /// </summary>
        public class SoftKey
        {
            public delegate void MenuHandler(System.Windows.Forms.MenuItem sender, SoftKeyExtEventArgs e);

            public delegate void TaskHandler(SoftKeyExtEventArgs e);

            public delegate void KeyHandler(Keys sender, SoftKeyExtEventArgs e);


            private static SoftKey nullKey;
            private static SoftKey menuDivider;

            /// <summary>
            /// The null software key is the default key to allocate to softkey areas, or if the
            /// softkey area is to be hidden.
            /// </summary>
            public static SoftKey NullKey
            {
                get
                {
                    return nullKey;
                }
                private set
                {
                    nullKey = value;
                }
            }

            /// <summary>
            /// The menu divider is a special key to specify that a menu divider should something
            /// similar to '-'.
            /// </summary>
            public static SoftKey MenuDivider
            {
                get
                {
                    return menuDivider;
                }
                private set
                {
                    menuDivider = value;
                }
            }

            static SoftKey()
            {
                NullKey = new SoftKey("", OnNothing, false);
                MenuDivider = new SoftKey("-", OnNothing);
            }

            private static void OnNothing(object sender, EventArgs e)
            {
            }

            private ITranslator systemTranslator = TranslatorFactory.ForGlobal();

            public SoftKey(string text, EventHandler handler) : this(text, false, true, handler, false)
            {
            }

            public SoftKey(string text, bool check, EventHandler handler) : this(text, check, true, handler, false)
            {
            }

            public SoftKey(string text, bool check, EventHandler handler, bool defaultTranslation) : this(text, check, true, handler, defaultTranslation)
            {
            }
            
            public SoftKey(string text, bool check, bool enabled, EventHandler handler) : this(text, check, enabled, handler, false)
            {
            }

            public SoftKey(string text, EventHandler handler, bool defaultTranslation) : this(text, false, true, handler, defaultTranslation)
            {
            }

            public SoftKey(string text, bool check, bool enabled, EventHandler handler, bool defaultTranslation) : this (text, check, enabled, handler, defaultTranslation, null)
            {
            }

            public SoftKey(string text, bool check, bool enabled, EventHandler handler, bool defaultTranslation, LayoutBaseForm parent)
            {

                if (defaultTranslation)
                {
                    Text = systemTranslator.TranslateWithParent("SoftKey", text, text);
                }
                else
                {
                    Text = text;
                }
                Checked = check;
                Enabled = enabled;
                // Wrap the handler so that it receives the parent form in its event args.
                Handler = (handler == null) ? null : new EventHandler((sender, e) => handler(sender, new SoftKeyExtEventArgs() { Parent = parent }));
                Children = null;
            }


            /// <summary>
            /// A special constructor to create a software key which launches a menu.
            /// </summary>
            /// <param name="text">The text with which to label the key.</param>
            /// <param name="children">The list of keys to appear in the menu.</param>
            public SoftKey(string text, IEnumerable<SoftKey> children) : this(text, true, children, null, false)
            {
            }
            public SoftKey(string text, bool enabled, IEnumerable<SoftKey> children) : this(text, enabled, children, null, false)
            {
            }

            public SoftKey(string text, IEnumerable<SoftKey> children, bool defaultTranslation) : this(text, true, children, null, defaultTranslation)
            {
            }

            public SoftKey(string text, bool enabled, IEnumerable<SoftKey> children, bool defaultTranslation) : this(text, enabled, children, null, defaultTranslation)
            {
            }


            /// <summary>
            /// A special constructor to create a menu with an assigned drop down action.
            /// </summary>
            /// <param name="text">The text with which to label the key.</param>
            /// <param name="children">The list of keys to appear in the menu.</param>
            /// <param name="handler">The action to execute when the menu is dropped down.</param>
            public SoftKey(string text, IEnumerable<SoftKey> children, EventHandler handler) : this(text, true, children, handler, false)
            {
            }

            /// <summary>
            /// A special constructor to create a menu with an assigned drop down action.
            /// </summary>
            /// <param name="text">The text with which to label the key.</param>
            /// <param name="children">The list of keys to appear in the menu.</param>
            /// <param name="handler">The action to execute when the menu is dropped down.</param>
            public SoftKey(string text, IEnumerable<SoftKey> children, EventHandler handler, bool defaultTranslation) : this(text, true, children, handler, defaultTranslation)
            {
            }


            /// <summary>
            /// A special constructor to create a menu with an assigned drop down action.
            /// </summary>
            /// <param name="text">The text with which to label the key.</param>
            /// <param name="children">The list of keys to appear in the menu.</param>
            /// <param name="handler">The action to execute when the menu is dropped down.</param>
            public SoftKey(string text, bool enabled, IEnumerable<SoftKey> children, EventHandler handler, bool defaultTranslation)
            {

                if (defaultTranslation)
                {
                    Text = systemTranslator.TranslateWithParent("SoftKey", text, text);
                }
                else
                {
                    Text = text;
                }
                Enabled = enabled;
                Handler = handler;
                Children = children;
            }

            public string Text { get; set; }

            public bool Checked { get; set; }

            public bool Enabled { get; set; }

            public EventHandler Handler { get; private set; }

            public IEnumerable<SoftKey> Children { get; protected set; }

            public class SoftKeyExtEventArgs : EventArgs
            {
                public LayoutBaseForm Parent { get; set; }
            }
        }

        public class IndexedSoftKey : SoftKey
        {
            public int Index { get; set; }

            public IndexedSoftKey(SoftKey sourceKey, int index)
                : base(sourceKey.Text, sourceKey.Handler)
            {
                Index = index;
                Checked = sourceKey.Checked;
                Enabled = sourceKey.Enabled;
                Children = sourceKey.Children;
            }
        }
        #endregion
    }
}
