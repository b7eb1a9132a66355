/*
 * Menu entry titled "Other Functions" with the matching icon; it sets a title and an icon and
 * nothing else.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class OtherFunctionsMenuItem : MenuItem
    {
        public OtherFunctionsMenuItem()
        {
            base.Title = Translator.Translate("Title", "Other Functions");
            base.Icon = MenuIcons.OtherFunctions;
        }
    }
}
