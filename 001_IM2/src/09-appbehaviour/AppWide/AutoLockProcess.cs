namespace Evvinia.CEApp.AppWide
{
    public static class AutoLockProcess
    {
        private static bool enabled;
        private static bool _activateScreenLock;
        private static bool _lockScreenActive;
        private static bool _showLogonAfterLock;

        public static bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public static bool ActivateScreenLock
        {
            get { return _activateScreenLock; }
            set { _activateScreenLock = value; }
        }


        public static bool LockScreenActive
        {
            get { return _lockScreenActive; }
            set { _lockScreenActive = value; }
        }

        /// <summary>
        /// Control flag to determine whether to show logon screen after lock.
        /// False does not show the logon screen after the lock and you resume where you left off.
        /// </summary>
        public static bool ShowLogonAfterLock
        {
            get { return _showLogonAfterLock; }
            set { _showLogonAfterLock = value; }
        }

        static AutoLockProcess()
        {
            ActivateScreenLock = false;
            LockScreenActive = false;
            Enabled = true;
            ShowLogonAfterLock = true;
        }
    }
}
