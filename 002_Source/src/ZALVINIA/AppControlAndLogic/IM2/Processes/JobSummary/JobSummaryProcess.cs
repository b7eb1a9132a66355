/*
 * Runs the on-device screens for one job. It builds a routing table from result ids to forms and
 * sub-processes, and sets up each form's menus and right-hand soft key as the form loads. It turns
 * key presses into job changes (accept, reject, arrive or start, resume, retry, done), then
 * navigates. JobData must be loaded through SetupJobData before Run, because both the routing
 * setup and the display read it. The forms share a task collection that reloads lazily behind a
 * flag, the chosen task, and a saved radio profile that is put back on completion, pause or
 * Dispose. A job-status listener reloads the current job and re-shows the visible form when its
 * record changes.
 */
namespace Evvinia.CEApp.Processes {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Evvinia.CEApp.Forms;
    using Evvinia.CEApp.Forms.Job_Summary;
    using Evvinia.CEApp.Forms.Sync;
    using Evvinia.CEApp.Language;
    using Evvinia.CEApp.Process;
    using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
    using Evvinia.CEApp.Processes.JobSummary;
    using Evvinia.CEApp.Processes.RunActivities;
    using Evvinia.Controls;
    using Evvinia.EPOD.Events;
    using Evvinia.EPOD.Processes.RunActivities;
    using Evvinia.Synchronization.Client;
    using Evvinia.Utils;
    using Evvinia.WindowsCE.RadioManager;
    using BraneRio;
    using log4net;
    using MenuItem = Evvinia.CEApp.Menu.MenuItem;
    using SoftKeyExtEventArgs = Evvinia.CEApp.ProcessControl.LayoutBaseForm.SoftKey.SoftKeyExtEventArgs;

    /// <summary>
    /// Besides driving the flow, the controller is the observer that task-list,
    /// additional-information, sync and event-recording code query through the listed interfaces,
    /// so those members read live controller state.
    /// </summary>
    public class JobProcessControllerBase : StandardProcessControllerBaseX, ITaskListProcessObserver, IAdditionalInformationProcessObserver, IEventContext, ISyncControlObserver {
        private readonly static ILog Log = LogManager.GetLogger(typeof(JobProcessControllerBase));

        /// <summary>
        /// Shared sentinel for "do nothing". Its branch id of -1 fails the greater-than-zero test
        /// in RhsMenuHandler, so no navigation happens. HandleNonTaskRhsEnterPressed compares
        /// returned actions against this exact instance to decide whether to restore the cursor.
        /// </summary>
        private readonly static MenuAction NoOpAction = new MenuAction(-1, false);

        // workflow result ids used by the branches of this controller
        private const int ReturnResult = 10;
        /// <summary>
        /// Sent from several screens (RHS on additional information, ArriveContinueOrRetry) to
        /// reach AutoStartTaskOrTaskList, which opens either the selected task or the task list.
        /// </summary>
        private const int AutoStartResult = 26;
        /// <summary>
        /// Used both from TaskSelected and AdditionalTaskInfo, and by the RHS and key handler on
        /// AdditionalTaskInfo, to reach PrepareForTasks and then StartTask.
        /// </summary>
        private const int StartTaskResult = 27;
        private const int TaskInfoResult = 37;

        /// <summary>
        /// Rebuilt from scratch for each form in ConfigureProcessForm and cleared in Dispose. It
        /// holds only the current form's left-hand menu entries.
        /// </summary>
        private List<MenuItemDefinition> menuItemDefinitions;

        /// <summary>
        /// Acceptance state to RHS action, filled once by InitialiseKeyHandlers. A state missing
        /// from the map falls back to NoOp in HandleNonTaskRhsEnterPressed.
        /// </summary>
        private Dictionary<UJobData.AcceptanceState, RightHandMenuDelegate> localHandlers;

        /// <summary>
        /// The last form passed to ConfigureProcessForm. StatusChanged uses it to re-navigate to
        /// the same screen when the job record changes underneath it.
        /// </summary>
        private JobProcessForm lastShownJobProcessForm;

        /// <summary>
        /// Set in SetupProcessFlow from the job's acceptance fields and cleared by JobAccept. Menu
        /// construction reads the current value each time a form is configured.
        /// </summary>
        private bool canRejectJob;

        /// <summary>
        /// When true, accept and reject are applied to every job that shares this job's
        /// DisplayedJobID, not just the current one.
        /// </summary>
        private bool allowAcceptRejectAsMultiple;

        /// <summary>
        /// Last seen count of to-do jobs. StatusChanged compares each new status against it, so
        /// only changes to that count trigger a reload check.
        /// </summary>
        private int jobsToDo;

        /// <summary>
        /// Read from the "ShowAddInfoOnArrival" setting, default false. ArriveContinueOrRetry uses
        /// it to decide whether to show additional information before the tasks.
        /// </summary>
        private bool showAddInfoAuto;

        /// <summary>
        /// Radio profile captured before flight mode was forced. Null means there is nothing to
        /// restore.
        /// </summary>
        private RadioManager.RadioProfile? profileToRestore;

        /// <summary>
        /// Taken from the display in Run and returned through
        /// IAdditionalInformationProcessObserver.Lines.
        /// </summary>
        private AdditionalInformation additionalInformation;

        /// <summary>
        /// True only when the driver has arrived and at least one visible task status code carries
        /// the FAIL behaviour. It controls the fail-whole-task menu and the TaskListForm flag.
        /// </summary>
        private bool failWholeTaskAllowed;

        /// <summary>
        /// Built in Run from JobInfo. ConfigureProcessForm reads its row collections for the
        /// summary, reject and task-info screens.
        /// </summary>
        private JobSummaryDisplay display;

        /// <summary>
        /// Loaded on first access, then cached: CodeID and LongText of description rows whose
        /// parent table is "TRT" in the default language. The cache lasts until Dispose, so
        /// language changes made after the first load are not picked up.
        /// </summary>
        public STypeDescriptionCollection TransferTypesCollection {
            get {
                if (transferTypesCol == null) {
                    transferTypesCol = new STypeDescriptionCollection();
                    STypeDescriptionQuery qt = new STypeDescriptionQuery("STD");
                    qt.Select(qt.CodeID);
                    qt.Select(qt.LongText);
                    qt.Where(qt.ParentTable == "TRT",
                        qt.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
                    transferTypesCol.Load(qt);
                }
                return transferTypesCol;
            }
        }
        /// <summary>
        /// One collection instance reused for the controller's lifetime. MTaskCollection reloads it
        /// in place whenever mTaskColNeedsRefreshing is set.
        /// </summary>
        MTaskDataCollection mTaskCol;
        /// <summary>
        /// Starts true so the first MTaskCollection access loads the tasks. RefreshTaskList sets it
        /// again to force a reload on the next access.
        /// </summary>
        bool mTaskColNeedsRefreshing;

        STypeDescriptionCollection transferTypesCol;
        /// <summary>
        /// Keyed by Name. It supplies every on/off setting used for routing, menus, radios and sync
        /// pausing.
        /// </summary>
        readonly ConfigurationLoader configurationLoader;
        /// <summary>
        /// Rules checked before a task may start (also used before failing a whole task). Only the
        /// job-class constructor creates it.
        /// </summary>
        readonly TaskStartPrerequisites taskStartPrerequisites;
        /// <summary>
        /// Rules checked in CheckJobPrerequisites before arrival is recorded. Only the job-class
        /// constructor creates it.
        /// </summary>
        readonly JobArrivedPrerequisites jobArrivedPrerequisites;
        readonly ITranslator translator;
        readonly string additionalInformationHeader;

        MTaskData taskToRun; // the task selected by the job manager for running

        /// <summary>
        /// Supplied through SetSyncControlUI. Loading hands it a SynchronisationForm to set up
        /// instead of doing the usual job form configuration.
        /// </summary>
        ISyncControlUI syncControlHandler;

        /// <summary>
        /// Backing field for IsReadOnly. The setter stores true only when read-only mode is
        /// supported.
        /// </summary>
        bool isReadOnly;

        #region ctor

        /// <summary>
        /// Replaces JobData with a fresh instance loaded by the given job's internal id and the
        /// default language. The argument is used only for its id. JobData is replaced before
        /// loading, so a false result leaves it pointing at the new instance rather than the
        /// previous one, and the captured job record is initialised only on success.
        /// </summary>
        public bool SetupJobData(UJobData jobData) {
            JobData = new UJobData();
            bool result = JobData.Load(UJobDataQuery.IndividualJobQuery(jobData.InternalJobID, Program.BaseConfig.ActiveSettings.DefaultLanguageCode));
            if (result) {
                JobAPI.InitialiseCapturedJobRecord();
            } else {
                Log.WarnFormat("Failed to retrieve JobData JobId={0}, lang={1}", jobData.InternalJobID, Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
            }
            return result;
        }

        /// <summary>
        /// One object exposed three ways: JobData as the concrete record, JobAPI for changes and
        /// JobInfo for reads. Reloading JobData updates all three.
        /// </summary>
        public UJobData JobData {
            get; private set;
        }

        public IJobAPI JobAPI {
            get { return JobData; }
        }

        public IJobInfo JobInfo {
            get { return JobData; }
        }

        /// <summary>
        /// Set once AdditionalDataForm has been configured. It stops ArriveContinueOrRetry from
        /// showing the additional information screen automatically.
        /// </summary>
        private bool HasAdditionalDataViewed {
            get; set;
        }

        /// <summary>
        /// Created with a delegate rather than a captured record, so it reads whatever JobInfo is
        /// current when called, including after SetupJobData swaps the record.
        /// </summary>
        public Evvinia.CEApp.Processes.SignatureCapture.JobSigneeData JobSigneeData {
            get; private set;
        }

        /// <summary>
        /// Also used as the key for the translator and the configuration loader that the
        /// constructor creates.
        /// </summary>
        public override string Name {
            get { return "JobSummary"; }
        }

        // A 'controller' is required for each unique job type; the prerequisite rules are taken from the job class.
        public JobProcessControllerBase(string jobClassName)
            : this() {
            IEntityCache<SJobClass> jobClassCache = Program.EntityCacheManager.GetCache<SJobClass>();

            // Cache lookup by class name. A null result is handled below by falling back to
            // default rule strings.
            SJobClass jobClass = jobClassCache[jobClassName];


            // Rules for Job Arrival processing, per job class (this was formerly per site)
            string jobArrivalRule = jobClass == null || jobClass.JobArrivedRules == null
                ? @"Prereq.Otherwise.ForAll.True"
                : jobClass.JobArrivedRules;

            this.jobArrivedPrerequisites = new JobArrivedPrerequisites(jobArrivalRule);

            // Rules for task start processing, per job class (this was formerly per site)
            string taskStartRule = jobClass == null || jobClass.TaskPrerequisiteRules == null
               ? @"Prereq.Otherwise.ForAll.This('PreviousTask')"
               : jobClass.TaskPrerequisiteRules;


            this.taskStartPrerequisites = new TaskStartPrerequisites(taskStartRule);
            // Receives this controller and the task-start rules, so its selection logic sees the
            // same task collection and rules as the menus.
            TaskSelectionHandler = new TaskSelectionHandler(configurationLoader, this, taskStartPrerequisites);

            // Created empty with the refresh flag set. The first MTaskCollection access does the
            // actual load, once JobData is known.
            mTaskCol = new MTaskDataCollection();
            mTaskColNeedsRefreshing = true;
        } // JobProcessControllerBase


        // -----------------------------------------------------------------
        // The constructor the jobmanager uses.
        // -----------------------------------------------------------------
        public JobProcessControllerBase() {

            // Runs first so the RHS action map exists before any form can be shown.
            InitialiseKeyHandlers();

            translator = TranslatorFactory.ForName(Name);
            additionalInformationHeader = translator.Text("AdditionalInfoHeader");
            configurationLoader = new ConfigurationLoader(Name);

            // Takes the current to-do count as the baseline before subscribing, so the first event
            // only reacts to a real change in that count. Dispose removes the subscription so the
            // app-wide helper stops calling into a disposed controller.
            jobsToDo = AppWide.JobStatusHelper.CurrentStats.ToDoJobs;
            AppWide.JobStatusHelper.StatusChanged += StatusChanged;

            // The delegate defers reading JobInfo, which is still null when the constructor runs.
            Func<IJobInfo> jobInfo = () => this.JobInfo;
            this.JobSigneeData = new Evvinia.CEApp.Processes.SignatureCapture.JobSigneeData(jobInfo);

        } // JobProcessControllerBase

        /// <summary>
        /// Internal task ids whose additional information the user has seen, kept for the task list
        /// through ITaskListProcessObserver.
        /// </summary>
        readonly Set<string> viewedAdditionalTaskInfo = new Set<string>();

        /// <summary>
        /// Unsubscribes first so no status callback can arrive mid-teardown. It then puts back any
        /// radio profile changed for the job and disposes the lazily created collections before the
        /// base cleanup.
        /// </summary>
        public override void Dispose() {
            AppWide.JobStatusHelper.StatusChanged -= StatusChanged;
            if (menuItemDefinitions != null) {
                menuItemDefinitions.Clear();
            }
            RestoreRadioProfile();
            if (transferTypesCol != null) {
                transferTypesCol.Dispose();
            }
            if (mTaskCol != null) {
                mTaskCol.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// Compares the new to-do count with the stored one. When it differs, it looks the current
        /// job up in the app-wide list. The reload happens only if the job is neither running
        /// (HasStatus) nor paused, its record differs, and no lock screen is active. Example:
        /// stored 5, event reports 4, record changed, job Acknowledged: JobData is reloaded, the
        /// visible form is re-entered, and the stored count becomes 4. If the job is not in the
        /// list, the count is left unchanged.
        /// </summary>
        private void StatusChanged(AppWide.JobsStatusChangedArgs args) {
            var jobStatus = args.JobsStatus;
            if (jobsToDo != jobStatus.ToDoJobs) {
                // something has changed with the job statistics - it may contain a new version of the current job, so check this now
                UJobDataCollection jobsList = AppWide.JobStatusHelper.JobData;
                UJobData newJobData = jobsList.FindByPrimaryKey(JobData.InternalJobID);
                if (newJobData != null) {
                    // Computed from the record held before any reload, so the running-job check
                    // reflects what the user is working on now.
                    UJobData.AcceptanceState statusNow = JobData.CalculateAcceptanceState();
                    if (statusNow != UJobData.AcceptanceState.HasStatus && statusNow != UJobData.AcceptanceState.Paused) {
                        // current task is not in the middle of running the user doesn't need to make any choices of their own any more
                        // so we can just go to the relevant screen if the job highlighted has changed
                        if (!newJobData.RecordsAreTheSame(JobData) && !AppWide.AutoLockProcess.LockScreenActive) {
                            // update the job record ready for reload on the screen
                            SetupJobData(newJobData);
                            // Re-navigation is skipped while a message box is displayed or the
                            // form is no longer active. The reloaded data then shows the next time
                            // the form loads.
                            if (lastShownJobProcessForm != null && AppGlobals.IsActiveForm(lastShownJobProcessForm) && !AppWide.AutoLockProcess.LockScreenActive && !MessageBoxMN.CurrentlyDisplayed) {
                                // navigate to the same screen as the current screen so it picks up the new data
                                lastShownJobProcessForm.Navigate(new WorkflowResults(ProcessResults.Success, lastShownJobProcessForm.ThisBranch));
                            }
                        }
                    }

                    // update the last known count
                    jobsToDo = jobStatus.ToDoJobs;
                }
            }
        }

        /// <summary>
        /// Order matters: the routing table needs JobData, and the display must exist before
        /// ProcessFlow shows the first form, because ConfigureProcessForm reads its rows.
        /// </summary>
        public void Run() {
            SetupProcessFlow();
            display = new JobSummaryDisplay(JobInfo);
            additionalInformation = display.AdditionalJobInformation;

            ProcessFlow();
        } // Run

        #endregion ctor

        #region Process flow

        /// <summary>
        /// Builds the routing table once per Run. Optional routes (transfer, ETA, reject) are added
        /// only when the matching setting or rejection state holds at this moment. NEXT and
        /// PREVIOUS form a loop over the three main screens: summary, NEXT, task list, NEXT,
        /// additional data, NEXT, summary (or the reject prompt when rejection is possible), with
        /// PREVIOUS running the other way.
        /// </summary>
        protected void SetupProcessFlow() {
            // which screens actually appear depends upon configuration settings
            showAddInfoAuto = configurationLoader.BoolConfigValue("ShowAddInfoOnArrival", false);

            // allowing reject if the job is in AcceptanceRequired state at the start
            canRejectJob = JobData.JobAcceptRequired == "?" && string.IsNullOrEmpty(JobData.JobAcceptAnswer);
            //Reject multiple jobs upon Reject.
            allowAcceptRejectAsMultiple = configurationLoader.BoolConfigValue("AllowAcceptRejectAsMultiple");
            List<WorkBranch> branches = new List<WorkBranch>();

            // With rejection possible, stepping back from the summary passes through the backward
            // reject prompt instead of going straight to additional data.
            Type backDestination = canRejectJob ? typeof(CanShowJobRejectFormBack) : typeof(AdditionalDataForm);

            WorkBranch jobSummaryPath = WorkBranch.Inst<JobSummaryForm>()
                .When(WorkflowResult_IDs.NEXT).Go<TaskListForm>()
                .When(WorkflowResult_IDs.PREVIOUS).Go(backDestination)
                .When(WorkflowResult_IDs.ADDITIONAL_INFO).Go<AdditionalDataForm>()
                .When(WorkflowResult_IDs.JOB_SUMMARY).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>()
                .When(AutoStartResult).Go<AutoStartTaskOrTaskList>()
                .When(WorkflowResult_IDs.FAIL_JOB).Go<FailWholeJobReasonProcess>()
                .When(WorkflowResult_IDs.ADD_INFO_VIEW).Go<AdditionalInformationForm>()
                .When(ReturnResult).Go<PauseJobProcess>()
                .When(WorkflowResult_IDs.SATNAV_LAUNCH).Go<LaunchSatNavProcess>();
            // When calls made after the fluent chain add routes to the same branch object, so
            // these routes exist only when the setting is on.
            if (configurationLoader.BoolConfigValue("AllowTransferRequest")) {
                jobSummaryPath.When(WorkflowResult_IDs.TRANSFER_REQ).Go<TransferRequestForm>();
            }
            if (canRejectJob) {
                jobSummaryPath.When(WorkflowResult_IDs.REJECT_JOB_FORWARD).Go<CanShowJobRejectFormFwd>();
            }
            if (configurationLoader.BoolConfigValue("AllowETAUpdate")) {
                jobSummaryPath.When(WorkflowResult_IDs.ETA_UPDATE).Go<ETAUpdate>();
            }
            branches.Add(jobSummaryPath);

            // Forward and backward reject prompts have the same routes. The two types exist so
            // that the summary's PREVIOUS and the additional data's NEXT each pass through a
            // prompt.
            WorkBranch jobSummaryReject = WorkBranch.Inst<CanShowJobRejectFormFwd>()
                .When(WorkflowResult_IDs.JOB_REJECT).Go<RejectJobForm>()
                .When(WorkflowResult_IDs.NEXT).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.PREVIOUS).Go<AdditionalDataForm>();
            branches.Add(jobSummaryReject);

            WorkBranch jobSummaryRejectBack = WorkBranch.Inst<CanShowJobRejectFormBack>()
                .When(WorkflowResult_IDs.JOB_REJECT).Go<RejectJobForm>()
                .When(WorkflowResult_IDs.NEXT).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.PREVIOUS).Go<AdditionalDataForm>();
            branches.Add(jobSummaryRejectBack);

            // REJECT_JOB_BAD routes back to RejectJobForm itself, which is where JobRejectProcess
            // sends the user when no status was chosen. ReturnResult ends the flow after a
            // completed rejection.
            WorkBranch jobReject = WorkBranch.Inst<RejectJobForm>()
                .When(WorkflowResult_IDs.NEXT).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.PREVIOUS).Go<AdditionalDataForm>()
                // we launch one of these screens to handle a job progress action - no difference in the results of each
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>()
                .When(WorkflowResult_IDs.JOB_SUMMARY).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.ADDITIONAL_INFO).Go<AdditionalDataForm>()
                .When(ReturnResult).Go<JobProcessPostProcess>()
                .When(WorkflowResult_IDs.REJECT_JOB_BAD).Go<RejectJobForm>();

            if (configurationLoader.BoolConfigValue("AllowTransferRequest")) {
                jobReject.When(WorkflowResult_IDs.TRANSFER_REQ).Go<TransferRequestForm>();
            }
            if (configurationLoader.BoolConfigValue("AllowETAUpdate")) {
                jobReject.When(WorkflowResult_IDs.ETA_UPDATE).Go<ETAUpdate>();
            }
            branches.Add(jobReject);

            // NEXT here goes to additional data, and TASK_LIST_DONE leads into job-completion
            // processing.
            WorkBranch taskList = WorkBranch.Inst<TaskListForm>()
                .When(WorkflowResult_IDs.NEXT).Go<AdditionalDataForm>()
                .When(WorkflowResult_IDs.PREVIOUS).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.JOB_SUMMARY).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.ADDITIONAL_INFO).Go<AdditionalDataForm>()
                .When(WorkflowResult_IDs.TASK_LIST_DONE).Go<AllTasksCompletedProcess>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>()
                .When(AutoStartResult).Go<AutoStartTaskOrTaskList>()
                .When(WorkflowResult_IDs.TASK_SELECTED).Go<TaskSelected>()
                .When(WorkflowResult_IDs.ADD_INFO_VIEW).Go<AdditionalInformationForm>()
                .When(WorkflowResult_IDs.FAIL_JOB).Go<FailWholeJobReasonProcess>();

            if (canRejectJob) {
                taskList.When(WorkflowResult_IDs.REJECT_JOB_FORWARD).Go<CanShowJobRejectFormFwd>();
            }
            if (configurationLoader.BoolConfigValue("AllowTransferRequest")) {
                taskList.When(WorkflowResult_IDs.TRANSFER_REQ).Go<TransferRequestForm>();
            }
            if (configurationLoader.BoolConfigValue("AllowETAUpdate")) {
                taskList.When(WorkflowResult_IDs.ETA_UPDATE).Go<ETAUpdate>();
            }
            branches.Add(taskList);

            // Mirrors backDestination, so the forward loop also passes through the reject prompt
            // while rejection is possible.
            Type forwardDestination = canRejectJob ? typeof(CanShowJobRejectFormFwd) : typeof(JobSummaryForm);

            WorkBranch additionalData = WorkBranch.Inst<AdditionalDataForm>()
                .When(WorkflowResult_IDs.NEXT).Go(forwardDestination)
                .When(WorkflowResult_IDs.PREVIOUS).Go<TaskListForm>()
                .When(WorkflowResult_IDs.ADDITIONAL_INFO).Go<AdditionalDataForm>()
                .When(WorkflowResult_IDs.JOB_SUMMARY).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>()
                .When(AutoStartResult).Go<AutoStartTaskOrTaskList>()
                .When(WorkflowResult_IDs.ADD_INFO_VIEW).Go<AdditionalInformationForm>();
            if (configurationLoader.BoolConfigValue("AllowTransferRequest")) {
                additionalData.When(WorkflowResult_IDs.TRANSFER_REQ).Go<TransferRequestForm>();
            }
            if (canRejectJob) {
                additionalData.When(WorkflowResult_IDs.REJECT_JOB_FORWARD).Go<CanShowJobRejectFormFwd>();
            }
            if (configurationLoader.BoolConfigValue("AllowETAUpdate")) {
                additionalData.When(WorkflowResult_IDs.ETA_UPDATE).Go<ETAUpdate>();
            }
            branches.Add(additionalData);

            // move into either the selected task or the task list
            WorkBranch forwardOnlyJobSummaryOrTaskList = WorkBranch.Inst<AutoStartTaskOrTaskList>()
                .When(WorkflowResult_IDs.TASK_SELECTED).Go<TaskSelected>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>();
            branches.Add(forwardOnlyJobSummaryOrTaskList);

            // handle the users selection of the task from the list - either additional info or prepare for tasks
            WorkBranch postTaskListSelection = WorkBranch.Inst<TaskSelected>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>()
                .When(TaskInfoResult).Go<AdditionalTaskInfo>()
                .When(StartTaskResult).Go<PrepareForTasks>()
            ;
            branches.Add(postTaskListSelection);

            // move out from the task info detailview - but on to the same place as the path from the TaskSelection
            WorkBranch additionalTaskData = WorkBranch.Inst<AdditionalTaskInfo>()
                .When(ReturnResult).Go<TaskListForm>()
                .When(StartTaskResult).Go<PrepareForTasks>()
            ;
            branches.Add(additionalTaskData);

            // we have moved into individual task processing (for one task that we want to actually start), having done any prep checks
            WorkBranch prepare = WorkBranch.Inst<PrepareForTasks>()
                .When(StartTaskResult).Go<StartTask>() // all the checks are in place
                .When(WorkflowResult_IDs.SAVE_JOB).Go<JobProcessPostProcess>()
            ;
            branches.Add(prepare);

            // A single unconditional successor: every started task continues into AfterTasks.
            WorkBranch startTask = WorkBranch.Inst<StartTask>()
                .Next<AfterTasks>();
            branches.Add(startTask);

            WorkBranch afterTasks = WorkBranch.Inst<AfterTasks>()
                .When(WorkflowResult_IDs.TASK_LIST_DONE).Go<AllTasksCompletedProcess>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>();
            branches.Add(afterTasks);

            // FAIL WHOLE JOB process - reason selection, status selection, optional job done
            WorkBranch failJob = WorkBranch.Inst<FailWholeJobReasonProcess>()
                .When(ReturnResult).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.SAVE_JOB).Go<JobProcessPostProcess>()
                .When(WorkflowResult_IDs.SYNC).Go<JobProcessPostProcessSave>();
            branches.Add(failJob);
            // This and the saving variant have no outgoing routes, so reaching either ends the
            // flow.
            WorkBranch jobDone = WorkBranch.Inst<JobProcessPostProcess>();
            branches.Add(jobDone);

            WorkBranch jobDoneSync = WorkBranch.Inst<JobProcessPostProcessSave>();
            branches.Add(jobDoneSync);

            // transfer request form - moves to a selection screen
            WorkBranch transferRequest = WorkBranch.Inst<TransferRequestForm>()
                .When(ReturnResult).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.TRANSFER_SELECT).Go<CategorySelectionProcess>();
            branches.Add(transferRequest);
            WorkBranch transferRequestSelection = WorkBranch.Inst<CategorySelectionProcess>()
                .When(ReturnResult).Go<TransferRequestForm>()
                .When(WorkflowResult_IDs.TRANSFER_SELECT).Go<CategorySelectionProcess>()
                .When(WorkflowResult_IDs.JOB_SUMMARY).Go<JobSummaryForm>();
            branches.Add(transferRequestSelection);

            // pathway for acknowledge from info screen
            WorkBranch ackAdditionalInfo = WorkBranch.Inst<AdditionalInformationForm>()
                .When(ReturnResult).Go<JobSummaryForm>()
                .When(AutoStartResult).Go<AutoStartTaskOrTaskList>();
            branches.Add(ackAdditionalInfo);

            // pathway for ETA update
            WorkBranch etaUpdate = WorkBranch.Inst<ETAUpdate>()
                .When(ReturnResult).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.ETA_UPDATE_STATUS).Go<ETAChangeProcess>();
            branches.Add(etaUpdate);
            WorkBranch etaUpdateSelection = WorkBranch.Inst<ETAChangeProcess>()
                .When(ReturnResult).Go<JobSummaryForm>()
                .When(WorkflowResult_IDs.ETA_UPDATE_STATUS).Go<ETAChangeProcess>();
            branches.Add(etaUpdateSelection);

            // pathway for Launch SatNav
            WorkBranch launchSatNav = WorkBranch.Inst<LaunchSatNavProcess>()
                .When(ReturnResult).Go<JobSummaryForm>();
            branches.Add(launchSatNav);
            // pathway for Pause Job
            WorkBranch pauseJobEtc = WorkBranch.Inst<PauseJobProcess>()
                .When(ReturnResult).Go<JobProcessPostProcess>();
            branches.Add(pauseJobEtc);


            // handles job-completion processing
            WorkBranch allDone = WorkBranch.Inst<AllTasksCompletedProcess>()
                .When(ReturnResult).Go<JobProcessPostProcess>()
                .When(WorkflowResult_IDs.TASK_LIST).Go<TaskListForm>()
                .When(WorkflowResult_IDs.SHOW_COD_NARRATIVE).Go<SetupSyncJobSet>();
            branches.Add(allDone);

            WorkBranch smA = WorkBranch.Inst<SetupSyncJobSet>()
               .Next<SynchronisationForm>();

            WorkBranch smB = WorkBranch.Inst<SynchronisationForm>();

            branches.Add(smA);
            branches.Add(smB);

            // Registered in the order built. Each branch is keyed by its starting form or process
            // type.
            flowControl = new WorkBranches();
            foreach (WorkBranch wb in branches) {
                flowControl.Add(wb);
            }

        } // SetupProcessFlow



        #endregion Process flow

        #region Main menu 

        /// <summary>
        /// Runs each time a job form loads (through Loading). It works out the job's editability,
        /// builds the left-hand menu and the RHS item for that form type, and fills the form's
        /// data. The entry for the current screen gets a null handler because the user is already
        /// there. AddMenuIfConfig entries appear only when their setting is on, and the computed
        /// flag decides whether they are enabled.
        /// </summary>
        void ConfigureProcessForm(JobProcessForm taskProcessForm) {

            // Cleared before the null check, so a null form still leaves no stale entries.
            if (menuItemDefinitions != null) {
                menuItemDefinitions.Clear();
            }
            if (taskProcessForm == null) {
                return;
            }

            bool isEditable;
            UJobData.AcceptanceState jobStateNow;
            bool arriveEnabled, fail_editable;
            lastShownJobProcessForm = taskProcessForm;
            // True when any visible task-status code for this job type has the FAIL behaviour. It
            // is combined with arrival to allow failing a single task.
            bool anyTaskAllowsFail = CodesLoader.Categories(ApplicableFunctions.TaskStatus, JobData.JobType)
                .Exists(cat =>
                    cat.Codes.Exists(code => code.ShowInList && code.HasBehaviour("FAIL")));

            // Once every task has a done or permanent status, all editing, arrival and failing
            // options are disabled.
            if (AllTasksHavePermDoneStatus()) {
                // not editable once the job is completed
                isEditable = false;
                arriveEnabled = false;
                fail_editable = false;
            } else {
                jobStateNow = JobInfo.CalculateAcceptanceState();
                // Only AcknowledgementRequired and Acknowledged count as editable. Example:
                // Acknowledged but not arrived gives isEditable true and arriveEnabled false, so
                // failWholeTaskAllowed is false whatever the codes allow.
                isEditable = jobStateNow == UJobData.AcceptanceState.AcknowledgementRequired || jobStateNow == UJobData.AcceptanceState.Acknowledged;
                arriveEnabled = JobAPI.ArrivedAtJob;
                // Failing the whole job is also offered for a paused job, but only if
                // CanJobBeFailed finds both a failure job status and no task that blocks it.
                fail_editable = (isEditable || jobStateNow == UJobData.AcceptanceState.Paused) && CanJobBeFailed();
            }

            failWholeTaskAllowed = arriveEnabled && anyTaskAllowsFail;

            // Transfers are offered only while editable and before the job is marked started
            // ("Y").
            bool allowTransfers = isEditable && JobData.JobStarted != "Y";

            // set the local menu and right hand side menu for the current form
            menuItemDefinitions = new List<MenuItemDefinition>();

            MenuItemDefinition rhs = null;
            if (taskProcessForm is JobSummaryForm) {
                AddMenuIfConfig("menuUpdateETA", isEditable, UpdateETAHandler, "AllowETAUpdate");
                AddMenuIfConfig("menuRequestTransfer", allowTransfers, RequestTransferHandler, "AllowTransferRequest");
                AddMenu("menuJobSummary", null);         // job summary is the 'current' menu item, so has a null handler because we are already there
                AddMenu("menuTaskList", TaskListHandler);
                AddMenu("menuAdditionalInfo", AdditionalDataHandler);
                if (canRejectJob) {
                    AddMenu("menuRejectJob", RejectWholeJobHandler);
                }

                AddMenu("menuFailWholeJob", fail_editable, FailWholeJobHandler);
                rhs = CreateRhsMenuItem(true);

                JobSummaryForm jobSummaryForm = taskProcessForm as JobSummaryForm;
                jobSummaryForm.ThisBranch = WorkflowResult_IDs.JOB_SUMMARY;
                jobSummaryForm.DataCollection = display.JobSummaryRows;
            } else if (taskProcessForm is TaskListForm) {
                AddMenuIfConfig("menuUpdateETA", isEditable, UpdateETAHandler, "AllowETAUpdate");
                AddMenuIfConfig("menuRequestTransfer", allowTransfers, RequestTransferHandler, "AllowTransferRequest");
                AddMenu("menuJobSummary", JobSummaryHandler);
                AddMenu("menuTaskList", null); // task list is the 'current' menu item
                AddMenu("menuAdditionalInfo", AdditionalDataHandler);

                if (canRejectJob) {
                    AddMenu("menuRejectJob", RejectWholeJobHandler);
                }
                if (failWholeTaskAllowed) {
                    AddMenu("menuFailWholeTask", failWholeTaskAllowed, FailWholeTaskHandler);
                }

                AddMenu("menuFailWholeJob", fail_editable, FailWholeJobHandler);

                rhs = CreateRhsMenuItem(false);

                TaskListForm taskListForm = taskProcessForm as TaskListForm;
                taskListForm.JobType = JobData.JobType;
                taskListForm.AllowFailWholeTask = failWholeTaskAllowed;
                taskListForm.ThisBranch = WorkflowResult_IDs.TASK_LIST;

                // Flags the task collection so the list shows fresh statuses the next time it is
                // read.
                RefreshTaskList();
                // Opening the task list of a paused job resumes it: radios are set up again and
                // the pause span is closed before the user continues.
                if (JobAPI.IsJobPaused()) {
                    DisableRadioAsRequired();

                    JobAPI.SetJobAsResumed();
                    EventRecording.End(Span.JobPause, this, EventData.Empty, JobAPI.GetContext());
                }
            } else if (taskProcessForm is AdditionalDataForm) {
                AddMenuIfConfig("menuUpdateETA", isEditable, UpdateETAHandler, "AllowETAUpdate");
                AddMenuIfConfig("menuRequestTransfer", allowTransfers, RequestTransferHandler, "AllowTransferRequest");
                AddMenu("menuJobSummary", JobSummaryHandler);
                AddMenu("menuTaskList", TaskListHandler);
                AddMenu("menuAdditionalInfo", null);
                if (canRejectJob) {
                    AddMenu("menuRejectJob", RejectWholeJobHandler);
                }
                rhs = CreateRhsMenuItem(false);

                AdditionalDataForm additional = taskProcessForm as AdditionalDataForm;
                additional.ThisBranch = WorkflowResult_IDs.ADDITIONAL_INFO;
                // Marks the additional data as seen, so arrival no longer auto-shows the
                // information screen.
                HasAdditionalDataViewed = true;
            } else if (taskProcessForm is RejectJobForm) {
                AddMenuIfConfig("menuUpdateETA", isEditable, UpdateETAHandler, "AllowETAUpdate");
                // Here the transfer entry is enabled on isEditable alone, without the job-started
                // condition used on the other screens.
                AddMenuIfConfig("menuRequestTransfer", isEditable, RequestTransferHandler, "AllowTransferRequest");
                AddMenu("menuJobSummary", JobSummaryHandler);
                AddMenu("menuTaskList", TaskListHandler);
                AddMenu("menuAdditionalInfo", AdditionalDataHandler);

                RejectJobForm rejectForm = (RejectJobForm)taskProcessForm;
                rejectForm.DataCollection = display.RejectJobRows;
                rejectForm.ThisBranch = WorkflowResult_IDs.REJECT_JOB_FORWARD;
                // The RHS reject item stays enabled until the accept answer is "Y".
                rhs = new MenuItemDefinition(translator.Text("menuReject"), JobData.JobAcceptAnswer != "Y", RhsMenuHandler);
            } else if (taskProcessForm is TransferRequestForm) {
                // The RHS item is disabled here. Sending relies on the Enter key handler added
                // below instead.
                rhs = new MenuItemDefinition(taskProcessForm.Translator.Text("menuSend"), false, RhsMenuHandler);
                TransferRequestForm transferRequestForm = taskProcessForm as TransferRequestForm;
                transferRequestForm.TransferTypeCol = TransferTypesCollection;
                transferRequestForm.JobNumber = JobInfo.DisplayedJobID;
                taskProcessForm.AddKeyHandler(RhsTransferKeyHandler);
            } else if (taskProcessForm is ETAUpdate) {
                rhs = new MenuItemDefinition(taskProcessForm.Translator.Text("menuETAUpdate"), true, RhsMenuHandler);
                ETAUpdate etaUpdate = taskProcessForm as ETAUpdate;
                etaUpdate.JobNumber = JobData.DisplayedJobID;
                etaUpdate.CurrentETATime = JobInfo.DisplayedETADate;
                etaUpdate.SaturdayAsWorkday = this.configurationLoader.BoolConfigValue("SaturdayAsWorkDay");
                etaUpdate.SundayAsWorkday = this.configurationLoader.BoolConfigValue("SundayAsWorkDay");
                taskProcessForm.AddKeyHandler(RhsETAKeyHandler);
            } else if (taskProcessForm is AdditionalTaskInfo) {
                rhs = new MenuItemDefinition(translator.Text("menuContinue"), true, RhsMenuHandler);
                AdditionalTaskInfo addInfo = taskProcessForm as AdditionalTaskInfo;
                addInfo.DataCollection = display.TaskInfo(taskToRun);
                // The delegate ignores which key was pressed and navigates with StartTaskResult
                // every time it is called.
                taskProcessForm.AddKeyHandler(delegate (Keys s, SoftKeyExtEventArgs a) { taskProcessForm.Navigate(new WorkflowResults(ProcessResults.Success, StartTaskResult)); });
            } else if (taskProcessForm is AdditionalInformationForm) {
                rhs = new MenuItemDefinition(translator.Text("menuContinue"), true, RhsMenuHandler);
            }

            // Set before the menus are attached, so handlers fired from the form can reach this
            // controller.
            taskProcessForm.JobController = this;

            foreach (MenuItemDefinition md in menuItemDefinitions) {
                taskProcessForm.AddMenu(md);
            }

            if (rhs != null) {
                taskProcessForm.AddRhsMenu(rhs);
            }

        } // ConfigureProcessForm

        /// <summary>
        /// Requires both conditions. At least one visible job-status code for the job type must
        /// have a failure behaviour. Every task must either be marked as not blocking a job
        /// failure, have no resolvable status, or have a status without permanent behaviour. An
        /// empty task list passes the second check, because All is true for no elements.
        /// </summary>
        private bool CanJobBeFailed() {
            bool canJobBeFailed = CodesLoader.Categories(ApplicableFunctions.JobStatus, JobData.JobType)
                .Exists(cat =>
                    cat.Codes.Exists(code => code.ShowInList && code.HasAnyBehaviour(Code.CommonBehaviour.FailureBehaviours)));

            bool taskCanBeFailed = this.MTaskCollection.All(task => {
                if (task.TaskTypeEntity.DoesntBlockFailJob) {
                    return true;
                }
                Code status = CodesLoader.Code(task.CurrentTaskStatus, ApplicableFunctions.TaskStatus);
                return status == null || !status.HasAnyBehaviour(Code.CommonBehaviour.PermanentBehaviours);
            });

            return canJobBeFailed && taskCanBeFailed;
        }

        /// <summary>
        /// Create the menu item for the rhs. 
        /// </summary>
        /// <param name="canContinue"></param>
        /// <returns></returns>
        private MenuItemDefinition CreateRhsMenuItem(bool canContinue) {
            ITranslator JbST = TranslatorFactory.ForName("JobSummary");
            string stateText = string.Empty;

            bool enabled = true;
            if (JobAPI.IsJobComplete) {
                if (!JobAPI.JobRetrying && JobData.HasDoneorPermFailCapturedJobStatus) {
                    stateText = JbST.Text("menuReview");
                } else {
                    stateText = JbST.Text("menuRetry");
                }
            } else if (JobAPI.IsJobPaused()) {
                stateText = JbST.Text("menuResume");
            } else if (JobAPI.ArrivedAtJob) {
                bool alldone = AllTasksHaveStatus();
                if (alldone || !canContinue) {
                    stateText = JbST.Text("menuDone");
                    enabled = alldone;
                } else {
                    stateText = JbST.Text("menuContinue");
                }
            } else {
                switch (JobInfo.CalculateAcceptanceState()) {
                    case UJobData.AcceptanceState.Acknowledged:
                        // The job's own setting decides whether arrival is shown as Start or
                        // Arrived. Both lead to the same arrival handling.
                        stateText = JobAPI.UseStartInsteadOfArrived ? JbST.Text("menuStart") : JbST.Text("menuArrived");
                        break;

                    case UJobData.AcceptanceState.HasStatus:
                        stateText = JbST.Text("menuDone");
                        // HasStatus shows Done but disables it once every task is already
                        // permanently done.
                        enabled = !AllTasksHavePermDoneStatus();
                        break;

                    case UJobData.AcceptanceState.AcceptanceRequired:
                    case UJobData.AcceptanceState.AcknowledgementRequired:
                        stateText = JbST.Text("menuAccept");
                        break;

                    case UJobData.AcceptanceState.Declined:
                        stateText = JbST.Text("menuDeclined");
                        enabled = false;
                        break;

                    case UJobData.AcceptanceState.Pending:
                        stateText = JbST.Text("menuPending");
                        enabled = false;
                        break;
                }
            }

            return new MenuItemDefinition(stateText, enabled, RhsMenuHandler);
        } // CreateRhsMenuItem

        private void AddMenu(string menuText, EventHandler handler) {
            AddMenu(menuText, true, handler);
        }

        private void AddMenu(string menuText, bool enabled, EventHandler handler) {
            menuItemDefinitions.Add(new MenuItemDefinition(menuText, enabled, handler));
        }

        /// <summary>
        /// The setting controls whether the entry appears at all. The enabled argument then decides
        /// whether it can be pressed.
        /// </summary>
        private void AddMenuIfConfig(string menuText, bool enabled, EventHandler handler, string configName) {
            if (configurationLoader.BoolConfigValue(configName)) {
                AddMenu(menuText, enabled, handler);
            }
        }

        /// <summary>
        /// Check if all task statuses have been set (there is at least one status applied tho its not necc. the 'done' status)
        /// </summary>
        /// <returns></returns>
        private bool AllTasksHaveStatus() {
            // Reading MTaskCollection may trigger a reload first. A task counts as having a status
            // when its status id resolves to a task-status code. An empty task list returns true.
            return this.MTaskCollection.All(task => CodesLoader.Code(task.CurrentTaskStatus, ApplicableFunctions.TaskStatus) != null);
        }

        /// <summary>
        /// Check if all tasks have a 'done' or 'permanent' status
        /// </summary>
        /// <returns></returns>
        private bool AllTasksHavePermDoneStatus() {
            // A status code must resolve and carry DONE or PERM behaviour. An empty task list
            // returns true, which ConfigureProcessForm treats as a completed job.
            return this.MTaskCollection.All(task => {
                Code status = CodesLoader.Code(task.CurrentTaskStatus, ApplicableFunctions.TaskStatus);
                return (status != null) && (status.HasAnyBehaviour("DONE", "PERM"));
            });
        }

        /// <summary>
        /// Filled only after a successful send, from the Enter key or the RHS item. The time is
        /// stored in UTC.
        /// </summary>
        public string RequestType { get; set; }
        public DateTime RequestDateTime { get; set; }

        /// <summary>
        /// Sends the transfer request on Enter and moves to the selection screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RhsTransferKeyHandler(Keys sender, EventArgs e) {
            SoftKeyExtEventArgs args = e as SoftKeyExtEventArgs;
            if (args != null) {
                TransferRequestForm form = args.Parent as TransferRequestForm;
                if (form != null) {
                    switch (sender) {
                        case Keys.Enter:
                            if (form.SendRequest()) {
                                RequestType = form.SelectedTransferType;
                                RequestDateTime = form.SelectedTransferTime.ToUniversalTime();
                                form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.TRANSFER_SELECT));
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Filled only after a successful ETA send. The value is kept as the form returned it,
        /// without the UTC conversion applied to the transfer time.
        /// </summary>
        public DateTime ETAChangeDateTime { get; set; }

        /// <summary>
        /// on user change ETA and move to the ETA status selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RhsETAKeyHandler(Keys sender, EventArgs e) {
            SoftKeyExtEventArgs args = e as SoftKeyExtEventArgs;
            if (args != null) {
                ETAUpdate form = args.Parent as ETAUpdate;
                switch (sender) {
                    case Keys.Enter:
                        if (form.SendETAChange()) {
                            ETAChangeDateTime = form.SelectedETATime;
                            form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.ETA_UPDATE_STATUS));
                        }
                        break;
                }
            }
        }
        #endregion Main menu 

        #region Key handlers
        /// <summary>
        /// The menu we create delivers call backs in a Dictonary based on the current AcceptanceState.
        /// </summary>
        private void InitialiseKeyHandlers() {
            this.localHandlers = new Dictionary<UJobData.AcceptanceState, RightHandMenuDelegate>();
            this.localHandlers.Add(UJobData.AcceptanceState.HasStatus, WorkWithJob);
            this.localHandlers.Add(UJobData.AcceptanceState.Paused, WorkWithJob);
            this.localHandlers.Add(UJobData.AcceptanceState.Acknowledged, WorkWithJob);
            this.localHandlers.Add(UJobData.AcceptanceState.AcceptanceRequired, JobAccept);
            this.localHandlers.Add(UJobData.AcceptanceState.AcknowledgementRequired, JobAccept);
            this.localHandlers.Add(UJobData.AcceptanceState.Pending, NoOp);
            this.localHandlers.Add(UJobData.AcceptanceState.Declined, NoOp);
            this.localHandlers.Add(UJobData.AcceptanceState.Lost, NoOp);
            this.localHandlers.Add(UJobData.AcceptanceState.Cancelled, NoOp);
        }

        #region non-task RHS menu handler processing

        /// <summary>
        /// Maps delegates with defined AcceptanceStates for those Delegates to perform Handling when 
        /// RHS Menu Item (Enter) Key is pressed.
        /// </summary>
        private MenuAction HandleNonTaskRhsEnterPressed(JobProcessForm processForm) {

            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            var acceptanceState = this.JobInfo.CalculateAcceptanceState();

            RightHandMenuDelegate action;
            if (!localHandlers.TryGetValue(acceptanceState, out action)) {
                action = NoOp;
            }
            MenuAction menuAction = action(processForm);

            if (menuAction == NoOpAction) {
                Cursor.Current = cursor;
            }
            return menuAction;
        }

        // delegate type used to basic return mechanism, where the processing is either immediate or
        // processed by navigating to another screen first (JobAccept)
        private delegate MenuAction RightHandMenuDelegate(JobProcessForm processForm);

        // this is used for unexpected job states...
        private static MenuAction NoOp(JobProcessForm processForm) {
            return NoOpAction;
        }

        /// <summary>
        /// Invokes the process which allows user to pick the rejection status code, then rejects the job
        /// </summary>
        private MenuAction JobRejectProcess() {
            StatusCodeSelectionProcess selectProcess = new StatusCodeSelectionProcess();
            IStatusSelectionProcessObserver observe = selectProcess;
            int workflow_id = WorkflowResult_IDs.REJECT_JOB_BAD;
            ITranslator tr = TranslatorFactory.ForName("JobReject");

            observe.ScreenTitle = tr.Translate("SelectionTitle", "Reject Job");
            observe.CategoryTitle = tr.Translate("CategoryTitle", "Select Status Category");
            observe.StatusTitle = tr.Translate("StatusTitle", "Select Status");
            observe.ApplicableStatusFunction = ApplicableFunctions.JobAccept;
            observe.ApplicableJobType = JobData.JobType;
            selectProcess.ProcessFlow();
            ProcessResults results = (ProcessResults)selectProcess.WorkFlowResult;

            if (results == ProcessResults.SuccessFinished) {
                Code statusCode = observe.SelectedStatus.StatusCode;
                workflow_id = ReturnResult;

                Cursor.Current = Cursors.WaitCursor;
                if (!allowAcceptRejectAsMultiple) {
                    JobAPI.RejectJob(statusCode);
                    JobAPI.SaveJob();
                } else // handle jobs that are side by side
                {
                    RejectAssociatedJobs(JobData, statusCode);
                }
                EventRecording.Instant(Instant.JobDataChanged, EventData.Empty, Context.Inferred);
            }

            return new MenuAction(workflow_id, false);
        } // JobRejectProcess

        /// <summary>
        /// Accepts the job and stays on the current screen to update its state.
        /// </summary>
        /// <param name="processForm"></param>
        /// <returns></returns>
        private MenuAction JobAccept(JobProcessForm processForm) {
            Code acceptCode = CodesLoader.Categories(ApplicableFunctions.JobAccept, JobData.JobType)
                .Code(DefaultCodes.Accept);
            if (acceptCode == null) {
                Log.ErrorFormat("No Accept code found for {0}", JobData.JobType);
                UserErrorMessage.SimpleConfirmFormSettings noAcceptCode = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.ErrorRecordingChanges);
                MessagePanel.Show(noAcceptCode);
                return NoOpAction;
            }

            if (!allowAcceptRejectAsMultiple) {
                JobAPI.AcceptJob(acceptCode);
                JobAPI.SaveJob();
            } else {
                AcceptAssociatedJobs(JobData, acceptCode);
            }
            canRejectJob = false; // cant reject now we have accepted

            EventRecording.Instant(Instant.JobDataChanged, EventData.Empty, Context.Inferred);

            return new MenuAction(processForm.ThisBranch, false); // stays on the same screen to update state
        } // JobAccept

        /// <summary>
        /// Resumes a paused job, records the arrival (after the prerequisite checks) or starts a retry of a completed job.
        /// </summary>
        /// <returns></returns>
        private MenuAction ArriveContinueOrRetry() {
            if (JobAPI.IsJobPaused()) {
                JobAPI.SetJobAsResumed();
                EventRecording.End(Span.JobPause, this, EventData.Empty, JobAPI.GetContext());
                JobAPI.SaveJob();
            }

            if (!JobAPI.ArrivedAtJob) {
                // deal with the prerequisite checks here
                bool prereqMet = CheckJobPrerequisites();
                if (!prereqMet) {
                    return NoOpAction;
                }
                this.JobAPI.ArrivedAtJob = true;
                JobAPI.SaveJob();
            }

            bool isJobComplete = JobAPI.IsJobComplete;
            if (isJobComplete) {
                JobAPI.JobRetrying = true;
                RefreshTaskList();
            }

            DisableRadioAsRequired();

            // check for additional information
            if (showAddInfoAuto && this.display != null && this.display.AdditionalJobInformation != null && !display.AdditionalJobInformation.IsEmpty && !HasAdditionalDataViewed) {
                return new MenuAction(WorkflowResult_IDs.ADD_INFO_VIEW, false);
            } else {
                return new MenuAction(AutoStartResult, false);
            }
        } // ArriveContinueOrRetry

        /// <summary>
        /// Check what we need to do from the rule set.
        /// </summary>
        /// <returns></returns>
        private bool CheckJobPrerequisites() {
            string notMetString;
            bool prereqsAreMet = this.jobArrivedPrerequisites.HavePrerequisitesBeenMet(JobData, AppWide.JobStatusHelper.JobData, out notMetString);

            if (!prereqsAreMet) {
                var messageID = JobAPI.UseStartInsteadOfArrived ? UserErrorMessages.JobStartPrerequisites : UserErrorMessages.JobArrivedPrerequisites;
                UserErrorMessage.SimpleConfirmFormSettings setting = UserErrorMessage.GetSimpleConfirmFormSettings(messageID);
                MessagePanel.Show(setting.ConfirmUIType, string.Format(setting.ConfirmText, notMetString), setting.DefaultResult, setting.MenuItems);
            }

            return prereqsAreMet;
        } // CheckJobPrerequisites

        /// <summary>
        /// Based on the job state and the status of the tasks, review, complete or continue the job.
        /// </summary>
        /// <param name="processForm"></param>
        /// <returns></returns>
        private MenuAction WorkWithJob(JobProcessForm processForm) {
            if (JobAPI.IsJobComplete) {
                // A job that is complete may be being reviewed. Retry button will take user back to the task list
                if (!JobAPI.JobRetrying && JobData.HasDoneorPermFailCapturedJobStatus) {
                    //RHS menu selection may have occured when the form is not a TaskListForm. 
                    TaskListForm tl = processForm as TaskListForm;
                    if (tl != null) {
                        TaskToRun = tl.CurrentTaskRecord;
                        return new MenuAction(WorkflowResult_IDs.TASK_SELECTED, false);
                    } else {
                        // go back to the tasklist to be able to review actions
                        return new MenuAction(WorkflowResult_IDs.TASK_LIST, false);
                    }
                }
            } else if (!JobAPI.IsJobPaused()) {
                if (AllTasksHaveStatus() && JobAPI.ArrivedAtJob) {
                    return JobDone();
                }
            }

            return ArriveContinueOrRetry();
        }

        /// <summary>
        /// Runs on arrival, on retry and when a paused job's task list opens. It refreshes the
        /// global sync-pause flag from configuration on every call.
        /// </summary>
        private void DisableRadioAsRequired() {
            AppGlobals.PauseSyncDuringJob = this.configurationLoader.BoolConfigValue("PauseSyncDuringJob", false);

            // Kill Radios if needed. 
            bool diableRadios = this.configurationLoader.BoolConfigValue("FlightModeDuringJob", false);
            if (diableRadios) {
                // The profile is captured only on the first switch, so repeated calls keep the one
                // from before the job, not flight mode itself.
                if (this.profileToRestore == null) {
                    this.profileToRestore = RadioManager.GetCurrentProfile();
                }
                RadioManager.SetCurrentProfile(RadioManager.RadioProfile.FlightMode);
            } else {
                // With the setting off, any saved profile is dropped, so RestoreRadioProfile will
                // not change the radios later.
                this.profileToRestore = null;
            }
        }

        /// <summary>
        /// Puts back the saved profile once and clears it, so later calls from JobDone, PostProcess
        /// or Dispose do nothing.
        /// </summary>
        private void RestoreRadioProfile() {
            if (this.profileToRestore != null) {
                RadioManager.SetCurrentProfile((RadioManager.RadioProfile)this.profileToRestore);
                this.profileToRestore = null;
            }
        }

        private void StartSync() {
            // kick off a background sync queue to clear out any backlog
            IM2SyncManager.StartSyncQueue();
        }

        #endregion non-task RHS menu handler processing

        #region Startup Menu handlers

        /// <summary>
        /// Next handler in the new menu system.
        /// </summary>
        /// <returns></returns>
        public virtual WorkflowResults Next() {
            return new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.NEXT);
        }

        /// <summary>
        /// Handle Previous / Back button
        /// </summary>
        public virtual WorkflowResults Previous() {

            return new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.PREVIOUS);
        }

        /// <summary>
        /// The RHS button is used for accept, arrive/start, continue, done etc. depending on the current form and job state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RhsMenuHandler(object sender, EventArgs e) {
            MenuAction act;

            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                if (extArgs.Parent is RejectJobForm) {
                    act = JobRejectProcess();
                } else if (extArgs.Parent is AdditionalTaskInfo) {
                    act = new MenuAction(StartTaskResult, false);
                } else if (extArgs.Parent is AdditionalInformationForm) {
                    act = new MenuAction(AutoStartResult, false);
                } else if (extArgs.Parent is ETAUpdate) {
                    ETAUpdate etaUpdate = extArgs.Parent as ETAUpdate;
                    if (etaUpdate.SendETAChange()) {
                        this.ETAChangeDateTime = etaUpdate.SelectedETATime;

                        act = new MenuAction(WorkflowResult_IDs.ETA_UPDATE_STATUS, false);
                    } else {
                        act = NoOpAction;
                    }
                } else if (extArgs.Parent is TransferRequestForm) {
                    TransferRequestForm transferForm = extArgs.Parent as TransferRequestForm;
                    if (transferForm.SendRequest()) {
                        this.RequestType = transferForm.SelectedTransferType;
                        this.RequestDateTime = transferForm.SelectedTransferTime.ToUniversalTime();

                        act = new MenuAction(WorkflowResult_IDs.TRANSFER_SELECT, false);
                    } else {
                        act = NoOpAction;
                    }
                } else {
                    // The direct cast expects any other sender of this item to be a
                    // JobProcessForm.
                    act = HandleNonTaskRhsEnterPressed((JobProcessForm)extArgs.Parent);
                }

                if (act.SaveJobRequired) {
                    JobAPI.SaveJob();
                }

                if (act.WorkFlowBranch > 0) {
                    var form = extArgs.Parent as JobProcessForm;
                    form.Navigate(new WorkflowResults(ProcessResults.Success, act.WorkFlowBranch));
                }
            }
        } // RhsMenuHandler

        /// <summary>
        /// This and the similar static handlers below only send a fixed result id from the form
        /// that raised the key. Which screen appears is decided by that form's branch in
        /// SetupProcessFlow.
        /// </summary>
        private static void JobSummaryHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.JOB_SUMMARY)); // job summary for this job
                }
            }
        }

        /// <summary>
        /// Sends ETA_UPDATE, which is routed only on branches where the ETA setting was on when the
        /// flow was built.
        /// </summary>
        private static void UpdateETAHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.ETA_UPDATE)); // ETA update for this job
                }
            }
        }

        /// <summary>
        /// Sends TASK_LIST, which every main screen routes to the task list form.
        /// </summary>
        private static void TaskListHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.TASK_LIST)); // task list for this job
                }
            }
        }

        /// <summary>
        /// Sends ADDITIONAL_INFO, which every main screen routes to the additional data form.
        /// </summary>
        private static void AdditionalDataHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.ADDITIONAL_INFO)); // additional data for this job
                }
            }
        }

        /// <summary>
        /// Sends FAIL_JOB, which is routed to the fail-whole-job process from the summary and task
        /// list screens.
        /// </summary>
        private static void FailWholeJobHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.FAIL_JOB)); // fail this job
                }
            }
        }

        /// <summary>
        /// Works on the task highlighted in the list, which it also stores as TaskToRun for the
        /// fail process. If the task-start rules pass, it runs the fail process in place, flags the
        /// task list for reload and re-shows the list. Otherwise it shows the unmet rules.
        /// </summary>
        private void FailWholeTaskHandler(object sender, EventArgs e) {

            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                TaskListForm taskListForm = (TaskListForm)extArgs.Parent;

                TaskToRun = taskListForm.CurrentTaskRecord;

                string notMetString;
                bool prereqMet = taskStartPrerequisites.HavePrerequisitesBeenMet(taskListForm.CurrentTaskRecord, this.MTaskCollection, out notMetString);
                if (prereqMet) {
                    FailWholeTaskProcess failTaskProcess = new FailWholeTaskProcess();
                    failTaskProcess.SetJobProcessController(this);
                    failTaskProcess.ProcessFlow();
                    RefreshTaskList();

                    // re-display the task list
                    JobProcessForm form = extArgs.Parent as JobProcessForm;
                    if (form != null) {
                        form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.TASK_LIST));
                    }
                } else {
                    UserErrorMessage.SimpleConfirmFormSettings setting = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.TaskFailPrerequisites);
                    MessagePanel.Show(setting.ConfirmUIType, string.Format(setting.ConfirmText, notMetString), setting.DefaultResult, setting.MenuItems);
                }

            }

        }

        /// <summary>
        /// Sends REJECT_JOB_FORWARD, which is routed to the forward reject prompt only where
        /// rejection was possible when the flow was built.
        /// </summary>
        private static void RejectWholeJobHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.REJECT_JOB_FORWARD)); // 'reject' for this job
                }
            }
        }

        /// <summary>
        /// Sends TRANSFER_REQ, which is routed to the transfer form only where the transfer setting
        /// was on when the flow was built.
        /// </summary>
        private static void RequestTransferHandler(object sender, EventArgs e) {
            SoftKeyExtEventArgs extArgs = e as SoftKeyExtEventArgs;

            if (extArgs != null) {
                JobProcessForm form = extArgs.Parent as JobProcessForm;
                if (form != null) {
                    form.Navigate(new WorkflowResults(ProcessResults.Success, WorkflowResult_IDs.TRANSFER_REQ)); // transfer request for this job
                }
            }
        }

        /// <summary>
        /// Reject any jobs that have the same destination connote than the one we are rejecting
        /// </summary>
        /// <param name="curjob"></param>
        /// <param name="rejectCode"></param>
        private static void RejectAssociatedJobs(UJobData curjob, Code rejectCode) {
            IJobAPI curjobAPI = curjob;

            // Reject the job we are actually rejecting
            curjobAPI.RejectJob(rejectCode);
            curjobAPI.SaveJob();
            // Asks the status helper to reload this job, so lists and counts reflect the
            // rejection.
            AppWide.JobStatusHelper.RequestStatusReload(curjob.InternalJobID);

            // We can only look for associated jobs if we have a destination com id to run the query with
            if (!string.IsNullOrEmpty(curjob.DisplayedJobID)) {
                UJobDataQuery query = UJobDataQuery.LoadRelatedJobData(curjob.DisplayedJobID);

                UJobDataCollection relatedJobsCollection = new UJobDataCollection();
                try {
                    relatedJobsCollection.Load(query);

                    foreach (UJobData job in relatedJobsCollection) {
                        // not current job
                        if (job.InternalJobID != curjob.InternalJobID) {
                            ((IJobAPI)job).RejectJob(rejectCode);
                            AppWide.JobStatusHelper.RequestStatusReload(job.InternalJobID);
                        }
                    }
                    relatedJobsCollection.Save();
                } finally {
                    if (relatedJobsCollection != null) {
                        relatedJobsCollection.Dispose();
                    }
                }

            }
        }

        /// <summary>
        /// Mirrors RejectAssociatedJobs: accepts and saves the current job, then accepts every
        /// other job with the same DisplayedJobID and saves them in one batch. Nothing beyond the
        /// current job is touched when DisplayedJobID is empty.
        /// </summary>
        private static void AcceptAssociatedJobs(UJobData curjob, Code acceptCode) {
            IJobAPI currentJobAPI = curjob;
            // Accept current job
            currentJobAPI.AcceptJob(acceptCode);
            currentJobAPI.SaveJob();
            AppWide.JobStatusHelper.RequestStatusReload(curjob.InternalJobID);

            // We can only look for associated jobs if we have a destination com id to run the query with
            if (!string.IsNullOrEmpty(curjob.DisplayedJobID)) {
                UJobDataQuery query = UJobDataQuery.LoadRelatedJobData(curjob.DisplayedJobID);

                UJobDataCollection relatedJobsCollection = new UJobDataCollection();
                try {
                    relatedJobsCollection.Load(query);

                    // Accept any jobs that have the same destination connote than the one we are accepting
                    foreach (UJobData otherJob in relatedJobsCollection) {
                        // not current job
                        if (otherJob.InternalJobID != curjob.InternalJobID) {
                            ((IJobAPI)otherJob).AcceptJob(acceptCode);
                            AppWide.JobStatusHelper.RequestStatusReload(otherJob.InternalJobID);
                        }
                    }
                    relatedJobsCollection.Save();
                } finally {
                    if (relatedJobsCollection != null) {
                        relatedJobsCollection.Dispose();
                    }
                }
            }
        }

        #endregion Startup Menu handlers

        #endregion Key handlers

        #region Job completion

        /// <summary>
        /// Completes the job with the job status implied by the task statuses (or the 'part' status when they differ).
        /// </summary>
        /// <returns></returns>
        public MenuAction JobDone() {
            Set<Code> jobStatuses = new Set<Code>();
            string jobStatusId;
            foreach (MTaskData task in MTaskCollection) {
                Code taskStatus = CodesLoader.Code(task.CurrentTaskStatus, ApplicableFunctions.TaskStatus);
                Code parentStatus = taskStatus == null ? null : CodesLoader.Code(taskStatus.ParentStatusCodeID, ApplicableFunctions.JobStatus);
                if (parentStatus != null) {
                    jobStatuses.Add(parentStatus);
                }
            }

            if (jobStatuses.Count == 1) {
                jobStatusId = jobStatuses.First().StatusCodeID;
            } else {
                Code partCode = CodesLoader.Categories(ApplicableFunctions.JobStatus, JobData.JobType).Code(DefaultCodes.Part);
                jobStatusId = partCode.StatusCodeID;
            }

            RestoreRadioProfile();
            JobAPI.SetJobAsDone(jobStatusId);
            JobAPI.SaveJob();
            AppWide.JobStatusHelper.RequestStatusReload(JobInfo.InternalJobID);
            FinalizeJob();
            EventRecording.End(Span.Job, this, EventData.Empty, JobAPI.GetContext());
            EventRecording.Instant(Instant.JobDataChanged, EventData.Empty, Context.Inferred);

            // Jobs that need a sync on completion return SHOW_COD_NARRATIVE for the sync screens.
            // Others start a background sync and return SAVE_JOB to end the flow.
            if (JobData.RequireSyncOnCompletion) {
                return new MenuAction(WorkflowResult_IDs.SHOW_COD_NARRATIVE, true);
            }

            StartSync();
            return new MenuAction(WorkflowResult_IDs.SAVE_JOB, true);
        } // JobDone

        /// <summary>
        /// Refreshes the job statistics first so RequiredJobs is current. When no required jobs
        /// remain and the journey has started but not ended, it records an in-progress-done job set
        /// status, if that code exists.
        /// </summary>
        public void FinalizeJob() {
            AppWide.JobStatusHelper.Refresh(true);

            StartAndEndOfInfo journeyInfo = RunActivity.JobSetStrategy.JourneyInfo;
            if (AppWide.JobStatusHelper.CurrentStats.RequiredJobs == 0 && journeyInfo != null && !journeyInfo.HasEnded) {
                var jobsetStatusCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetInProgressDone);

                if (jobsetStatusCode != null) {
                    RunActivity.JobSetStrategy.CreateCapturedJobsetRecord(jobsetStatusCode, CreationType.DifferPrevious);
                }
            }
        }

        /// <summary>
        /// Returns TASK_LIST_DONE only when the job is not already marked completed ("Y") and every
        /// task has a status. Otherwise it returns TASK_LIST.
        /// </summary>
        public int TasksCompletedCheck() {
            int wflowResultId = WorkflowResult_IDs.TASK_LIST;
            if (JobInfo.JobCompleted != "Y") // not already completed
            {
                if (AllTasksHaveStatus()) // all tasks have statuses
                {
                    wflowResultId = WorkflowResult_IDs.TASK_LIST_DONE;
                }
            }
            return wflowResultId;
        }

        #endregion Job completion

        #region event tracking
        /// <summary>
        /// Context string is the job set id and job id joined by a vertical bar, used to tie
        /// recorded spans to this job.
        /// </summary>
        string IEventContext.GetEventContext(SpanEvent Event) {
            return string.Format("{0}|{1}", JobInfo.InternalJobSetID, JobInfo.InternalJobID);
        }

        bool IEventContext.DeleteOnEndEvent(SpanEvent Event) {
            return true;
        }
        #endregion

        public override bool IsReadOnly {
            get {
                return isReadOnly;
            }
            set {
                // A request for read-only only takes effect when ReadOnlyModeSupported is true.
                // Otherwise the flag stays false.
                isReadOnly = value && ReadOnlyModeSupported;
            }
        }

        #region post process implementation

        /// <summary>
        /// When the job has been flagged as paused, it restores the radios, records and saves the
        /// pause, and opens the pause span. That span is closed by ArriveContinueOrRetry or by
        /// opening the task list. A background sync then starts.
        /// </summary>
        protected override void PostProcess() {
            if (JobAPI.JobPaused) {
                RestoreRadioProfile();
                JobAPI.SetJobAsPaused();
                JobAPI.SaveJob();
                EventRecording.Instant(Instant.JobDataChanged, EventData.Empty, Context.Inferred);
                EventRecording.Start(Span.JobPause, this, EventData.Empty, JobAPI.GetContext());
                StartSync();
            }

        }


        public override void Update(IProcessControlUI f) {
        }

        /// <summary>
        /// Called as each form loads. A synchronisation form is handed to the sync handler when one
        /// is set. Any job form is configured with menus and data.
        /// </summary>
        public override void Loading(IProcessControlUI f) {
            SynchronisationForm syncControl = f as SynchronisationForm;
            JobProcessForm jpf = f as JobProcessForm;

            if (syncControl != null && this.syncControlHandler != null) {
                this.syncControlHandler.SetupSyncControl(syncControl);
                return;
            }

            if (jpf != null) {
                ConfigureProcessForm(jpf);
            }
        }


        public override MenuItem PreferredMenuItemForForm(IProcessControlUI f) {
            if (f is SynchronisationForm) {
                return FactoryX.Create<MenuItem>("SynchronisationMenuItem");
            }
            return null;
        }

        public override MenuItem PreferredMenuItem() {
            return null;
        }
        #endregion

        /// <summary>
        /// Served from the information captured in Run, so it is only available after Run has
        /// started.
        /// </summary>
        System.Collections.Generic.IEnumerable<string> IAdditionalInformationProcessObserver.Lines {
            get {
                return this.additionalInformation.Lines;
            }
        }

        string IAdditionalInformationProcessObserver.Header {
            get {
                return this.additionalInformationHeader;
            }
        }

        /// <summary>
        /// Reported as true unconditionally, so the information screen is always treated as an
        /// alert.
        /// </summary>
        bool IAdditionalInformationProcessObserver.Alert {
            get {
                return true;
            }
        }

        /// <summary>
        /// Created only by the job-class constructor. It shares this controller's configuration
        /// loader and task-start rules.
        /// </summary>
        public TaskSelectionHandler TaskSelectionHandler { get; private set; }

        bool ITaskListProcessObserver.IsAdditionalInfoViewed(string internalTaskId) {
            return viewedAdditionalTaskInfo.Contains(internalTaskId);
        }

        void ITaskListProcessObserver.RecordAdditionalInfoViewed(string internalTaskId) {
            viewedAdditionalTaskInfo.Add(internalTaskId);
        }

        /// <summary>
        /// Record the chosen task to perform.
        /// </summary>
        public MTaskData TaskToRun {
            // While the collection is flagged for reload and neither the chosen task nor its
            // captured visit record has unsaved changes, the task is looked up again by
            // InternalTaskID. Reading MTaskCollection performs the reload. The lookup yields null
            // if the task is gone. A task with pending edits keeps its current instance so those
            // edits stay.
            get {
                if (this.taskToRun != null && this.mTaskColNeedsRefreshing && !this.taskToRun.es.IsDirty && !this.taskToRun.CurrentVisitCapturedTaskRecord.es.IsDirty) {
                    this.taskToRun = this.MTaskCollection.FirstOrDefault(t => t.InternalTaskID == this.taskToRun.InternalTaskID);
                }
                return this.taskToRun;
            }
            set {
                this.taskToRun = value;
            }
        }

        /// <summary>
        /// Forces a refresh of the MTask collection, so that the collection is refetched the next time it is used.
        /// </summary>
        public void RefreshTaskList() {
            this.mTaskColNeedsRefreshing = true;
        }

        /// <summary>
        /// Data that describes the tasks that require doing 
        /// </summary>
        public MTaskDataCollection MTaskCollection {

            // Reloads the same collection instance in place for the current job and default
            // language, then clears the flag. Callers holding the collection see the refreshed
            // content.
            get {
                if (mTaskColNeedsRefreshing) {
                    mTaskCol.LoadTaskDataQueue(JobInfo.InternalJobID, Evvinia.CEApp.Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
                    mTaskColNeedsRefreshing = false;
                }
                return mTaskCol;
            }
        }

        /// <summary>
        /// The next task the job manager recommends for starting.
        /// </summary>
        MTaskData ITaskListProcessObserver.NextTaskToStart {
            // The first task marked for auto-start that is not yet complete. While retrying,
            // completed tasks qualify too. Null when no task matches.
            get {
                return this.MTaskCollection
                    .FirstOrDefault(mtd => {
                        return mtd.AutoStartTask
                                && (!mtd.IsCurrentlyComplete || this.JobAPI.JobRetrying);
                    });
            }
        }

        /// <summary>
        /// Acts only while the job is not yet started. A job-start task starts it now. Otherwise
        /// the job starts when the task implies a start, or when no task implies one, using the
        /// task's start time if given and the current time if not. Example: a task without
        /// job-start flags, in a job where no task implies a start, starts the job at
        /// taskStartTime.
        /// </summary>
        public void UpdateJobOnTaskCompletion(MTaskData completedTask, DateTime? taskStartTime) {
            if (!JobAPI.IsJobStarted) {
                if (completedTask.IsJobStartTask) {
                    JobAPI.SetJobAsStarted();
                    EventRecording.Start(Clock.UtcNow, Span.Job, this, EventData.Empty, JobAPI.GetContext());
                } else if (completedTask.ImpliesJobStarted || !JobAPI.HasImpliedJobStart(MTaskCollection)) {
                    // If have not explicitly started the job, but we have started a task that implies a job start we'll consider the job to be started.
                    // If we have no task that implies job start we'll also consider the job started.
                    JobAPI.SetJobAsStarted();
                    EventRecording.Start(taskStartTime.GetValueOrDefault(Clock.UtcNow), Span.Job, this, EventData.Empty, JobAPI.GetContext());
                }
            }
        }

        /// <summary>
        /// Must be set before the synchronisation form loads, because Loading only hands the form
        /// over when a handler is present.
        /// </summary>
        public void SetSyncControlUI(ISyncControlUI handler) {
            syncControlHandler = handler;
        }
    } // JobProcessControllerBase
} // namespace
