/*
 * Drives the job list screen as a workflow. The constructor wires a routing table from screen
 * results to sub-processes, and Signal receives JobListSignals from the JobList form. A run-notes
 * step comes before the list. Each result from JobList hands control to a sub-process, and Back
 * from any of them returns to the run-notes step and so to the list again. Signal records the
 * chosen job row, and the public SelectedRow getter makes it available to other code.
 */
using System.Windows.Forms;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using BraneRio;
using MenuItem = Evvinia.CEApp.Menu.MenuItem;

namespace Evvinia.CEApp.Processes
{
/// <summary>
/// Contains the main logic for the Job List Process
/// </summary>
   public class JobListProcess : StandardProcessControllerBaseX,
                                IWorkFlow,
                                IJobListProcessObserver
    {
        /// <summary>
        /// Only Signal assigns this property. It is cleared on every signal from a JobList form and
        /// set again only for JobSelected, so it holds a row only after a job has been selected.
        /// </summary>
        public UJobData SelectedRow { get; private set; }
        // Methods for constructing this process

        public JobListProcess()
        {
            // Shows the wait cursor while the process starts up. Sub-processes such as
            // SearchSelectedProcess switch it back to Default before showing their own screens.
            Cursor.Current = Cursors.WaitCursor;
            // ShowRunNotesIfRequired goes straight on to JobList. From JobList, six results have
            // routes: JobSelected, ProcessMessages, ProcessSearching, ProcessFunctions and
            // ScreenLock each go to their own sub-process. RefreshData goes back to
            // ShowRunNotesIfRequired, so a refresh passes through the run-notes check again. Each
            // of the five sub-processes routes only Back, always to ShowRunNotesIfRequired. Any
            // new result value from JobList or from a sub-process needs its own When entry in this
            // table.
            flowControl = new WorkBranches{ //display
                                                                                                    WorkBranch.Inst<ShowRunNotesIfRequired>().Next<JobList>(),
                                                                                                    //main screen flow
                                                                                                    WorkBranch.Inst<JobList>().
                                                                                                        When(ProcessResults.JobSelected).Go<JobSelectedProcess>().
                                                                                                        When(ProcessResults.ProcessMessages).Go<MessagingSelectedProcess>().
                                                                                                        When(ProcessResults.ProcessSearching).Go<SearchSelectedProcess>().
                                                                                                        When(ProcessResults.ProcessFunctions).Go<JobFunctionsSelectedProcess>().
                                                                                                        When(ProcessResults.ScreenLock).Go<CallScreenLock>().
                                                                                                        When(ProcessResults.RefreshData).Go<ShowRunNotesIfRequired>()
                                                                                                    , 
                                                                                                    //sub processes flow
                                                                                                    WorkBranch.Inst<JobSelectedProcess>().When(ProcessResults.Back).Go<ShowRunNotesIfRequired>()
                                                                                                    , 
                                                                                                    WorkBranch.Inst<MessagingSelectedProcess>().When(ProcessResults.Back).Go<ShowRunNotesIfRequired>()
                                                                                                    , 
                                                                                                    WorkBranch.Inst<SearchSelectedProcess>().When(ProcessResults.Back).Go<ShowRunNotesIfRequired>()
                                                                                                    , 
                                                                                                    WorkBranch.Inst<JobFunctionsSelectedProcess>().When(ProcessResults.Back).Go<ShowRunNotesIfRequired>()
                                                                                                    ,
                                                                                                    WorkBranch.Inst<CallScreenLock>().When(ProcessResults.Back).Go<ShowRunNotesIfRequired>()
                                                                                                };
        }

        public override string Name
        {
            get
            {
                return "STANDARDJobListProcess";
            }
        }

        // Methods

        public override void Update(IProcessControlUI f)
        {
        }

        /// <summary>
        /// Like Update above, Loading does nothing. All behaviour here comes from the routing table
        /// and from Signal.
        /// </summary>
        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            // Returns a new menu item instance on every call.
            return new JobListMenuItem();
        }

        /// <summary>
        /// Signals from forms other than JobList are ignored and leave SelectedRow as it was. For a
        /// JobList form, SelectedRow is cleared first. ScreenLock, RefreshData or any other value
        /// therefore leaves it null, and only JobSelected copies the form's CurrentJobRecord.
        /// </summary>
        public void Signal(EPODLayoutBaseForm f, JobListSignals signal)
        {
            if (f is JobList)
            {
                var jobList = f as JobList;
                SelectedRow = null;
                switch (signal)
                {
                    case JobListSignals.JobSelected:
                        SelectedRow = jobList.CurrentJobRecord;
                        break;
                    case JobListSignals.ScreenLock:
                        break;
                    case JobListSignals.RefreshData:
                        break;
                }
            }
        }
    }
}
