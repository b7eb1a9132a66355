/*
 * Sets the preferred input mode of a device's keyboard.
 */
namespace Evvinia.DeviceFactory.Interfaces
{
    public interface IKeyboard
    {
        void SetPreferredKeyboardMode(PreferredKeyboardMode mode);
    }
}
