using Evvinia.WindowsCE.ScanningCF2;
using System.Windows.Forms;

namespace Evvinia.Controls
{
   /// <summary>
   /// Design time version of the Scan HAL - holds the configured symbologies
   /// without a scanner.
   /// </summary>
   public class DesignTimeScanHal : BarcodeBase
   {
      public override void AddOnScanEventListener(OnScanEventHandler eventHandler)
      {
      }

      public override void RemoveOnScanEventListener(OnScanEventHandler eventHandler)
      {
      }
   }
}
