/*
 * Menu entry titled "Run Telnet" with the Telnet icon; it sets only a title and an icon.
 */
namespace Evvinia.CEApp.ConcreteMenuItems
{
    using Evvinia.CEApp.Menu;
    using Evvinia.Resources;

    class TelnetMenuItem : MenuItem
    {
        public TelnetMenuItem()
        {
            base.Title = Translator.Translate("Title", "Run Telnet");
            base.Icon = MenuIcons.Telnet;
        }
    }
}
