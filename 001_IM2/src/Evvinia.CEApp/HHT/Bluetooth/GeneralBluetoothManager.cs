/*
 * Totals the device counts across the printer manager and the handsfree manager. Each property
 * getter goes through both managers again on every read, so the totals reflect their current
 * state.
 */
using System.Collections.Generic;
using Evvinia.CEApp.HHT;

namespace Evvinia.HHT.Bluetooth
{
    public class GeneralBluetoothManager : IBluetoothDeviceCounter
    {
        public int TotalCount
        {
            get
            {
                int total = 0;
                specificManagers.ForEach(mgr => total += mgr.TotalCount);
                return total;
            }
        }

        public int ActiveCount
        {
            get
            {
                int total = 0;
                specificManagers.ForEach(mgr => total += mgr.ActiveCount);
                return total;
            }
        }

        /// <summary>
        /// Both managers are created when this object is constructed. The handsfree constructor
        /// reads Program.BaseConfig, so that configuration must already be available.
        /// </summary>
        private readonly List<IBluetoothDeviceCounter> specificManagers = new List<IBluetoothDeviceCounter>
                                                                              {
                                                                                  new BluetoothPrinterManager(),
                                                                                  new BluetoothHandsfreeManager(),
                                                                              };
    }
}
