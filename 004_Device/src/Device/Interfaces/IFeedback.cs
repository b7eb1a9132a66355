/*
 * Vibration and LED feedback; counts of buzzes or flashes, durations in milliseconds.
 */
namespace Evvinia.DeviceFactory.Interfaces
{
    public interface IFeedback
    {
        void VibrateStart();

        void VibrateStop();

        void Vibrate(int buzzes, int buzzDurationMs);

        void FlashLed(int flashes, int flashDurationMs);
    }
}
