/*
 * Holds one global DPI scale factor and scales lengths designed at 96 DPI by it.
 */
using System.Drawing;

namespace Evvinia.Utils
{
    public class Scale
    {
        //All our development is at 96dpi.
        private static SizeF scaleFactor = new SizeF(1.0f, 1.0f);
        public static SizeF Factor
        {
            get { return scaleFactor; }
            // The setter takes a DPI, not a ratio: setting (120, 120) stores 1.25, so Width(100)
            // returns 125.
            set
            {
                scaleFactor = value;
                scaleFactor.Height /= 96;
                scaleFactor.Width /= 96;
            }
        }

        public static int Width(int width)
        {
            return (int)(width * Factor.Width);
        }

        public static float WidthF(float width)
        {
            return (width * Factor.Width);
        }

        public static int Height(int height)
        {
            return (int)(height * Factor.Height);
        }

        public static float HeightF(float height)
        {
            return (height * Factor.Height);
        }
    }
}
