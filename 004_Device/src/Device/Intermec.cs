/*
 * Manufacturer that maps a device name to a device class in the DeviceImplementers namespace by
 * reflection.
 */
using System;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Device.DeviceImplementers;
using Evvinia.NativeMethods;

namespace Evvinia.Device
{
    public class Intermec : IManufacturer
    {
        public override String ToString()
        {
            return "Intermec";
        }

        public IDevice Device(string deviceName)
        {
            Type deviceType;

            // In design time or on the emulator the name is ignored and the DesignTimeDevice class
            // is used. Otherwise a name N resolves to Evvinia.Device.DeviceImplementers.NDevice,
            // and an unmatched name leaves deviceType null, so CreateInstance throws.
            if (NativeMethods.Environment.DesignTime || NativeMethods.Environment.IsEmulator)
            {
                deviceType = Type.GetType("Evvinia.Device.DeviceImplementers.DesignTimeDevice");
            }
            else
            {
                deviceType = Type.GetType(String.Format("Evvinia.Device.DeviceImplementers.{0}Device", deviceName));
            }
            IDevice device = (IDevice)Activator.CreateInstance(deviceType);
            if (device == null)
                throw new NotImplementedException(String.Format("{0}.Device {1} not found.", this, deviceName));
            return device;
        }
    }
}
