/*
 * Wraps a user and a password as a logon source. The site and user IDs are read from the user
 * object on each access, and the password comes from the constructor.
 */
using System.Windows.Forms;


namespace Evvinia.CEApp.Forms
{
    public class UserDetails : Processes.UserActivities.ILogonSource
    {
        private readonly Processes.UserActivities.User user;
        private readonly string password;

        string Processes.UserActivities.ILogonSource.OperatingSiteID { get { return user.OperatingSiteID; } }

        string Processes.UserActivities.ILogonSource.UserID { get { return user.UserID; } }

        string Processes.UserActivities.ILogonSource.Password { get { return password; } }

        public UserDetails(Processes.UserActivities.User user,string password)
        {
            this.user = user;
            this.password = password;
        }
    }

}
