/*
 * Builds a label printing workflow. PrintProcessBase wires a print form, a step to choose the
 * active printer, and success, failure and back outcomes. Its Update maps the form's PrintResult
 * to a branch, and its Loading fills the form's texts and starts printing with the label data and
 * template a subclass supplies. StandardPrintProcess is that subclass for a task:
 * InitialisePrintProcess must run before Loading, because it stores the job ID and loads the task
 * type's label template. TaskEnd stamps the captured task record as ended by printing, and two
 * static helpers convert a bitmap to hex and a nullable time to local time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Evvinia.Bluetooth.Printing.Labels;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms;
using System.Windows.Forms;
using Evvinia.CEApp;
using System.Xml;
using System.Drawing;
using BraneRio;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Base print class provides a basic general print process
    /// which comprises of the following
    /// - select active printer
    /// - print (using the label template returned by GetLabelFormat)
    /// - perform post print actions
    /// </summary>
    public abstract class PrintProcessBase : TaskProcessControllerBase
    {
        /// <summary>
        /// Gets the label data for a given template
        /// </summary>
        /// <returns></returns>
        protected abstract IEnumerable<ILabel> GetLabelData();

        /// <summary>
        /// Returns the template text handed to DoGenericPrint together with the GetLabelData
        /// result; StandardPrintProcess returns the template found by TryLoadLabelForTaskType.
        /// </summary>
        protected abstract string GetLabelFormat();
        
        /// <summary>
        /// Turns a bitmap into a one-bit-per-pixel hex string. Each row is packed eight pixels per
        /// byte, leftmost pixel in the most significant bit, and a bit is 1 for any pixel that is
        /// not pure white. Each byte is written as two uppercase hex digits, with nothing between
        /// rows. Width comes back in bytes per row, not pixels, and Height in rows, so the string
        /// length is Width * Height * 2.
        /// </summary>
        public static string ConvertImageToZebra(Bitmap image, out int Width, out int Height)
        {
            var convert = new StringBuilder();
            // Locking in 16-bit RGB565 makes every pixel one ushort, so pure white is exactly
            // ushort.MaxValue and the tests below need no per-channel work.
            System.Drawing.Imaging.BitmapData lockedbmp = image.LockBits(
                new Rectangle(0, 0, image.Width, image.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format16bppRgb565);

            // Example: a 21-pixel-wide image gives remainder 5 and cutoff 16, so the loop packs
            // two full bytes and the tail adds a third, making Width 3 bytes and 6 hex characters
            // per row.
            int remainder = image.Width % 8;
            int cutoff = image.Width - remainder;
            Width = image.Width / 8 + (remainder == 0 ? 0 : 1);
            Height = image.Height;


            for (int y = 0;y < image.Height;y++)
            {
                unsafe
                {
                    // Rows are found through Stride rather than width times two, because locked
                    // rows can carry padding at their ends.
                    byte* row = (byte*)lockedbmp.Scan0 + (y * lockedbmp.Stride);
                    for (int x = 0; x < cutoff; x += 8)
                    {
                        // x counts pixels, so the byte offset into the row is x * 2 for two-byte
                        // pixels.
                        ushort* curr = (ushort*)(row + x * 2);
                        ushort* pix1 = curr;
                        ushort* pix2 = curr + 1;
                        ushort* pix3 = curr + 2;
                        ushort* pix4 = curr + 3;
                        ushort* pix5 = curr + 4;
                        ushort* pix6 = curr + 5;
                        ushort* pix7 = curr + 6;
                        ushort* pix8 = curr + 7;

                        byte pix = 0;
                        // The leftmost of the eight pixels goes to bit 7 and the rightmost to bit
                        // 0.
                        pix |= (byte)((*pix1 == ushort.MaxValue ? 0 : 1) << 7);
                        pix |= (byte)((*pix2 == ushort.MaxValue ? 0 : 1) << 6);
                        pix |= (byte)((*pix3 == ushort.MaxValue ? 0 : 1) << 5);
                        pix |= (byte)((*pix4 == ushort.MaxValue ? 0 : 1) << 4);
                        pix |= (byte)((*pix5 == ushort.MaxValue ? 0 : 1) << 3);
                        pix |= (byte)((*pix6 == ushort.MaxValue ? 0 : 1) << 2);
                        pix |= (byte)((*pix7 == ushort.MaxValue ? 0 : 1) << 1);
                        pix |= (byte)((*pix8 == ushort.MaxValue ? 0 : 1) << 0);


                        convert.Append( pix.ToString("X2"));
                    }

                    // Builds a partial last byte. The leftover pixels fill bits from 7 downwards,
                    // and the unused low bits stay 0, which reads as white.
                    if(remainder > 0)
                    {
                        ushort* curr = (ushort*)(row + cutoff * 2);
                        ushort* pix;
                        byte pic = 0;
                        // Falls through from the highest leftover pixel down to the first. For
                        // example, remainder 3 sets bit 5 from pixel cutoff+2, bit 6 from cutoff+1
                        // and bit 7 from cutoff.
                        switch(remainder)
                        {
                            case 7:
                                pix = curr + 6;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 1);
                                goto case 6;
                            case 6:
                                pix = curr + 5;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 2);
                                goto case 5;
                            case 5:
                                pix = curr + 4;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 3);
                                goto case 4;
                            case 4:
                                pix = curr + 3;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 4);
                                goto case 3;
                            case 3:
                                pix = curr + 2;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 5);
                                goto case 2;
                            case 2:
                                pix = curr + 1;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 6);
                                goto case 1;
                            case 1:
                                pix = curr + 0;
                                pic |= (byte)((*pix == ushort.MaxValue ? 0 : 1) << 7);
                                break;
                            default: continue;
                        }

                        convert.Append(pic.ToString("X2"));
                    }
                }
            }
            // Releases the lock taken at the start, once every row has been read.
            image.UnlockBits(lockedbmp);

            return convert.ToString();
        }

        /// <summary>
        /// Converts a present value with DateTime.ToLocalTime; null is returned as it is.
        /// </summary>
        public static DateTime? ToLocalTime(DateTime? time)
        {
            if (time.HasValue)
                return time.Value.ToLocalTime();
            return time;
        }

        /// <summary>
        /// Provides the standard print flow control
        /// </summary>
        public PrintProcessBase()
        {
            // Branch 2 from the print form goes to SetActivePrinter, which always leads back to
            // the form. Branch 3 goes to success, 4 to failure and 5 to Failed; those three steps
            // have no onward branches in this table.
            flowControl =
                new WorkBranches()
                {                    
                    WorkBranch.Inst<GenericPrintForm>()
                        .When(StandardPrintProcessWF.BranchSetActivePrinter)
                        .Go<SetActivePrinter>()
                        .When(StandardPrintProcessWF.BranchPrintOK)
                        .Go<StandardPrintSucceeded>()
                        .When(StandardPrintProcessWF.BranchPrintFailed)
                        .Go<StandardPrintFailed>()
                        .When(StandardPrintProcessWF.BranchBack)
                        .Go<Failed>(),
                    WorkBranch.Inst<SetActivePrinter>().Next<GenericPrintForm>(),
                    WorkBranch.Inst<StandardPrintSucceeded>(),
                    WorkBranch.Inst<StandardPrintFailed>(),
                    WorkBranch.Inst<Failed>()
                };
        }

        /// <summary>
        /// Turns the form's PrintResult into a branch number for the table above. ReportOk is
        /// routed down the print-failed branch and CancelPrint to printer selection. A result not
        /// listed leaves the form's WorkflowResult as it was.
        /// </summary>
        public override void Update(IProcessControlUI f)
        {
            GenericPrintForm form = f as GenericPrintForm;
            if (form != null)
            {
                switch (form.PrintResult)
                {
                    case GenericPrintForm.PrintingResults.PrintedOk:
                        form.WorkflowResult = new WorkflowResults(ProcessResults.DoNextStep, StandardPrintProcessWF.BranchPrintOK); break;
                    case GenericPrintForm.PrintingResults.ReportOk:
                        form.WorkflowResult = new WorkflowResults(ProcessResults.DoNextStep, StandardPrintProcessWF.BranchPrintFailed); break;
                    case GenericPrintForm.PrintingResults.CancelPrint:
                        form.WorkflowResult = new WorkflowResults(ProcessResults.DoNextStep, StandardPrintProcessWF.BranchSetActivePrinter); break;
                    case GenericPrintForm.PrintingResults.ReportGoBack:
                        form.WorkflowResult = new WorkflowResults(ProcessResults.DoNextStep, StandardPrintProcessWF.BranchBack);
                        break;
                }
            }
        }

        /// <summary>
        /// Overridable heading text; the default looks up the Printing entry with Printing...
        /// passed as the default text.
        /// </summary>
        protected virtual string Title(ITranslator translator)
        {
            return translator.Translate("Printing", "Printing...");
        }

        /// <summary>
        /// Subclasses can override this to supply the summary shown on the form; the default passes
        /// an empty default text.
        /// </summary>
        protected virtual string SubTitle(ITranslator translator)
        {
            return translator.Translate("PrintingSummary", "");
        }

        /// <summary>
        /// Acts only when the UI is a GenericPrintForm. It fills the texts and then starts printing
        /// at once, so the label data and template must be ready before the form loads.
        /// </summary>
        public override void Loading(IProcessControlUI f)
        {
            GenericPrintForm form = f as GenericPrintForm;
            if (form != null)
            {
                // Translation keys are looked up in the set named after this process's Name.
                var translator = TranslatorFactory.ForName(Name);
                form.headerPanel.Text = translator.Text("ScreenTitle");
                Title(translator);
                var sub = SubTitle(translator);
                form.PrintingSummary = sub;
                form.PostPrintInstruction = translator.Translate("PostPrintInstruction", "Please check print out before continuing");
                form.DefaultWarning = translator.Translate("DefaultWarning", "An error occurred whilst printing");
                form.DoGenericPrint(
                    GetLabelData(),
                    GetLabelFormat());
            }
        }

        /// <summary>
        /// Returns null, so no preferred menu item is offered for printing.
        /// </summary>
        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }

        /// <summary>
        /// Loads the task type record and returns the inner XML of its Standard label for the
        /// printer type named in the query. It returns false and an empty string when the record is
        /// missing, has no label attributes, has no matching label, or its XML cannot be parsed.
        /// </summary>
        public static bool TryLoadLabelForTaskType(string taskType, out string taskLabel)
        {
            STaskType ttp = new STaskType();

            if (ttp.LoadByPrimaryKey(taskType) && !string.IsNullOrEmpty(ttp.TaskLabelAttributes))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external entities and DTDs referenced in the stored XML
                    // are not fetched while loading.
                    doc.XmlResolver = null;
                    doc.LoadXml(ttp.TaskLabelAttributes);
                    // Takes the first label element under a root labels element whose name
                    // attribute is Standard and whose type attribute matches the queried printer
                    // type.
                    var node = doc.SelectSingleNode("/labels/label[@name='Standard' and @type='Zebra']");
                    if (node != null)
                    {
                        // InnerXml returns the content between the label tags, without the label
                        // element itself.
                        taskLabel = node.InnerXml;
                        return true;
                    }
                }
                catch // An error here shouldnt stop normal service. We'll use the default.
                {
                    
                }                
            }
            taskLabel = "";
            return false;
        }
    }

    /// <summary>
    /// Standard print implements the basic print process
    /// that just prints the scanned item label
    /// </summary>
    public class StandardPrintProcess : PrintProcessBase
    {
        /// <summary>
        /// Set by InitialisePrintProcess: null before it runs, and an empty string when no template
        /// was found.
        /// </summary>
        string TaskLabel;        
        string InternalJobID;
        
        public bool InitialisePrintProcess()
        {
            // The job ID and task type are read here, so printing uses the job and task that are
            // current at initialisation.
            InternalJobID = JobController.JobInfo.InternalJobID;
            var taskType = SelectedTask.TaskType;
            // Returns false when the task type has no usable Standard template; TaskLabel is then
            // an empty string.
            return TryLoadLabelForTaskType(taskType, out TaskLabel);
        }

        protected override IEnumerable<ILabel> GetLabelData()
        {
            // Being an iterator, this creates the label only when DoGenericPrint enumerates the
            // sequence, and reads InternalJobID at that moment.
            yield return new StandardLabelData(InternalJobID);
        }
        protected override string GetLabelFormat()
        {
            return TaskLabel;
        }

        /// <summary>
        /// When printing a label we flag that a task has been printed,
        /// in effect marking it as having ended
        /// </summary>
        /// <param name="defaultCode"></param>
        public void TaskEnd(DefaultCodes defaultCode)
        {
            // The end time and the status time are each read from Clock.UtcNow separately, while
            // one GPS fix is recorded and stored as both the end position and the status position.
            CapturedTaskRecord.TaskActualEnd = Clock.UtcNow;
            var coords = AppGlobals.RecordLatestGPS();
            CapturedTaskRecord.TaskActualEndGPS = coords;
            // Finds the status code for the given default code among the PRINT task-status
            // categories and stores its ID as the task status.
            var status = CodesLoader.Categories(ApplicableFunctions.TaskStatus, "PRINT", "PRINT").Code(defaultCode);
            CapturedTaskRecord.TaskStatus = status.StatusCodeID;
            CapturedTaskRecord.TaskStatusTime = Clock.UtcNow;
            CapturedTaskRecord.TaskStatusGPS = coords;
        }
    }
}
