/*
 * Keeps the last value set for each setting of one barcode symbology and reports every change
 * through the shared callback. Each setter first stores the value locally and then builds a
 * ScannerGeneralCommand. That command carries the symbology type name, a setting name and the
 * value's text. Getters return only the stored value and never read the device. Every assignment
 * sends a command, even when the value has not changed.
 */
namespace Evvinia.WindowsCE.ScanningCF2
{
    public class Symbology
    {
        protected OnScannerSettingChanged onSettingChanged;
        protected SymbologyType theSymbologyType;

        protected Symbology()
        {
        }

        /// <summary>
        /// Uses += on the delegate field, so this one constructor call sets the callback.
        /// </summary>
        public Symbology(OnScannerSettingChanged aDelegate, SymbologyType aType)
        {
            onSettingChanged += aDelegate;
            theSymbologyType = aType;
        }

        /// <summary>
        /// Starts false, matching Scanner.Initialise disabling all decoders on the device.
        /// </summary>
        protected bool enabledState = false;
        public virtual bool Enabled
        {
            get
            {
                return enabledState;
            }
            set
            {
                enabledState=value;
                // Setting Code39.Enabled to true sends the symbology name "Code39", the setting
                // "Enabled" and the value "True".
                onSettingChanged(this,new ScannerGeneralCommand(theSymbologyType.ToString(), "Enabled", enabledState.ToString()));
            }
        }

    }
    
    /// <summary>
    /// Adds MinLength, Length and MaxLength. Each one is sent as its own command with the number's
    /// text, and the three values are never checked against each other.
    /// </summary>
    public class SymbologyWithLengthSupport : Symbology
    {
        int minLength;

        public SymbologyWithLengthSupport(OnScannerSettingChanged aDelegate, SymbologyType aType) 
            : base(aDelegate, aType)
        {
        }

        public int MinLength
        {
            get
            {
                return minLength;
            }
            set
            {
                minLength = value;
                onSettingChanged(this, new ScannerGeneralCommand(theSymbologyType.ToString(), "MinLength", minLength.ToString()));
            }
        }

        int length;
        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
                onSettingChanged(this, new ScannerGeneralCommand(theSymbologyType.ToString(), "Length", length.ToString()));
            }
        }

        int maxLength;
        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
                onSettingChanged(this, new ScannerGeneralCommand(theSymbologyType.ToString(), "MaxLength", maxLength.ToString()));
            }
        }

    }

    /// <summary>
    /// Adds the full-ASCII switch, sent under the setting name "FullASCII"; the switch starts false
    /// locally.
    /// </summary>
    public class Code39Symbology : SymbologyWithLengthSupport
    {
        bool fullASCIIEnabled = false;
        
        public Code39Symbology(OnScannerSettingChanged aDelegate, SymbologyType aType) 
            : base(aDelegate, aType)
        {
        }

        public bool FullASCIIEnabled
        {
            get
            {
                return fullASCIIEnabled;
            }
            set
            {
                fullASCIIEnabled=value;
                onSettingChanged(this, new ScannerGeneralCommand(theSymbologyType.ToString(), "FullASCII", fullASCIIEnabled.ToString()));
            }
        }

    }
    
}
