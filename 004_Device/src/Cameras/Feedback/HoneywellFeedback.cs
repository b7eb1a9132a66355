/*
 * Drives the handheld's vibration motor through the hardware assembly's LED_VIBRATE channel,
 * switching it on, off, or flashing it for a given period. Every vibrate overload ends in the
 * (state, cycle) overload. The repeated-buzz overload stops the motor, fires one flash, then lets
 * a Windows Forms timer fire the rest. VibrateStart and VibrateStop set a shared flag that makes a
 * running timer quit at its next tick. FlashLed does nothing on this hardware.
 */
namespace Evvinia.DeviceFactory.Feedback
{
    using System;
    using System.Windows.Forms;
    using Evvinia.DeviceFactory.Interfaces;
    using HSM.Embedded.Hardware;

    public class HoneywellFeedback : IFeedback
    {
        private DeviceHardwareAssembly device;

        private readonly int fudgeFactor; // Adds extra time to timer to allow vibe to complete even when window is loading
        private bool endTimedVibration;

        /// <summary>
        /// Initializes a new instance of the <see cref="HoneywellFeedback"/> class.
        /// </summary>
        public HoneywellFeedback()
        {
            device = new DeviceHardwareAssembly();
            fudgeFactor = 50;
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (device != null)
                device.Dispose();
        }

        #endregion

        public void Vibrate(HSM.Embedded.Hardware.Device.LedState state, int cycleMiliSeconds)
        {
            // The same value goes in as both on and off time, so a flash of 200 ms is followed by
            // a 200 ms pause.
            device.Device.SetLEDs(HSM.Embedded.Hardware.Device.LedSelect.LED_VIBRATE, state, cycleMiliSeconds, cycleMiliSeconds);
        }

        public void Vibrate(bool on)
        {
            Vibrate(on
                        ? HSM.Embedded.Hardware.Device.LedState.LED_ON
                        : HSM.Embedded.Hardware.Device.LedState.LED_OFF, 0);
        }

        public void Vibrate(int miliSeconds)
        {
            Vibrate(HSM.Embedded.Hardware.Device.LedState.LED_FLASH, miliSeconds);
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

            // Each tick waits one buzz, one gap and the margin: a 200 ms buzz gives 200 * 2 + 50 =
            // 450 ms.
            var tim = new Timer(); tim.Interval = buzzDurationMs * 2 + fudgeFactor;
            // Must follow VibrateStop, which set the flag to true; if the order were reversed, the
            // first tick would stop the timer.
            endTimedVibration = false;

            int repeat = 0;
            tim.Tick += delegate {
                // One buzz has already fired, so only buzzes - 1 more are made: for 3, ticks one
                // and two buzz and tick three disposes the timer. With 1 or less, the first tick
                // disposes it.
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
        }
    }
}
