/*
 * Handles trailer changes. A startup check sends the workflow to drop the current trailer, confirm
 * the scheduled one, or hook up a new one. Confirming can divert to hooking up a new trailer.
 * Update applies what the form captured to the current vehicle context and then creates a new
 * captured jobset record copied from the previous one.
 */
using Evvinia.CEApp.Forms.VehicleActivities;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Processes.RunActivities;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class NewTrailerWF : WF
    {
        /// <summary>
        /// Branch codes returned in WorkflowResults; the When clauses in the constructor match on
        /// them to choose the next form.
        /// </summary>
        public const int NextNewTrailer = 3;
        public const int NextScheduledTrailer = 4;
        public const int NextDropTrailer = 5;
    }
    /// <summary>
    ///  A composite process for: HookUpTrailer, ConfirmTrailer, DropTrailer
    /// </summary>
    public class NewTrailerTaskProcess : StandardProcessControllerBaseX
    {
        #region Constructor
        public NewTrailerTaskProcess()
        {
            // A current trailer goes to DropTrailer, a scheduled one to ConfirmTrailer, and
            // otherwise to HookUpTrailer. ConfirmTrailer can also return NextNewTrailer to reach
            // HookUpTrailer. HookUpTrailer and DropTrailer have no follow-on step.
            this.flowControl = new WorkBranches
            {
                WorkBranch.Inst<NewTrailerStartupChecks>()
                        .When(NewTrailerWF.NextNewTrailer).Go<HookUpTrailer>()
                        .When(NewTrailerWF.NextScheduledTrailer).Go<ConfirmTrailer>()
                        .When(NewTrailerWF.NextDropTrailer).Go<DropTrailer>()
                ,
                WorkBranch.Inst<HookUpTrailer>(),
                WorkBranch.Inst<ConfirmTrailer>().When(NewTrailerWF.NextNewTrailer).Go<HookUpTrailer>(),
                WorkBranch.Inst<DropTrailer>()
            };
        }
        #endregion

        public override string Name
        {
            get { return "NewTrailerTaskProcess"; }
        }

        public override void Update(IProcessControlUI f)
        {
            // Both forms are read through INewVehicleSource, and a form without a trailer ID
            // leaves everything unchanged.
            if (f is ConfirmTrailer || f is HookUpTrailer)
            {
                INewVehicleSource uitrailer = f as INewVehicleSource;
                if (uitrailer != null && !string.IsNullOrEmpty(uitrailer.VehicleID))
                {
                    // The context confirms the trailer first, then RecoverContext runs, then the
                    // jobset record is created, all in the same call.
                    VehicleActivity.VehicleStrategy.CurrentVehicleContext.ConfirmTrailer(uitrailer.VehicleID);
                    VehicleActivity.VehicleStrategy.RecoverContext();
                    RunActivity.JobSetStrategy.CreateCapturedJobsetRecord(null, CreationType.CopyPrevious);
                }
            }
            else if (f is DropTrailer)
            {
                // The type test above ensures this cast yields a DropTrailer.
                DropTrailer uitrailer = f as DropTrailer;
                // If the drop was not confirmed, the context and jobset stay as they were.
                if (uitrailer.ConfirmTrailerDrop)
                {
                    VehicleActivity.VehicleStrategy.CurrentVehicleContext.DropOffTrailer();
                    RunActivity.JobSetStrategy.CreateCapturedJobsetRecord(null, CreationType.CopyPrevious);
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return new HookUpTrailerMenuItem();
        }

        #region Sub-processes

        /// <summary>
        /// Picks the first branch that applies. A trailer already hooked up wins over a scheduled
        /// one, so with both present the driver is sent to DropTrailer.
        /// </summary>
        public class NewTrailerStartupChecks : SimpleProcessControlLogic
        {
            public override void Run()
            {
                if (VehicleActivity.VehicleStrategy.CurrentVehicleContext.CurrentTrailer != null)
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.Next, NewTrailerWF.NextDropTrailer);
                }
                else if (VehicleActivity.VehicleAPI.ScheduledTrailer != null)
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.Next, NewTrailerWF.NextScheduledTrailer);
                }
                else
                {
                    WorkflowResult = new WorkflowResults(ProcessResults.Next, NewTrailerWF.NextNewTrailer);
                }
            }
        }

        #endregion
    }

}
