/*
 * Menu entry titled "Full Synchronisation" with the synchronisation icon; it sets only a title and
 * an icon.
 */
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
  using Resources;

  class FullSynchronisationMenuItem : MenuItem
  {
    public FullSynchronisationMenuItem()
    {
      base.Title = Translator.Translate("Title", "Full Synchronisation");
      base.Icon = MenuIcons.Synchronisation;
    }
  }
}
