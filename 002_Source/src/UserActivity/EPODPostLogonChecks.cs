/*
 * Chooses the branch the logon flow takes after logon, through the WorkflowResults branch number.
 * Branch 0 continues, SyncAvailableJobSetFlow syncs an available job set, and
 * ClearExistingJobSetFlow goes to the new-user actions. When an available job set is required, the
 * configured logon action decides how the current job set is tested. IsExistingJobSetSuitable
 * loads the current job set and applies the chosen user, day or prompt checks. Otherwise the
 * branch depends only on whether the previous user is the one logged on.
 */
using System;
using System.Windows.Forms;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.RunActivities;
using Evvinia.CEApp.Forms;
using static Evvinia.CEApp.Processes.UserActivity;
using static Evvinia.CEApp.Processes.RunActivity;
using Evvinia.EPOD.Events;


namespace Evvinia.CEApp.Processes.UserActivities
{
    public class EPODPostLogonChecks : SimpleProcessControlLogic
    {
        /// <summary>
        /// These values must match the When branches that LogOnOffProcess wires for this step.
        /// </summary>
        public const int SyncAvailableJobSetFlow = 1;
        public const int ClearExistingJobSetFlow = 2;
        
        public override void Run()
        {
            if (JobSetSelectionStrategy.RequiresAvailableJobSet)
            {
                switch (JobSetSelectionStrategy.ActionOnAvailableJobSetLogon)
                {
                    case AvailableJobSetLogonAction.DoNothing:
                        // DoNothing is refused when the scheduled user is the only requirement. In
                        // any other case it returns without setting WorkflowResult.
                        if (OnlyRequiresScheduledUser)
                        {
                            throw new ArgumentOutOfRangeException("ActionOnAvailableJobSetLogon", "When using Available Job Set with just the Requires Scheduled User option, DoNothing is not an option for Logon Action");
                        }
                        return;
                    case AvailableJobSetLogonAction.ContinueWithExisting:
                        // Checks only that the job set's scheduled user matches the scheduled
                        // user.
                        if (IsExistingJobSetSuitable(JobSetSelectionStrategy.RequiresScheduledUserID, false, false))
                        {
                            EventRecording.Instant(Instant.UserMatchesExistingJobSet, EventData.Empty, Context.Inferred);
                            WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                        }
                        else
                        {
                            // An unsuitable job set leads to a resync only when the scheduled user
                            // is the sole requirement. Otherwise the flow continues on branch 0.
                            if (OnlyRequiresScheduledUser)
                            {
                                WorkflowResult = new WorkflowResults(ProcessResults.Next, SyncAvailableJobSetFlow);
                            }
                            else
                            {
                                WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                            }
                        }
                        break;
                    case AvailableJobSetLogonAction.ContinueIfSameDay:
                        // Same as ContinueWithExisting, but the job set date must also be today's
                        // UTC date.
                        if (IsExistingJobSetSuitable(JobSetSelectionStrategy.RequiresScheduledUserID, true, false))
                        {
                            EventRecording.Instant(Instant.UserMatchesExistingJobSet, EventData.Empty, Context.Inferred);
                            WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                        }
                        else
                        {
                            if (OnlyRequiresScheduledUser)
                            {
                                WorkflowResult = new WorkflowResults(ProcessResults.Next, SyncAvailableJobSetFlow);
                            }
                            else
                            {
                                WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                            }
                        }
                        break;
                    case AvailableJobSetLogonAction.PromptForDecision:
                        // Skips the user check and asks the user whether to keep the current run.
                        // The logged event carries the scheduled user's ID.
                        if (IsExistingJobSetSuitable(JobSetSelectionStrategy.RequiresScheduledUserID, false, true))
                        {
                            EventRecording.Instant(Instant.UserMatchesExistingJobSet, new EventData(UserAPI.ScheduledUser.UserID), Context.Inferred);
                            WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                        }
                        else
                        {
                            if (OnlyRequiresScheduledUser)
                            {
                                WorkflowResult = new WorkflowResults(ProcessResults.Next, SyncAvailableJobSetFlow);
                            }
                            else
                            {
                                WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                            }
                        }
                        break;
                    case AvailableJobSetLogonAction.AlwaysResync:
                        // Resyncs without looking at the existing job set.
                        WorkflowResult = new WorkflowResults(ProcessResults.Next, SyncAvailableJobSetFlow);
                        break;
                }
            }
            else
            {
                // With no available job set required, a logon by the previous user keeps the run
                // on branch 0. A different user takes the branch that clears it.
                if (UserStrategy.CurrentUserContext.PreviousUserLoggedOn)
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.Next, 0);
                }
                else
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.Next, ClearExistingJobSetFlow);
                }
            }
        }

        private bool OnlyRequiresScheduledUser
        {
            get
            {
                // True only when the scheduled user is required and neither an entered run ID nor
                // an entered run date is. For example, true, false and false give true.
                return JobSetSelectionStrategy.RequiresScheduledUserID && !JobSetSelectionStrategy.RequiresEnteredRunID && !JobSetSelectionStrategy.RequiresEnteredRunDate;
            }
        }

        /// <summary>
        /// Returns false when there is no current job set ID, or when the load finds no data. The
        /// checks run in the order user, day, prompt, so the prompt appears only after the earlier
        /// checks pass.
        /// </summary>
        private bool IsExistingJobSetSuitable(bool checkUser, bool checkDay, bool promptUser)
        {
            // The day check compares UTC calendar dates, and it reads JobSetDate.Value, which
            // throws if the date is null.
            var today = Clock.UtcNow.Date;
            if (!String.IsNullOrEmpty(JobSetStrategy.CurrentInternalJobSetID))
            {
                var currentData = new BraneRio.MJobSetData();
                if (currentData.LoadByPrimaryKey(JobSetStrategy.CurrentInternalJobSetID) && currentData.es.HasData)
                {
                    if (checkUser && currentData.ScheduledUser != UserAPI.ScheduledUser.UserID)
                        return false;

                    if (checkDay && currentData.JobSetDate.Value.Date != today)
                        return false;

                    if (promptUser)
                    {
                        var msg = String.Format(
                            "Do you wish to continue using Run '{0}' for {1:ddd dd MMM}?",
                            currentData.DisplayedJobSetID, currentData.JobSetDate.Value.Date);
                        // Yes is the default button, and only an explicit Yes keeps the run.
                        var response = Controls.MessagePanel.ShowYesNo(
                            MessageBoxIcon.Question, msg, DialogResult.Yes);

                        return response == DialogResult.Yes;
                    }

                    return true;
                }
            }

            return false;
        }
    }
}
