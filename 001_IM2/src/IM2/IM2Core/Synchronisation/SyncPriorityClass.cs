namespace Evvinia.CEApp.Synchronisation
{
    /// <summary>
    /// Enumeration used for setting sync priority parameter.
    /// </summary>
    public enum SyncPriorityClass
    {
        /// <summary>
        /// Immediate priority (from the User)
        /// </summary>
        UserBlocking,

        /// <summary>
        /// System requested
        /// </summary>
        Normal,

        /// <summary>
        /// Idle time sync
        /// </summary>
        Background
    }
}
