/*
 * Sentries are small checks that run inside process workflows. Each one reports branch 0
 * (SentryWF.True) when its condition holds and branch 1 (SentryWF.False) when it does not; on
 * failure it first stores a UserErrorMessages value in MessageObserver.UserErrorMessage.
 * LocalDataSentry wires one such check into a flow. Branch 0 ends in SentryOK, which finishes with
 * Done; branch 1 goes through DisplayMessageBoxEx to SentryFailed, which aborts the task. The
 * conditions read the active operating site, the UTC clock, the synchronised schemas and the
 * reference-data flags.
 */
using System;
using Evvinia.CEApp;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Menu;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.MenuScreens.Sentries
{
    public class SentryWF : Evvinia.CEApp.Process.WF
    {
        /// <summary>
        /// Success is 0 and failure is 1. Flow definitions map When(0) and When(1) to these
        /// numbers, so swapping them would swap the branches.
        /// </summary>
        public const int True = 0;
        public const int False = 1;

        /// <summary>
        /// Converts a bool into a branch number: true gives 0 and false gives 1.
        /// </summary>
        public static int  SentryResult(bool value)
                    {
                        if (value)
                            return True;
                        else
                            return False ;
                    }


    }

    public class SentryOK : SentryLogic
    {
        public override void RunSentry()
        {
            WorkflowResult = ProcessResults.Done;
        }
    }

    public class SentryFailed : SentryLogic
    {
        public override void RunSentry()
        {
            WorkflowResult = ProcessResults.AbortTask;
        }
    }


    public class OperatingSiteSelected : SentryLogic
    {
        public override void RunSentry()
        {
            // A null or empty operating site counts as not selected.
            if (!String.IsNullOrEmpty(Program.BaseConfig.ActiveSettings.OperatingSite))
            {
                
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
                // The message is set before the result, so it is already in place when the failure
                // branch runs.
                MessageObserver.UserErrorMessage = UserErrorMessages.NoOperatingSiteSelected;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }

    }

    public class ClockIsSet : SentryLogic
    {
        public override void RunSentry()
        {
            DateTime now = Clock.UtcNow;

            // The clock must be strictly later than midnight on 4 January of
            // AppGlobals.EarliestConceivableYear. A clock at or before that instant fails and
            // stores ClockNotSet.
            if (now > new DateTime(AppGlobals.EarliestConceivableYear, 1, 4))
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.ClockNotSet;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }
    }

    public class LocalDataSentry : Evvinia.CEApp.Process.SimpleSentryProcessController
    {
        public LocalDataSentry()
            : base()
        {
            // LocalSchemaExists runs first: 0 goes to SentryOK, and 1 goes to DisplayMessageBoxEx
            // and then SentryFailed. SentryOK and SentryFailed are listed with no successor, so
            // the flow ends on them.
            this.flowControl =
     new Evvinia.CEApp.Process.WorkBranches {
              Evvinia.CEApp.Process.WorkBranch.Inst<LocalSchemaExists>().When(0).Go<SentryOK>().When(1).Go<DisplayMessageBoxEx>()
,Evvinia.CEApp.Process.WorkBranch.Inst<DisplayMessageBoxEx>().Next<SentryFailed>()
,    Evvinia.CEApp.Process.WorkBranch.Inst<SentryOK>()
,    Evvinia.CEApp.Process.WorkBranch.Inst<SentryFailed>()
             }; //end of flow control
        }


        public override string Name
        {
            get { return "LocalDataSentry"; }
        }
    }


    public class UsersSchemaExists : SentryLogic
    {
        public override void RunSentry()
        {
            // Needs both the Users schema and loaded reference data; if either is missing, it
            // reports SynchronisationRequired.
            if (SyncSchema.SchemaExists(Evvinia.Synchronization.Client.SyncProfiles.Users) && ReferenceData.ReferenceDataLoaded)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
               
                MessageObserver.UserErrorMessage = UserErrorMessages.SynchronisationRequired;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }
    }


    public class ReferenceSchemaExists : SentryLogic
    {
        public override void RunSentry()
        {
            // The second schema is looked up by the literal name "ApplicationReference" rather
            // than by a SyncProfiles value. Both schemas must exist.
            if (SyncSchema.SchemaExists(Evvinia.Synchronization.Client.SyncProfiles.Reference)
                && SyncSchema.SchemaExists("ApplicationReference")
                )
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.InitialSynchronisationRequired;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }
    }

    public class ReferenceDataLoaded :SentryLogic
    {
        public override void RunSentry()
        {
            // Needs both flags. If either is false, it reports InitialSynchronisationRequired, the
            // same message as the schema checks.
            if (ReferenceData.ReferenceDataLoaded && ReferenceData.ApplicationReferenceDataLoaded)
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.InitialSynchronisationRequired;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }
    }
    public class NotificationsSchemaExists : SentryLogic
    {
        public override void RunSentry()
        {
            if (SyncSchema.SchemaExists(Evvinia.Synchronization.Client.SyncProfiles.Notifications))
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.SynchronisationRequired;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }
    }

    public class LocalSchemaExists : SentryLogic
    {
        public override void RunSentry()
        {
            if (SyncSchema.SchemaExists(Evvinia.Synchronization.Client.SyncProfiles.Local))
            {
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.True);
            }
            else
            {
                MessageObserver.UserErrorMessage = UserErrorMessages.InitialSynchronisationRequired;
                WorkflowResult = new WorkflowResults(ProcessResults.Next, (int)SentryWF.False);
            }
        }
    }
}
