/*
 * Immutable foreground and background colour pair for the lock screen, built either from Color
 * values or from raw 32-bit numbers; Default is black text on a white background.
 */
using System.Drawing;

namespace Evvinia.EPOD.Processes.ScreenLock
{
    public class InfoColours
    {
        public static readonly InfoColours Default = new InfoColours
            (Color.White, Color.Black);

        public readonly System.Drawing.Color ForegroundColor;
        public readonly System.Drawing.Color BackgroundColor;

        public InfoColours(uint backgroundColor, uint foregroundColor)
        {
            // Forcing the alpha byte lets config give only RGB: 0x00FF0000 becomes 0xFFFF0000,
            // opaque red, and the int cast then wraps to a negative value that FromArgb accepts.
            backgroundColor |= 0xFF000000; // fully opaque
            foregroundColor |= 0xFF000000; // fully opaque

            ForegroundColor = System.Drawing.Color.FromArgb((int)foregroundColor);
            BackgroundColor = System.Drawing.Color.FromArgb((int)backgroundColor);
        }

        public InfoColours(System.Drawing.Color backgroundColor, System.Drawing.Color foregroundColor)
        {
            ForegroundColor = foregroundColor;
            BackgroundColor = backgroundColor;
        }
    }
}
