/*
 * Static menu entry with the clock icon, a translated "View Time Log" title and an empty subtitle.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    internal class ViewTimeLogMenuItem: MenuItem
    {
        public ViewTimeLogMenuItem()
        {
            Icon = MenuIcons.SetClock;                        
            Title = Translator.Translate("ViewTimeLog", "View Time Log");
            SubTitle = "";
        }
    }
}
