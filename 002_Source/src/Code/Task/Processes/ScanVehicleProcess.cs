/*
 * Wraps a single ScanVehicle step as a task. The form is prefilled with the current vehicle, the
 * menu entry shows that vehicle, and a successful finish stores a translated summary on the
 * captured task record.
 */
using Evvinia;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Processes.VehicleActivities;
using Evvinia.EPOD.Forms;
using IM2.EPOD.Resources;
using EntitySpaces.Interfaces;

namespace Evvinia.CEApp.Processes
{
    public class ScanVehicleProcess : TaskProcessControllerBase
    {
        private readonly ITranslator translator;

        public ScanVehicleProcess()
        {
            translator = TranslatorFactory.ForName("ScanVehicle");

            this.flowControl = new WorkBranches { WorkBranch.Inst<ScanVehicle>() };
        }

        protected override void PostProcess()
        {
            // Only Done and StandardFlowComplete write a summary. Other results skip
            // base.PostProcess entirely.
            if (WorkFlowResult == ProcessResults.Done || WorkFlowResult == ProcessResults.StandardFlowComplete)
            {
                Vehicle v = VehicleActivity.VehicleAPI.CurrentVehicle;

				string summary = (v == null)? translator.Text("NoVehicle") : translator.Text("Summary", v.VehicleID);

                // The summary, the default done status and the base post-processing share one
                // transaction scope, completed after all three.
                using (var transaction = new esTransactionScope())
                {
                    CapturedTaskRecord.SetSimpleResultSummary(summary);
                    SetDefaultDoneStatus();
                    base.PostProcess();
                    transaction.Complete();
                }
            }
        }

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
            // The ID is copied only when the form is a ScanVehicle and a vehicle is current.
            // Otherwise the form is left unchanged.
            ScanVehicle sv = f as ScanVehicle;
            Vehicle v = VehicleActivity.VehicleAPI.CurrentVehicle;

            if (sv != null && v != null)
                sv.VehicleID = v.VehicleID;
        }

        public override MenuItem PreferredMenuItem()
        {
            Vehicle v = VehicleActivity.VehicleAPI.CurrentVehicle;

            // The subtitle prefers the vehicle name, falls back to its ID, and shows the NoVehicle
            // text when no vehicle is current.
            return new MenuItem()
            {
                Title = translator.Text("Vehicle"),
                Icon = MenuIcons.VehicleFunctions,
                SubTitle = (v != null)? (v.VehicleName ?? v.VehicleID) : translator.Text("NoVehicle")
            };
        }
    }
}
