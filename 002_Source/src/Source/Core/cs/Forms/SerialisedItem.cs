/*
 * Holds one serialised item: its item ID, the scanned barcode text and an optional scan time,
 * which stays null until it is set.
 */
using System;

namespace Evvinia.CEApp.Forms
{
    public class SerialisedItem
    {
        private string itemID;
        private string barcodeScanned;
        private DateTime? scannedAt;

        public string ItemID
        {
            get { return this.itemID; }
            set { this.itemID = value; }
        }
        public string BarcodeScanned
        {
            get { return this.barcodeScanned; }
            set { this.barcodeScanned = value; }
        }
        public DateTime? ScannedAt
        {
            get { return this.scannedAt; }
            set { this.scannedAt = value; }
        }

    }
}
