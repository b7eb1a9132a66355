/*
 * A footer strip control that paints left/right and up/down arrow indicators, help text with
 * inline bold markers, a read-only sign, a segmented progress bar, and a row of icons taken from a
 * static IconStrip shared by every panel. Each panel subscribes to that shared strip, repaints
 * when it changes, and maps mouse clicks back to icon names using rectangles recorded during the
 * last paint. Nearly every property setter invalidates, and painting docks the panel to its
 * parent's top or bottom edge when Sticky is set. When UpSideDown is true, the content is rendered
 * offscreen and rotated 180 degrees. Progress mode (BeginProgress, SetProgress, EndProgress)
 * replaces the normal content and suppresses background erasing between ticks.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Evvinia.Utils;

namespace Evvinia.Controls
{
    public class FooterPanel : UserControl
    {


        private bool visible = true;

        public delegate void BarcodeEventHandler(bool enabled);
        public BarcodeEventHandler BarcodeEnabled;
        /// <summary>
        /// Static, so all panels see the same icons; each panel chooses which to draw through
        /// instanceIcons and the Global flag.
        /// </summary>
        public static readonly IconStrip FooterIcons = new IconStrip();

        private IContainer components;

        public FooterPanel()
        {
            InitializeComponent();
            // Subscribing to a static object keeps this panel reachable until Dispose removes the
            // handler.
            FooterIcons.IconsChanged += new IconStrip.IconChangeEvent(FooterIcons_IconsChanged);
            // Fallback layout values, used until a Parent is available to ParentDimensions.
            panelWidth = 245;
            screenHeight = 268;
            panelHeight = 18;
            // A Windows Forms timer ticks on the UI thread, so actions queued from other threads
            // are handed to the queue there every 400 ms.
            backgroundTimer = new Timer();
            uiChangesQueue = new ActionQueue();
            if (components == null)
            {
                components = new Container();
            }
            components.Add(backgroundTimer);
            backgroundTimer.Interval = 400;
            backgroundTimer.Tick += BackgroundTimer_Tick;
            backgroundTimer.Enabled = true;
            TabStop = false;
        }

        private void BackgroundTimer_Tick(object sender, EventArgs e)
        {
            uiChangesQueue.ProcessActions();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer may already be disposed through components on a second Dispose; that
            // exception is swallowed so cleanup continues.
            try
            {
                // Removing a newly created delegate works because delegate equality compares
                // target and method.
                FooterIcons.IconsChanged -= new IconStrip.IconChangeEvent(FooterIcons_IconsChanged);
                backgroundTimer.Enabled = false;
                backgroundTimer.Tick -= BackgroundTimer_Tick;
            }
            catch (ObjectDisposedException)
            {
            }

            // Removes this panel's own icons from the shared strip so other panels stop drawing
            // them.
            foreach(string key in instanceIcons)
                FooterIcons.RemoveIcon(key);

            if(disposing && components!=null)
                components.Dispose();

            if (surface != null)
            {
                surface.Dispose();
                surface = null;
            }

            if (rotate != null)
            {
                rotate.Dispose();
                rotate = null;
            }
            
            base.Dispose(disposing);
        }

        private static int MaxImgWidth
        {
            get { return Utils.Scale.Width(MAX_IMG_WIDTH); }
        }
        private static int MaxImgHeight
        {
            get { return Utils.Scale.Width(MAX_IMG_HEIGHT); }
        }
        /// <summary>
        /// Marker that toggles bold on and off inside text passed to ShowText.
        /// </summary>
        private const string BOLD = "/b";

        private const int MAX_IMG_WIDTH = 45;
        private const int MAX_IMG_HEIGHT = 16;

        private const int progressIconSpace = 0;
        private ActionQueue uiChangesQueue;
        private Timer backgroundTimer;
        private bool showReadOnly;
        private int lastPanelHeight;

        private readonly Dictionary<string, Rectangle> iconLocations = new Dictionary<string, Rectangle>();
        /// <summary>
        /// Keys of icons owned by this panel; index 0 is the default key used by the nameless
        /// SetIcon and ShowIcon overloads.
        /// </summary>
        public List<string> instanceIcons = new List<string>();

        public bool UpSideDown
        {
            get { return upSideDown; }
            set
            {
                upSideDown = value;
                Invalidate();
            }
        }

        public bool Sticky
        {
            get { return stickBottom; }
            set
            {
                stickBottom = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Creates a GUID key the first time a nameless overload needs one; later calls reuse it.
        /// </summary>
        private void addIconKey()
        {
            if (instanceIcons.Count == 0)
                instanceIcons.Add(Guid.NewGuid().ToString());
        }

        public void SetIcon(Icon newIcon)
        {
            addIconKey();
            // Registered as non-global, so only panels holding this key draw it.
            FooterIcons.SetIcon(instanceIcons[0], newIcon, false);
        }

        /// <summary>
        /// Sets the named copy of the icon in the FooterIconList
        /// </summary>
        /// <param name="name">The unique string identifier of the icon</param>
        /// <param name="newIcon">The icon that is represented by the string key</param>
        public void SetIcon(string name, Icon newIcon)
        {
            // A name is never added twice; the strip entry is replaced either way.
            if (!instanceIcons.Contains(name))
                instanceIcons.Add(name);
            FooterIcons.SetIcon(name, newIcon, false);
        }

        public void ShowIcon(bool visible)
        {
            addIconKey();
            ShowIcon(instanceIcons[0],visible);
        }

        public void ShowIcon(string name, bool visible)
        {
            FooterIcons.ShowIcon(name,visible);
        }


        /// <summary>
        /// The setter stores unscaled pixels; the getter returns them scaled through Utils.Scale.
        /// </summary>
        public int UpDownMargin
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(this.upDownMargin);
                return Utils.Scale.Width(this.upDownMargin);
            }
            set
            {
                this.upDownMargin = value;
                Invalidate();
            }
        }

        public int UpDownTextSpacer
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(this.upDownTextSpacer);
                return Utils.Scale.Width(this.upDownTextSpacer);
            }
            set
            {
                this.upDownTextSpacer = value;
                Invalidate();
            }
        }
        public int LeftRightTextSpacer
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(this.leftRightTextSpacer);
                return Utils.Scale.Width(this.leftRightTextSpacer);
            }
            set
            {
                this.leftRightTextSpacer = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Returned unscaled, unlike the neighbouring margins.
        /// </summary>
        public int InfoMargin
        {
            get
            {
                if (!upSideDown)
                    return this.infoMargin;
                return this.infoMargin;
            }
            set
            {
                this.infoMargin = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The cast truncates the scale factor, so at 1.5 it becomes 1 and the margin still
        /// applies, while at 2.0 the margin is 0.
        /// </summary>
        public int BoldRightMargin
        {
            get
            {
                // if scale factor has actually changed, we don't want to use our margin fix for bold letters
                if ((int)Utils.Scale.Factor.Width != 1)
                    return 0;
                
                if (!upSideDown)
                    return this.boldRightMargin;
                return this.boldRightMargin;
            }
            set
            {
                this.boldRightMargin = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Added to the running x position before help text, and also used as the x of the
        /// read-only sign.
        /// </summary>
        public float HelpMargin
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.WidthF(this.helpMargin);
                return Utils.Scale.WidthF(this.helpMargin);
            }
            set
            {
                this.helpMargin = value;
                Invalidate();
            }
        }
        public string LeftRightText
        {
            get
            {
                if (!upSideDown)
                    return this.leftRightText;
                return this.leftRightText;
            }
            set
            {
                this.leftRightText = value;
                Invalidate();
            }
        }
        public string[] HelpElements
        {
            get
            {
                if (!upSideDown)
                    return this.helpElements;
                return this.helpElements;
            }
            set
            {
                this.helpElements = value;
                Invalidate();
            }
        }

        public int[] HelpSpacers
        {
            get
            {
                if (!upSideDown)
                    return this.helpSpacers;
                return this.helpSpacers;
            }
            set
            {
                this.helpSpacers = value;
                Invalidate();
            }
        }

        public string HelpText
        {
            get
            {
                if (!upSideDown)
                    return this.helpText;
                return this.helpText;
            }
            set
            {
                this.helpText = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The setter only invalidates on a real change; when non-empty, this text is painted in
        /// place of HelpText.
        /// </summary>
        public string HelpTextOverride
        {
            get
            {
                if (!upSideDown)
                    return helpTextOverride;
                return helpTextOverride;
            }
            set
            {
                if (value != helpTextOverride)
                {
                    this.helpTextOverride = value;
                    Invalidate();
                }
            }
        }
        public string UpDownText
        {
            get
            {
                if (!UpSideDown)
                    return upDownText;
                return upDownText;
            }
            set
            {
                upDownText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gap between the two arrow triangles.
        /// </summary>
        public int Separation
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(separation);
                return Utils.Scale.Width(separation);
            }
            set
            {
                this.separation = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Vertical inset of the triangle corners from the panel's top and bottom edges.
        /// </summary>
        public int Gutter
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(gutter);
                return Utils.Scale.Width(gutter);
            }
            set
            {
                this.gutter = value;
                Invalidate();
            }
        }

        public int StartOffset
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(startOffset);
                return Utils.Scale.Width(startOffset);
            }
            set
            {
                this.startOffset = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Side length of the arrow triangles.
        /// </summary>
        public int BaseLine
        {
            get
            {
                if (!upSideDown)
                    return Utils.Scale.Width(baseLine);
                return Utils.Scale.Width(baseLine);
            }
            set
            {
                baseLine = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Unscaled; painting and docking use ScaledPanelHeight.
        /// </summary>
        public int PanelHeight
        {
            get
            {
                return this.panelHeight;
            }
            set
            {
                this.panelHeight = value;
                Invalidate();
            }
        }

        public bool LeftRight
        {
            get
            {
                return this.leftRight;
            }
            set
            {
                this.leftRight = value;
                Invalidate();
            }
        }

        public bool UpDown
        {
            get
            {
                return upDown;
            }
            set
            {
                this.upDown = value;
                Invalidate();
            }
        }
        public bool ShowHelp
        {
            get
            {
                return this.showHelp;
            }
            set
            {
                this.showHelp = value;
                Invalidate();
            }
        }

        public bool ShowReadOnly
        {
            get
            {
                return this.showReadOnly;
            }
            set
            {
                this.showReadOnly = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hides the base Control.Visible: the control stays shown but docks to zero height and
        /// paints the parent's background color. Example: with height 18, setting false stores 18
        /// and sets 0, and setting true restores 18. Setting the same value again leaves the
        /// heights alone.
        /// </summary>
        public bool Visible
        {
            get{ return visible; }
            set {
                if (visible && (!value))
                {
                    lastPanelHeight = panelHeight;
                    panelHeight = 0;
                }
                else if (!visible)
                {
                    if (value)
                        panelHeight = lastPanelHeight;
                }
                visible = value;
                Invalidate();
            }
        }

        private int ScaledPanelHeight
        {
            get { return Utils.Scale.Height(panelHeight); }
        }

        private int panelWidth;
        private int screenHeight;
        private bool leftRight;
        private bool upDown;
        private int panelHeight;
        private int separation;
        private int startOffset;
        private int gutter;
        private int baseLine;
        /// <summary>
        /// Unscaled pixel values for icon spacing and for progress-bar padding and outline.
        /// </summary>
        private readonly int iconMargin = 4;
        private int progressMargin = 2;
        private int progressBorder = 1;
        /// <summary>
        /// Heading last drawn during progress; because the background is not erased between
        /// progress paints, the heading is drawn once until this changes or is cleared.
        /// </summary>
        private String lastHeading = String.Empty;
        private string upDownText;
        private string helpText;
        private string helpTextOverride;
        private string leftRightText;
        private float helpMargin;
        private bool showHelp;
        private int boldRightMargin;
        private int leftRightTextSpacer;
        private int upDownTextSpacer;
        private int upDownMargin;
        private bool stickBottom;
        private string[] helpElements;
        private int[] helpSpacers;
        private bool showProgress;
        private int progressWidth;

        private int progressTickWidth;
        private int maxedProgressInterval;
        private int currentProgress;
        private int maxProgress;
        private int infoMargin;
        private string progressHeading;
        /// <summary>
        /// Offscreen bitmaps for upside-down painting, kept between paints and recreated when the
        /// size changes.
        /// </summary>
        private Bitmap surface;
        private Bitmap rotate;
        /// <summary>
        /// Created on the first ShowText from the Font current at that time.
        /// </summary>
        private Font BoldFont;
        private bool upSideDown;
        /// <summary>
        /// Cleared to make OnPaintBackground erase once more during progress.
        /// </summary>
        private bool backgroundPainted;

        private void FooterIcons_IconsChanged()
        {
            // Change events can arrive from any thread through the shared strip; off the UI thread
            // the call is queued for the timer tick instead of touching the control.
            if (InvokeRequired)
            {
                uiChangesQueue.Enqueue(() => FooterIcons_IconsChanged());
                return;
            }
            backgroundPainted = false;
            Invalidate();
        }

        public void BeginProgress(int maxValue)
        {
            BeginProgress(maxValue, String.Empty);
        }

        public void BeginProgress(int maxValue, string progressCaption)
        {
            lastHeading = String.Empty;
            // A non-positive maxValue shows nothing, though lastHeading has already been cleared.
            if (maxValue <= 0)
                return;
            showProgress = true;
            // Bar width is the control width less an 8-pixel inset, before any space for the
            // caption.
            progressWidth = Width - Utils.Scale.Width(0) - Utils.Scale.Width(8);
            if (!String.IsNullOrEmpty(progressCaption))
            {
                int captionWidth;
                using (Graphics g = CreateGraphics())
                {
                    using (Font f = new Font("Tahoma", 9, FontStyle.Regular))
                        captionWidth = (int)g.MeasureString(progressCaption, f).Width;
                }
                // Caption space is the caption's width measured in 9pt Tahoma plus a multiple of
                // the icon margin.
                progressWidth -= captionWidth + progressIconSpace +
                                 (Utils.Scale.Width(iconMargin) * (Utils.Scale.Width(1) + 2));
            }


            // Number of ticks that fit if each takes one pixel plus the margin, minus one. E.g. at
            // scale 1 with Width 240 and no caption, progressWidth is 232 and tickCount is (230 /
            // 3) - 1 = 75.
            int tickCount = ((progressWidth - (2 * Utils.Scale.Width(progressBorder))) / (Utils.Scale.Width(progressMargin) + 1)) - 1;
            if (tickCount < 1)
                tickCount = 1;
            // With more values than ticks, several values share a tick: maxValue 300 over 75 ticks
            // gives an interval of 4. Otherwise each value gets its own tick, which relies on the
            // interval being 0, as it is initially and after EndProgress.
            if (maxValue > tickCount)
            {
                maxedProgressInterval = maxValue / tickCount;
            }
            else
                tickCount = maxValue;

            // Shares the space left after borders and tick gaps among the ticks. Continuing the
            // example, (232 - 2 - 152) / 75 = 1 pixel per tick, while maxValue 10 gives (230 - 22)
            // / 10 = 20.
            progressTickWidth = (progressWidth - (2 * Utils.Scale.Width(progressBorder)) - (Utils.Scale.Width(progressMargin) * (tickCount + 1))) / tickCount;
            maxProgress = tickCount;
            backgroundPainted = false;
            progressHeading = progressCaption;
            // Refresh paints synchronously, so the empty bar and heading appear before SetProgress
            // runs.
            Refresh();
            SetProgress(0);

        }


        public void SetProgress(int currentValue)
        {
            int lastProgress = currentProgress;
            // Converts a value to a tick count, e.g. 150 with interval 4 is 37 ticks; painting
            // clamps it to maxProgress.
            if (maxedProgressInterval > 0)
            {
                currentProgress = currentValue /maxedProgressInterval;
            }
            else
                currentProgress = currentValue;
            // Repaints only when the tick count changes, so frequent small steps cause no redraw.
            if (currentProgress != lastProgress)
                Refresh();
        }

        /// <summary>
        /// Resetting the counters and backgroundPainted makes the next paint erase the bar and draw
        /// normal content again.
        /// </summary>
        public void EndProgress()
        {
            lastHeading = String.Empty;
            currentProgress = 0;
            maxProgress = 0;
            maxedProgressInterval = 0;
            showProgress = false;
            backgroundPainted = false;
            Invalidate();
        }

        private void ParentDimensions()
        {
            if (Parent != null)
            {
                panelWidth = Parent.ClientRectangle.Width;
                screenHeight =  Parent.ClientRectangle.Height;
            }
        }

        /// <summary>
        /// Called from resize, paint and mouse down so the position follows changes to the parent's
        /// size; a non-sticky panel only refreshes its cached width and height.
        /// </summary>
        private void Dock()
        {
            ParentDimensions();
            if (!Sticky)
                return;

            // Normally pinned to the bottom edge, but upside down it sits at the top; either way
            // it spans the full parent width at the scaled height.
            if (!UpSideDown)
            {
                Location = new Point(0, screenHeight - ScaledPanelHeight);
                Size = new Size(panelWidth, ScaledPanelHeight);
            }
            else
            {
                Location = new Point(0, 0);
                Size = new Size(panelWidth, ScaledPanelHeight);
            }


        }

        private void OnResize(object sender, EventArgs e)
        {
            Dock();
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            if (!upSideDown)
            {
                _OnPaint(e);
                return;
            }

            // The size has changed since the last upside-down paint, so the cached bitmap no
            // longer fits.
            if (surface != null && (surface.Width != Width || surface.Height != Height))
            {
                surface.Dispose();
                surface = null;
            }

            if (rotate != null && (rotate.Width != Width || rotate.Height != Height))
            {
                rotate.Dispose();
                rotate = null;
            }

            if (surface == null)
                surface = new Bitmap(Width, Height);

            if (rotate == null)
                rotate = new Bitmap(Width, Height);


            // The surface is first filled with BackColor, because the background erase only
            // reached the screen. Content is then painted normally onto it, rotated 180 degrees
            // into rotate, and copied to the screen.
            using (Graphics g = Graphics.FromImage(surface))
            {
                Rectangle r = new Rectangle(0, 0, Width, Height);
                PaintEventArgs pArgs = new PaintEventArgs(g, r);
                using (var bg = new SolidBrush(BackColor))
                    g.FillRectangle(bg, r);
                _OnPaint(pArgs);
                Utils.Image.RotateImage(180, surface, rotate);
                e.Graphics.DrawImage(rotate, 0, 0);
            }

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // During progress the background is erased only once after backgroundPainted is
            // cleared, so repeated Refresh calls add ticks without clearing the whole control.
            if (!backgroundPainted || !showProgress)
            {
                base.OnPaintBackground(e);
                backgroundPainted = true;
            }

        }

        private void _OnPaint(PaintEventArgs e)
        {
            // Hidden through the Visible property, so the panel only fills its clip area with the
            // parent's color.
            if (!visible)
            {
                using(SolidBrush sb = new SolidBrush(Parent.BackColor))
                    e.Graphics.FillRectangle(sb, e.ClipRectangle);
                
                return;
            }

            
            Dock();
            // startDraw is the running x coordinate; each painter draws at it and returns the x
            // just past what it drew.
            var startDraw = (float)(StartOffset);
            if (showProgress)
            {
                startDraw = Utils.Scale.WidthF(2f);
                if (!String.IsNullOrEmpty(progressHeading))
                {
                    startDraw += (float)Utils.Scale.Width(iconMargin);
                    // The heading is drawn only when it differs from what is already on screen,
                    // except upside down, where the surface is refilled on every paint.
                    if (lastHeading != progressHeading || upSideDown)
                    {

                        using (Brush b = new SolidBrush(ForeColor))
                            e.Graphics.DrawString(progressHeading,
                                                  Font, b, startDraw, Utils.Scale.Height(2));

                        lastHeading = progressHeading;
                    }
                }

                int halfBorders = Utils.Scale.Width(progressBorder) / 2;
                // The bar is right-aligned, leaving one icon margin at the right edge.
                startDraw = Width - progressWidth - halfBorders - Utils.Scale.Width(iconMargin);
                // The outline is inset by half the pen width so the stroke stays inside the bar
                // area.
                using(Pen p = new Pen(ForeColor,Utils.Scale.Width(progressBorder)))
                {
                    e.Graphics.DrawRectangle(
                        p,
                         new Rectangle((int)startDraw + halfBorders,
                                      Utils.Scale.Height(progressMargin) +  halfBorders,
                                      progressWidth - Utils.Scale.Width(progressBorder) - halfBorders,
                                      Height - Utils.Scale.Height(3 * progressMargin) - Utils.Scale.Width(progressBorder) - halfBorders));
                
                }
                startDraw = startDraw + Utils.Scale.Width(progressBorder) + Utils.Scale.Width(progressMargin);
                // Draws one filled block per completed tick, left to right, never more than
                // maxProgress.
                for (int tick = 0; tick < Math.Min(currentProgress,maxProgress); tick++)
                {
                    using(Brush b = new SolidBrush(ForeColor))
                        e.Graphics.FillRectangle(b,
                                                 new Rectangle((int)startDraw,
                                                               Utils.Scale.Height(progressBorder) + Utils.Scale.Height(2 * progressMargin),
                                                               progressTickWidth,
                                                               Height - Utils.Scale.Height(5 * progressMargin) - Utils.Scale.Height(2 * progressBorder)));
                    startDraw = startDraw + progressTickWidth + Utils.Scale.Width(progressMargin);
                }
            }
            else
            {
                // Cleared here so the heading is drawn again when progress next starts.
                lastHeading = String.Empty;
                if (leftRight)
                {

                    startDraw = PaintLeftRight(e.Graphics, startDraw);
                }

                if (upDown)
                {


                    startDraw = PaintUpDown(e.Graphics, startDraw);


                }

                // The override wins whenever it is non-empty.
                String h = HelpTextOverride;
                if (String.IsNullOrEmpty(h))
                    h = helpText;
                if (!string.IsNullOrEmpty(h) && ShowHelp)
                {
                    startDraw += HelpMargin;
                    startDraw = ShowText(e.Graphics, h, startDraw);
                }

                if (ShowReadOnly)
                {
                    using (Pen pen = new Pen(ForeColor, Utils.Scale.Width(2)))
                    {
                        // A circle with a top-left to bottom-right stroke, placed at HelpMargin
                        // regardless of startDraw.
                        Rectangle r = new Rectangle((Int32) HelpMargin, Utils.Scale.Width(2),ScaledPanelHeight - Utils.Scale.Width(6), ScaledPanelHeight - Utils.Scale.Height(6));
                        e.Graphics.DrawEllipse(pen, r);
                        e.Graphics.DrawLine(pen,r.Left + Utils.Scale.Width(2), r.Top + Utils.Scale.Height(2),r.Right - Utils.Scale.Width(2), r.Bottom - Utils.Scale.Height(2));
                    }
                }



                if (HelpElements != null && HelpElements.Length > 0)
                {
                    Int32 Count = 0;
                    foreach (string s in HelpElements)
                    {
                        // Each element is preceded by the spacer with the same index; elements
                        // beyond the end of HelpSpacers get none.
                        if (HelpSpacers != null && Count < HelpSpacers.Length)
                            startDraw += Utils.Scale.Width(HelpSpacers[Count++]);
                        startDraw = ShowText(e.Graphics, s.Trim(), startDraw);

                    }

                }
            }

            if (!showProgress)
            {
                // Icons are laid out right to left, and starting at minus one margin puts the
                // first icon one margin from the right edge. E.g. with panelWidth 240, margin 4
                // and 16-pixel icons, the first lands at x 220 and the second at 200.
                Int32 iconPosition = -Utils.Scale.Width(iconMargin);
                iconLocations.Clear();
                foreach (IconStrip.IconState icon in FooterIcons.Icons)
                {
                    // Draws shared icons that are visible and either global or owned by this
                    // panel.
                    if (icon.Visible && ((instanceIcons.Contains(icon.Name)) || icon.Global))
                    {
                        iconPosition += icon.Icon.Width + Utils.Scale.Width(iconMargin);
                        float iconPoint = panelWidth - Utils.Scale.Width(iconMargin) - iconPosition;
                        // An icon that would reach the text end is skipped; because positions only
                        // move left, every later icon is skipped too.
                        if (iconPoint > startDraw)
                        {
                            float verticalMiddle = Utils.Scale.Height(panelHeight)/2 - icon.Icon.Height/2;
                            e.Graphics.DrawIcon(icon.Icon, (int) iconPoint, (int) verticalMiddle);
                            // Rectangles are recorded for OnMouseDown hit testing, so only drawn
                            // icons can be clicked.
                            iconLocations[icon.Name] = new Rectangle((int) iconPoint, (int) verticalMiddle,
                                                                     icon.Icon.Width, icon.Icon.Height);
                        }
                    }
                }
            }

        }

        private static float ToFloat(int val)
        {
            return (float)val;
        }

        /// <summary>
        /// Draws a left-pointing and a right-pointing triangle separated by Separation, then
        /// optional text, and returns the x after the last item drawn.
        /// </summary>
        private float PaintLeftRight(Graphics eventGraphics, float startDraw)
        {

            float secantFill = startDraw;
            // This is the height of an equilateral triangle with side BaseLine: BaseLine 10 gives
            // sqrt(100 - 25) ≈ 8.66. Float division keeps odd sides exact (9 / 2 = 4.5).
            var adjacentFill = (float)Math.Sqrt(Math.Pow(BaseLine,2) - Math.Pow(ToFloat(BaseLine) / ToFloat(2),2));
            startDraw = adjacentFill + startDraw + 2;


            // Apex at the left on the vertical middle, with the vertical base on the right at
            // startDraw.
            Point[] earlySide = new[]{new Point((int)secantFill, ScaledPanelHeight / 2),
                     new Point((int)startDraw, ScaledPanelHeight - Gutter),
                     new Point((int)startDraw, Gutter - 1)};

            using (Brush b = new SolidBrush(Color.White))

                eventGraphics.FillPolygon(b, earlySide);


            secantFill = startDraw + Separation;
            // Mirror image: vertical base on the left, apex one pixel further right.
            Point[] lateSide = new[]{new Point((int)secantFill, ScaledPanelHeight - Gutter),
                     new Point((int)(secantFill + adjacentFill + 1f), ScaledPanelHeight / 2),
                     new Point((int)secantFill, Gutter - 1)};

            secantFill += adjacentFill;
            using (Brush b1 = new SolidBrush(Color.White))

                eventGraphics.FillPolygon(b1, lateSide);


            if (!string.IsNullOrEmpty(leftRightText))
            {
                secantFill += LeftRightTextSpacer;
                secantFill = ShowText(eventGraphics, leftRightText, secantFill);
            }

            return secantFill;
        }

        /// <summary>
        /// Draws an upward triangle, then a downward one Separation to the right, then optional
        /// text, and returns the x after the last item drawn.
        /// </summary>
        private float PaintUpDown(Graphics eventGraphics, float startDraw)
        {

            startDraw += UpDownMargin;
            int midGirth = BaseLine/2;

            // Base along the bottom inset by Gutter, apex at the top roughly centered.
            Point[] flatSide = new[]{new Point((int)startDraw, ScaledPanelHeight - Gutter),
                     new Point((int)(startDraw + BaseLine + 2f), ScaledPanelHeight - Gutter),
                     new Point((int)(startDraw + midGirth + 1f), Gutter - 1)};

            using (Brush b = new SolidBrush(Color.White))

                eventGraphics.FillPolygon(b,flatSide);


            int upsideDownSeperation = flatSide[2].X + Separation;
            int leftEdge = flatSide[1].X + Separation;

            // Inverted triangle: its top edge starts Separation right of the first apex, and its
            // bottom tip sits Separation right of the first base's right corner.
            Point[] upSideDown = new[] {new Point(upsideDownSeperation + 1, Gutter), new Point(upsideDownSeperation + BaseLine + 1, Gutter), new Point(leftEdge, ScaledPanelHeight - Gutter)};

            using (Brush b1 = new SolidBrush(Color.White))

                eventGraphics.FillPolygon(b1, upSideDown);

            // Text starts two pixels right of the second triangle's top-right corner.
            startDraw = upSideDown[1].X + 2;

            if (!String.IsNullOrEmpty(upDownText))
            {
                startDraw += UpDownTextSpacer;
                startDraw = ShowText(eventGraphics,upDownText,startDraw);
            }
            return startDraw;
        }

        /// <summary>
        /// Draws text segments alternately in regular and bold, toggled at each "/b", and returns
        /// the x after the last segment; e.g. "a/bb/bc" draws "a" regular, "b" bold and "c"
        /// regular. Text starts regular, and empty text or a trailing marker draws nothing more.
        /// </summary>
        private float ShowText(Graphics g, string textToShow, float startPos)
        {
            float tmpStartPos = startPos;
            bool done = false;

            if (BoldFont == null)
            {
                BoldFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
            }

            using (Brush br = new SolidBrush(ForeColor))
            {

                int tempInd = 0;
                bool bold = false;
                string subString;
                while (!done && tempInd < textToShow.Length)
                {
                    int boldInd = textToShow.IndexOf(BOLD, tempInd);
                    // IndexOf returns -1 when no marker remains, which sends control to the else
                    // branch.
                    if (boldInd >= tempInd)
                    {
                        // A leading marker or two adjacent markers only toggle bold and draw no
                        // empty segment.
                        if (boldInd > tempInd)
                        {
                            subString = textToShow.Substring(tempInd, boldInd - tempInd);
                            tmpStartPos = DrawTextPart(g, subString, bold ? BoldFont : Font, br, tmpStartPos);
                        }
                        bold = !bold;
                        tempInd = boldInd + BOLD.Length;
                    }
                    else
                    {
                        tmpStartPos = DrawTextPart(g, textToShow.Substring(tempInd), bold ? BoldFont : Font, br, tmpStartPos);
                        done = true;
                    }
                }
            }

            return tmpStartPos;
        }

        private float DrawTextPart(Graphics g, string text, Font font, Brush br, float X)
        {
            SizeF textSize = g.MeasureString(text, font);
            // Centers each segment vertically in the scaled panel height.
            float midY = (ToFloat(ScaledPanelHeight) / 2.0f) - (textSize.Height / 2.0f);

            g.DrawString(text, font, br, X, midY);

            // Bold segments pull the next x left by BoldRightMargin, tightening the gap after bold
            // text.
            if (font.Style == FontStyle.Bold)
            {
                X -= BoldRightMargin;
            }

            X += textSize.Width;
            return X;

        }

        /// <summary>
        /// Panel-level click event, raised in addition to the shared strip's event for clicks on
        /// this panel.
        /// </summary>
        public event IconStrip.IconClicked IconMouseDown
        {
            add
            {
                iconClickEvent += value;
            }
            remove
            {
                iconClickEvent -= value;
            }
        }


        private IconStrip.IconClicked iconClickEvent;

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Refreshes docking before hit testing against the rectangles recorded in the last
            // paint.
            Dock();
            foreach (KeyValuePair<string,Rectangle> ik in iconLocations)
            {
                if (ik.Value.Contains(e.X, e.Y))
                {
                    String iconName = ik.Key;
                    // When the clicked icon is this panel's only owned icon, an empty name is
                    // sent, which IconMouseEventArgs turns into FormIcon = true.
                    if (instanceIcons.Count == 1 && instanceIcons[0] == ik.Key)
                        iconName = String.Empty;
                    
                    // Notifies both the shared strip's subscribers and this panel's own;
                    // overlapping rectangles raise the events once per hit.
                    FooterIcons.OnIconMouseDown(this, e,iconName);
                    if (iconClickEvent != null)
                        iconClickEvent(this, new IconMouseEventArgs(e, iconName));
                }
            }
        }

        /// <summary>
        /// Wires Paint, MouseDown and Resize to the private handlers that drive painting, hit
        /// testing and docking.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "FooterPanel";
            this.Size = new System.Drawing.Size(240, 18);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);

        }

    }
}
