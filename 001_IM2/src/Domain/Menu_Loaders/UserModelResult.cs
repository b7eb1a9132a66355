namespace Evvinia.CEApp.MenuScreens.Sentries
{
    /// <summary>
    /// Result indexes of the user sentries (UsersExistForOperatingSite, UsersMustBeLoggedOff).
    /// </summary>
    public enum UserModelResult
    {
        UserOK = 0,
        UserInvalid = 1
    }
}
