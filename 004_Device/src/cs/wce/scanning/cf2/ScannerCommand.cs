/*
 * Settings updates that Scanner queues and applies later by calling UpdateScanner when it flushes.
 * ScannerEnabledCommand turns the device on or off. ScannerGeneralCommand sets one named
 * parameter. Because the properties can be set, a command changed before the flush sends the
 * changed values.
 */
using System;

namespace Evvinia.WindowsCE.ScanningCF2
{
    public abstract class ScannerCommand
    {
        public abstract void UpdateScanner();
    }

    public class ScannerEnabledCommand : ScannerCommand
    {
        bool theEnabledState;
        public ScannerEnabledCommand(bool enabled) 
        {
            theEnabledState = enabled;
        }

        /// <summary>
        /// Reads the state only when the flush runs, so a change to Enabled after queueing is what
        /// gets applied.
        /// </summary>
        public override void UpdateScanner()
        {
            if (theEnabledState)
            {
                ScanHAL.SCN_EnableDevice();
            }
            else
            {
                ScanHAL.SCN_DisableDevice();
            }
        }

        public bool Enabled
        {
            get
            {
                return theEnabledState;
            }
            set
            {
                theEnabledState = value;
            }
        }
    }

    /// <summary>
    /// Carries a section name, a setting name and a value, for example "Code39", "Enabled", "True"
    /// from a symbology setter.
    /// </summary>
    public class ScannerGeneralCommand : ScannerCommand
    {
        string theMainSetting;
        string theSecondarySetting;
        string theValue;
        public ScannerGeneralCommand(string aMainSetting, string aSecondarySetting, string aValue)
        {
            theMainSetting=aMainSetting;
            theSecondarySetting = aSecondarySetting;
            theValue = aValue;
        }

        /// <summary>
        /// All three strings are upper-cased before the call, so the example above is sent as
        /// "CODE39", "ENABLED", "TRUE".
        /// </summary>
        public override void UpdateScanner()
        {
//@ISSUE - NOTE THE CAPS!!
            ScanHAL.SCN_SetParameter(theMainSetting.ToUpper(), theSecondarySetting.ToUpper(), theValue.ToUpper());
        }

        public string MainSetting
        {
            get
            {
                return theMainSetting;
            }
            set
            {
                theMainSetting = value;
            }
        }

        public string Setting
        {
            get
            {
                return theSecondarySetting;
            }
            set
            {
                theSecondarySetting = value;
            }
        }

        public string Value
        {
            get
            {
                return theValue;
            }
            set
            {
                theValue = value;
            }
        }
    }
    
}
