/*
 * Static menu entry that only sets its translated title and daily-activities icon when it is
 * constructed.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    internal class DailyActivitiesMenuItem: MenuItem
    {
        public DailyActivitiesMenuItem()
        {
            Title = Translator.Translate("Title", "Daily Activities");
            Icon = MenuIcons.DailyActivities;
        }
    }
}
