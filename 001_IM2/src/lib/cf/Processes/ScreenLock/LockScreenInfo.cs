/*
 * Immutable bundle of banner text, status text and the two colours for a lock screen, all fixed in
 * the constructor.
 */
using System.Drawing;

namespace Evvinia.CEApp.Processes.ScreenLock
{
    public class LockScreenInfo
    {
        public readonly string BannerText;
        public readonly string StatusText;
        public readonly Color BackgroundColor;
        public readonly Color ForegroundColour;

        public LockScreenInfo(string bannerText, string statusText, Color backgroundColor, Color foregroundColour)
        {
            BannerText = bannerText;
            StatusText = statusText;
            BackgroundColor = backgroundColor;
            ForegroundColour = foregroundColour;
        }
    }
}
