/*
 * Menu entry titled "Maintenance" with the data maintenance icon; it sets only a title and an icon
 * and nothing else.
 */
using Evvinia.CEApp.Menu;
using Evvinia.HHT;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{

    class MaintenanceMenuItem : MenuItem
    {
        public MaintenanceMenuItem()
        {
            Title = Translator.Translate("Title", "Maintenance");
            Icon = MenuIcons.DataMaintenance;
            
        }
    }
}
