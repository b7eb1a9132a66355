/*
 * Read-only data source under type name epod.gps. It answers three keys with the primary user ID,
 * the current internal job set ID and the current vehicle ID, looking each one up live on every
 * call.
 */
using static Evvinia.CEApp.Processes.UserActivity;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.VehicleActivity;

namespace Evvinia.CEApp.DataSources
{
    public class GPS : IDataInterchange
    {
        public string TypeName { get { return "epod.gps"; } }

        public string GetValue( string key, string path )
        {
            switch ( key )
            {
                case "UID": return StandardUIDSource();
                case "JSID": return StandardIJSSource();
                case "VID": return StandardVIDSource();
                // Unknown keys give an empty string. Known keys give null when there is no primary
                // user or current vehicle.
                default: return "";
            }
        }

        /// <summary>
        /// Accepts any value without checking it.
        /// </summary>
        public ValidatorResult ValidateValue( string checkType, string value )
        {
            return ValidatorResult.OK;
        }
        /// <summary>
        /// Every write is refused, so values here can only be read.
        /// </summary>
        public bool SetValue( string key, string path, object value )
        {
            return false;
        }

        private static string PrimaryUserId
        {
            get
            {
                return ( UserAPI.PrimaryUser == null ) ? null : UserAPI.PrimaryUser.UserID;
            }
        }
        
        private static string StandardUIDSource()
        {
            return PrimaryUserId;
        }

        private static string StandardIJSSource()
        {
            return JobSetStrategy.CurrentInternalJobSetID; 
        }

        private static string StandardVIDSource()
        {
            return VehicleAPI.CurrentVehicle == null ?
                null : VehicleAPI.CurrentVehicle.VehicleID;
        }
    }
}
