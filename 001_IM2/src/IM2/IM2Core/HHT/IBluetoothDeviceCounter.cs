namespace Evvinia.CEApp.HHT
{
    /// <summary>
    /// Lightweight adapter to provide count of the devices
    /// </summary>
    public interface IBluetoothDeviceCounter
    {
        /// <summary>
        /// Indicates the number of devices currently in the collection
        /// </summary>
        int TotalCount { get; }


        /// <summary>
        /// Indicates the count of active devices
        /// </summary>
        int ActiveCount { get; }
    }
}
