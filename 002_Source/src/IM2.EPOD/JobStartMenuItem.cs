/*
 * Menu entry with the job list icon, a title translated from the JobStartMenuTitle key and an
 * empty subtitle; it adds no behaviour of its own.
 */
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.UserActivity;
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
