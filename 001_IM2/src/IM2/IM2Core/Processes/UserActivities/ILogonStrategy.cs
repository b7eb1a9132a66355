using BraneRio;
using System.Web.Services;
using System.Xml.Serialization;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Strategy interface.
    /// </summary>
    public interface ILogonStrategy
    {
        /// <summary>
        /// Informs the UI whatever this form can accept passwords, and that the availability of the control should be
        /// checked.
        /// </summary>
        bool PasswordEnabled { get; }

        /// <summary>
        /// Indicates the passoword supported should be masked on entry
        /// </summary>
        bool PasswordMasked { get; }

        /// <summary>
        /// The salt value to combine with the password
        /// </summary>
        string Salt { set; }

        /// <summary>
        /// Validate credentials before attempting to perform user validation.
        /// </summary>
        /// <returns></returns>
        bool ValidateLogonCredentials(ILogonSource source);

        /// <summary>
        /// Validate that any required user data is present for the specified operating site
        /// </summary>
        /// <returns></returns>
        bool ValidateUserDataForOperatingSite(string operatingSiteID);

        /// <summary>
        /// Validate the username and password
        /// </summary>
        User ValidateUserCredentials(ILogonSource source);
    }
}
