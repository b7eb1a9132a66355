namespace Evvinia.Controls {
  using System.Windows.Forms;
  using Evvinia.Utils;
  using Evvinia.WindowsCE.ScanningCF2;

  /// <summary>
  /// useful for different scanner types that are unknown ath eh time of
  /// development.
  /// </summary>
  internal interface IScanner {
    #region Public Methods
    /// <summary>
    /// allow them to be notified of a barcode event
    /// </summary>
    /// <param name="eventHandler">eventhandler to register</param>
    void AddOnScanEventListener(OnScanEventHandler eventHandler);

    /// <summary>
    /// remove notification from the barcode event
    /// </summary>
    /// <param name="eventHandler">eventhandler to be removed</param>
    void RemoveOnScanEventListener(OnScanEventHandler eventHandler);
    #endregion
    #region Public Properties
    /// <summary>
    /// Gets or sets Codabar
    /// </summary>
     BarcodeType Codabar { get; set; }

    /// <summary>
    /// Gets or sets Code11
    /// </summary>
     BarcodeType Code11 { get; set; }

    /// <summary>
    /// Gets or sets Code49
    /// </summary>
     BarcodeType Code49 { get; set; }

    /// <summary>
    /// Gets or sets Code93
    /// </summary>
     BarcodeType Code93 { get; set; }

    /// <summary>
    /// Gets or sets DTF
    /// </summary>
     BarcodeType DTF { get; set; }

    /// <summary>
    /// Gets or sets EAN13 
    /// </summary>
     BarcodeType EAN13 { get; set; }

    /// <summary>
    /// Gets or sets EAN8
    /// </summary>
     BarcodeType EAN8 { get; set; }

    /// <summary>
    /// Gets or sets MSI
    /// </summary>
     BarcodeType MSI { get; set; }

    /// <summary>
    /// Gets or sets PDF417
    /// </summary>
     BarcodeType PDF417 { get; set; }

    /// <summary>
    /// Gets or sets UPCA
    /// </summary>
     BarcodeType UPCA { get; set; }

    /// <summary>
    /// Gets or sets UPCE
    /// </summary>
     BarcodeType UPCE { get; set; }
    /// <summary>
    /// Gets or sets Code39
    /// </summary>
     BarcodeType Code39 { get; set; }

    /// <summary>
    /// Gets or sets EAN128
    /// </summary>
     BarcodeType EAN128 { get; set; }

    /// <summary>
    /// Gets or sets CODE128
    /// </summary>
     BarcodeType CODE128 { get; set; }

    /// <summary>
    /// Gets or sets ITF
    /// </summary>
     BarcodeType ITF { get; set; }

    /// <summary>
    /// Gets or sets Booklan
    /// </summary>
     BarcodeType Booklan { get; set; }
    #endregion
  }
}
