/*
 * Groups one settings object per barcode symbology, and every one of them shares the callback
 * given by Scanner. Setting a property such as Enabled on any of them passes a command to that
 * callback. Construction only wires the objects and sends nothing to the scanner. Code39 uses
 * Code39Symbology, which has length settings and a full-ASCII switch. ITF, DTF, Code128, Codabar,
 * Code93, Code49, MSI and Code11 have length settings. UPCA, UPCE, EAN8, EAN13, Booklan, EAN128
 * and PDF417 offer only Enabled. ITF maps to SymbologyType.I2Of5 and DTF to SymbologyType.D2Of5.
 */
namespace Evvinia.WindowsCE.ScanningCF2
{
    public class ScanDecoders
    {
        private OnScannerSettingChanged theSettingsCallBack;

              
        public Code39Symbology      Code39;
        public Symbology            UPCA;
        public Symbology            UPCE;
        public Symbology            EAN8;
        public Symbology            EAN13;
        public Symbology            Booklan;
        public SymbologyWithLengthSupport            ITF;
        public SymbologyWithLengthSupport            DTF;
        public SymbologyWithLengthSupport            Codabar;
        public SymbologyWithLengthSupport            Code93;
        public SymbologyWithLengthSupport            Code128;
        public Symbology            EAN128;
        public Symbology            PDF417;
        public SymbologyWithLengthSupport            Code49;
        public SymbologyWithLengthSupport            MSI;
        public SymbologyWithLengthSupport            Code11;


        /// <summary>
        /// Scanner passes its OnValueChanged here, so a decoder setting change is queued on the
        /// scanner and then synced.
        /// </summary>
        public ScanDecoders(OnScannerSettingChanged aSettingsCallBack)
        {
            theSettingsCallBack = aSettingsCallBack;

            Code39 = new Code39Symbology(theSettingsCallBack, SymbologyType.Code39);
            UPCA = new Symbology(theSettingsCallBack, SymbologyType.UPCA);
            UPCE = new Symbology(theSettingsCallBack, SymbologyType.UPCE);
            EAN8 = new Symbology(theSettingsCallBack, SymbologyType.EAN8);
            EAN13 = new Symbology(theSettingsCallBack, SymbologyType.EAN13);
            Booklan = new Symbology(theSettingsCallBack, SymbologyType.Booklan);


            ITF = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.I2Of5);
            DTF = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.D2Of5);
            Code128 = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.Code128);
            Codabar = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.Codabar);
            Code93 = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.Code93);
            EAN128 = new Symbology(theSettingsCallBack, SymbologyType.EAN128);
            PDF417 = new Symbology(theSettingsCallBack, SymbologyType.PDF417);
            Code49 = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.Code49);
            MSI = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.MSI);
            Code11 = new SymbologyWithLengthSupport(theSettingsCallBack, SymbologyType.Code11);
        }
    }    
}
