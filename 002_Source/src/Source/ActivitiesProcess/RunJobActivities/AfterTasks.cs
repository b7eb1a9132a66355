/*
 * Runs the steps around a job's tasks. PrepareForTasks checks, when the job API permits it, that
 * the job is synced and records it as in progress on this device. Depending on the result and the
 * user's answers, it goes on, retries, syncs the job set or gives up, and then sets
 * AppGlobals.JobInProgress and picks the next activity. AfterTasks clears that flag and asks the
 * job controller which activity comes next. It also arranges for the in-progress mark to be
 * cleared once the next job-set sync completes. Both classes take their JobProcessControllerBase
 * from Observer, so they only work inside a job controller's workflow.
 */
using System;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD;
using Evvinia.EPOD.Processes;
using Evvinia.CEApp.Process;
using System.Windows.Forms;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Language;
using BraneRio;
using Evvinia.CEApp.MenuScreens;
using Evvinia.Controls;


using IM2.MAIN;

namespace Evvinia.CEApp.Processes.JobSummary
{
    internal class AfterTasks : SimpleProcessControlLogic
    {
        /// <summary>
        /// Set from Observer at the start of Run; the sync handlers capture the job ID and token as
        /// locals rather than reading this field later.
        /// </summary>
        JobProcessControllerBase jobController;

        public override void Run()
        {
            jobController = (Observer as JobProcessControllerBase);

            RegisterSyncCompleteHandler();

            AppGlobals.JobInProgress = false;

            // TasksCompletedCheck chooses the activity number passed on with More; the number is
            // not interpreted here.
            int nextActivity = jobController.TasksCompletedCheck();
            WorkflowResult = new WorkflowResults(ProcessResults.More, nextActivity);
        }
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(AfterTasks));

        private void RegisterSyncCompleteHandler()
        {
            Permission shouldCheckAndMarkInProgress = jobController.JobAPI.ShouldCheckAndMarkInProgress;
            // When the permission is NotAllowed, PrepareForTasks never recorded the job as in
            // progress, so there is nothing to clear.
            if (shouldCheckAndMarkInProgress != Permission.NotAllowed)
            {
                // A new GUID-based token for each call tags both handlers, so they can be removed
                // later by this token alone.
                string unlockToken = string.Format("UnlockJob-{0}", Guid.NewGuid().ToString());
                string jobId = jobController.JobAPI.InternalJobID;
                // Two-stage registration: the completed handler is attached only once a job-set
                // sync has started after this point, so a Completed event arriving before that
                // does not clear the mark. The started handler then removes itself, so later syncs
                // do not attach more completed handlers.
                IM2.MAIN.Events.Sync.Started.AddHandler(ApplicationSyncProfiles.JobSet.Name, eStarted =>
                {
                    IM2.MAIN.Events.Sync.Completed.AddHandler(ApplicationSyncProfiles.JobSet.Name, eCompleted =>
                    {
                        OnSyncCompleteMarkJobAsNotInProgress(jobId, unlockToken);
                    }, unlockToken);

                    IM2.MAIN.Events.Sync.Started.RemoveHandler(unlockToken);
                }, unlockToken);
            }
        }

        /// <summary>
        /// Clears the in-progress mark for the job against this device's ESN, then removes the
        /// completed handler registered under requestId. If the data service throws
        /// DataServiceException, the error is logged and the removal is skipped, so the handler
        /// stays registered under that token.
        /// </summary>
        private static void OnSyncCompleteMarkJobAsNotInProgress(string jobId, string requestId)
        {
            try
            {
                Program.DataService.ClearJobInProgress(jobId, HHT.Hardware.Instance.Device.ESN);

                IM2.MAIN.Events.Sync.Completed.RemoveHandler(requestId);
            }
            catch (Communications.DataServiceException exc)
            {
                Log.Error("Failed to mark job as no longer in progress" + jobId, exc);
            }
        }
    }

    internal class PrepareForTasks : SimpleProcessControlLogic
    {
        JobProcessControllerBase jobController;

        private IJobAPI Job
        {
            get
            {
                return jobController.JobAPI;
            }
        }

        public override void Run()
        {
            jobController = (Observer as JobProcessControllerBase);

            // NotAllowed skips the server check and goes straight to Continue. Any other
            // permission runs the check, and only Warn lets the user carry on after a failed
            // validation.
            Permission shouldCheckAndMarkInProgress = Job.ShouldCheckAndMarkInProgress;
            JobCheckAction action;
            if (shouldCheckAndMarkInProgress == Permission.NotAllowed)
            {
                action = JobCheckAction.Continue;
            }
            else
            {
                action = CheckJobAndSyncIfRequired(shouldCheckAndMarkInProgress);
            }

            // Continue marks a retrying job as retried, sets the global in-progress flag and moves
            // to the next activity. Any other outcome clears JobRetrying and takes the other
            // activity, and that includes Retry returned after a successful sync.
            if (action == JobCheckAction.Continue)
            {
                if (jobController.JobAPI.JobRetrying)
                {
                    jobController.JobAPI.SetJobAsRetried();
                }
                AppGlobals.JobInProgress = true;
                WorkflowResult = new WorkflowResults(ProcessResults.More, 27);
            }
            else
            {
                jobController.JobAPI.JobRetrying = false;
                WorkflowResult = new WorkflowResults(ProcessResults.More, 25);
            }
        }

        /// <summary>
        /// Repeats CheckJob, with the wait cursor shown, for as long as the user chooses to retry.
        /// A Sync outcome runs a job-set-only synchronisation process. If that process ends with
        /// More the result is Retry, otherwise Fail, and the check is not repeated here. Example:
        /// Error, then the user picks Yes, then True gives Continue.
        /// </summary>
        private JobCheckAction CheckJobAndSyncIfRequired(Permission required)
        {
            Cursor.Current = Cursors.WaitCursor;
            JobCheckAction action;
            do
            {
                action = CheckJob(required != Permission.Warn);
            } while (action == JobCheckAction.Retry);

            if (action == JobCheckAction.Sync)
            {
                var syncOnlyJobSet = new JobSetSynchronisationProcess();
                syncOnlyJobSet.ProcessFlow();
                if (syncOnlyJobSet.WorkFlowResult.First == ProcessResults.More)
                {
                    return JobCheckAction.Retry;
                }
                return JobCheckAction.Fail;
            }

            return action;
        }

        /// <summary>
        /// Maps the server's answer to an action. A job held by another device fails after a
        /// message. False tells the user a sync is needed and returns Sync. True, or any unlisted
        /// result, continues.
        /// </summary>
        private JobCheckAction CheckJob(bool retriesMandatory)
        {
            RequestResult result = Job.CheckSyncedAndRecordInProgress();

            switch (result)
            {
                case RequestResult.InProgressOnOtherDevice:
                    var message1 = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.JobInProgressOnOtherDevice);
                    MessagePanel.Show(message1);
                    return JobCheckAction.Fail;
                // On Error the user can retry by answering Yes. After any other answer, mandatory
                // checks fail and Warn-level checks continue. Example: required is Warn, so
                // retriesMandatory is false, and answering No returns Continue.
                case RequestResult.Error:
                    var message2 = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.UnableToValidateJob);
                    var dialogResult = MessagePanel.Show(message2);
                    if (dialogResult == DialogResult.Yes)
                    {
                        return JobCheckAction.Retry;
                    }
                    if (retriesMandatory)
                    {
                        return JobCheckAction.Fail;
                    }
                    return JobCheckAction.Continue;
                case RequestResult.False:
                    var message3 = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.SynchroniseRequiredNotification);
                    MessagePanel.Show(message3);
                    return JobCheckAction.Sync;
                case RequestResult.True:
                default:
                    return JobCheckAction.Continue;
            }
        }

        /// <summary>
        /// Sync is resolved inside CheckJobAndSyncIfRequired and never reaches Run; Retry reaches
        /// Run only after a successful sync.
        /// </summary>
        private enum JobCheckAction
        {
            Sync,
            Continue,
            Fail,
            Retry,
        }
    }
}
