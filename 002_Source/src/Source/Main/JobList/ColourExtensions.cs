using System.Drawing;

namespace Evvinia.Utils
{
    public static class ColourExtensions
    {
        /// <summary>
        /// The opposite colour (each of red, green and blue inverted), keeping the alpha.
        /// </summary>
        public static Color Invert(this Color colour)
        {
            return Color.FromArgb(colour.A, 255 - colour.R, 255 - colour.G, 255 - colour.B);
        }
    }
}
