/*
 * Draws a battery gauge by stacking a back image, a coloured charge bar and a front image in an
 * off-screen bitmap. Refresh does not repaint directly: it queues a BatteryChecker on ThreadQueue
 * when none is outstanding, and the checker reads the hardware and raises BatteryLevelChanged. The
 * handler stores the charging flag and puts ChargeLevelRefresh on uiChangesQueue, which the 200 ms
 * timer drains on the UI thread. ChargeLevelRefresh applies the level, repaints when it changed
 * and releases the checker so the next Refresh can start another one. While the device is on power
 * the checker steps the level by 5 and wraps to 0, animating the bar.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;
using Evvinia.Utils;
using System.Drawing.Imaging;
using Evvinia.NativeMethods;
using System.Threading;

namespace Evvinia.WindowsCE.Controls
{
    public class BatteryMeter : UserControl
    {
        BatteryChecker checkBattery = null;
        public Evvinia.ActionQueue uiChangesQueue = null; // interlocks UI changes onto the main thread - event generated on another and then causes UI changes
        int chargeLevel = 0;
        bool charging = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrChargeRefresh;
        private Renvaren.Controls.ImageListEx batteryImages;

        Rectangle meterPosition;
        public Rectangle MeterPosition
        {
            get { return meterPosition; }
            set { meterPosition = value; }
        }

        public BatteryMeter()
        {
            InitializeComponent();

            // The field has no initializer and InitializeComponent does not set it, so the
            // container is created here to let Dispose dispose the timer.
            this.components = new System.ComponentModel.Container();
            this.components.Add(tmrChargeRefresh);
            

            uiChangesQueue = new ActionQueue();
        }

        /// <summary>
        /// Clamps to 0..100, so 130 is stored as 100 and -3 as 0; it invalidates even when the
        /// value is unchanged.
        /// </summary>
        public int ChargeLevel
        {
            get
            {
                return chargeLevel;
            }
            set
            {
                if (value < 0)
                {
                    chargeLevel = 0;
                }
                else if (value > 100)
                {
                    chargeLevel = 100;
                }
                else
                {
                    chargeLevel = value;
                }

                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            using (Bitmap buffer = new Bitmap(Width, Height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(buffer))
                {

                    // The bar area is inset 5 on the left, 1 at the top and 12 in total across the
                    // width, all scaled.
                    Rectangle chargeBounds = new Rectangle(Utils.Scale.Width(5), Utils.Scale.Height(1), Width - Utils.Scale.Width(12), Height - Utils.Scale.Height(2));
                    // Pixels per percent: a bar area 200 wide gives 2, so a level of 37 fills 74
                    // pixels.
                    float pixelsToEdge = ((float)chargeBounds.Width) / 100;

                    g.Clear(BackColor);

                    using (Bitmap bm = new Bitmap(batteryImages.Images[0]))
                    {
                        // The top-left pixel's colour is made transparent when drawing, so
                        // everything in the image of that colour lets the layer below show
                        // through.
                        Color key = bm.GetPixel(0, 0);
                        ImageAttributes att = new ImageAttributes();
                        att.SetColorKey(key, key);
                        g.DrawImage(bm, new Rectangle(0, 0, Width, Height), 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, att);
                    }

                    if (!Evvinia.NativeMethods.Environment.DesignTime)
                    {

                        using (SolidBrush brush = new SolidBrush(ChargeLevelColor))
                        {
                            float tickWidth = pixelsToEdge * chargeLevel;
                            // Rounding up means any non-zero fraction still shows a pixel: 1.5 per
                            // percent at 33 gives 49.5, drawn as 50.
                            int width = (int)Math.Ceiling(tickWidth);
                            Rectangle cbRect = new Rectangle(chargeBounds.X, chargeBounds.Y, width, chargeBounds.Height);
                            g.FillRectangle(brush, cbRect);
                        }
                    }

                    // Drawn after the bar, so this image sits on top of it.
                    using (Bitmap bm = new Bitmap(batteryImages.Images[1]))
                    {
                        Color key = bm.GetPixel(0, 0);
                        ImageAttributes att = new ImageAttributes();
                        att.SetColorKey(key, key);
                        g.DrawImage(bm, new Rectangle(0, 0, Width, Height), 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, att);
                    }

                    // The finished frame is copied in one step; with OnPaintBackground left empty,
                    // the control is never erased separately first.
                    e.Graphics.DrawImage(buffer, 0, 0);
                }
            }

        }

        /// <summary>
        /// Charging overrides the level; otherwise above 50 is high, 26 to 50 medium and 25 or
        /// below low, so exactly 50 is medium and 25 is low.
        /// </summary>
        private Color ChargeLevelColor
        {
            get
            {
                Color returnColor;

                if (!charging)
                {
                    if (ChargeLevel > 50 && ChargeLevel <= 100)
                    {
                        returnColor = Program.ThemeColours.BatteryChargeHigh;
                    }
                    else if (ChargeLevel > 25 && ChargeLevel <= 50)
                    {
                        returnColor = Program.ThemeColours.BatteryChargeMed;
                    }
                    else
                    {
                        returnColor = Program.ThemeColours.BatteryChargeLow;
                    }

                }
                else
                {
                    returnColor = Program.ThemeColours.BatteryCharging;
                }

                return returnColor;

            }

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The timer is enabled in InitializeComponent, so queued actions run on the UI thread
        /// every 200 ms from construction.
        /// </summary>
        private void tmrChargeRefresh_Tick(object sender, EventArgs e)
        {
            uiChangesQueue.ProcessActions();
        }

        /// <summary>
        /// Calls base.Refresh rather than the override, which would only start another check.
        /// Unsubscribing and clearing checkBattery happens even when the level is unchanged, and is
        /// what lets the next Refresh queue a new checker.
        /// </summary>
        private void ChargeLevelRefresh(int newLevel)
        {

            if (ChargeLevel != newLevel)
            {
                ChargeLevel = newLevel;
                base.Refresh();
            }
            checkBattery.BatteryLevelChanged -= new Action<int, bool>(CheckBattery_BatteryLevelChanged);
            checkBattery = null;
        }

        /// <summary>
        /// Does nothing while a checker is outstanding. The current level and charging state go to
        /// the checker so it can step the charging animation from where the bar is.
        /// </summary>
        public override void Refresh()
        {

            if (checkBattery == null)
            {
                checkBattery = new BatteryChecker(chargeLevel, charging);
                checkBattery.BatteryLevelChanged += new Action<int, bool>(CheckBattery_BatteryLevelChanged);
                ThreadQueue.Queue(checkBattery);
            }

        }

        void CheckBattery_BatteryLevelChanged(int chgLvl, bool isCharging)
        {
            // Set directly in the handler, before the queued ChargeLevelRefresh runs.
            charging = isCharging;
            uiChangesQueue.Enqueue(delegate { ChargeLevelRefresh(chgLvl);} );
            
        }


        /// <summary>
        /// Works from a snapshot of the level and charging state taken when it was created, and
        /// reports a new pair through BatteryLevelChanged.
        /// </summary>
        class BatteryChecker : IThreadItem
        {
            public string Name
            {
                get { return "BatteryChecker"; }
            }

            public ThreadType ThreadType
            {
                get { return ThreadType.Processing; }
            }

            public event Action<int, bool> BatteryLevelChanged = null;

            private int chargeLevel;
            private bool isCharging;

            public BatteryChecker(int currentLevel, bool charging)
            {
                chargeLevel = currentLevel;
                isCharging = charging;
            }

            public void Invoke()
            {
                int tmpLevel = chargeLevel;
                bool charging = isCharging;

                // A hardware level of -1 reports 0.
                if (Hardware.Instance.Device.Battery.BatteryLevel != -1) 
                {
                    if (Hardware.Instance.Device.Battery.BatteryStatus == "A") // A = on power
                    {
                        charging = true;
                        // On power the level cycles rather than tracking the hardware: from 0 it
                        // goes 5, 10, up to 100, then 0. From 97 it reports 102, which the
                        // ChargeLevel setter clamps to 100, and the next check wraps to 0.
                        if (tmpLevel < 100)
                        {
                            tmpLevel = tmpLevel + 5;
                        }
                        else
                        {
                            tmpLevel = 0;
                        }
                    }
                    else
                    {
                        charging = false;
                        tmpLevel = Hardware.Instance.Device.Battery.BatteryLevel;
                    }
                }
                else
                {
                    tmpLevel = 0;
                }

                // With no subscriber the result is dropped.
                if (BatteryLevelChanged != null)
                {
                    BatteryLevelChanged(tmpLevel, charging);
                }

            }

        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatteryMeter));
            this.tmrChargeRefresh = new System.Windows.Forms.Timer();
            this.batteryImages = new Renvaren.Controls.ImageListEx();
            ((System.ComponentModel.ISupportInitialize)(this.batteryImages)).BeginInit();
            this.SuspendLayout();
            // 
            // tmrChargeRefresh
            // 
            this.tmrChargeRefresh.Enabled = true;
            this.tmrChargeRefresh.Interval = 200;
            this.tmrChargeRefresh.Tick += new System.EventHandler(this.tmrChargeRefresh_Tick);
            // 
            // batteryImages
            // 
            this.batteryImages.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.batteryImages.Images.Add(((System.Drawing.Image)(resources.GetObject("batteryImages.Images"))));
            this.batteryImages.Images.Add(((System.Drawing.Image)(resources.GetObject("batteryImages.Images1"))));
            this.batteryImages.ImageSize = new System.Drawing.Size(160, 80);
            // 
            // BatteryMeter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "BatteryMeter";
            this.Size = new System.Drawing.Size(212, 113);
            ((System.ComponentModel.ISupportInitialize)(this.batteryImages)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }

}
