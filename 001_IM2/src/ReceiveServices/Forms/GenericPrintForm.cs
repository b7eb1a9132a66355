/*
 * Runs a label print job over Bluetooth on a background thread and shows its progress and outcome
 * on a handheld screen. Callers set the title, summary and warning properties, then call DoPrint
 * or DoGenericPrint, which pick a label source and call Reprint. Reprint defers TryPrintLabels to
 * a one-shot timer; that method finds the active Bluetooth printer and starts PrintLabels, which
 * sends status back with BeginInvoke and ends by raising one of three private events. Their
 * handlers set PrintResult, show a message and call PostPrintCleanUp to enable Menu and Next. The
 * Next, Back and Bluetooth keys then hand the form to ProcessObserver and Next.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Evvinia.Bluetooth.Printing;
using Evvinia.Bluetooth.Printing.Labels;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Renvaren.Controls.AdvancedList;
using System;
using System.Linq;
using Evvinia.HHT.Bluetooth;

using log4net;

using Timer = System.Windows.Forms.Timer;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.Forms
{
    public partial class GenericPrintForm : TaskProcessForm
    {
        /// <summary>
        /// Used only when printing throws something other than a PrinterException.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(GenericPrintForm));

        public enum PrintingResults
        {
            PrintingComplete,
            PrintingFailed,
            SwitchToBluetoothScreen,
            BackPressed,
            // names the print process reads
            PrintedOk = PrintingComplete,
            ReportOk = PrintingFailed,
            CancelPrint = SwitchToBluetoothScreen,
            ReportGoBack = BackPressed
        }

        /// <summary>
        /// The print thread writes this just before asking the UI thread to show the pause dialog,
        /// and OnMultiPrintPause reads it there. Because it is static, every instance of the form
        /// shares it.
        /// </summary>
        private static string printPauseMessage = "";

        /// <summary>
        /// BeginInvoke uses these delegates so the print thread can run OutputInfo and the Raise
        /// methods on the UI thread.
        /// </summary>
        public delegate void OutputInfoDelegate(string info);
        public delegate void InvokeDelegate();

        /// <summary>
        /// Set by DoPrint or DoGenericPrint. It must be set before Reprint's timer fires, because
        /// PrintLabels enumerates it.
        /// </summary>
        private IPrinterSource source;
        /// <summary>
        /// updateTimer animates the subtitle while a print runs, and printTimer only delays the
        /// start of TryPrintLabels.
        /// </summary>
        private Timer updateTimer;
        private Timer printTimer;
        /// <summary>
        /// Both are released, and set back to null, by EndThreadsAndTimers.
        /// </summary>
        private IPrinter printer;
        private Thread printThread;

        /// <summary>
        /// The outcome the surrounding process reads. The three event handlers set it, and so do
        /// the Back and Bluetooth keys.
        /// </summary>
        public PrintingResults PrintResult { get; private set; }
        /// <summary>
        /// Base text for the animated subtitle. UpdateTimerHandler reads its Length on every tick,
        /// so it needs a value before a print starts.
        /// </summary>
        public string PrintingSummary { private get; set; }
        public string PostPrintInstruction { private get; set; }
        public string DefaultWarning { private get; set; }
        public string InfoTitle { get; set; }
        public string InfoSubTitle { get; set; }
        public string HeaderTitle { get; set; }

        #region Delegate Events

        /// <summary>
        /// The add and remove accessors lock the form. Events are raised only through the Raise
        /// methods, on the UI thread.
        /// </summary>
        private event EventHandler printSuccessHandler;
        private event EventHandler PrintSuccess
        {
            add
            {
                lock (this)
                {
                    printSuccessHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    printSuccessHandler -= value;
                }
            }
        }

        private event EventHandler printFailedHandler;
        private event EventHandler PrintFailed
        {
            add
            {
                lock (this)
                {
                    printFailedHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    printFailedHandler -= value;
                }
            }
        }

        private event EventHandler connectionFailedHandler;
        private event EventHandler ConnectionFailed
        {
            add
            {
                lock (this)
                {
                    connectionFailedHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    connectionFailedHandler -= value;
                }
            }
        }

        #endregion

        #region Localized Strings

        private readonly string PrintingPrompt;
        private readonly string NoActivePrinterMessage;
        private readonly string PrintFailedMessage;
        private readonly string PrintCompleteMessage;
        private readonly string ConnectionFailedMessage;
        private readonly string UnableToConnectToPrinter;
        private readonly string ConnectingToPrinterStatus;
        private readonly string ConnectedStatus;
        private readonly string PrintingStatus;

        private readonly string PromptForReprintMessage;

        #endregion

        /// <summary>
        /// Between labels the print thread blocks on this event until OnMultiPrintPause sets it.
        /// Being auto-reset, each Set releases exactly one wait. The constructor replaces it for
        /// each new form.
        /// </summary>
        private static AutoResetEvent pauseEvent;
        /// <summary>
        /// Both are read from the "Printing" configuration. MultiPrintPause defaults to true and
        /// PromptForReprint to false.
        /// </summary>
        private readonly bool multiPrintPause;
        private readonly bool promptForReprint;

        /// <summary>
        /// The soft-key getters read these flags, so a change shows only after
        /// LayoutManager.PositionSoftKeys is called again.
        /// </summary>
        private bool menuEnabled = false;
        private bool nextEnabled = false;
        private bool bluetoothMenuEnabled = false;

        public GenericPrintForm()
        {
            InitializeComponent();

            GenericPrintForm.pauseEvent = new AutoResetEvent(false);
            progressBar.StartMarquee();
            this.adlOutputList.DataRows.Clear();
            this.adlOutputList.GridLines = false;
            this.adlOutputList.ShowScrollbar = false;

            // Attached once here and detached in GenericPrintForm_Closing.
            this.PrintSuccess += OnPrintSuccess;
            this.PrintFailed += OnPrintFailed;
            this.ConnectionFailed += OnConnectionFailed;

            // The hardware back key does the same thing as the Back menu entry.
            this.BackKey += menuBack_Click;

            PrintingPrompt = Translator.Translate("PrintingPrompt", "Printing...");
            PrintFailedMessage = Translator.Translate("PrintFailedWarning", "Print Failed");
            NoActivePrinterMessage = Translator.Translate("NoActivePrinterWarning", "No active printer configured. Press Next to add a printer.");
            PrintCompleteMessage = Translator.Translate("PrintCompleteMessage", "Print Complete");
            ConnectionFailedMessage = Translator.Translate("ConnectionFailedMessage",
                "Connection Failed");
            UnableToConnectToPrinter = Translator.Translate("UnableToConnectToPrinter", "Unable to connect to printer. ");
            ConnectingToPrinterStatus = Translator.Translate("ConnectingToPrinterStatus", "Connecting to printer...");
            ConnectedStatus = Translator.Translate("ConnectedStatus", "Connected...");
            PrintingStatus = Translator.Translate("PrintingStatus", "Printing...");
            PromptForReprintMessage = Translator.Translate("PromptForReprintMessage", "Do you wish to print another copy?");

            ConfigurationLoader configLoader = new ConfigurationLoader("Printing");
            this.multiPrintPause = configLoader.BoolConfigValue("MultiPrintPause", true);
            this.promptForReprint = configLoader.BoolConfigValue("PromptForReprint", false);
        }

        public override Control InitialContent
        {
            get { return panelGenericPrint; }
        }

        public override bool UsesInfoBar
        {
            get { return true; }
        }

        public override bool UsesFooterPanel
        {
            get { return false; }
        }

        public override LayoutBaseForm.SoftKey LeftSoftKeyAction
        {
            get
            {
                // The Menu key follows menuEnabled and opens LeftSoftKeyMenu as its submenu.
                return new LayoutBaseForm.SoftKey("Menu", menuEnabled, this.LeftSoftKeyMenu, true);
            }
        }

        /// <summary>
        /// This is re-evaluated every time it is read. Only the Bluetooth entry takes
        /// bluetoothMenuEnabled, which TryPrintLabels and the failure handlers set to true.
        /// </summary>
        public IEnumerable<LayoutBaseForm.SoftKey> LeftSoftKeyMenu
        {
            get
            {
                yield return new LayoutBaseForm.SoftKey("Reprint", false, this.menuReprint_Click, true);
                yield return new LayoutBaseForm.SoftKey("Back", false, this.menuBack_Click, true);
                yield return new LayoutBaseForm.SoftKey("Bluetooth", false, bluetoothMenuEnabled, this.menuBluetooth_Click, true);
            }
        }

        public override LayoutBaseForm.SoftKey RightSoftKeyAction
        {
            get
            {
                // Reprint clears nextEnabled and PostPrintCleanUp sets it, so Next can be used
                // only once a print attempt has ended.
                return new LayoutBaseForm.SoftKey("Next", false, nextEnabled, this.menuNext_Click, true);
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return new PrinterMenuItem();
        }

        /// <summary>
        /// Labels are not rendered here; LabelPrinter renders them when the print thread enumerates
        /// the source.
        /// </summary>
        public void DoPrint(List<ILabel> labels)
        {
            this.source = new LabelPrinter(labels);
            this.Reprint();
        }

        /// <summary>
        /// Wraps the single label in a one-element list and uses the list overload.
        /// </summary>
        public void DoPrint(ILabel label)
        {
            this.DoPrint(new List<ILabel>() { label });
        }

        /// <summary>
        /// The supplied XSLT is applied to every label through LabelGenerator.GetLabelCustom.
        /// </summary>
        public void DoGenericPrint(IEnumerable<ILabel> label, string xslt)
        {
            this.source = new GenericLabelPrinter(label, xslt);
            this.Reprint();
        }

        /// <summary>
        /// Clears Menu and Next and redraws the soft keys, then starts a 5 ms timer so
        /// TryPrintLabels runs on a later UI tick, not inside this call. The Reprint menu entry and
        /// the reprint prompt also use this method.
        /// </summary>
        public void Reprint()
        {
            menuEnabled = false;
            nextEnabled = false;
            LayoutBaseForm.LayoutManager.PositionSoftKeys(this);

            printTimer = new Timer() { Interval = 5, Enabled = true };
            printTimer.Tick += TryPrintLabels;
        }

        private void RefreshInfoBar()
        {
            LayoutBaseForm.LayoutManager.GetInfoBar(this).Title = InfoTitle;
            LayoutBaseForm.LayoutManager.GetInfoBar(this).SubTitle = InfoSubTitle;
        }

        /// <summary>
        /// Produces one printer-ready string per label for the given printer, one at a time as the
        /// caller enumerates.
        /// </summary>
        private interface IPrinterSource
        {
            IEnumerable<string> GetLabels(IPrinter printer);
        }

        #region Printer Sources

        private class LabelPrinter : IPrinterSource
        {
            private readonly List<ILabel> labelsForPrint;

            public LabelPrinter(List<ILabel> labels)
            {
                labelsForPrint = labels;
            }

            public IEnumerable<string> GetLabels(IPrinter printer)
            {
                // The generator is built with the label folder path. Because this is an iterator,
                // a new generator is made on every enumeration.
                var generator = new LabelGenerator(printer, "\\Program Files\\Labels\\");
                foreach (var labelToPrint in this.labelsForPrint)
                {
                    yield return generator.GetLabel<ILabel>(labelToPrint);
                }
            }
        }

        private class GenericLabelPrinter : IPrinterSource
        {
            private readonly IEnumerable<ILabel> labelsForPrint;
            private readonly string customxslt;

            public GenericLabelPrinter(IEnumerable<ILabel> labels, string xslt)
            {
                labelsForPrint = labels;
                customxslt = xslt;
            }

            public IEnumerable<string> GetLabels(IPrinter printer)
            {
                var generator = new LabelGenerator(printer, "");
                foreach (var labelToPrint in this.labelsForPrint)
                {
                    yield return generator.GetLabelCustom<ILabel>(labelToPrint, customxslt);
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs on the UI thread when printTimer ticks. Disposing the timer first makes it fire
        /// only once per Reprint.
        /// </summary>
        private void TryPrintLabels(object sender, EventArgs e)
        {
            printTimer.Dispose();

            progressBar.StartMarquee();
            progressBar.Visible = true;
            // Clears the status rows left over from an earlier attempt.
            this.adlOutputList.DataRows.Clear();
            
            // Ticks every 750 ms, and each tick adds a dot to the subtitle until cleanup disposes
            // the timer.
            this.updateTimer = new Timer() { Interval = 750, Enabled = true };
            this.updateTimer.Tick += this.UpdateTimerHandler;

            // The order matters: index 0 is the information template and index 1 the warning
            // template, matching the ActiveTemplateIndex values used by OutputInfo and
            // OutputWarning.
            adlOutputList.Templates.Clear();

            var informationTemplate = FactoryX.Create<ITemplate>("Generic.Information");
            this.adlOutputList.Templates.Add(informationTemplate.GenerateTemplate(TemplateParameters.Empty));

            var warningTemplate = FactoryX.Create<ITemplate>("Generic.Warning");
            this.adlOutputList.Templates.Add(warningTemplate.GenerateTemplate(TemplateParameters.Empty));

            InfoTitle = PrintingPrompt;
            this.RefreshInfoBar();
            // Lets the new title paint before the Bluetooth lookup and printer setup run on this
            // thread.
            Application.DoEvents();

            var bluetoothDevice = new BluetoothPrinterManager().GetActive();

            if (bluetoothDevice != null)
            {
                var configuration = new BluetoothConfiguration(bluetoothDevice.Address);
                // The printer is created for the active device's address, with "Zebra" passed as
                // the printer type.
                printer = PrinterFactory.GetPrinter("Zebra", null, null, configuration);

                // As a background thread it does not keep the process alive, and it runs below
                // normal priority so the UI stays responsive.
                printThread = new Thread(this.PrintLabels) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
                printThread.Start();
            }
            else
            {
                // With no active printer nothing is started. The Bluetooth entry is enabled,
                // PrintResult becomes SwitchToBluetoothScreen, and cleanup enables Menu and Next.
                bluetoothMenuEnabled = true;
                LayoutBaseForm.LayoutManager.PositionSoftKeys(this);

                this.OutputWarning(NoActivePrinterMessage);
                InfoTitle = PrintFailedMessage;
                this.RefreshInfoBar();
                this.PrintResult = PrintingResults.SwitchToBluetoothScreen;
                this.PostPrintCleanUp();
            }
        }

        /// <summary>
        /// Runs on the UI thread. The print thread is released only once MessagePanel.ShowOK has
        /// returned.
        /// </summary>
        private void OnMultiPrintPause(object sender, EventArgs e)
        {
            MessagePanel.ShowOK(GenericPrintForm.printPauseMessage);
            GenericPrintForm.pauseEvent.Set();
        }

        /// <summary>
        /// A parameterless wrapper so it fits InvokeDelegate.
        /// </summary>
        private void RaisePrintPause()
        {
            this.OnMultiPrintPause(null, null);
        }

        /// <summary>
        /// PrintResult is set and cleanup done before the optional reprint prompt. If the user
        /// answers Yes, Reprint starts a new cycle and PrintResult stays PrintingComplete until the
        /// next outcome.
        /// </summary>
        private void OnPrintSuccess(object sender, EventArgs e)
        {
            AppSounds.PrintingComplete.Emit();
            InfoTitle = PrintCompleteMessage;
            RefreshInfoBar();
            OutputWarning(PostPrintInstruction);
            PrintResult = PrintingResults.PrintingComplete;
            PostPrintCleanUp();

            if (promptForReprint)
            {
                DialogResult result = MessagePanel.ShowYesNo(PromptForReprintMessage);
                if (result == DialogResult.Yes)
                {
                    Reprint();
                }
            }
        }

        /// <summary>
        /// Joins the failure text and DefaultWarning with ". " and enables the Bluetooth menu entry
        /// so the user can pick another printer.
        /// </summary>
        private void OnPrintFailed(object sender, EventArgs e)
        {
            AppSounds.MinorWarning.Emit();
            InfoTitle = PrintFailedMessage;
            RefreshInfoBar();
            OutputWarning(PrintFailedMessage + ". " + DefaultWarning);
            PrintResult = PrintingResults.PrintingFailed;
            bluetoothMenuEnabled = true;
            LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
            PostPrintCleanUp();
        }

        /// <summary>
        /// Used when printer.Init returns false. Unlike OnPrintFailed, it joins
        /// UnableToConnectToPrinter and DefaultWarning with no separator, but it sets the same
        /// PrintingFailed result.
        /// </summary>
        private void OnConnectionFailed(object sender, EventArgs e)
        {
            AppSounds.MinorWarning.Emit();
            InfoTitle = ConnectionFailedMessage;
            RefreshInfoBar();
            OutputWarning(UnableToConnectToPrinter + DefaultWarning);
            PrintResult = PrintingResults.PrintingFailed;
            bluetoothMenuEnabled = true;
            LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
            PostPrintCleanUp();
        }

        /// <summary>
        /// Every outcome path ends here. It stops the progress display, releases the timer, printer
        /// and thread, and enables Menu and Next.
        /// </summary>
        private void PostPrintCleanUp()
        {
            progressBar.StopMarquee();
            progressBar.Visible = false;
            EndThreadsAndTimers();
            menuEnabled = true;
            nextEnabled = true;
            LayoutBaseForm.LayoutManager.PositionSoftKeys(this);
        }

        /// <summary>
        /// Each resource is checked for null and then set to null. A second call, such as the one
        /// in Closing after a handler has run, therefore skips anything already released.
        /// printTimer is not handled here.
        /// </summary>
        private void EndThreadsAndTimers()
        {
            if (this.updateTimer != null)
            {
                this.updateTimer.Dispose();
                this.updateTimer = null;
            }

            if (this.printer != null)
            {
                this.printer.Dispose();
                this.printer = null;
            }

            if (this.printThread != null)
            {
                // Abort raises ThreadAbortException in PrintLabels, and its empty catch ends the
                // thread without raising any event.
                this.printThread.Abort();
                this.printThread = null;
            }
        }

        /// <summary>
        /// Runs on printThread. Every UI change goes through BeginInvoke, and every path ends by
        /// queuing exactly one of the three Raise methods, unless the thread is aborted.
        /// </summary>
        private void PrintLabels()
        {
            try
            {
                this.BeginInvoke(
                    new OutputInfoDelegate(OutputInfo), 
                    new object[] { ConnectingToPrinterStatus });
                // If Init returns false, no labels are sent and the connection-failed path runs.
                if (printer.Init())
                {
                    this.BeginInvoke(
                        new OutputInfoDelegate(OutputInfo),
                        new object[] { ConnectedStatus });
                    string printTextTemplate = Translator.Translate("MultiPrintPauseText", "Print Next\n({0} of {1})");
                    int toPrintIndex = 1;
                    // numLabels is only used as the "{1}" in the pause text. Getting it requires a
                    // full enumeration of the source before the loop below enumerates it again.
                    int numLabels = this.source.GetLabels(printer).Count();
                    foreach (string toPrint in this.source.GetLabels(printer))
                    {
                        // The first label prints without stopping. With 3 labels and pausing on,
                        // the thread shows "Print Next\n(2 of 3)" before label 2 and "(3 of 3)"
                        // before label 3, and blocks on pauseEvent each time until the dialog is
                        // dismissed.
                        if (toPrintIndex > 1 && this.multiPrintPause)
                        {
                            printPauseMessage = string.Format(printTextTemplate, toPrintIndex, numLabels);
                            this.BeginInvoke(new InvokeDelegate(RaisePrintPause));
                            GenericPrintForm.pauseEvent.WaitOne();
                        }
                        this.BeginInvoke(
                            new OutputInfoDelegate(OutputInfo),
                            new object[] { PrintingStatus });
                        printer.Print(toPrint);
                        toPrintIndex++;
                    }

                    this.BeginInvoke(new InvokeDelegate(RaisePrintSuccess));
                }
                else
                {
                    this.BeginInvoke(new InvokeDelegate(RaiseConnectionFailed));
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception e)
            {
                // PrinterExceptions are expected and not logged. Any exception still ends in the
                // print-failed path.
                if (!(e is PrinterException))
                    Log.Warn("Unexpected error while printing: ", e);

                this.BeginInvoke(new InvokeDelegate(RaisePrintFailed));
            }
        }

        /// <summary>
        /// These call the backing delegates directly and run on the UI thread through BeginInvoke
        /// from PrintLabels.
        /// </summary>
        private void RaisePrintSuccess()
        {
            this.printSuccessHandler(this, null);
        }

        private void RaisePrintFailed()
        {
            this.printFailedHandler(this, null);
        }

        private void RaiseConnectionFailed()
        {
            this.connectionFailedHandler(this, null);
        }

        /// <summary>
        /// Replaces everything in the list with a single row in the warning template (index 1).
        /// </summary>
        private void OutputWarning(string warningText)
        {
            this.adlOutputList.DataRows.Clear();
            this.adlOutputList.ActiveTemplateIndex = 1;
            var warningMapping = new Mapping(new[] { "WarningText" });
            var problemsRow = new Row(1, 1, new[] { warningText }, warningMapping);
            this.adlOutputList.DataRows.Add(problemsRow);
            Application.DoEvents();
        }

        /// <summary>
        /// Appends a row without clearing, so status lines such as Connecting, Connected and
        /// Printing build up until TryPrintLabels or OutputWarning clears the list.
        /// </summary>
        private void OutputInfo(string infoText)
        {
            this.adlOutputList.ActiveTemplateIndex = 0;
            var infoMapping = new Mapping(new[] { "InfoText" });
            var infoRow = new Row(0, 0, new[] { infoText }, infoMapping);
            this.adlOutputList.DataRows.Add(infoRow);
            Application.DoEvents();
        }

        /// <summary>
        /// With a PrintingSummary of "Sending" (7 characters), the subtitle grows one dot per tick.
        /// When it reaches 11 characters, which is more than 7 + 3, it resets to "Sending", so the
        /// display cycles from zero to four dots. A null subtitle counts as empty.
        /// </summary>
        private void UpdateTimerHandler(object sender, EventArgs e)
        {
            if ((this.InfoSubTitle ?? string.Empty).Length > this.PrintingSummary.Length + 3)
            {
                this.InfoSubTitle = PrintingSummary;
            }
            else
            {
                this.InfoSubTitle += ".";
            }
            this.RefreshInfoBar();
        }

        /// <summary>
        /// Records BackPressed, then passes the form to ProcessObserver before moving on with
        /// WorkflowResult.
        /// </summary>
        private void menuBack_Click(object sender, EventArgs e)
        {
            PrintResult = PrintingResults.BackPressed;
            this.ProcessObserver.Update(this);
            this.Next(this.WorkflowResult);
        }

        private void menuReprint_Click(object sender, EventArgs e)
        {
            this.Reprint();
        }

        /// <summary>
        /// Leaves PrintResult as the print outcome set it.
        /// </summary>
        private void menuNext_Click(object sender, EventArgs e)
        {
            this.ProcessObserver.Update(this);
            this.Next(this.WorkflowResult);
        }

        private void GenericPrintForm_Load(object sender, EventArgs e)
        {
            ProcessObserver.Loading(this);
            // The header falls back to "PRINTING" when HeaderTitle is null or empty.
            LayoutBaseForm.LayoutManager.GetScreenHeader(this).Text = string.IsNullOrEmpty(HeaderTitle) ? "PRINTING" : HeaderTitle;
        }

        /// <summary>
        /// Detaches the outcome handlers and stops any running print, so a closed form gets no more
        /// updates from its own handlers.
        /// </summary>
        private void GenericPrintForm_Closing(object sender, CancelEventArgs e)
        {
            this.PrintSuccess -= OnPrintSuccess;
            this.PrintFailed -= OnPrintFailed;
            this.ConnectionFailed -= OnConnectionFailed;

            this.EndThreadsAndTimers();
        }

        /// <summary>
        /// Records SwitchToBluetoothScreen and moves on like Next does. This entry is enabled only
        /// after a missing printer or a failure.
        /// </summary>
        private void menuBluetooth_Click(object sender, EventArgs e)
        {
            PrintResult = PrintingResults.SwitchToBluetoothScreen;
            this.ProcessObserver.Update(this);
            this.Next(this.WorkflowResult);
        }
    }
}
