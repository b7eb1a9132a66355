using Evvinia.CEApp.Processes.ItemIdentification;

namespace Evvinia.CEApp.Processes.LoadCheck
{
    /// <summary>
    /// Process used to load-check and item against a job.  The process itself is based on the <see ref="ItemScanningTaskProcessBase"/>
    /// </summary>
    class LoadCheckTaskProcess : ItemScanningTaskProcessBase<LoadCheckStartup>
    {
        public override bool ReadOnlyModeSupported
        {
            get
            {
                return true;
            }
        }

        protected override void InitialiseItemScanningForms()
        {
            ItemScanningProcessObserver.IsReadOnly = IsReadOnly;
        }

        protected override void PostProcess()
        {
            SetDefaultDoneStatus();

            base.PostProcess();
        }
    }
}
