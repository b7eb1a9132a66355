using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Evvinia.Controls
{
    public class ArrowControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        public ArrowControl()
        {
            InitializeComponent();
        }

        ArrowDirection direction;

        public ArrowDirection Direction
        {
            get
            {
                return direction;
            }

            set
            {
                direction = value;
            }
        }

            /// <summary>
        /// Gets or sets the foreground color of the ArrowControl.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Drawing.Color"/> that represents the foreground color of the control. The default value is the value of the <see cref="P:System.Windows.Forms.Control.DefaultForeColor"/> property of the control.
        /// </returns>
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the background color of the ArrowControl.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Drawing.Color"/> that represents the background color of the control. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultBackColor"/> property.
        /// </returns>
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; Invalidate(); }
        }

        

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;

            using (Brush backBrush = new SolidBrush(this.BackColor))
            {
                gr.FillRectangle(backBrush, this.ClientRectangle);
            }

            int x = ClientRectangle.X;
            int y = ClientRectangle.Y;
            int bottom = ClientRectangle.Bottom;
            int right = ClientRectangle.Right;
            int height = ClientRectangle.Height;
            int width = ClientRectangle.Width;

            // Calculate mid point;
            int midX = x + (width / 2);
            int midY = y + (height / 2);

            // Calculate the points out
            Point[] ps = null;

            switch (this.Direction)
            {
                case ArrowDirection.Up:
                    ps = new Point[] { new Point(x, bottom), new Point(right, bottom), new Point(midX, y) };
                    break;

                case ArrowDirection.Down:
                    ps = new Point[] { new Point(x, y), new Point(right, y), new Point(midX, bottom) };
                    break;

                case ArrowDirection.Left:
                    ps = new Point[] { new Point(right, bottom), new Point(right, y), new Point (x, midY) };
                    break;

                case ArrowDirection.Right:
                    ps = new Point[] { new Point(x, bottom), new Point(x, y), new Point(right, midY) };
                    break;
            }

            if (ps != null)
            {
                using (Brush br = new SolidBrush(this.ForeColor))
                    gr.FillPolygon(br, ps);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Dpi;
        }

        

        #region Nested type: ArrowDirection

        public enum ArrowDirection
        {
            Up,
            Down,
            Left,
            Right
        };

        #endregion
    }
}
