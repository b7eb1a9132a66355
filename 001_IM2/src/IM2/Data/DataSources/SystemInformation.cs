/*
 * Answers read-only lookups of device and application values by key and matches keys
 * case-insensitively by lowercasing them; it refuses every write and accepts every validation.
 */
using System;
using Microsoft.WindowsCE.Forms;
using Evvinia.CEApp;
using Evvinia.Utils;
using Evvinia.CEApp.HHT;

namespace Evvinia.CEApp.DataSources
{
    public class SystemInformation : IDataInterchange
    {
        public string TypeName
        {
            get { return "system"; }
        }

        public string GetValue(string key, string path)
        {
            // A null key throws here, and an unmatched key falls to the default and returns an
            // empty string, which Context treats as no value.
            switch (key.ToLower())
            {
                case "devicetype":
                    return AppGlobals.DisplayDeviceType;

                case "hhttype":
                    return AppGlobals.HHTType;

                // Both keys read the same hardware serial, so the "SerialNo" default in Context
                // resolves here.
                case "serialno":
                case "esn":
                    return Hardware.Instance.Device.ESN;

                case "operatingsiteid":
                    return Program.BaseConfig.ActiveSettings.OperatingSite;

                case "im2version":
                    return AppGlobals.IM2Version.ToString();

                case "backkeydisplay":
                    return AppKeys.BackKeyDisplay;

                case "action1keydisplay":
                    return AppKeys.Action1KeyDisplay;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// No key is writable, so callers always get false.
        /// </summary>
        public bool SetValue(string key, string path, object value)
        {
            return false;
        }

        public ValidatorResult ValidateValue(string checkType, string value)
        {
            return ValidatorResult.OK;
        }

    } // SystemInformation
}
