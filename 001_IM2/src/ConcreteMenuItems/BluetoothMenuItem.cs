/*
 * Passes a new GeneralBluetoothManager and the Bluetooth icon to BaseBluetoothDevicesMenuItem;
 * this class adds only the translated title.
 */
using Evvinia.HHT.Bluetooth;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class BluetoothMenuItem : BaseBluetoothDevicesMenuItem
	{
		public BluetoothMenuItem()
			: base(new GeneralBluetoothManager(), MenuIcons.Bluetooth)
		{
			Title = Translator.Translate("Title", "Bluetooth");
		}
	}
}
