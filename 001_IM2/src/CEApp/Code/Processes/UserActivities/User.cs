/*
 * Wraps one MUser database row as a user, exposing its site, ID and name, recording logon and
 * logoff on that row and deriving an own-vehicle ID. Get is the only way to build one. It loads
 * the row by primary key without checking whether it was found, so callers such as ReLogon test
 * the IDs themselves.
 */
using System;
using Evvinia.CEApp.HHT;
using BraneRio;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public class User
    {
        public const string OwnVehicleIdFormat = "OV:{{{0}:{1}}}";
        private readonly MUser dbUser;

        private User(MUser user)
        {
            dbUser = user;
        }

        public static User Get(string OperatingSiteID, string UserID)
        {
            var user = new MUser();
            user.LoadByPrimaryKey(OperatingSiteID, UserID);
            return new User(user);
        }

        public string OperatingSiteID
        {
            get { return dbUser.OperatingSiteID; }
        }

        public string UserID
        {
            get { return dbUser.UserID; }
        }

        public string UserName
        {
            get { return dbUser.UserName; }
        }

        public override string ToString()
        {
            return UserName;
        }

        public void UserLogOn()
        {
            // The flag, UTC time and device ESN are saved together, and the configuration cache is
            // reinitialised after each save.
            dbUser.LoggedOn = "Y";
            dbUser.LoggedOnDateTime = Clock.UtcNow;
            dbUser.LoggedOnUniqueName = Hardware.Instance.Device.ESN;
            dbUser.Save();
            ConfigurationCache.ReInitialise();
        }

        public void UserLogOff()
        {
            dbUser.LoggedOn = "N";
            dbUser.Save();
            ConfigurationCache.ReInitialise();
        }

        public string OwnVehicleId
        {
            get
            {
                var xmlElement = dbUser.AttributeXml(MUser.Attribute.AllowOwnVehicle);
                // Null unless the AllowOwnVehicle attribute element exists and its text is "Y", in
                // any letter case.
                var allow = xmlElement != null && xmlElement.InnerText.Equals("Y", StringComparison.OrdinalIgnoreCase);
                if (!allow)
                {
                    return null;
                }
                // Double braces escape literal braces in the format, so site S1 and user U7 give
                // "OV:{S1:U7}".
                return string.Format(OwnVehicleIdFormat, OperatingSiteID, UserID);
            }
        }
    }
}
