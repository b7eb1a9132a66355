namespace Evvinia.Device.DeviceImplementers
{
    /// <summary>
    /// MC3100 uses the MC2100 keyboard and camera settings unchanged.
    /// </summary>
    public class MC3100Device : MC2100Device
    {
    }
}
