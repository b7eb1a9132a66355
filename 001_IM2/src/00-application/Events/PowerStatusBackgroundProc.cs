/*
 * Polls the device battery status on the base timer's four-second period and records a
 * PowerConnected instant event only when the status changes from not connected to connected.
 */
using IM2.MAIN.Events;
using Evvinia.CEApp.HHT;

namespace Evvinia.CEApp.AppWide
{
    public class PowerStatusBackgroundProc : TimerHandler
    {
        private bool powerConnected = true;

        public PowerStatusBackgroundProc()
            : base("Power Status Updater", 4000 /* 4 seconds */ , true)
        {
            Tick += OnTick;
            // Seeds the previous state so that a supply already present at startup is not reported
            // on the first tick.
            powerConnected = GetCurrentStatus();
        }

        private void OnTick(TimerHandlerEventArgs args)
        {
            bool newPowerConnected = GetCurrentStatus();
            if (!powerConnected && newPowerConnected)
            {
                EventRecording.Instant(Instant.PowerConnected, new EventData("Power Connected"), Program.AppEntryPoint.UniversalScope);
            }

            powerConnected = newPowerConnected;
        }

        private static bool GetCurrentStatus()
        {
            return Hardware.Instance.Device.Battery.BatteryStatus == "A"; // This is internal battery / power
        }
    }
}
