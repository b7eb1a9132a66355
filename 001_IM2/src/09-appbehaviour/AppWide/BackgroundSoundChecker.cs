/*
 * Decides when to play a reminder sound for a condition counted elsewhere. Callers flag each new
 * occurrence and call Check with the current count. AudibleReminder 0 disables the sound, and -1
 * sounds once per flagged occurrence. A positive value repeats the sound every that many minutes
 * while the count stays above zero.
 */
namespace Evvinia.CEApp.AppWide
{
    public class BackgroundSoundChecker
    {
        public const int Disabled = 0;
        public const int Once = -1;

        private bool conditionHasOccurred;
        private readonly SoundArgs sound;
        public int AudibleReminder { get; set; }
        private int lastSounded = -1;

        public BackgroundSoundChecker(SoundArgs sound)
        {
            this.sound = sound;
            AudibleReminder = Disabled;
        }

        public void NewOccurence()
        {
            conditionHasOccurred = true;
        }

        public void Check(int conditionCount)
        {
            if (AudibleReminder != Disabled)
            {
                if (conditionCount > 0)
                {
                    // TickCount wraps to a negative value after about 24.9 days. A reading below
                    // the last one resets lastSounded, so the next repeat sounds at once.
                    if (System.Environment.TickCount < lastSounded) // fix for wrap around of ticks
                    {
                        lastSounded = -1;
                    }

                    if (AudibleReminder == Once && conditionHasOccurred)
                    {
                        sound.Emit();
                        lastSounded = System.Environment.TickCount;
                    }
                    else if (AudibleReminder > 0)
                    {
                        // For example, AudibleReminder 5 waits 5 × 1000 × 60 = 300000 ms after the
                        // last sound.
                        if (lastSounded == -1 || System.Environment.TickCount >= (lastSounded + (AudibleReminder * 1000 * 60)))
                        {
                            sound.Emit();
                            lastSounded = System.Environment.TickCount;
                        }
                    }
                }
                // The occurrence flag is cleared on every enabled check, even when the count is
                // zero.
                conditionHasOccurred = false;
            }
        }
    }
}
