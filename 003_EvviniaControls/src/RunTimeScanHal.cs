/*
 * Binds the symbology settings of BarcodeBase to a live scanner obtained from Scanner.getScanner.
 * Each symbology setter first passes the matching decoder and the new value to
 * UpdateConfiguredBarcodes, which attaches the decoder and adds the settings to the configured
 * list or removes them. The setter then stores the value through its SetX helper. Scan listeners
 * and Enabled are forwarded straight to the scanner, so they reflect its state rather than the
 * base field.
 */
using Evvinia.WindowsCE.ScanningCF2;

namespace Evvinia.Controls
{
   /// <summary>
   /// Run time version of the Scan HAL - instantiates and contains a Scanner class.
   /// </summary>
   public class RunTimeScanHal : BarcodeBase
   {
      /// <summary>
      /// Created together with the instance; every override below works on this one scanner.
      /// </summary>
      readonly Scanner textBoxScanner = Scanner.getScanner();

      #region overridden functions
      public override void AddOnScanEventListener(OnScanEventHandler eventHandler)
      {
         textBoxScanner.AddOnScanEventListener(eventHandler);
      }

      public override void RemoveOnScanEventListener(OnScanEventHandler eventHandler)
      {
         textBoxScanner.RemoveOnScanEventListener(eventHandler);
      }

      /// <summary>
      /// Reads and writes the scanner's state, bypassing the base field.
      /// </summary>
      public override bool Enabled
      {
         get { return textBoxScanner.Enabled; }
         set { textBoxScanner.Enabled = value; }
      }

      /// <summary>
      /// Switches off the Code39, EAN128, Code128 and ITF decoders, then turns the scanner off
      /// through Enabled; the other decoders keep their setting.
      /// </summary>
      public override void DisableAllSymbologies()
      {
         //reset the symbologies to not enabled
         textBoxScanner.Decoders.Code39.Enabled = false;
         textBoxScanner.Decoders.EAN128.Enabled = false;
         textBoxScanner.Decoders.Code128.Enabled = false;
         textBoxScanner.Decoders.ITF.Enabled = false;
         Enabled = false;
      }

      public override BarcodeType Code39
      {
         get
         {
            // Getters return the stored settings object, not the decoder's state.
            return base.Code39;
         }
         set
         {
            // The decoder is bound before the value is stored. A null value skips binding but is
            // still stored, and an object assigned earlier stays in the configured list until
            // ClearConfiguredSymbologies. The remaining setters follow the same pattern.
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Code39, value);
            SetCode39(value);
         }
      }

      public override BarcodeType EAN128
      {
         get
         {
            return base.EAN128;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.EAN128, value);
            SetEAN128(value);
         }
      }

      public override BarcodeType CODE128
      {
         get
         {
            return base.CODE128;
         }
         set
         {
            // The CODE128 property maps to the Code128 decoder.
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Code128, value);
            SetCode128(value);
         }
      }

      public override BarcodeType ITF
      {
         get
         {
            return base.ITF;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.ITF, value);
            SetITF(value);
         }
      }

      public override BarcodeType Codabar
      {
         get
         {
            return base.Codabar;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Codabar, value);
            SetCodabar(value);
         }
      }

      public override BarcodeType Booklan
      {
         get
         {
            return base.Booklan;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Booklan, value);
            SetBooklan(value);
         }
      }

      public override BarcodeType Code11
      {
         get
         {
            return base.Code11;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Code11, value);
            SetCode11(value);
         }
      }

      public override BarcodeType Code49
      {
         get
         {
            return base.Code49;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Code49, value);
            SetCode49(value);
         }
      }

      public override BarcodeType Code93
      {
         get
         {
            return base.Code93;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.Code93, value);
            SetCode93(value);
         }
      }

      public override BarcodeType DTF
      {
         get
         {
            return base.DTF;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.DTF, value);
            SetDTF(value);
         }
      }

      public override BarcodeType EAN13
      {
         get
         {
            return base.EAN13;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.EAN13, value);
            SetEAN13(value);
         }
      }

      public override BarcodeType EAN8
      {
         get
         {
            return base.EAN8;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.EAN8, value);
            SetEAN8(value);
         }
      }

      public override BarcodeType MSI
      {
         get
         {
            return base.MSI;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.MSI, value);
            SetMSI(value);
         }
      }

      public override BarcodeType PDF417
      {
         get
         {
            return base.PDF417;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.PDF417, value);
            SetPDF417(value);
         }
      }

      public override BarcodeType UPCA
      {
         get
         {
            return base.UPCA;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.UPCA, value);
            SetUPCA(value);
         }
      }

      public override BarcodeType UPCE
      {
         get
         {
            return base.UPCE;
         }
         set
         {
            UpdateConfiguredBarcodes(this.textBoxScanner.Decoders.UPCE, value);
            SetUPCE(value);
         }
      }
      #endregion
   }
}
