/*
 * Runs the enter-run-ID workflow as a fixed table of steps. Update copies the run ID and date from
 * the form into the shared job set selection strategy, which saves them for later steps to read
 * back. Loading gives a run-ID form its defaults. It also connects a synchronisation form to the
 * handler set by SetSyncControlUI. That handler has to be set before a synchronisation form loads,
 * or that form gets no sync setup.
 */
using log4net;

using Evvinia.CEApp.Forms.RunActivities;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes.RunActivities;
using Evvinia.EPOD.Processes.RunActivities;
using Evvinia.CEApp.ProcessControl;

using Evvinia.CEApp.Forms.Sync;

namespace Evvinia.CEApp.Processes
{
	public class EnterRunIDProcess : StandardProcessControllerBaseX, ISyncControlObserver, IMessageProcessObserver
	{
	    private static readonly ILog Log = LogManager.GetLogger(typeof(EnterRunIDProcess));

        /// <summary>
        /// Supplied through SetSyncControlUI; while it is null, Loading skips sync setup for every
        /// form.
        /// </summary>
        private ISyncControlUI syncControlHandler;

        #region Construction

        public EnterRunIDProcess()
        {
            // Each branch maps a step's numeric result to the next step, and Next is an
            // unconditional successor. CheckAvailableJobSet returns 0 when the strategy requires
            // an available job set, which leads to SetupSyncAvailableJobSet, and 1 otherwise.
            // Result 255 from GenerateAndSetInternalJobSetID runs that same step again. Both setup
            // paths meet at SynchronisationForm and JobSetSynchronised. ShowRunNotesIfRequired and
            // DisplayMessageBoxEx list no successor.
            WorkBranches flow = new WorkBranches
            {
                WorkBranch.Inst<RunIDSelectable>()
                    .When(0).Go<EnterRunIDTaskForm>()
                    .When(1).Go<DisplayMessageBoxEx>(),

                WorkBranch.Inst<EnterRunIDTaskForm>().Next<CheckAvailableJobSet>(),

                WorkBranch.Inst<CheckAvailableJobSet>()
                    .When(0).Go<SetupSyncAvailableJobSet>()
                    .When(1).Go<GenerateAndSetInternalJobSetID>(),

                WorkBranch.Inst<GenerateAndSetInternalJobSetID>()
                    .When(0).Go<SetupSyncJobSet>()
                    .When(1).Go<EnterRunIDTaskForm>()
                    .When(255).Go<GenerateAndSetInternalJobSetID>(),

                WorkBranch.Inst<SetupSyncAvailableJobSet>().Next<SynchronisationForm>(),
                WorkBranch.Inst<SetupSyncJobSet>().Next<SynchronisationForm>(),
                WorkBranch.Inst<SynchronisationForm>().Next<JobSetSynchronised>(),
                
                WorkBranch.Inst<JobSetSynchronised>()
                    .When(0).Go<ShowRunNotesIfRequired>()
                    .When(1).Go<ShowJobSetFailureMessage>(),
                WorkBranch.Inst<ShowRunNotesIfRequired>(),
                WorkBranch.Inst<ShowJobSetFailureMessage>().Next<DisplayMessageBoxEx>(),

                WorkBranch.Inst<DisplayMessageBoxEx>()
            };
            this.flowControl = flow;
        }
        #endregion Construction


        public override void Update(IProcessControlUI f)
        {
            // Only forms that implement IRunIDSource are read. The values go to the static
            // strategy, which saves them under its SystemName, so a null date deletes any saved
            // run date.
            IRunIDSource enteredRunFrm = f as IRunIDSource;
            if (enteredRunFrm != null)
            {
                RunActivity.JobSetSelectionStrategy.SetEnteredRunID(enteredRunFrm.RunID);
                RunActivity.JobSetSelectionStrategy.SetEnteredRunDate(enteredRunFrm.RunDate);
                Log.InfoFormat("Requesting RunId: {0}/{1}", enteredRunFrm.RunID, enteredRunFrm.RunDate);
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            // The two checks are independent, so a form that implements both interfaces gets
            // defaults and sync setup, in that order.
            IRunIDSource runIDSource = f as IRunIDSource;
            
            if (runIDSource != null)
                runIDSource.SetDefaults();
            
            ISynchronisationUI syncControlReceiver = f as ISynchronisationUI;
            if (syncControlReceiver != null && syncControlHandler != null)
            {
                syncControlHandler.SetupSyncControl(syncControlReceiver);
            }
            
        }

        public override MenuItem PreferredMenuItem()
        {
            return new ConcreteMenuItems.EnterRunIDMenuItem();
        }

        public void SetSyncControlUI(ISyncControlUI handler)
        {
            syncControlHandler = handler;
        }

        public UserErrorMessages UserErrorMessage { get; set; }
    }
}
