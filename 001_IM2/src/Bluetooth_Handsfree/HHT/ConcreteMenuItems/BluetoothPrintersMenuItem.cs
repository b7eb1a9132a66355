/*
 * Printers menu entry that feeds a printer device manager and the printer icon into the shared
 * Bluetooth paired/active subtitle logic.
 */
using Evvinia.HHT.Bluetooth;

namespace Evvinia.CEApp.ConcreteMenuItems
{
  using Resources;

  class BluetoothPrintersMenuItem : BaseBluetoothDevicesMenuItem
  {
    public BluetoothPrintersMenuItem()
      : base(new BluetoothPrinterManager(), MenuIcons.Printer)
    {
      Title = Translator.Translate("Title", "Printers");
    }
  }
}
