/*
 * Immutable pair of barcode text and symbology name; the scan handler builds it from the last scan
 * details that ScanHAL returns.
 */
using System;

namespace Evvinia.WindowsCE.ScanningCF2
{
    public class ScanEventArgs : EventArgs
    {
        string theBarcode;
        string theSymbology;
        public ScanEventArgs(string aBarcode, string aSymbology)
        {
            theBarcode = aBarcode;
            theSymbology = aSymbology;
        }

        public string BarcodeScanned
        {
            get
            {
                return theBarcode;
            }
        }

        public string SymbologyScanned
        {
            get
            {
                return theSymbology;
            }
        }
    }
    
}
