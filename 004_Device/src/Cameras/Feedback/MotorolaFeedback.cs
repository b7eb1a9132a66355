/*
 * Gives vibration and LED feedback on handhelds through the notification library. Vibration uses
 * the vibrator, or, on devices without one, a loud beeper as a substitute. The constructor picks
 * the devices once. Each vibrate overload funnels into the (state, cycle) overload, which
 * configures whichever device exists and sets its state. Repeated buzzes reuse one flash per timer
 * tick, cut short by the endTimedVibration flag that VibrateStart and VibrateStop set. With
 * neither device, vibration calls do nothing.
 */
namespace Evvinia.DeviceFactory.Feedback
{
    using System;
    using System.Windows.Forms;
    using Evvinia.DeviceFactory.Interfaces;
    using Symbol.Notification;

    public class MotorolaFeedback : IFeedback
    {
        private readonly Vibrator vibrator;
        private readonly Beeper beeper;
        private readonly LED led;

        private readonly int vibrateReplacementVolume; // Max Volume of 255 gave loudest beep on MC3100
        private readonly int vibrateReplacementFrequency; // 100 is the middle of the 80 to 150 range

        private readonly int fudgeFactor; // Adds extra time to timer to allow vibe to complete even when window is loading
        private bool endTimedVibration;

        public MotorolaFeedback()
        {
            // The beeper is looked up only when no vibrator exists, so at most one of the two
            // fields is set.
            int deviceIndex = FindDevice(NotifyType.Vibrator);
            if (deviceIndex >= 0)
            {
                vibrator = new Vibrator(Device.AvailableDevices[deviceIndex]);
            }
            else
            {
                int deviceIndex2 = FindDevice(NotifyType.Beeper);
                if (deviceIndex2 >= 0)
                {
                    beeper = new Beeper(Device.AvailableDevices[deviceIndex2]);
                }
            }

            // The LED is looked up independently of the vibration device; without one, FlashLed is
            // a no-op.
            int deviceIndex3 = FindDevice(NotifyType.LED);
            if (deviceIndex3 >= 0)
            {
                led = new LED(Device.AvailableDevices[deviceIndex3]);
            }

            vibrateReplacementVolume = 255;
            vibrateReplacementFrequency = 100;
            fudgeFactor = 50;
        } 

        /// <summary>
        /// Returns the index of the first available notification device of the given type, or -1 if
        /// none matches.
        /// </summary>
        private static int FindDevice(NotifyType type)
        {
            for (int index = 0; index < Device.AvailableDevices.Length; ++index)
            {
                if (Device.AvailableDevices[index].ObjectType == type)
                {
                    return index;
                }
            }
            return -1;
        }

        #region IDisposable Members

        /// <summary>
        /// Null checks cover devices that were never found.
        /// </summary>
        public void Dispose()
        {
            if (vibrator != null)
                vibrator.Dispose();

            if (beeper != null)
                beeper.Dispose();

            if (led != null)
                led.Dispose();
        }

        #endregion

        public void Vibrate(NotifyState state, int cycleMiliSeconds)
        {
            NotifyObject obj = null;

            if (vibrator != null) // There is a vibrator in this device
            {
                // Duration is set only for Flash; On and Off leave the last duration in place.
                if (state == NotifyState.Flash)
                    vibrator.Duration = cycleMiliSeconds;

                obj = vibrator;
            }
            else if (beeper != null) // There is no vibrator, but we can use the beeper
            {
                // Frequency and volume are reapplied on every call, so the beeper always sounds at
                // the substitute settings.
                beeper.Frequency = vibrateReplacementFrequency;
                beeper.Volume = vibrateReplacementVolume;

                if (state == NotifyState.Flash)
                    beeper.Duration = cycleMiliSeconds;

                obj = beeper;
            }

            if (obj != null)
            {
                try
                {
                    // Any exception from the device is swallowed, so a failed vibration is silent
                    // to callers.
                    obj.State = state;
                }
                catch
                {
                } 
            }
        }

		public void Vibrate( bool on )
		{
			Vibrate( on ? NotifyState.On : NotifyState.Off, 0 );
		}

		public void Vibrate( int miliSeconds )
		{
			Vibrate( NotifyState.Flash, miliSeconds );
		}

        public void VibrateStart()
        {
            endTimedVibration = true;
            Vibrate(true);
        }

        public void VibrateStop()
        {
            endTimedVibration = true;
            Vibrate(false);
        }

        public void Vibrate(int buzzes, int buzzDurationMs)
        {
            VibrateStop();
            Vibrate(buzzDurationMs);

            // A 150 ms buzz gives a 150 * 2 + 50 = 350 ms tick, leaving a 200 ms quiet gap between
            // buzzes.
            var tim = new Timer(); tim.Interval = buzzDurationMs * 2 + fudgeFactor;
            endTimedVibration = false;

            int repeat = 0;
            tim.Tick += delegate {
                // With buzzes = 4, three more buzzes fire on ticks one to three and tick four
                // disposes the timer.
                if (repeat < buzzes - 1 && !endTimedVibration)
                {
                    Vibrate(buzzDurationMs);
                    repeat++;
                }
                else
                {
                    tim.Enabled = false;
                    tim.Dispose();
                }
            };

            tim.Enabled = true;
        }

        public void FlashLed(int flashes, int flashDurationMs)
        {
            if (led != null)
            {
                // Flashes sets the cycle count and on and off times are equal: 3 flashes of 100 ms
                // give three 100 ms blinks with 100 ms gaps.
                led.CycleCount = flashes;
                led.OnDuration = flashDurationMs;
                led.OffDuration = flashDurationMs;
                led.State = NotifyState.Flash;
            }
        }
    }
}
