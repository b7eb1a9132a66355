using System.Drawing;
using System.Windows.Forms;

namespace Evvinia.Controls
{
    public class DoubleBufferedUserControl : UserControl
    {
        /// <summary>
        /// Default OnPaint override that swaps out the paint event with a double buffered one
        /// </summary>
        /// <param name="e">The Event arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap offscreenBmp = new Bitmap(this.Width, this.Height))
            {
                using (Graphics g = Graphics.FromImage(offscreenBmp))
                {
                    PaintEventArgs pea = new PaintEventArgs(g, new Rectangle(0, 0, this.Width, this.Height));
                    DoPaint(pea);
                    e.Graphics.DrawImage(offscreenBmp, 0, 0);
                }
            }
        }

        /// <summary>
        /// Blocks any other paints from happening
        /// </summary>
        /// <param name="e">The Event arguments</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }

        /// <summary>
        /// This is the overriden OnPaint funtion for the double buffered usercontrol
        /// </summary>
        /// <param name="e">The Event arguments</param>
        protected virtual void DoPaint(PaintEventArgs e)
        {
        }
    }
}
