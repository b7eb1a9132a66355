/*
 * Battery of a device: its level as a number and its status as text.
 */
namespace Evvinia.DeviceFactory.Interfaces
{
    public interface IBattery
    {
        int BatteryLevel { get; }

        string BatteryStatus { get; }
    }
}
