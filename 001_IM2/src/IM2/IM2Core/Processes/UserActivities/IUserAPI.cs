using System.Collections.Generic;

using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// User API provides access to the current logged on user context
    /// </summary>
    public interface IUserAPI
    {
        IEnumerable<User> LoggedOn { get;}

        User PrimaryUser { get; }
        User ScheduledUser { get; }
    }
}
