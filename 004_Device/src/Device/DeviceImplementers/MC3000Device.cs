namespace Evvinia.Device.DeviceImplementers
{
    /// <summary>
    /// MC3000 uses the MC2100 keyboard and camera settings unchanged.
    /// </summary>
    public class MC3000Device : MC2100Device
    {
    }
}
