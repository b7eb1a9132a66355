/*
 * Generic task controller that drives item scanning through an adapter. The adapter wraps this
 * controller and builds the flow control, starting with the TStartupProcess step. Loading and
 * Update forward to the adapter through IProcessObserverX. ProcessFlow lets the subclass prepare
 * the adapter, then runs the workflow with the adapter as observer. Post-processing happens only
 * when the workflow ends Done.
 */
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
    public abstract class ItemScanningTaskProcessBase<TStartupProcess> : TaskProcessControllerBase
        where TStartupProcess : IProcessControl
    {
        /// <summary>
        /// Adapter to adorn item scanning process.
        /// </summary>
        private readonly ItemScanningProcessTaskAdapter scanningProcessDelegate;

        protected ItemScanningTaskProcessBase()
        {
            // The adapter must exist before the flow is built, because it is what builds it for
            // the startup type.
            scanningProcessDelegate = new ItemScanningProcessTaskAdapter(this);

            flowControl = scanningProcessDelegate.BuildFlowControl<TStartupProcess>();
        }

        public override void Loading(IProcessControlUI f)
        {
            IProcessObserverX observer = (IProcessObserverX)ItemScanningProcessObserver;
            observer.Loading(f);
        }

        protected IItemScanningProcessObserver ItemScanningProcessObserver
        {
            get { return scanningProcessDelegate; }
        }

        public override void ProcessFlow()
        {
            // Subclass setup, such as copying the read-only flag, must reach the adapter before
            // the startup step reads it.
            InitialiseItemScanningForms();
            base.RunWorkFlow((IProcessObserver)ItemScanningProcessObserver);
        }

        public override void Update(IProcessControlUI f)
        {
            IProcessObserverX observer = (IProcessObserverX)ItemScanningProcessObserver;
            observer.Update(f);
        }

        protected abstract void InitialiseItemScanningForms();

        public override MenuItem PreferredMenuItem()
        {
            return null;
        }

        protected override void PostProcess()
        {
            // Any result other than Done skips the base post-processing entirely.
            if (WorkFlowResult == ProcessResults.Done)
            {
                base.PostProcess();
            }
        }
    }
}
