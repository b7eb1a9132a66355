/*
 * Menu entry titled "Telnet Mode" with the Telnet icon; it sets a title and an icon and nothing
 * else.
 */
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
  using Resources;

  class BootProgramMenuItem : MenuItem
  {
    public BootProgramMenuItem()
    {
      base.Icon = MenuIcons.Telnet;
      base.Title = Translator.Translate("Title", "Telnet Mode");
    }
  }
}
