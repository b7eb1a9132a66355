/*
 * Menu entry titled "Maintenance" through the translator's Title key, using the data maintenance
 * icon.
 */
using Evvinia.CEApp.Menu;
using Evvinia.NativeMethods;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    class MaintenanceMenuItem: MenuItem
    {
        public MaintenanceMenuItem()
        {
            Title = Translator.Translate("Title", "Maintenance");
            Icon = MenuIcons.DataMaintenance;    
        }
    }
}
