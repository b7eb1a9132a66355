using System;
using System.IO;
using System.Media;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// Sounds. They are played only when the environment variable IM2_SOUND is 1, since a machine without a sound
    /// device (a server, a test run) has nothing to play them on.
    /// </summary>
    public static class Sound
    {
        public enum MessageBeepType
        {
            Default = -1,
            Ok = 0x00000000,
            Error = 0x00000010,
            Question = 0x00000020,
            Warning = 0x00000030,
            Information = 0x00000040
        }

        [Flags]
        public enum SoundFlags
        {
            Sync = 0x0000,
            Async = 0x0001,
            NoDefault = 0x0002,
            Memory = 0x0004,
            Loop = 0x0008,
            NoStop = 0x0010
        }

        private static bool Enabled
        {
            get { return System.Environment.GetEnvironmentVariable("IM2_SOUND") == "1"; }
        }

        public static bool MessageBeep(MessageBeepType type)
        {
            if (Enabled)
            {
                switch (type)
                {
                    case MessageBeepType.Error: SystemSounds.Hand.Play(); break;
                    case MessageBeepType.Question: SystemSounds.Question.Play(); break;
                    case MessageBeepType.Warning: SystemSounds.Exclamation.Play(); break;
                    case MessageBeepType.Information: SystemSounds.Asterisk.Play(); break;
                    default: SystemSounds.Beep.Play(); break;
                }
            }
            return true;
        }

        /// <summary>
        /// Plays the wave file <paramref name="soundName"/>; false when there is no such file.
        /// </summary>
        public static bool SndPlaySound(string soundName, SoundFlags flags)
        {
            if (string.IsNullOrEmpty(soundName) || !File.Exists(soundName))
            {
                return false;
            }

            if (Enabled)
            {
                try
                {
                    using (SoundPlayer player = new SoundPlayer(soundName))
                    {
                        if ((flags & SoundFlags.Async) != 0) player.Play(); else player.PlaySync();
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
