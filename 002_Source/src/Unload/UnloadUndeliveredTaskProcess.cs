/*
 * Task controller for unloading undelivered items. It runs UnloadUndeliveredStartup first and
 * supports read-only mode. The read-only flag is copied to the scanning observer, and the startup
 * passes it to its item calculator.
 */
using Evvinia.CEApp.Forms.VehicleActivities;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes.Unload
{
    /// <summary>
    /// Distinct from the normal Unload option.
    /// </summary>
    class UnloadUndeliveredTaskProcess : ItemScanningTaskProcessBase<UnloadUndeliveredStartup>
    {
        public override bool ReadOnlyModeSupported
        {
            get { return true; }
        }

        protected override void InitialiseItemScanningForms()
        {
            // Must be set before the workflow runs, because the startup reads it when choosing the
            // calculator and when skipping the Done-status check.
            ItemScanningProcessObserver.IsReadOnly = IsReadOnly;
        }
    }
}
