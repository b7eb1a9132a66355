/*
 * Maps a model name to an IDevice by building a class name and instantiating it by reflection.
 * Design time or an emulator always gets DesignTimeDevice.
 */
namespace Evvinia.Device
{
    using System;
    using log4net;
    using Evvinia.NativeMethods;

    public class Honeywell : DeviceFactory.Interfaces.IManufacturer
    {
        public override string ToString()
        {
            return "Honeywell";
        }

        /// <summary>
        /// Returns a device class for a given <paramref name="deviceName"/>.
        /// </summary>
        /// <param name="deviceName">Typically the Build "Model" name.</param>
        /// <returns></returns>
        public DeviceFactory.Interfaces.IDevice Device(string deviceName)
        {
            // A model "D70E" becomes Evvinia.Device.DeviceImplementers.D70EDevice. Because the
            // name has no assembly part, Type.GetType searches only the calling assembly and
            // mscorlib.
            Type deviceType = NativeMethods.Environment.DesignTime || NativeMethods.Environment.IsEmulator
                                  ? Type.GetType("Evvinia.Device.DeviceImplementers.DesignTimeDevice")
                                  : Type.GetType(String.Format("Evvinia.Device.DeviceImplementers.{0}Device", deviceName));

            // The type needs a public parameterless constructor. A type that does not implement
            // IDevice throws on the cast.
            var instance = deviceType == null ? null : (DeviceFactory.Interfaces.IDevice)Activator.CreateInstance(deviceType);
            
            // An unknown model name throws NotImplementedException naming this manufacturer and
            // the model.
            if (instance == null)
                throw new NotImplementedException(string.Format("{0}.Device {1} not found.", this, deviceName));

            return instance;
        }
    }
}
