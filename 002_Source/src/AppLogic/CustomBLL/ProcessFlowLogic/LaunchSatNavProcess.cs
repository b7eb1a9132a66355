/*
 * Hands the current job's postcode to a new SatNavProcess through its observer interface and runs
 * the sat-nav flow. When that flow returns, the step always reports result 10, whatever the
 * sat-nav flow did.
 */
using Evvinia.CEApp.ProcessControl;
using System.Windows.Forms;
using Evvinia.Controls;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.Processes
{
	public class LaunchSatNavProcess : SimpleProcessControlLogic
	{
		public override void Run() 
		{
            SatNavProcess satNav = new SatNavProcess();
            
            const int NoSatNavAvailable = 10;
			
			// The observer is taken to be the job controller whose postcode is passed on.
			JobProcessControllerBase jobController = this.Observer as JobProcessControllerBase;

            // Convert observer style from emulator to CE to pass additional information
            ISatNavProcessObserver observer = satNav;
            if (observer != null)
            {
                observer.PostCode = jobController.JobInfo.Postcode;
                satNav.ProcessFlow();
            }

            this.WorkflowResult = new WorkflowResults(ProcessResults.Active, NoSatNavAvailable);
		}
	}
}
