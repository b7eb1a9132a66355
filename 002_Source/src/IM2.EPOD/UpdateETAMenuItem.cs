/*
 * Menu entry with the ETA update icon, a title translated from UpdateETAMenuTitle and an empty
 * subtitle.
 */
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    class UpdateETAMenuItem : MenuItem
    {
        public UpdateETAMenuItem()
        {
            Icon = MenuIcons.UpdateETA;
            Title = Translator.Translate("UpdateETAMenuTitle", "ETA Update");
            SubTitle = "";
        }
    }
}
