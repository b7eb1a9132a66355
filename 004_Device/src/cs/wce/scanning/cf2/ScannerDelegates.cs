/*
 * Event-handler signatures for scans, scanner setting changes, settings updates and scanner
 * errors, with enums for scan volume and barcode symbologies.
 */
namespace Evvinia.WindowsCE.ScanningCF2
{
    public delegate void OnScanEventHandler(object sender, ScanEventArgs e);

    public delegate void OnScannerSettingChanged(object sender, ScannerCommand e);

    public delegate void OnScannerSettingsUpdated(object sender, System.EventArgs e);

    public delegate void OnScannerExeption(object sender, ScannerException e);

    public enum ScanVolume
    {
        Off,
        Low,
        Medium,
        High
    }

    public enum SymbologyType
    {
        /// <summary>
        /// The values are implicit, 0 to 15 in declaration order, so inserting or reordering
        /// members changes the number behind any stored or cast value.
        /// </summary>
        Code39,
        UPCA,
        UPCE,
        EAN8,
        EAN13,
        Booklan,
        I2Of5,
        D2Of5,
        Code128,
        Codabar,
        Code93,
        EAN128,
        PDF417,
        Code49,
        MSI,
        Code11
    }
}
