/*
 * Asks the user, through a TaskConfirmForm whose text Loading fills in, to confirm running
 * maintenance. Update then runs the maintenance jobs with settings loaded under the "Maintenance"
 * name.
 */
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Maintenance;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Language;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.ConcreteMenuItems;

namespace Evvinia.CEApp.Processes
{
    public class MaintenanceProcess : StandardProcessControllerBaseX
    {
        public MaintenanceProcess()
            : base()
        {
            this.flowControl = new Evvinia.CEApp.Process.WorkBranches {
                Evvinia.CEApp.Process.WorkBranch.Inst<TaskConfirmForm>()
            
            }; //end of flow control
        }

        public override void Update(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                // A new ConfigurationLoader is created on each update and passed straight to
                // RunMaintenance.
                ConfigurationLoader c = new ConfigurationLoader("Maintenance");

                Evvinia.CEApp.Maintenance.Maintenance.RunMaintenance(c);
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            if (f is TaskConfirmForm)
            {
                TaskConfirmForm c = f as TaskConfirmForm;

                // The translator is named after the process Name, and the text is looked up under
                // the key "ConfirmText", with the English string as fallback.
                ITranslator translator = TranslatorFactory.ForName(Name);

                string str1 = "This will run all maintenance jobs. \n\n\nPlease confirm the request.";
                c.ConfirmText = translator.Translate("ConfirmText", str1);
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return new MaintenanceMenuItem();
        }
    }
}
