/*
 * Maker that returns an IDevice for a given device string.
 */
namespace Evvinia.DeviceFactory.Interfaces
{
    public interface IManufacturer
    {
        IDevice Device(string device);
    }
}
