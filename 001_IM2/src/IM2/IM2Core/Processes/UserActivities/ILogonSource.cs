using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Provide access to the source of the Logon fields
    /// </summary>
    public interface ILogonSource
    {
        string UserID { get; }
        string Password { get; }
        string OperatingSiteID { get; }
    }
}
