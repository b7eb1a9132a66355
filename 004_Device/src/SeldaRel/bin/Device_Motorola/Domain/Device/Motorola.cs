/*
 * Resolves a device name to an IDevice implementer by reflection. It caches one instance per name
 * in a static dictionary that all Motorola objects share, so repeated calls with the same name
 * return the same object. At design time or on the emulator, every name maps to the design-time
 * implementer.
 */
using System;
using System.Collections.Generic;
using Evvinia.DeviceFactory.Interfaces;

namespace Evvinia.Device
{
    //Factory class that creates device implementers
    public class Motorola : IManufacturer
    {
        private static readonly IDictionary<string, IDevice> DeviceInstances = new Dictionary<string, IDevice>();
        
        public override string ToString()
        {
            return "Motorola";
        }

        public IDevice Device(string deviceName)
        {
            IDevice device;
            if (!DeviceInstances.TryGetValue(deviceName, out device))
            {
                device = CreateDevice(deviceName);
                DeviceInstances[deviceName] = device;
            }
            return device;
        }
        
        private IDevice CreateDevice(string deviceName)
        {
            Type deviceType;
            if (NativeMethods.Environment.DesignTime || NativeMethods.Environment.IsEmulator)
            {
                deviceType = Type.GetType("Evvinia.Device.DeviceImplementers.DesignTimeDevice");
            }
            else
            {
                // For example, the name "X" becomes Evvinia.Device.DeviceImplementers.XDevice. An
                // unknown name gives a null type, which makes CreateInstance throw, and that
                // surfaces as the NotImplementedException below.
                var deviceClass = String.Format("Evvinia.Device.DeviceImplementers.{0}Device", deviceName);
                deviceType = Type.GetType(deviceClass);
            }

            try
            {
                return (IDevice)Activator.CreateInstance(deviceType);
            }
            catch (Exception ex)
            {
                throw new NotImplementedException(String.Format("{0}.Device {1} not found.", this, deviceName), ex);
            }
        }
    }
}
