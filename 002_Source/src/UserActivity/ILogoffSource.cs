namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// Marks the screen on which the user confirms the log off.
    /// </summary>
    public interface ILogoffSource
    {
    }
}
