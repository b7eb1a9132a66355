/*
 * Menu entry titled "Location" through the Title key, using the confirm location icon.
 */
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class ValidateLocationMenuItem : MenuItem
    {
        public ValidateLocationMenuItem()
        {
            Title = Translator.Translate("Title", "Location");
            Icon = Evvinia.Resources.MenuIcons.ConfirmLocation;
        }
    }
}
