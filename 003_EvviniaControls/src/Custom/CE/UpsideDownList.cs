using System;

using Renvaren.Controls.AdvancedList;
using System.Windows.Forms;
using Evvinia.NativeMethods;
using Evvinia.Utils;
using System.Drawing;
using Graphics = System.Drawing.Graphics;

namespace Evvinia.CEApp.Forms
{
    /// <summary>
    /// The upside down list, useful when  a list is at the bottom of the screen
    /// </summary>
    public class UpsideDownList : AdvancedList
    {
        /// <summary>
        /// Draws the bueprint of the control upside down if it is one.
        /// This list is designed to be placed at the bottom of the screen
        /// and therefore the carret must appear to be placed at the bottom of the
        /// list with history filling upwards. Designtime always shows as the 
        /// standard AdvancedList
        /// </summary>
        private Boolean upSideDown;

        /// <summary>
        /// If the table should draw up side down
        /// </summary>
        public Boolean UpSideDown
        {
            get { return upSideDown; }
            set { upSideDown = value; }
        }

        /// <summary>
        /// If this table is upside down, then paint it as such.
        /// Do not paint upside down at design time, (native method call)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                //don' t draw upside down at design time
                if (Evvinia.NativeMethods.Environment.DesignTime)
                {
                    base.OnPaint(e);
                }
                else if (!UpSideDown)
                {
                    //not upside down do nothing spcial to base painting
                    base.OnPaint(e);
                }
                else
                {
                    //create a normal image first
                    using (Bitmap bitmapNormalimage = new Bitmap(this.Width, this.Height))
                    {
                        using (Graphics normalGraphicsObject =
                                   Graphics.FromImage(bitmapNormalimage))
                        {
                            Rectangle graphicsRect = new
                                Rectangle(0, 0, this.Width,
                                          this.Height);

                            PaintEventArgs normalImagePaintEvent =
                                new PaintEventArgs(normalGraphicsObject,
                                                   graphicsRect);

                            //do the base paint on our normal image
                            base.OnPaint(normalImagePaintEvent);

                            //rotate the image, because we're upsidedown
                            using (Bitmap imageToBeDrawn = new Bitmap(this.Width, this.Height))
                            {
                                Evvinia.Utils.Image.RotateImage(180, bitmapNormalimage, imageToBeDrawn);

                                //draw the image
                                e.Graphics.DrawImage(imageToBeDrawn, 0, 0);                                                
                            }                            
                        }
                    }                    
                }
            }
            catch
            {
                base.OnPaint(e);
            }
        }

        #region RenvaRen generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UpSideDownList
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.DataRows.Clear();
            this.Name = "UpSideDownList";
            this.ResumeLayout(false);

        } 
        #endregion
    }
}
