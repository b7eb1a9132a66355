/*
 * Drives an LED and a vibrator through the coredll.dll notification LED calls, treating the
 * vibrator as one more LED index. The constructor asks the driver for the LED count and keeps each
 * requested id only when it is below that count. A missing or out-of-range id therefore turns the
 * matching methods into no-ops. Timed patterns run on a Windows Forms timer whose ticks toggle the
 * pin, and a per-pin stop flag lets VibrateStart and VibrateStop end a running pattern at its next
 * tick.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Evvinia.DeviceFactory.Interfaces;

namespace Evvinia.DeviceFactory.Feedback
{
    public class GenericFeedback : IFeedback
    {
        internal static class NativeMethods
        {
            public const int NledCountInfoID = 0;
            public const int NledSettingsInfoID = 2;

            [DllImport("coredll.dll")]
            public static extern bool NLedGetDeviceInfo(uint id, NLED_COUNT_INFO output);

            [DllImport("coredll.dll")]
            public static extern bool NLedSetDevice(uint id, NLED_SETTINGS_INFO output);

            /// <summary>
            /// Declared as classes, so P/Invoke passes each one by reference as a pointer to its
            /// sequentially laid out fields.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public class NLED_COUNT_INFO
            {
                public int Leds;
            }

            [StructLayout(LayoutKind.Sequential)]
            public class NLED_SETTINGS_INFO
            {
                public uint LedNum;
                public uint OffOnBlink;
                public int TotalCycleTime;
                public int OnTime;
                public int OffTime;
                public int MetaCycleOn;
                public int MetaCycleOff;
            }
        }

        private readonly uint? ledId;
        private readonly uint? vibratorId;

        private readonly Dictionary<uint, bool> stopPinCycle = new Dictionary<uint, bool>();

        public GenericFeedback(uint? ledId, uint? vibratorId)
        {
            // If the native query fails the count stays 0, so both ids become null; with 2 LEDs,
            // an id of 1 is kept and an id of 2 becomes null.
            int ledCount = GetLedCount();

            if (ledId.HasValue && ledId < ledCount)
            {
                this.ledId = ledId;
                stopPinCycle[(uint)ledId] = false;
            }
            else
            {
                this.ledId = null;
            }

            if (vibratorId.HasValue && vibratorId < ledCount)
            {
                this.vibratorId = vibratorId;
                stopPinCycle[(uint)vibratorId] = false;
            }
            else
            {
                this.vibratorId = null;
            }
        }

        protected int GetLedCount()
        {
            int ledCount = 0;
            NativeMethods.NLED_COUNT_INFO ledInfo = new NativeMethods.NLED_COUNT_INFO();
            
            bool returnValue = NativeMethods.NLedGetDeviceInfo(NativeMethods.NledCountInfoID, ledInfo);

            if (returnValue)
            {
                ledCount = ledInfo.Leds;
            }

            return ledCount;
        }

        protected void SetLedStatus(bool turnOn, uint led)
        {
            NativeMethods.NLED_SETTINGS_INFO settingsInfo = new NativeMethods.NLED_SETTINGS_INFO();
            // Only the LED number and the on/off field are filled in; the timing fields stay 0,
            // and the native call's result is ignored.
            settingsInfo.OffOnBlink = (uint)(turnOn ? 1 : 0);
            settingsInfo.LedNum = led;

            NativeMethods.NLedSetDevice(NativeMethods.NledSettingsInfoID, settingsInfo);
        }

        private void SetPin(bool turnOn, uint? pinId)
        {
            if (pinId.HasValue)
            {
                SetLedStatus(turnOn, (uint)pinId);
            }
        }

        /// <summary>
        /// Called on each tick with the step count so far; it returns the new count, which the tick
        /// handler stores back into the captured variable.
        /// </summary>
        private int OneCycle(int repeats, uint pinId, int repeat, Timer timer)
        {
            // Odd steps switch the pin on and even steps switch it off. For 3 repeats: on at
            // start, off at step 0, on at 1, off at 2, on at 3. Step 4 then fails the (3 - 1) * 2
            // = 4 bound, so the pin is left off and the timer is stopped and disposed, giving
            // three pulses. A repeat count of 1 or less gives a single pulse.
            if (repeat < (repeats - 1) * 2 && stopPinCycle[pinId] == false)
            {
                SetPin((repeat % 2 == 1), pinId);
                repeat++;
            }
            else
            {
                timer.Enabled = false;
                SetPin(false, pinId);
                timer.Dispose();
            }
            return repeat;
        }

        /// <summary>
        /// Ticks are raised through the message loop of the thread that created the timer, so that
        /// thread must pump messages for the pattern to advance.
        /// </summary>
        private void Cycle(int repeats, int durationMs, uint pinId)
        {
            SetPin(true, pinId);

            Timer timer = new Timer();
            timer.Interval = durationMs;

            int repeat = 0;
            timer.Tick += delegate { repeat = OneCycle(repeats, pinId, repeat, timer); };
            // Clearing the flag re-enables patterns after an earlier VibrateStart or VibrateStop
            // has set it.
            stopPinCycle[pinId] = false;
            timer.Enabled = true;
        }

        public void VibrateStart()
        {
            if (vibratorId != null)
            {
                stopPinCycle[(uint)vibratorId] = true;
                SetPin(true, (uint)vibratorId);
            }
        }

        public void VibrateStop()
        {
            if (vibratorId != null)
            {
                // The raised flag also ends a running Vibrate pattern at its next tick.
                stopPinCycle[(uint)vibratorId] = true;
                SetPin(false, (uint)vibratorId);
            }
        }

        public void Vibrate(int buzzes, int buzzDurationMs)
        {
            if (vibratorId != null)
            {
                Cycle(buzzes, buzzDurationMs, (uint)vibratorId);
            }
        }

        public void FlashLed(int flashes, int flashDurationMs)
        {
            if (ledId != null)
            {
                Cycle(flashes, flashDurationMs, (uint)ledId);
            }
        }
    }
}
