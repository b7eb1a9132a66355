/*
 * Shows a borderless, maximised wait overlay that dims the screen once and then, after a
 * countdown, animates a series of embedded PNG frames with a caption at the centre. Two timers
 * drive it: every constructor chains to the parameterless one, which starts timerAnimation2 for
 * spinner frames, while timerAnimation cycles logo frames and replaces it when a loading mode
 * other than 1 is chosen. Each timer counts delay down by its interval until StartAnimation holds.
 * It then loads the next frame into imagingEmbeddedAnimation through the COM imaging factory and
 * calls Refresh. OnPaint hands off to Animation, which draws the frame and caption over a one-time
 * screen capture, and KillForm stops both timers and closes the form.
 */
namespace Evvinia.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Evvinia.Utils;

    public class Overlay : Form
    {
        public Rectangle pleaseWait;
        public Bitmap outerBackground;
        public Bitmap screenCapture;
        public Rectangle screenSize;
        public Bitmap buffer;
        public StringBuilder loadString = new StringBuilder();
        /// <summary>
        /// Milliseconds left before animation begins, counted down by the timers and then by each
        /// animated paint.
        /// </summary>
        public int delay;
        /// <summary>
        /// Pixels allowed per caption character on each side of centre when placing the text: 3 on
        /// a 240-wide screen, 6 otherwise.
        /// </summary>
        public int midText;
        public bool noAnimation;
        /// <summary>
        /// True only when the screen is 240 pixels wide; it selects the lowerspin frames and the
        /// smaller animRect.
        /// </summary>
        public bool low;
        public int loaded;
        /// <summary>
        /// 1 selects spinner frames drawn in animRect; any other value selects logo frames drawn in
        /// highAnimRect.
        /// </summary>
        public int loading;
        public IImage imagingEmbeddedAnimation;
        /// <summary>
        /// Number of the next frame to load, built into the resource name; it starts at 1.
        /// </summary>
        public int anim;
        public bool animation;
        /// <summary>
        /// Stays set until the first animated paint, which clears it and takes the screen capture
        /// used behind every later frame.
        /// </summary>
        public bool enable;
        public string path;
        public Brush white;
        public Font arial;

        private bool isOuterBackgroundPainted; // if outer background has been painted
        private IContainer components;

        private Timer timerAnimation;
        private Timer timerAnimation2;
        public RECT animRect;
        public RECT highAnimRect;

        public Overlay()
        {
            // With a delay of 1, the first timer tick brings it to zero or below, so animation
            // starts on that tick.
            delay = 1;
            low = true;
            loading = 1;
            anim = 1;
            animation = true;
            path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            white = new SolidBrush(Color.White);
            arial = new Font("Arial", 12.0f, FontStyle.Regular);

            // InitializeComponent creates the timers, so it must run before they are added to
            // components or enabled below.
            InitializeComponent();

            loadString.Append("Please wait...");

            // Holding both timers here lets Dispose release them along with the form.
            components = new Container();
            components.Add(timerAnimation2);
            components.Add(timerAnimation);

            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            // Width and Height below take this screen size instead of the designer size of 240 by
            // 294.
            Size = Screen.PrimaryScreen.Bounds.Size;
            enable = true;

            IImagingFactory factory = (IImagingFactory) Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));

            screenSize = new Rectangle(0, 0, Width, Height);
            outerBackground = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            screenCapture = new Bitmap(Width, Height);
            highAnimRect = new RECT((Width/2) - 50, (Height/2) - 50, (Width/2) + 50, (Height/2) + 50);

            // A 240-pixel-wide screen gets a 50-pixel animation box: on 240 by 320 it runs from 95
            // to 145 across and from 135 to 185 down. Wider screens get 100 pixels, like
            // highAnimRect.
            if (Width == 240)
            {
                midText = 3;
                animRect = new RECT((Width/2) - 25, (Height/2) - 25, (Width/2) + 25, (Height/2) + 25);
            }
            else
            {
                low = false;
                midText = 6;
                animRect = new RECT((Width/2) - 50, (Height/2) - 50, (Width/2) + 50, (Height/2) + 50);
            }

            MemoryStream bitmapStream = (MemoryStream) System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("IMC.images.embedded.lowerspin" + anim + ".png");
            // GetBuffer returns the whole backing array, which may be longer than the data, so the
            // real Length is passed with it. BufferDisposalFlagNone leaves the array with the
            // caller.
            byte[] bitmapBuffer = bitmapStream.GetBuffer();
            uint streamLength = (uint) bitmapStream.Length;
            factory.CreateImageFromBuffer(bitmapBuffer, streamLength, BufferDisposalFlag.BufferDisposalFlagNone, out imagingEmbeddedAnimation);
            bitmapStream.Close();

            // Spinner mode is the default; LoadingAnimation may switch this timer off again.
            timerAnimation2.Enabled = true;
        }

        public Overlay(string text) : this()
        {
            loadString.Remove(0, loadString.Length);
            loadString.Append(text);
        }

        public Overlay(int delay) : this()
        {
            // A delay of zero or less sets noAnimation, so animation never starts and only the
            // dimmed background is painted.
            if (delay <= 0)
            {
                noAnimation = true;
            }
            this.delay = delay;
        }

        public Overlay(int delay, string text) : this()
        {
            if (delay <= 0)
            {
                noAnimation = true;
            }
            loadString.Remove(0, loadString.Length);
            loadString.Append(text);
            this.delay = delay;
        }

        public Overlay(int loading, int delay, string text) : this()
        {
            if (delay <= 0)
            {
                noAnimation = true;
            }
            // Runs after the chained constructor has started timerAnimation2, so a loading value
            // other than 1 stops that timer and starts timerAnimation instead.
            this.LoadingAnimation(loading);
            loadString.Remove(0, loadString.Length);
            loadString.Append(text);
            this.delay = delay;
        }

        private void LoadingAnimation(int loading)
        {
            if (loading == 1)
            {
                this.loading = loading;
                timerAnimation2.Enabled = true;
            }
            else
            {
                this.loading = loading;
                timerAnimation2.Enabled = false;
                // Loads logo frame anim, which is still 1 during construction, so something is
                // ready before the first tick.
                IImagingFactory factory = (IImagingFactory) Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));

                MemoryStream bitmapStream = (MemoryStream) System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("IMC.images.embedded.lowlogo" + anim + ".png");
                byte[] bitmapBuffer = bitmapStream.GetBuffer();
                uint streamLength = (uint) bitmapStream.Length;
                factory.CreateImageFromBuffer(bitmapBuffer, streamLength, BufferDisposalFlag.BufferDisposalFlagNone, out imagingEmbeddedAnimation);
                bitmapStream.Close();

                timerAnimation.Enabled = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // paint the outer background if not painted
            if (!isOuterBackgroundPainted)
            {
                // Drawn at alpha 180 on the first paint only, so repeated Refresh calls do not
                // stack further blends.
                Utils.Image.DrawAlpha(e.Graphics, outerBackground, 180, 0, 0);
                isOuterBackgroundPainted = true;
            }

            // paint animation
            if (StartAnimation() && !noAnimation)
            {
                Animation(e);
            }

            // paint overridden events
            base.OnPaint(e);
        }

        private void Animation(PaintEventArgs e)
        {
            if (enable)
            {
                enable = false;
                // Captured once, so every later frame is drawn on a fresh copy of the same
                // backdrop and earlier frames never build up.
                screenCapture = Utils.Image.ScreenCapture(Handle, screenSize); // screenCapture the screen
            }

            // Each paint copies the capture into a new buffer that is disposed at the end of the
            // block. The frame is drawn off-screen and shown with one DrawImage.
            using (Bitmap bmp = buffer = new Bitmap(screenCapture))
            {
                if (anim == 2)
                {
                    ++loaded;
                }

                using (Graphics g = Graphics.FromImage(buffer))
                {
                    // IImage.Draw needs a device context, so the buffer's HDC is held while
                    // drawing and released before DrawImage reads the buffer.
                    IntPtr i = g.GetHdc();

                    if (animation)
                    {
                        if (loading != 1)
                        {
                            imagingEmbeddedAnimation.Draw(i, ref highAnimRect, IntPtr.Zero);
                        }
                        else
                        {
                            imagingEmbeddedAnimation.Draw(i, ref animRect, IntPtr.Zero);
                        }
                        // The caption box starts len*midText left of centre. For "Please wait..."
                        // (14 characters) on a 240-wide screen, x = 120 - 42 = 78 and width = 120
                        // + 42 = 162. It starts a quarter of animRect's height below centre.
                        g.DrawString(loadString.ToString(), arial, white, (pleaseWait = new Rectangle(Width/2 - loadString.Length*midText, Height/2 + animRect.Height/4, Width/2 + loadString.Length*midText, Height/2 + animRect.Height/2)));
                    }
                    g.ReleaseHdc(i);
                }
                e.Graphics.DrawImage(buffer, 0, 0);
            }

            // Once animating, this keeps delay non-positive, so StartAnimation stays true.
            delay -= 100; // delay 
        }

        /// <summary>
        /// True only after the countdown is used up, and never when a non-positive delay was given
        /// at construction.
        /// </summary>
        private bool StartAnimation()
        {
            return (delay <= 0) && !noAnimation;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do not paint overridden events so background blending works
        }

        private void timerAnimation_Tick(object sender, EventArgs e)
        {
            // While waiting, each tick subtracts the interval, and the check below runs in the
            // same tick. With delay 250 and Interval 100, the third tick reaches -50 and loads the
            // first frame at once.
            if (!StartAnimation() && !noAnimation)
            {
                delay -= timerAnimation.Interval;
            }

            if (StartAnimation() && !noAnimation)
            {
                // Resetting at 10 before loading cycles logo frames 1 to 9.
                if (anim == 10)
                {
                    anim = 1;
                }
                animation = true;
                IImagingFactory factory = (IImagingFactory) Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));

                MemoryStream bitmapStream = (MemoryStream) System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("IMC.images.embedded.lowlogo" + +anim + ".png");
                byte[] bitmapBuffer = bitmapStream.GetBuffer();
                uint streamLength = (uint) bitmapStream.Length;
                factory.CreateImageFromBuffer(bitmapBuffer, streamLength, BufferDisposalFlag.BufferDisposalFlagNone, out imagingEmbeddedAnimation);
                bitmapStream.Close();
                ++anim;

                // Refresh repaints at once, so OnPaint draws the frame just loaded.
                this.Refresh();
            }
        }

        private void timerAnimation2_Tick(object sender, EventArgs e)
        {
            if (!StartAnimation() && !noAnimation)
            {
                delay -= timerAnimation2.Interval;
            }

            if (StartAnimation() && !noAnimation)
            {
                // Resetting at 9 before loading cycles spinner frames 1 to 8.
                if (anim == 9)
                {
                    anim = 1;
                }
                animation = true;
                IImagingFactory factory = (IImagingFactory) Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")));

                // Small screens use the lowerspin frame set and wider ones use lowspin.
                if (low)
                {
                    MemoryStream bitmapStream = (MemoryStream) System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("IMC.images.embedded.lowerspin" + anim + ".png");
                    byte[] bitmapBuffer = bitmapStream.GetBuffer();
                    uint streamLength = (uint) bitmapStream.Length;
                    factory.CreateImageFromBuffer(bitmapBuffer, streamLength, BufferDisposalFlag.BufferDisposalFlagNone, out imagingEmbeddedAnimation);
                    bitmapStream.Close();
                }
                else
                {
                    MemoryStream bitmapStream = (MemoryStream) System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("IMC.images.embedded.lowspin" + anim + ".png");
                    byte[] bitmapBuffer = bitmapStream.GetBuffer();
                    uint streamLength = (uint) bitmapStream.Length;
                    factory.CreateImageFromBuffer(bitmapBuffer, streamLength, BufferDisposalFlag.BufferDisposalFlagNone, out imagingEmbeddedAnimation);
                    bitmapStream.Close();
                }
                ++anim;

                this.Refresh();
            }
        }
        
        /// <summary>
        /// Has an event-handler signature so it can be attached to an event. Disposing the timers
        /// first stops further ticks from repainting while the form closes.
        /// </summary>
        public void KillForm(object obj, EventArgs e)
        {
            timerAnimation.Dispose();
            timerAnimation2.Dispose();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds both timers, so disposing it disposes them too.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Hooks up the tick handlers and leaves timer intervals at their defaults; the constructor
        /// replaces the ClientSize set here with the screen size.
        /// </summary>
        private void InitializeComponent()
        {
            this.timerAnimation = new Timer();
            this.timerAnimation2 = new Timer();
            this.SuspendLayout();
            // 
            // timerAnimation
            // 
            this.timerAnimation.Tick += new EventHandler(this.timerAnimation_Tick);
            // 
            // timerAnimation2
            // 
            this.timerAnimation2.Tick += new EventHandler(this.timerAnimation2_Tick);
            // 
            // Overlay
            // 
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 294);
            this.Name = "Overlay";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
