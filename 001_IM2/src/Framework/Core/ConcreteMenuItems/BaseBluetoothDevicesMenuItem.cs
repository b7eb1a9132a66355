/*
 * Abstract base for Bluetooth device menu entries. A subclass passes in a device counter and an
 * icon, and on activation the item reads the total and active counts and turns them into the
 * subtitle.
 */
using Evvinia;
using Evvinia.CEApp.HHT;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
  abstract class BaseBluetoothDevicesMenuItem : Evvinia.CEApp.Menu.MenuItem
  {
    private IBluetoothDeviceCounter deviceManager;
    protected IBluetoothDeviceCounter DeviceManager
    {
      get { return deviceManager; }
      // Private setter: the counter is fixed by the constructor for the life of the item.
      private set { deviceManager = value; }
    }

    protected BaseBluetoothDevicesMenuItem(IBluetoothDeviceCounter deviceManager, ImageResourceCache icon)
          {
              DeviceManager = deviceManager;
              base.Icon = icon;
          }

    public override void Activate()
    {
      int totalCount = DeviceManager.TotalCount;
      int activeCount = DeviceManager.ActiveCount;

      if (totalCount == 0)
      {
        base.SubTitle = Translator.Translate("SubTitleNoDevicesPaired", "No devices paired");
        return;
      }

      // Unlike the handsfree entry, the active count is always shown here, even when it is zero.
      SubTitle = Translator.TextWithDefault("SubTitlePairedActive", "|S:1 device paired ({1} active)|P:{0} devices paired ({1} active)", totalCount, activeCount);
    } 
  }
}
