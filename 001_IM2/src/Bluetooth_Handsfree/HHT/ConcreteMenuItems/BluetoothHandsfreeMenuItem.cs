/*
 * Handsfree menu entry that, on activation, reads the paired and active counts from its own
 * handsfree manager and sets the subtitle: a fixed "No devices paired" text when nothing is
 * paired, otherwise a paired-count text that mentions the active count only when at least one
 * device is active.
 */
using Evvinia.CEApp.Menu;
using Evvinia.HHT.Bluetooth;

namespace Evvinia.CEApp.ConcreteMenuItems
{
  using Resources;

  class BluetoothHandsfreeMenuItem : Menu.MenuItem
  {
    private BluetoothHandsfreeManager deviceManager;

    public BluetoothHandsfreeMenuItem()
    {
      deviceManager = new BluetoothHandsfreeManager();

      Title = Translator.Translate("Title", "Handsfree");

      Icon = MenuIcons.Handsfree;
    }

    public override void Activate()
    {
      int totalCount = deviceManager.TotalCount;
      int activeCount = deviceManager.ActiveCount;

      // With no paired devices the count text is skipped entirely, so the subtitle never reads "0
      // devices paired".
      if (totalCount == 0)
      {
        base.SubTitle = Translator.Translate("SubTitleNoDevicesPaired", "No devices paired");
        return;
      }

      if (activeCount > 0)
      {
        SubTitle = Translator.TextWithDefault("SubTitlePairedActive", "|S:1 device paired ({1} active)|P:{0} devices paired ({1} active)", totalCount, activeCount);
      }
      else
      {
        // The active count is still passed, but the default text has no {1} placeholder, so it
        // does not appear.
        SubTitle = Translator.TextWithDefault("SubTitlePaired", "|S:1 device paired|P:{0} devices paired", totalCount, activeCount);
      }
    } 
  }
}
