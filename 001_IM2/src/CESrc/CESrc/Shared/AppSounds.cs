namespace Evvinia.CEApp
{
    /// <summary>
    /// Common sounds, which can be played by using the methods on PlayWave.
    /// </summary>
    public static class AppSounds
    {
        /// <summary>
        /// Get the additional information interaction sound.
        /// </summary>
        public static SoundArgs AdditionalInformation { get; private set; }

        /// <summary>
        /// Get the auto next task sound
        /// </summary>
        public static SoundArgs AutoNextTask { get; private set; }

        /// <summary>
        /// Get the hold beep sound.
        /// </summary>
        public static SoundArgs HoldBeep { get; private set; }

        /// <summary>
        /// Get the camera snapshot sound.
        /// </summary>
        public static SoundArgs Camera { get; private set; }

        /// <summary>
        /// Get the menu pop-up sound.
        /// </summary>
        public static SoundArgs MenuPopup { get; private set; }

        /// <summary>
        /// Get the invalid user action sound.
        /// </summary>
        public static SoundArgs UserActionInvalid { get; private set; }

        /// <summary>
        /// Get the valid user action sound.
        /// </summary>
        public static SoundArgs UserAction { get; private set; }

        /// <summary>
        /// Get the new message sound.
        /// </summary>
        public static SoundArgs NewMessage { get; private set; }

        /// <summary>
        /// Get the pairing complete sound
        /// </summary>
        public static SoundArgs PairingComplete { get; private set; }

        /// <summary>
        /// Get the printing complete sound.
        /// </summary>
        public static SoundArgs PrintingComplete { get; private set; }

        /// <summary>
        /// Gets the application startup sound.
        /// </summary>
        public static SoundArgs Startup { get; private set; }

        /// <summary>
        /// Get the synchronisation complete sound.
        /// </summary>
        public static SoundArgs SynchronisationComplete { get; private set; }

        /// <summary>
        /// Get the user attention sound.
        /// </summary>
        public static SoundArgs UserAttention { get; private set; }

        /// <summary>
        /// Get the minor warning sound.
        /// </summary>
        public static SoundArgs MinorWarning { get; private set; }

        /// <summary>
        /// Get the major warning sound.
        /// </summary>
        public static SoundArgs MajorWarning { get; private set; }

        /// <summary>
        /// Get the user minor action sound.
        /// </summary>
        public static SoundArgs UserMinorAction { get; private set; }

        /// <summary>
        /// Get the user touch action sound.
        /// </summary>
        public static SoundArgs UserTouchAction { get; private set; }


        static AppSounds()
        {
            AdditionalInformation = new SoundArgs("AdditionalInfo.wav");
            AutoNextTask = new SoundArgs("AutoNextTask.wav");
            Camera = new SoundArgs("Camera.wav");
            HoldBeep = new SoundArgs("HoldBeep.wav");
            MenuPopup = new SoundArgs("MenuPopup.wav");
            UserActionInvalid = new SoundArgs("UserActionInvalid.wav");
            UserAction = new SoundArgs("UserAction.wav");
            NewMessage = (new SoundArgs("NewMessage.wav")).SetBacklight();
            PairingComplete = new SoundArgs("PairingComplete.wav");
            PrintingComplete = new SoundArgs("PrintingComplete.wav");
            UserAttention = new SoundArgs("UserAttention.wav");
            Startup = new SoundArgs("Startup.wav");
            SynchronisationComplete = new SoundArgs("SyncComplete.wav");
            MinorWarning = new SoundArgs("MinorWarning.wav");
            MajorWarning = new SoundArgs("MajorWarning.wav");
            UserMinorAction = new SoundArgs("UserMinorAction.wav");
            UserTouchAction = new SoundArgs("UserTouchAction.wav");
        }
    }
}
