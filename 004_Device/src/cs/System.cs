/*
 * Plays sound files in the background, with an option to keep the backlight on and a pause after
 * playback. A SoundArgs object is configured through chainable setters, and Emit then passes it to
 * ThreadQueue. When the queue later calls Invoke, the file is looked up first in the current
 * language folder held by AudioQueue and then in its invariant folder. Both folders sit under the
 * SoundFiles folder in the application path, and the language folder starts as "en-GB" until
 * ChangeLanguage is called.
 */
using System.Threading;
using System.Collections.Generic;
using System.IO;

using Evvinia;
using Evvinia.NativeMethods;
using Symbol.Imaging;
using Symbol.Notification;


namespace Evvinia.CEApp
{
    public class SoundArgs : IThreadItem
    {
        string _soundFile;
        bool _backlight;
        int _postSoundDelay;

        public SoundArgs(string soundFile)
        {
            this.SoundFile = soundFile;
            this.Backlight = false;
        }

        /// <summary>
        /// Stores the delay in milliseconds, so SetPostSoundDelay(2) gives 2000. Returns this so
        /// calls can chain, as in new SoundArgs(file).SetBacklight().SetPostSoundDelay(2).Emit().
        /// </summary>
        public SoundArgs SetPostSoundDelay(int seconds)
        {
            this.PostSoundDelay = seconds * 1000;

            return this;
        }

        public SoundArgs SetBacklight()
        {
            this.Backlight = true;

            return this;
        }

        /// <summary>
        /// Only queues the request; nothing plays until ThreadQueue calls Invoke on a thread of
        /// type UI.
        /// </summary>
        public void Emit()
        {
            ThreadQueue.Queue(this);
        }

        // Properties 

        #region Properties

        public string SoundFile
        {
            get { return _soundFile; }
            private set { _soundFile = value; }
        }

        public bool Backlight
        {
            get { return _backlight; }
            private set { _backlight = value; }
        }

        public int PostSoundDelay
        {
            get { return _postSoundDelay; }
            private set { _postSoundDelay = value; }
        }

        #endregion

        #region IThreadItem Members

        string IThreadItem.Name
        {
            get { return this.SoundFile; }
        }

        ThreadType IThreadItem.ThreadType
        {
            get { return ThreadType.UI; }
        }

        /// <summary>
        /// Invoke runs the steps in order: backlight, file lookup, blocking playback, then the
        /// optional pause, so the pause starts only after the sound ends.
        /// </summary>
        void IThreadItem.Invoke()
        {
            if (this.Backlight)
            {
                Power.KeepBacklightOn();
            }

            // If the file is missing in the language folder, the invariant path is used. That path
            // is used without a check that the file exists there.
            string file = Path.Combine(AudioQueue.FilePath, this.SoundFile);
            if (!File.Exists(file))
            {
                file = Path.Combine(AudioQueue.InvariantPath, this.SoundFile);
            }

            Sound.SndPlaySound(file, Sound.SoundFlags.Sync);

            // The delay is zero unless SetPostSoundDelay was called, so by default there is no
            // sleep.
            if (this.PostSoundDelay > 0)
            {
                Thread.Sleep(this.PostSoundDelay);
            }
        }

        #endregion
    }

    public static class AudioQueue
    {
        static string _filePath;
        static string _invariantPath;

        public static string FilePath
        {
            get { return _filePath; }
            private set { _filePath = value; }
        }

        public static string InvariantPath
        {
            get { return _invariantPath; }
            private set { _invariantPath = value; }
        }

        /// <summary>
        /// The static constructor sets the default language folder once and fixes InvariantPath,
        /// which ChangeLanguage never changes.
        /// </summary>
        static AudioQueue()
        {
            ChangeLanguage("en-GB");
            InvariantPath = Path.Combine(AudioFolder, "Invariant");
        }

        static string AudioFolder
        {
            get { return Path.Combine(Utils.File.AppPath, @"SoundFiles"); }
        }

        /// <summary>
        /// Only FilePath changes, and the folder is not checked. A sound missing from the new
        /// language folder falls back to the invariant folder.
        /// </summary>
        public static void ChangeLanguage(string Language)
        {
            FilePath = Path.Combine(AudioFolder, Language);
        }
    }


}
