using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using Evvinia.CEApp.Processes.RunActivity;
using Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    class JobStartMenuItem : MenuItem
    {
        public JobStartMenuItem()
        {
            Icon = MenuIcons.JobList;
            Title = Translator.Translate("JobStartMenuTitle", "Job Start");
            SubTitle = "";
        }
    }
}
