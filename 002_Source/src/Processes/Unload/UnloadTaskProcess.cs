/*
 * Unload task process that allows read-only mode and passes the process's read-only state to the
 * item scanning observer when the scanning forms are initialised.
 */
using Evvinia.CEApp.Processes.ItemHandling;
using Evvinia.CEApp.Processes.ItemIdentification;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;
using BraneRio;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes.Unload
{
    internal class UnloadTaskProcess : ItemScanningTaskProcessBase<UnloadStartup>
    {
        public override bool ReadOnlyModeSupported
        {
            get { return true; }
        }

        protected override void InitialiseItemScanningForms()
        {
            ItemScanningProcessObserver.IsReadOnly = IsReadOnly;
        }
    }
}
