/*
 * Synchronisation process for vehicles, which differs from its base only by the name it reports
 * and the synch type "Full" it requests.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.DataSources;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class VehicleSynchronisationProcess : SynchronisationProcess
    {
        #region Public properties

        public override string Name
        {
            get { return "VehicleSynchronization"; }
        }
        #endregion

        #region Protected methods / properties

        /// <summary>
        /// The base class reads this value; returning "Full" asks for a full synch rather than any
        /// other kind.
        /// </summary>
        protected override string SynchType
        {
            get { return "Full"; }
        }
        #endregion
    }
}
