/*
 * Shows ConnectivityForm and, when the user confirms with Next, makes the chosen communications
 * profile current and finishes the process with Done.
 */
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes
{
    public class ConnectivityProcess : StandardProcessControllerBaseX
    {
        public override void Update(IProcessControlUI f)
        {
            // The as cast gives null for any other form, which this method then leaves alone.
            ConnectivityForm connectivityForm = f as ConnectivityForm;

            if (connectivityForm != null)
            {
                if (f.WorkflowResult == ProcessResults.Next)
                {
                    // Applied only on Next; any other result keeps the current profile.
                    CommsProfile.CurrentProfile = connectivityForm.SelectedProfile;
                    f.WorkflowResult = ProcessResults.Done;
                }
            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return new ConnectivityMenuItem();
        }

        public ConnectivityProcess()
            : base()
        {
            this.flowControl = new Evvinia.CEApp.Process.WorkBranches {
                Evvinia.CEApp.Process.WorkBranch.Inst<ConnectivityForm>()
            
            }; //end of flow control
        }
    }
}
