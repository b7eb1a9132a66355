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
        Background,

        // Names the callers use for the classes above
        Blocking = UserBlocking,
        Critical = UserBlocking,
        HIGH = UserBlocking,
        Express = Normal,
        LOW = Background
    }
}
