/*
 * Adds nothing; this model behaves exactly like its parent class.
 */
namespace Evvinia.Device.DeviceImplementers
{
    class MC75Device: MC75ADevice
    {
     
    }
}
