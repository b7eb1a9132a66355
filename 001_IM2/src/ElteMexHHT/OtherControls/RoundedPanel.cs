/*
 * Panel that paints its own background and a rounded border made of concentric one-pixel rings,
 * each one pixel further in than the last. Setting any of the three border properties invalidates
 * the panel so the change is repainted. At design time only the base painting runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Evvinia.NativeMethods;
using Evvinia.Utils;

namespace Evvinia.WindowsCE.Controls
{
    public class RoundedPanel : Panel
    {

        Color borderColor;
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }

        }

        Color insideColor;
        public Color InsideColor
        {
            get { return insideColor; }
            set
            {
                insideColor = value;
                Invalidate();
            }
        }

        int borderWidth;
        public int BorderWidth
        {
            get { return borderWidth; }
            set
            {
                borderWidth = value;
                Invalidate();
            }
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            if (!Evvinia.NativeMethods.Environment.DesignTime)
            {
                using (SolidBrush brush = new SolidBrush(BackColor))
                {


                    Rectangle bounds = new Rectangle(0, 0, Width, Height);

                    e.Graphics.FillRectangle(brush, bounds);

                    Color bdrClr = BorderColor;
                    // The number of rings is BorderWidth after scaling; the corner size is 16 by
                    // 16 after scaling.
                    for (int i = 0; i < Utils.Scale.Width(BorderWidth); i++)
                    {
                        using (Pen pen = new Pen(BorderColor, 1))
                        {
                            Evvinia.NativeMethods.Graphics.FillRoundedRectangle(e.Graphics, pen, bdrClr, bounds, new Size(Utils.Scale.Width(16), Utils.Scale.Height(16)));
                            // Moving X and Y in by one and cutting two from each size shrinks the
                            // ring by one pixel on every side.
                            bounds.X++;
                            bounds.Y++;
                            bounds.Height -= 2;
                            bounds.Width -= 2;
                        }

                        // With a scaled width of 4, passes 0 to 2 draw with BorderColor and pass 3
                        // with InsideColor; with a width of 1 the switch is never reached.
                        if (i == Utils.Scale.Width(BorderWidth) - 2)
                        {
                            bdrClr = InsideColor;
                        }
                    }
                }

            }

            base.OnPaint(e);
        }

    }

}
