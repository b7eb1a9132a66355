/*
 * Workflow steps for choosing a job set through the available job set sync. They generate and
 * apply an internal job set ID, start the AvailableJobSet sync, check that the job set arrived,
 * report failure, and decide whether a run ID can be entered. Each step reads the shared
 * strategies from RunActivity. Each reports its outcome as a numbered branch, 0 for the expected
 * case and 1 otherwise, plus 255 in one prompt.
 */
using System;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Synchronisation;
using Evvinia.CEApp.Forms;
using Evvinia.EPOD.Processes;
using Evvinia.EPOD.Processes.RunActivities;
using Evvinia.CEApp.Language;
using Evvinia.Controls;
using BraneRio;
using Evvinia.CEApp;
using Evvinia.EPOD;
using Evvinia.Synchronization.Client;
using System.Data.SqlServerCe;

namespace Evvinia.CEApp.Processes.RunActivities
{
    public class GenerateAndSetInternalJobSetID : SimpleProcessControlLogic
    {
        public override void Run()
        {
            var cannotRetryError = false;
            // The out value is the strategy's retry flag. When it is true and no ID came back, the
            // user is asked: Yes leads to branch 255, any other answer to branch 1.
            string newInternalJobSetID = RunActivity.JobSetSelectionStrategy.GetNewInternalJobSetID(out cannotRetryError);
            
            if (!String.IsNullOrEmpty(newInternalJobSetID))
            {
                // An ID equal to the current one is rejected with JobSetIDAlreadyExists and branch
                // 1. A different ID is applied and gives branch 0. An empty ID without the flag
                // shows JobSetValueInvalid and gives branch 1.
                if (newInternalJobSetID != RunActivity.JobSetStrategy.CurrentInternalJobSetID)
                {
                    RunActivity.JobSetStrategy.SetInternalJobSetID(newInternalJobSetID);
                    WorkflowResult = new WorkflowResults(ProcessResults.GO, 0);
                }
                else
                {
                    var errorForm = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.JobSetIDAlreadyExists);
                    MessagePanel.Show(errorForm);
                    
                    WorkflowResult = new WorkflowResults(ProcessResults.GO, 1);
                }
            }
            else
            {
                if (cannotRetryError)
                {
                    var errorForm = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.JobSetCannotBeFound);
                    var result = MessagePanel.Show(errorForm);

                    WorkflowResult = result == System.Windows.Forms.DialogResult.Yes
                        ? new WorkflowResults(ProcessResults.GO, 255)
                        : new WorkflowResults(ProcessResults.GO, 1);
                }
                else
                {
                    var errorForm = UserErrorMessage.GetSimpleConfirmFormSettings(UserErrorMessages.JobSetValueInvalid);
                    MessagePanel.Show(errorForm);

                    WorkflowResult = new WorkflowResults(ProcessResults.GO, 1);
                }
            }
        }
    }

    public class SetupSyncAvailableJobSet : SimpleProcessControlLogic, ISyncControlUI
    {
        public override void Run()
        {
            ISyncControlObserver observer = Observer as ISyncControlObserver;
            observer.SetSyncControlUI(this);
            WorkflowResult = ProcessResults.GO;
        }

        /// <summary>
        /// Activates the AvailableJobSet profile at high priority, using the strategy's filter,
        /// before its control is selected. When that sync completes, RunActivity.OnSyncCompleted
        /// may apply a new internal ID.
        /// </summary>
        public void SetupSyncControl(ISynchronisationUI ui)
        {
            var syncFilter = RunActivity.JobSetSelectionStrategy.GetSyncFilter();

            IM2SyncManager.ActivateProfile(SyncProfiles.Lookup("AvailableJobSet"), SyncPriorityClass.HIGH, true, syncFilter);

            SynchronisationControl.SetSynchronisationControl("AvailableJobSet");

            ui.SetControl(SynchronisationControl.CurrentSyncControl);
        }
    }

    public class JobSetSynchronised : SimpleProcessControlLogic
    {
        private static readonly log4net.ILog Log =
            log4net.LogManager.GetLogger(typeof (JobSetSynchronised));

        /// <summary>
        /// Gives branch 0 only when a current ID exists and its U_JobSetData row loads. A missing
        /// ID or a missing row gives branch 1, and the missing row is logged at debug level.
        /// </summary>
        public override void Run()
        {
            if (String.IsNullOrEmpty(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
            {
                WorkflowResult = new WorkflowResults(ProcessResults.GO,1);
                return;
            }
            
            UJobSetData jobSetData = new UJobSetData();
            if(jobSetData.LoadByPrimaryKey(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
            {
                WorkflowResult = new WorkflowResults(ProcessResults.GO,0);
                return;
            }

            Log.DebugFormat("Found no jobset {0}", RunActivity.JobSetStrategy.CurrentInternalJobSetID);
            WorkflowResult = new WorkflowResults(ProcessResults.GO, 1);
        }
    }

    public class ShowJobSetFailureMessage : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Leaves the message on the observer for display and clears the current run before
            // continuing.
            MessageObserver.UserErrorMessage = UserErrorMessages.JobSetCannotBeFound;
            RunActivity.JobSetStrategy.ClearCurrentRun();
            WorkflowResult = ProcessResults.GO; 
        }
    }

    public class RunIDSelectable : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Gives branch 0 when the strategy needs a run ID or run date typed in. Otherwise it
            // sets JobSetCachedButNoAvailable and takes branch 1.
            if (RunActivity.JobSetSelectionStrategy.RequiresEnteredRunID
                || RunActivity.JobSetSelectionStrategy.RequiresEnteredRunDate)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.GO, 0);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.JobSetCachedButNoAvailable;
                WorkflowResult = new WorkflowResults(ProcessResults.GO, 1);
            }
        }
    }
}
