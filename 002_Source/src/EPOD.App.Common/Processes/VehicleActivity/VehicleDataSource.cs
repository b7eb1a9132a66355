/*
 * Reads, checks and writes fields of the current vehicle and trailer under type name epod.vehicle.
 * Reads go to the trailer for TrailerID and to the vehicle for every other key, returning null
 * when the needed one is absent. ValidateValue checks only odometer readings. It warns when a
 * reading is not a number, or when it lies outside a configured tolerance above the vehicle's last
 * stored reading, allowing a rollover past seven digits. SetValue saves odometer and defect sheet
 * numbers directly on the vehicle or trailer, and hands questionnaire summaries for checks and
 * fuel to VehicleAPI. Nothing is written when there is no current vehicle.
 */
using Evvinia.CEApp.Processes;
using static Evvinia.CEApp.Processes.VehicleActivity;

using System.Text.RegularExpressions;

namespace Evvinia.CEApp.DataSources
{
    public class Vehicle : BaseValues
    {
        /// <summary>
        /// Shared by all instances. It records only unknown keys passed to SetValue.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(Vehicle));

        /// <summary>
        /// Supplies the warning texts for the Vehicle group. Each call passes a lookup key and an
        /// English default text.
        /// </summary>
        private readonly ITranslator Translator = TranslatorFactory.ForName("Vehicle");
        public override string TypeName
        {
            get { return "epod.vehicle"; }
        }

        public override string GetValue( string key, string path )
        {
            switch (key)
            {
                // The same key is passed on, so the trailer's own TrailerID field is read. Gives
                // null when there is no current trailer.
                case "TrailerID":
                    return (VehicleAPI.CurrentTrailer == null) ? null
                        : ReflectSimpleValue( VehicleAPI.CurrentTrailer, key, path );
                default:
                    return (VehicleAPI.CurrentVehicle == null) ? null
                        : ReflectSimpleValue( VehicleAPI.CurrentVehicle, key, path );
            }
        }

        public override ValidatorResult ValidateValue(string checkType, string value)
        {
            switch (checkType)
            {
                case "LastOdometer":
                    int odometerReading;
                    // Text that int.TryParse rejects, such as letters or a number beyond int
                    // range, gets a warning before the vehicle is consulted.
                    if (!int.TryParse(value, out odometerReading))
                        return new ValidatorResult(HandlerResult.Warn, Translator.Translate("InvalidOdometer", "The odometer reading you have entered is not a valid number."));
                    if (VehicleAPI.CurrentVehicle != null)
                    {
                        int? lastReading = VehicleAPI.CurrentVehicle.LastOdometer;
                        // With no current vehicle or no stored reading there is nothing to
                        // compare, so the reading is accepted at the end.
                        if (lastReading!=null)
                        {
                            // Assume that reading can't go up by more than
                            //   checkTolerance kilometres in a shift.
                            ConfigurationLoader loadSetter = new ConfigurationLoader("VehicleChecks");
                            // The tolerance is read from the VehicleChecks configuration, with 100
                            // passed as the default.
                            int checkTolerance = loadSetter.IntConfigValue("OdometerCheckTolerance", 100);

                            // Rising case: with last reading 1000 and tolerance 100, 1099 passes
                            // (99 < 100), but 1100 warns because the test is strict. Falling case,
                            // treated as a wrap: last 9999950 and new 30 gives 30 + 10000000 -
                            // 9999950 = 80, which passes. Last 1000 and new 900 gives 9999900,
                            // which warns.
                            if (odometerReading >= lastReading) // we have gone up
                            {
                                if (odometerReading - (int)lastReading < checkTolerance)
                                    return ValidatorResult.OK;
                            }
                            else {
                                // Assume the odometer is only 7 digits and it's gone round the clock
                                if ((odometerReading + 10000000) - (int)lastReading < checkTolerance)
                                    return ValidatorResult.OK;
                            }

                            // The word is lower or higher according to the comparison with the
                            // last reading. The default text's {1:0000000} pads the reading to
                            // seven digits, so 900 shows as 0000900.
                            string errMsg = Translator.TranslateFormat(
                                "BadOdometer",
                                "The odometer reading you have entered is {0} than expected.\r\nPlease confirm that {1:0000000} is the correct reading",
                                (odometerReading < lastReading) ? Translator.Translate("OdometerLower","lower") : Translator.Translate("OdometerHigher","higher"),
                                (int)odometerReading
                            );
            
                            // Returned as Warn, matching the message's request to confirm the
                            // reading.
                            return new ValidatorResult(HandlerResult.Warn, errMsg);
                        }
                    }
                    return ValidatorResult.OK;
                default: return ValidatorResult.OK;
            }    
        }

        
        /// <summary>
        /// Every write needs a current vehicle, including the trailer cases. Returns true only when
        /// the value was stored or passed on. Refused values and unknown keys give false.
        /// </summary>
        public override bool SetValue( string key, string path, object value )
        {
            if (VehicleAPI.CurrentVehicle != null)
            {
                switch (key)
                {
                    case "LastOdometer":
                        string odometerReading = ValueAsString(value);
                        // Only 1 to 9 digits are accepted, so the parsed number stays below
                        // int.MaxValue. Signs, spaces and longer inputs are refused.
                        if (Regex.Match(odometerReading, @"^\d{1,9}$").Success)
                        {
                            VehicleAPI.CurrentVehicle.LastOdometer = int.Parse(odometerReading);
                            VehicleAPI.CurrentVehicle.Save();
                            return true;
                        }
                        break;

                    case "VehicleDefectSheetNo":
                        string defectNoVehicle = ValueAsString(value);
                        if (!string.IsNullOrEmpty(defectNoVehicle))
                        {
                            VehicleAPI.CurrentVehicle.LastDefectSheetNumber = defectNoVehicle;
                            VehicleAPI.CurrentVehicle.Save();
                            return true;
                        }
                        break;

                    case "TrailerDefectSheetNo":
                        string defectNoTrailer = ValueAsString(value);
                        // A trailer defect number needs both a non-empty value and a current
                        // trailer.
                        if (!string.IsNullOrEmpty(defectNoTrailer) && VehicleAPI.CurrentTrailer != null)
                        {
                            VehicleAPI.CurrentTrailer.LastDefectSheetNumber = defectNoTrailer;
                            VehicleAPI.CurrentTrailer.Save();
                            return true;
                        }
                        break;

                    case "VehicleCheck":
                        // The three questionnaire keys take an IQuestionnaireSummary object, not
                        // text. Any other value type gives false.
                        IQuestionnaireSummary newValue = value as IQuestionnaireSummary;
                        if (newValue != null)
                        {
                            VehicleAPI.RecordVehicleCheck(newValue);
                            return true;
                        }
                        break;

                    case "TrailerCheck":
                        IQuestionnaireSummary newTrailerValue = value as IQuestionnaireSummary;
                        if (newTrailerValue != null)
                        {
                            VehicleAPI.RecordTrailerCheck(newTrailerValue);
                            return true;
                        }
                        break;

                    case "FuelTaken":
                        IQuestionnaireSummary newValueFuel = value as IQuestionnaireSummary;
                        if (newValueFuel != null)
                        {
                            VehicleAPI.RecordFuelTaken(newValueFuel);
                            return true;
                        }
                        break;

                    default:
                        // Unknown keys are logged and give false. Keys whose value was refused are
                        // not logged.
                        Log.WarnFormat("Unepcted epod.vehicle field: \"{0}\"", key);
                        break;
                }
            }
            return false; 
        }

        /// <summary>
        /// A text-box event yields its entered text and a string passes through unchanged. Any
        /// other type, numbers included, becomes null.
        /// </summary>
        private string ValueAsString(object value)
        {
            return (value is Evvinia.Controls.MNTextBoxEvent)
                ? ((Evvinia.Controls.MNTextBoxEvent)value).EnteredText
                : value as string;
        }

    }
}
