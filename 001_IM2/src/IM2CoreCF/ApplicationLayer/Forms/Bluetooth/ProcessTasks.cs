namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// Result indexes of the Bluetooth listing forms.
    /// </summary>
    public enum ProcessTasks
    {
        OpenBluetooth = 0,
        BluetoothShowDetail = 1
    }
}
