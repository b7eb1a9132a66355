/*
 * Provides a masked text box that takes input either from the keyboard or from a barcode scanner,
 * validates it, and colours the text with ValidColour or ErrorColour. The constructor picks the
 * scanner object: a design-time one in the designer or emulator, otherwise the runtime one. Focus
 * changes assign EnabledBarcode, which turns the scanner and its scan listener on and off.
 * SetSymbologies parses a symbology script and writes each enabled symbology onto the scanner.
 * Scans arrive in ScannerEvent, while a keyed Enter needs the form-level KeyDown hook followed by
 * this control's KeyUp; both paths go through VerifyEntry, which sets Valid before OnScanEvent,
 * OnBadScanEvent or EnterEvent subscribers are raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Evvinia.NativeMethods;
using Evvinia.Utils;
using Evvinia.WindowsCE.ScanningCF2;
using Renvaren.Controls.MaskedTextBox;
using MaskedTextBox = Renvaren.Controls.MaskedTextBox.MaskedTextBox;
using MaskedTextProvider = Renvaren.Controls.MaskedTextBox.MaskedTextProvider;

namespace Evvinia.Controls
{
    public class BarcodeEnabledMaskedTextBox : MaskedTextBox, IIdentifierControl
    {
        public delegate void EnteredEvent(object source, MNTextBoxEvent e);
        /// <summary>
        /// Backing delegate for EnterEvent; only EnterKeyEvent raises it.
        /// </summary>
        private EnteredEvent enteredEvent;

        public event EnteredEvent EnterEvent
        {
            add { enteredEvent += value; }
            remove { enteredEvent -= value; }
        }

        /// <summary>The textBoxScanner in use</summary>
        private readonly BarcodeBase textBoxScanner;

        private bool upperCase;
        /// <summary>
        /// Backing field for EnabledBarcode, which is true while the control holds focus.
        /// </summary>
        private bool enabled;
        /// <summary>
        /// Value of BarcodeEnabled at the last EnabledBarcode change, so that toggling
        /// BarcodeEnabled forces the scanner state to be applied again even when the focus state
        /// has not changed.
        /// </summary>
        private bool prevBarcodeEnabledState;
        private string scriptedBarcodes = null;

        /// <summary>
        /// Set by the form-level KeyDown hook whenever an Enter key-down reaches the form, and
        /// cleared by OnKeyUp; an Enter key-up is acted on only while this flag is set.
        /// </summary>
        public bool enterKeyDown = false;
        /// <summary>
        /// Ensures the form's KeyDown is subscribed at most once per control.
        /// </summary>
        private bool enterKeyHooked;
        private IContainer components;

        public delegate void ScanEvent(object source, MNTextBoxEvent e);
        /// <summary>
        /// ScannerInvoke is raised only after a valid scan; BadScannerInvoke is raised through
        /// InvalidScan.
        /// </summary>
        private ScanEvent ScannerInvoke;
        private ScanEvent BadScannerInvoke;

        public event ScanEvent OnScanEvent
        {
            add { ScannerInvoke = (ScanEvent)Delegate.Combine(ScannerInvoke, value); }
            remove { ScannerInvoke = (ScanEvent)Delegate.Remove(ScannerInvoke, value); }
        }

        public event ScanEvent OnBadScanEvent
        {
            add { BadScannerInvoke = (ScanEvent)Delegate.Combine(BadScannerInvoke, value); }
            remove { BadScannerInvoke = (ScanEvent)Delegate.Remove(BadScannerInvoke, value); }
        }

        /// <summary>
        /// When true, a scan leaves Text unchanged but still validates and raises the scan events.
        /// </summary>
        public bool SuppressScannedText { get; set; }

        public AutoScaleMode AutoScaleMode { get; set; }

        public string LastScannedSymbology { get; set; }

        public bool HandleEnter { get; set; }

        public bool TruncateScannedInput { get; set; }

        public HelperUtils.InputMethod LastInputMethod { get; set; }

        private static readonly ILog log = LogManager.GetLogger(typeof(BarcodeEnabledMaskedTextBox));

        public int MinFieldLength { get; set; }

        public bool PreventTextEntryWhenNoKeySymbology { get; set; }

        /// <summary>
        /// Set only by VerifyEntry, so it reflects the most recent validation, keyed or scanned.
        /// </summary>
        public bool Valid { get; private set; }

        /// <summary>
        /// Maps a typed character to the character that is passed to the base key-press handling in
        /// its place.
        /// </summary>
        public IDictionary<char, char> KeystrokeReplacements { get; set; }

        public string Manufacturer { get; set; }

        public string Device { get; set; }

        public string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate(); // Needed to re-validate this control's value (given its value may have changed)
            }
        }

        public bool UpperCase
        {
            get { return upperCase; }
            set
            {
                // True adds UpperCaseKeyPressValidator to KeyPress and false removes it.
                upperCase = value;
                if (upperCase)
                {
                    KeyPress += UpperCaseKeyPressValidator;
                }
                else
                    KeyPress -= UpperCaseKeyPressValidator;
            }
        }

        public Color ErrorColour { get; set; }

        public Color ValidColour { get; set; }

        /// <summary>
        /// Their order matters: callers treat the first validator whose result is Validated as the
        /// result.
        /// </summary>
        public InputValidator[] ScanValidators { get; set; }
        public string[] IdentifierTypes { get; set; }

        /// <summary>
        /// Shared empty result list, returned when no validator ran, so callers can test Count
        /// instead of checking for null.
        /// </summary>
        private static readonly IList<ValidationResult> NoResults = new ValidationResult[0];

        private string ScriptedBarcodes
        {
            get { return scriptedBarcodes; }
            set
            {
                // Every symbology is cleared first, so the script replaces the previous set
                // instead of adding to it; a null or empty script leaves all of them off.
                SymbologiesOff();
                if (!string.IsNullOrEmpty(value))
                {
                    List<FluentParseCommand> cmds = FluentParser.Parse(value);
                    foreach (FluentParseCommand cmd in cmds)
                    {
                        string cmdNameUpper = cmd.CommandName.ToUpper();

                        // Each command produces a BarcodeType built from that command and marked
                        // enabled, which the switch then assigns to the matching scanner property;
                        // ITF is another name for I2OF5.
                        BarcodeType type = new BarcodeType(cmd)
                                               {
                                                   Enabled = true
                                               };

                        bool unknownCommand = false;
                        try
                        {
                            switch (cmdNameUpper)
                            {
                                case "I2OF5":
                                case "ITF":
                                    I2OF5 = type;
                                    break;
                                case "CODE39":
                                    Code39 = type;
                                    break;
                                case "EAN128":
                                    EAN128 = type;
                                    break;
                                case "CODE128":
                                    Code128 = type;
                                    break;
                                case "BOOKLAN":
                                    Booklan = type;
                                    break;
                                case "CODABAR":
                                    Codabar = type;
                                    break;
                                case "CODE11":
                                    Code11 = type;
                                    break;
                                case "CODE49":
                                    Code49 = type;
                                    break;
                                case "CODE93":
                                    Code93 = type;
                                    break;
                                case "DTF":
                                    DTF = type;
                                    break;
                                case "EAN13":
                                    EAN13 = type;
                                    break;
                                case "EAN8":
                                    EAN8 = type;
                                    break;
                                case "MSI":
                                    MSI = type;
                                    break;
                                case "PDF417":
                                    PDF417 = type;
                                    break;
                                case "UPCA":
                                    UPCA = type;
                                    break;
                                case "UPCE":
                                    UPCE = type;
                                    break;
                                // KEYED is accepted as a command but sets no scanner symbology.
                                case "KEYED":
                                    break;
                                default:
                                    unknownCommand = true;
                                    break;
                            }
                        }
                        catch (ArgumentException ae)
                        {
                            // An ArgumentException from a symbology setter is only shown to the
                            // user, and the remaining commands are still processed.
                            MessageBox.Show(cmdNameUpper + " " + ae.Message);
                        }

                        // This throw is outside the try, so it reaches the caller; symbologies
                        // assigned by earlier commands stay set, and scriptedBarcodes keeps its
                        // previous value.
                        if (unknownCommand)
                        {
                            throw new ArgumentException("Unknown symbology : " +
                                                        cmdNameUpper);
                        }
                    }
                }
                scriptedBarcodes = value;
                Invalidate();
            }
        }

        public bool DenyFocusChange { get; set; }

        public bool BarcodeEnabled { get; set; }

        /// <summary>
        /// Each of these private properties reads and writes the matching property on
        /// textBoxScanner (I2OF5 maps to ITF, Code128 to CODE128); ScriptedBarcodes and
        /// SymbologiesOff use them to address symbologies by name.
        /// </summary>
        private BarcodeType EAN128
        {
            get { return textBoxScanner.EAN128; }
            set { textBoxScanner.EAN128 = value; }
        }

        private BarcodeType Code39
        {
            get { return textBoxScanner.Code39; }
            set { textBoxScanner.Code39 = value; }
        }

        private BarcodeType Code128
        {
            get { return textBoxScanner.CODE128; }
            set { textBoxScanner.CODE128 = value; }
        }

        private BarcodeType I2OF5
        {
            get { return textBoxScanner.ITF; }
            set { textBoxScanner.ITF = value; }
        }

        private BarcodeType Booklan
        {
            get { return textBoxScanner.Booklan; }
            set { textBoxScanner.Booklan = value; }
        }

        private BarcodeType Codabar
        {
            get { return textBoxScanner.Codabar; }
            set { textBoxScanner.Codabar = value; }
        }

        private BarcodeType Code11
        {
            get { return textBoxScanner.Code11; }
            set { textBoxScanner.Code11 = value; }
        }

        private BarcodeType Code49
        {
            get { return textBoxScanner.Code49; }
            set { textBoxScanner.Code49 = value; }
        }

        private BarcodeType Code93
        {
            get { return textBoxScanner.Code93; }
            set { textBoxScanner.Code93 = value; }
        }

        private BarcodeType DTF
        {
            get { return textBoxScanner.DTF; }
            set { textBoxScanner.DTF = value; }
        }

        private BarcodeType EAN13
        {
            get { return textBoxScanner.EAN13; }
            set { textBoxScanner.EAN13 = value; }
        }

        private BarcodeType EAN8
        {
            get { return textBoxScanner.EAN8; }
            set { textBoxScanner.EAN8 = value; }
        }

        private BarcodeType MSI
        {
            get { return textBoxScanner.MSI; }
            set { textBoxScanner.MSI = value; }
        }

        private BarcodeType PDF417
        {
            get { return textBoxScanner.PDF417; }
            set { textBoxScanner.PDF417 = value; }
        }

        private BarcodeType UPCA
        {
            get { return textBoxScanner.UPCA; }
            set { textBoxScanner.UPCA = value; }
        }

        private BarcodeType UPCE
        {
            get { return textBoxScanner.UPCE; }
            set { textBoxScanner.UPCE = value; }
        }

        private void EnableSymbologies()
        {
            // Disables every symbology on the scanner, then calls EnableProperties on each entry
            // of the scanner's EnabledSymbologies, and only then switches the scanner on.
            SymbologiesOff();
            foreach (var enabledSymbology in textBoxScanner.EnabledSymbologies)
            {
                enabledSymbology.EnableProperties();
            }
            textBoxScanner.Enabled = true;
        }

        private void SymbologiesOff()
        {
            // Does nothing when there is no scanner; otherwise it disables all symbologies on the
            // device and sets all sixteen symbology properties to null.
            if (textBoxScanner != null)
            {
                textBoxScanner.DisableAllSymbologies();
                BarcodeType disabled = null;
                I2OF5 = Code39 = EAN128 = Code128 =
                Booklan = Codabar = Code11 = Code49 = Code93 =
                DTF = EAN13 = EAN8 = MSI = PDF417 = UPCA = UPCE = disabled;
            }
        }

        private void Shutdown()
        {
            // Turns the scanner off first, which removes the scan listener if the barcode is
            // enabled, then detaches the handlers the constructors attached and disposes every
            // scan validator.
            EnabledBarcode = false;
            LostFocus -= OnLostFocus;
            GotFocus -= OnGotFocus;
            TextChanged -= OnTextChanged;
            KeyUp -= OnKeyUp;
            KeyPress -= OnKeyPress;
            KeyDown -= OnKeyDown;
            Resize -= OnResize;

            if (ScanValidators != null)
            {
                foreach (var validator in ScanValidators)
                {
                    validator.Dispose();
                }
            }
        }

        /// <summary>
        /// Backs MaxFieldLength; base.MaxLength keeps its own value until MaxFieldLength is
        /// assigned.
        /// </summary>
        private int maxLength = 32767;
        /// <summary>
        /// Builds the control around a given mask provider. Unlike the parameterless constructor, a
        /// failure to create the scanner is not caught and logged here.
        /// </summary>
        public BarcodeEnabledMaskedTextBox(MaskedTextProvider mtp) : base(mtp)
        {
            InitializeComponent();
            textBoxScanner = ((NativeMethods.Environment.DesignTime) || (NativeMethods.Environment.IsEmulator))
                                 ? (BarcodeBase)new DesignTimeScanHal()
                                 : new RunTimeScanHal();
            LastScannedSymbology = "";
            ScannerInvoke = null;

            LostFocus += OnLostFocus;
            GotFocus += OnGotFocus;
            TextChanged += OnTextChanged;
            KeyUp += OnKeyUp;
            KeyPress += OnKeyPress;
            KeyDown += OnKeyDown;
            Resize += OnResize;
        }

        /// <summary>
        /// A ScannerException while creating the scanner is logged at fatal level and then
        /// rethrown, so construction fails.
        /// </summary>
        public BarcodeEnabledMaskedTextBox()
        {
            InitializeComponent();
            try
            {
                if ((NativeMethods.Environment.DesignTime) ||
                    (NativeMethods.Environment.IsEmulator))
                {
                    textBoxScanner = new DesignTimeScanHal();
                }
                else
                {
                    textBoxScanner = new RunTimeScanHal();
                }
            }
            catch (ScannerException se)
            {
                if (se.InnerException != null)
                {
                    log.Fatal("Inner Exception", se.InnerException);
                    log.Fatal("" + se.StackTrace);
                }
                log.Fatal("Main Exception", se.InnerException);
                log.Fatal(se.Message, se);
                throw se;
            }
            LastScannedSymbology = "";
            ScannerInvoke = null;

            LostFocus += OnLostFocus;
            GotFocus += OnGotFocus;
            TextChanged += OnTextChanged;
            KeyUp += OnKeyUp;
            KeyPress += OnKeyPress;
            KeyDown += OnKeyDown;
            Resize += OnResize;
        }

        /// <summary>
        /// Called through the form's KeyDown; because KeyPreview is on, the form sees an Enter
        /// key-down even when another control has focus.
        /// </summary>
        private void f_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                enterKeyDown = true;
            }
        }

        private void HookEnterKeyDown()
        {
            // Once a form has been found, later calls return at once.
            if (enterKeyHooked)
            {
                return;
            }

            // With no parent, nothing is hooked and enterKeyHooked stays false, so the next focus
            // gain tries again.
            if (Parent != null)
            {
                Form f = null;
                Control p = this;
                // Walks up the parent chain until it reaches a Form, then turns on KeyPreview
                // there and subscribes f_KeyDown.
                while (f == null)
                {
                    f = p.Parent as Form;
                    if (f == null)
                    {
                        p = p.Parent;
                    }
                    else
                    {
                        enterKeyHooked = true;
                        f.KeyPreview = true;
                        f.KeyDown += f_KeyDown;
                    }
                }
            }
        }

        private void OnResize(object sender, EventArgs e)
        {
            // Fixes the height to one line of text, whatever size was requested: if "W" measures
            // 13.6 pixels high, the cast gives 13 and Height becomes 18.
            using (var g = CreateGraphics())
            {
                SizeF size = g.MeasureString("W", Font);
                Height = (int)size.Height + 5;
            }
        }

        private bool EnabledBarcode
        {
            get { return enabled; }
            set
            {
                // Acts only when the requested state or BarcodeEnabled has changed since the last
                // call. With BarcodeEnabled set, gaining focus enables the symbologies and adds
                // the listener, and losing focus removes it. With BarcodeEnabled clear, the
                // scanner is simply switched off and the listener is left as it was; ScannerEvent
                // ignores scans while the scanner is disabled.
                if ((value != enabled) || (prevBarcodeEnabledState != BarcodeEnabled))
                {
                    if (BarcodeEnabled)
                    {
                        if (value)
                        {
                            EnableSymbologies();
                            textBoxScanner.AddOnScanEventListener(ScannerEvent);
                        }
                        else
                        {
                            textBoxScanner.RemoveOnScanEventListener(ScannerEvent);
                        }
                        textBoxScanner.Enabled = value;
                    }
                    else
                    {
                        textBoxScanner.Enabled = false;
                    }
                    prevBarcodeEnabledState = BarcodeEnabled;
                    enabled = value;
                }
            }
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // When PreventTextEntryWhenNoKeySymbology is set, a key is dropped unless some
            // validator reports SymbologyOK for the single character with an empty symbology;
            // ScanValidators must not be null in that case, or Any throws.
            if (PreventTextEntryWhenNoKeySymbology && !ScanValidators.Any(validator => validator.Validate(HelperUtils.InputMethod.KEYPRESS, String.Empty, e.KeyChar.ToString()).SymbologyOK))
            {
                e.Handled = true;
                return;
            }

            //OS seems to sends this to us and writes it in the first element.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                return;
            }

            char targetChar;
            // The original key is marked handled, and the replacement character is sent through
            // the base key-press handling.
            if ((KeystrokeReplacements != null) && KeystrokeReplacements.TryGetValue(e.KeyChar, out targetChar))
            {
                e.Handled = true;
                base.OnKeyPress(new KeyPressEventArgs(targetChar));
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Any key-down marks the input as keyed until the next scan.
            LastInputMethod = HelperUtils.InputMethod.KEYPRESS;
        }

        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            LastInputMethod = HelperUtils.InputMethod.KEYPRESS;
            // Only an Enter key-up that follows a key-down seen by the form hook is acted on; the
            // flag is cleared even when HandleEnter is off.
            if (e.KeyCode == Keys.Enter && enterKeyDown)
            {
                enterKeyDown = false;
                // With HandleEnter set, the key is always marked handled, but the entered event is
                // raised only if KeyingEnabled allows typing.
                if (HandleEnter)
                {
                    e.Handled = true;
                    if (KeyingEnabled)
                    {
                        EnterKeyEvent();
                    }
                }
            }
            else
                e.Handled = false;
        }

        public void EnterKeyEvent()
        {
            // Assigning Text raises TextChanged, so OnTextChanged runs on the trimmed value before
            // VerifyEntry runs again here.
            Text = Text.TrimEnd('\r', '\n'); // Trim errant \r from text when enter key pressed.
            // Keyed input is validated against LastScannedSymbology, which may still hold the
            // symbology from an earlier scan.
            IList<ValidationResult> validationresult = VerifyEntry(Text, LastScannedSymbology, HelperUtils.InputMethod.KEYPRESS);
            if (enteredEvent != null)
            {
                // Validated is the first passing result, or a placeholder with FormatPassed false
                // when nothing passed.
                enteredEvent.Invoke(this, new MNTextBoxEvent
                                              {
                                                  EnteredText = Text,
                                                  Validated = validationresult.Count > 0 ? validationresult[0] : new ValidationResult() { FormatPassed = false },
                                                  ValidationResults = validationresult
                                              });
            }

            // Only the valid colour is set here; OnTextChanged applies the error colour.
            if (Valid)
            {
                this.ForeColor = ValidColour;
            }
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
            // Losing focus turns the scanner off, so only the focused box receives scans.
            EnabledBarcode = false;
        }

        private void OnGotFocus(object sender, EventArgs e)
        {
            // Gaining focus turns the scanner on, then makes sure the form's Enter hook is in
            // place.
            EnabledBarcode = true;
            HookEnterKeyDown();
        }

        /// <summary>
        /// Applies the scanner state that matches the current focus again, for example after
        /// SetSymbologies has changed BarcodeEnabled while focus stayed the same.
        /// </summary>
        public void RefreshState()
        {
            if (Focused)
            {
                OnGotFocus(this, EventArgs.Empty);
            }
            else
            {
                OnLostFocus(this, EventArgs.Empty);
            }
        }

        /// <summary>Method ScannerEvent is called when barcodeScanner triggers the OnScanEvent.</summary>
        /// <param name="source">Object source.</param>
        /// <param name="e">ScanEventArgs parameter.</param>
        private void ScannerEvent(object source, ScanEventArgs e)
        {
            if (!textBoxScanner.Enabled)
            {
                //Can't trust that the device has disabled scanning when it should have.
                return;
            }

            // Scans are also ignored while the control itself is disabled.
            if (!Enabled)
            {
                return;
            }

            // Detached so that writing the scanned text does not run OnTextChanged's keyed
            // validation and truncation; it is reattached at the end.
            TextChanged -= OnTextChanged;

            LastInputMethod = HelperUtils.InputMethod.SCANNING;
            // Kept for later keyed validation in EnterKeyEvent and OnTextChanged.
            LastScannedSymbology = e.SymbologyScanned;

            string inputString;
            if (TruncateScannedInput)
            {
                // Truncation uses the base MaxLength: with MaxLength 12, a 20-character barcode
                // keeps its first 12 characters.
                inputString = e.BarcodeScanned.Substring(0, Math.Min(e.BarcodeScanned.Length, MaxLength));
            }
            else
            {
                inputString = e.BarcodeScanned;
            }

            IList<ValidationResult> validationResults = VerifyEntry(inputString, e.SymbologyScanned, HelperUtils.InputMethod.SCANNING);
            ValidationResult validationResult = validationResults.Count > 0 ? validationResults[0] : new ValidationResult() { FormatPassed = false };

            if (!SuppressScannedText)
            {
                // The displayed text is the validator's Result, which may differ from the raw
                // barcode.
                Text = validationResult.Result;
            }

            var textBoxEvent = new MNTextBoxEvent(e)
                                                  {
                                                      BarcodeScanned = validationResult.Result,
                                                      Validated = validationResult,
                                                      ValidationResults = validationResults
                                                  };

            if (Valid)
            {
                ForeColor = ValidColour;
                if (ScannerInvoke != null)
                {
                    // The scanner is switched off while OnScanEvent subscribers run, and switched
                    // back on only if the control is still barcode-enabled, because a handler may
                    // move focus away. A valid scan with no subscribers raises nothing.
                    textBoxScanner.Enabled = false;
                    ScannerInvoke(this, textBoxEvent);
                    if (EnabledBarcode)
                        textBoxScanner.Enabled = true;
                }
            }
            else
            {
                InvalidScan(textBoxEvent);
            }

            TextChanged += OnTextChanged;
        }

        /// <summary>ScanError.</summary>
        private void InvalidScan(MNTextBoxEvent e)
        {
            // Colours the text as an error and raises OnBadScanEvent if anyone subscribed.
            ForeColor = ErrorColour;
            if (BadScannerInvoke != null)
            {
                BadScannerInvoke(this, e);
            }
        }

        /// <summary>OnTextChanged.</summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            // Text shorter than MinFieldLength is shown in the valid colour without being
            // validated, and Valid keeps its previous value.
            if (Text.Length >= MinFieldLength)
            {
                if (Text.Length <= MaxFieldLength)
                {
                    VerifyEntry(Text, LastScannedSymbology, HelperUtils.InputMethod.KEYPRESS);
                    ForeColor = Valid ?
                        ValidColour :
                        ErrorColour;
                }
                else
                {
                    // Over-long text is cut back to MaxFieldLength with a beep; setting Text
                    // raises TextChanged again, and that call validates the cut text. With a
                    // minimum of 4 and a maximum of 10, an 11-character value is cut to 10 and
                    // then validated.
                    Sound.MessageBeep(Sound.MessageBeepType.Default);
                    Text = Text.Substring(0, MaxFieldLength);
                }
            }
            else
            {
                ForeColor = ValidColour;
            }
        }

        private IList<ValidationResult> VerifyEntry(string inputString, string lastScannedSymbology, HelperUtils.InputMethod inputMethod)
        {
            IList<ValidationResult> validationResults = null;
            // Length bounds are checked first: they decide the result when no validators exist and
            // stop validators from running when the length is out of range.
            bool formatPassed = inputString.Length <= MaxFieldLength && inputString.Length >= MinFieldLength;
            // Empty input skips every check, returns NoResults and leaves Valid false, even when
            // MinFieldLength is 0.
            if (inputString.Length > 0)
            {
                if (ScanValidators != null)
                {
                    if (formatPassed)
                    {
                        // Every validator runs, and only Validated results are kept, in
                        // ScanValidators order.
                        validationResults = ScanValidators.Select(validator => validator.Validate(inputMethod, lastScannedSymbology, inputString)).Where(vr => vr.Validated).ToList();
                    }
                }
                else
                {
                    // With no validators, the length check alone decides Valid, and the raw input
                    // becomes the single result.
                    Valid = formatPassed;
                    return new[]
                               {
                                   new ValidationResult()
                                       {
                                           FormatPassed = formatPassed,
                                           Result = inputString,
                                           InputMethod = inputMethod
                                       }
                               };
                }
            }

            // Out-of-range input with validators present ends here with no results and Valid
            // false.
            validationResults = validationResults ?? NoResults;
            Valid = validationResults.Any(vr => vr.Validated);

            return validationResults;
        }

        private void UpperCaseKeyPressValidator(object sender, KeyPressEventArgs e)
        {
            // The non-short-circuit & evaluates all three conditions; a lowercase key is handled
            // only if no earlier handler took it and the box is editable.
            if ((!e.Handled) & (!ReadOnly) & (char.IsLower(e.KeyChar)))
            {
                var mtb = sender as BarcodeEnabledMaskedTextBox;
                if (mtb != null)
                {
                    // The uppercase character is inserted at the caret and the caret moves past
                    // it; at MaxLength the character is dropped but still marked handled, so the
                    // lowercase form is never entered either.
                    if (mtb.Text.Length < mtb.MaxLength)
                    {
                        int index = mtb.SelectionStart;
                        mtb.Text = mtb.Text.Insert(index, char.ToUpper(e.KeyChar).ToString());
                        mtb.SelectionStart = index + 1;
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Max length of the input string that can be accepted by
        /// this control.
        /// </summary>
        public int MaxFieldLength
        {
            get { return maxLength; }
            set
            {
                maxLength = value;
                base.MaxLength = value;
            }
        }

        public string[] GetIdentifierTypes()
        {
            return IdentifierTypes;
        }

        public void SetSymbologies(string Symbologies, bool EnableScanner)
        {
            // BarcodeEnabled is set before the script is parsed, so it stays changed even if the
            // script throws for an unknown symbology. The scanner is switched on or off only at
            // the next EnabledBarcode assignment, through a focus change or RefreshState.
            BarcodeEnabled = EnableScanner;
            ScriptedBarcodes = Symbologies;
        }

        public void SetScanValidators(InputValidator[] Validators)
        {
            ScanValidators = Validators;
        }

        /// <summary>
        /// Reports the BarcodeEnabled setting, not whether the scanner is currently on.
        /// </summary>
        public bool ScannerEnabled
        {
            get { return BarcodeEnabled; }
        }

        public bool KeyingEnabled
        {
            get
            {
                // Typing is allowed only if some validator allows keying; ScanValidators must not
                // be null while PreventTextEntryWhenNoKeySymbology is set.
                if (PreventTextEntryWhenNoKeySymbology)
                {
                    return ScanValidators.Any(validator => validator.AllowKeying());
                }
                return true;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Shutdown runs only on the disposing path, before the base class releases its
            // resources.
            if (disposing)
            {
                Shutdown();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BarcodeEnabledMaskedTextBox
            // 
            this.ResumeLayout(false);

        }

        #endregion
    }
}
