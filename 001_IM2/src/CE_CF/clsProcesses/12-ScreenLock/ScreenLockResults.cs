namespace Evvinia.CEApp.MenuScreens.ScreenLock
{
    /// <summary>
    /// Result indexes of the screen lock (CallScreenLock in ScreenLockProcess). The form closes with 0 when a
    /// user is logged on and 1 when none is (go to log on), and 256 when the application is stopping.
    /// </summary>
    public enum ScreenLockResults
    {
        LockScreenTimeout = 1,
        ScreenLockReboot = 2,
        StopApplication = 256
    }
}
