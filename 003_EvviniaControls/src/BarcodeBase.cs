/*
 * Holds one BarcodeType setting per supported symbology and keeps a list of the configured ones,
 * for scanner components that derive from it. Derived classes override the virtual symbology
 * properties and call UpdateConfiguredBarcodes to bind a BarcodeType to a decoder symbology and
 * enable or disable it. They then store the value through the protected SetX helpers, because the
 * backing fields are private. EnabledSymbologies reads the configured list lazily, and
 * ClearConfiguredSymbologies empties it. Scan listeners and the Enabled state are left to
 * subclasses.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Evvinia.WindowsCE.ScanningCF2;

namespace Evvinia.Controls
{
   /// <summary>
   /// Base class for the barcode component - encapsulates the differences
   /// betwee the RunTime version of barcode and the DesignTime version of the
   /// 2 interfaces.
   /// </summary>
   public abstract class BarcodeBase : IScanner
   {
      #region Properties

      /// <summary>
      /// Backing fields for the symbology properties; null means nothing was assigned, and
      /// UpdateConfiguredBarcodes ignores a null value.
      /// </summary>
      private BarcodeType code39;
      private BarcodeType ean128;
      private BarcodeType code128;
      private BarcodeType itf;
      private BarcodeType booklan;
      private BarcodeType codabar;
      private BarcodeType code11;
      private BarcodeType code49;
      private BarcodeType code93;
      private BarcodeType dtf;
      private BarcodeType ean13;
      private BarcodeType ean8;
      private BarcodeType msi;
      private BarcodeType pdf417;
      private BarcodeType upca;
      private BarcodeType upce;


      /// <summary>
      /// The SetX helpers let overriding setters in derived classes store the value after doing
      /// their own work; they write the field only and touch neither the configured list nor any
      /// decoder.
      /// </summary>
      protected void SetCode39(BarcodeType bct)
      {
         code39 = bct;
      }
      protected void SetEAN128(BarcodeType bct)
      {
         ean128 = bct;
      }
      protected void SetCode128(BarcodeType bct)
      {
         code128 = bct;
      }
      protected void SetITF(BarcodeType bct)
      {
         itf = bct;
      }
      protected void SetBooklan(BarcodeType bct)
      {
         booklan = bct;
      }
      protected void SetCodabar(BarcodeType bct)
      {
         codabar = bct;
      }
      protected void SetCode11(BarcodeType bct)
      {
         code11 = bct;
      }
      protected void SetCode49(BarcodeType bct)
      {
         code49 = bct;
      }
      protected void SetCode93(BarcodeType bct)
      {
         code93 = bct;
      }
      protected void SetDTF(BarcodeType bct)
      {
         dtf = bct;
      }
      protected void SetEAN13(BarcodeType bct)
      {
         ean13 = bct;
      }
      protected void SetEAN8(BarcodeType bct)
      {
         ean8 = bct;
      }
      protected void SetMSI(BarcodeType bct)
      {
         msi = bct;
      }
      protected void SetPDF417(BarcodeType bct)
      {
         pdf417 = bct;
      }
      protected void SetUPCA(BarcodeType bct)
      {
         upca = bct;
      }
      protected void SetUPCE(BarcodeType bct)
      {
         upce = bct;
      }

      #region Public Access Properties
      /// <summary>
      /// In this class the symbology properties only store and return the field; RunTimeScanHal
      /// overrides them so that setting one also configures a scanner decoder.
      /// </summary>
      public virtual BarcodeType Code39
      {
         get
         {
            return code39;
         }
         set
         {
            code39 = value;
         }
      }

      public virtual BarcodeType EAN128
      {
         get
         {
            return ean128;
         }
         set
         {
            ean128 = value;
         }
      }

      public virtual BarcodeType CODE128
      {
         get
         {
            return code128;
         }
         set
         {
            code128 = value;
         }
      }

      public virtual BarcodeType ITF
      {
         get
         {
            return itf;
         }
         set
         {
            itf = value;
         }
      }

      public virtual BarcodeType Booklan
      {
         get
         {
            return booklan;
         }
         set
         {
            booklan = value;
         }
      }

      public virtual BarcodeType Codabar
      {
         get
         {
            return codabar;
         }
         set
         {
            codabar = value;
         }
      }

      public virtual BarcodeType Code11
      {
         get
         {
            return code11;
         }
         set
         {
            code11 = value;
         }
      }

      public virtual BarcodeType Code49
      {
         get
         {
            return code49;
         }
         set
         {
            code49 = value;
         }
      }

      public virtual BarcodeType Code93
      {
         get
         {
            return code93;
         }
         set
         {
            code93 = value;
         }
      }

      public virtual BarcodeType DTF
      {
         get
         {
            return dtf;
         }
         set
         {
            dtf = value;
         }
      }

      public virtual BarcodeType EAN13
      {
         get
         {
            return ean13;
         }
         set
         {
            ean13 = value;
         }
      }

      public virtual BarcodeType EAN8
      {
         get
         {
            return ean8;
         }
         set
         {
            ean8 = value;
         }
      }

      public virtual BarcodeType MSI
      {
         get
         {
            return msi;
         }
         set
         {
            msi = value;
         }
      }

      public virtual BarcodeType PDF417
      {
         get
         {
             return pdf417;
         }
         set
         {
             pdf417 = value;
         }
      }

      public virtual BarcodeType UPCA
      {
         get
         {
            return upca;
         }
         set
         {
            upca = value;
         }
      }

      public virtual BarcodeType UPCE
      {
         get
         {
             return upce;
         }
         set
         {
             upce = value;
         }
      }

      /// <summary>
      /// Used only by the base Enabled property; RunTimeScanHal overrides Enabled to read and write
      /// the scanner instead, so this field is not touched there.
      /// </summary>
      bool enabled;
      public virtual bool Enabled
      {
         get
         {
             return enabled;
         }
         set
         {
            enabled = value;
         }
      }
      #endregion

      /// <summary>
      /// Does nothing here; RunTimeScanHal overrides it to switch decoders and the scanner off.
      /// </summary>
      public virtual void DisableAllSymbologies()
      {

      }

      #endregion

      #region My Stuff For IScanner

      /// <summary>
      /// Derived classes route these to their scan source; RunTimeScanHal forwards them to its
      /// Scanner.
      /// </summary>
      public abstract void AddOnScanEventListener(OnScanEventHandler eventHandler);
      public abstract void RemoveOnScanEventListener(OnScanEventHandler eventHandler);

      #endregion

      #region ConfiguredSymbologies

      /// <summary>
      /// Settings objects that were enabled when last passed to UpdateConfiguredBarcodes, each
      /// listed at most once, in the order they were first enabled.
      /// </summary>
      readonly List<BarcodeType> configureBarcodes = new List<BarcodeType>();

      /// <summary>
      /// Filters the configured list by Enabled lazily, at enumeration time, so an entry whose
      /// Enabled turned false after it was added is skipped; changing the list while enumerating
      /// makes List throw InvalidOperationException.
      /// </summary>
      public IEnumerable<BarcodeType> EnabledSymbologies
      {
         get
         {
            foreach (BarcodeType bt in configureBarcodes)
            {
               if (bt.Enabled)
               {
                  yield return bt;
               }
            }
            yield break;
         }
      }

      /// <summary>
      /// Empties the configured list only; the stored symbology properties and the decoders keep
      /// their values.
      /// </summary>
      public void ClearConfiguredSymbologies()
      {
         configureBarcodes.Clear();
      }

      /// <summary>
      /// Binds the decoder symbology to the settings object, then keeps the configured list in step
      /// with its Enabled flag: enabled adds it, disabled removes it if present. A null bct does
      /// nothing, so assigning null leaves the list as it was.
      /// </summary>
      protected void UpdateConfiguredBarcodes(Symbology symbology, BarcodeType bct)
      {
         if (bct != null)
         {
            bct.Symbology = symbology;
            if (bct.Enabled)
            {
               // The Contains check keeps an object that is assigned twice from being listed
               // twice.
               if (!configureBarcodes.Contains(bct))
                  configureBarcodes.Add(bct);
               bct.EnableProperties();
            }
            else
            {
               if (configureBarcodes.Contains(bct))
                  configureBarcodes.Remove(bct);
               bct.DisableProperties();
            }
         }
      }

      #endregion
   }
}
