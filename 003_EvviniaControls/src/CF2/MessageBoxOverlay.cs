/*
 * Shows a full-screen modal-style overlay: a captured image of the screen, a bordered message box
 * with an optional header, and a stack of CustomButton controls, one per menu item. The
 * constructor does all layout up front, turning the screen width into an integer scale factor and
 * storing the message, header, button-strip and bounding rectangles in fields. DrawPopup reads
 * those fields on each paint. The first OnPaint captures the screen, plays the beep and starts the
 * lifespan timer. OnClosing stops that timer, frees the bitmaps and hands focus back to the window
 * that was active during construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Evvinia.CEApp;
using Evvinia.NativeMethods;
using Evvinia.Utils;
using Renvaren.Drawing;
using Graphics = System.Drawing.Graphics;
using System.Reflection;
using System.IO;

namespace Evvinia.Controls
{
    /// <summary>
    /// This class provides a way for image-like overlay and several buttons
    /// to implement a MENU dialog.
    /// </summary>
    public class MessageBoxOverlay : Form
    {
        /// <summary>
        /// Normal and H3 are aliases of Default and Large, so the constructor's three-way font
        /// switch covers every named value.
        /// </summary>
        public enum MessageFont {Default, Large, XLarge, Normal = Default, H3 = Large };
        public enum Box { Rounded, Square };

        /// <summary>
        /// A lifespan of -1 means the timer is never started; the form then closes only through its
        /// buttons.
        /// </summary>
        public const int LifespanMsecInfinite = -1;

        private SoundArgs MessageBoxBeep;

        /// <summary>
        /// Blank full-screen bitmap, blended over the captured screen with alpha 100 on every
        /// paint.
        /// </summary>
        private Bitmap outerBackground = null; //background overlay
        /// <summary>
        /// Screen image captured on the first paint; its being null is how OnPaint detects that
        /// first paint.
        /// </summary>
        private Bitmap backgroundScreen = null;

        private Rectangle boundingBox;
        private Rectangle textRect;
        private Rectangle headerRect;
        private Rectangle buttonBox;
        private string messageBox;
        private string longText;
        private string headerText;
        private string soundFile;

        private IntPtr lastWindow;
        private IntPtr lastFocus;

        private Color backColor = Color.Black;
        private Color backBorder = Color.White;
        private Color textColor = Color.White;
        private Color buttonDefault = Color.White;
        private Color buttonFocus = Color.LightGray;
        private Color buttonTextDefault = Color.Black;
        private Color buttonTextFocus = Color.Black;
        private Color buttonTextSelect = Color.White;
        private Color buttonSelect = Color.Black;
        private Brush backBrush;
        private Brush textBrush;
        private Point buttonPoint;
        private int buttonHeight;
        private int buttonWidth;
        /// <summary>
        /// Counts the buttons the constructor has created so far, which gives each CustomButton its
        /// running index; the sizing block declares a local with the same name, which hides this
        /// field.
        /// </summary>
        private int buttons = 0;
        /// <summary>
        /// Screen width divided by 240 in integer arithmetic, so a 480-pixel-wide screen gives 2
        /// and any width below 240 gives 0, which shrinks every scaled size to zero.
        /// </summary>
        private int scale;

        private Font HeaderFont = new Font("Arial", 10F, FontStyle.Bold);
        private Font xLargeFont = new Font("Arial", 16F, FontStyle.Bold);
        private Font largeFont = new Font("Arial", 12F, FontStyle.Bold);
        private Font defaultFont = new Font("Tahoma", 9F, FontStyle.Regular);
        private Font messageFont;

        /// <summary>
        /// test holds the widest menu-item measurement so far and temp the current one; both are
        /// fields only so the measuring loop can reuse them.
        /// </summary>
        private Size textBoxSize, headerBoxSize, messageBoxSize, totalSize, test, temp;

        private RoundedCornerStyles boxStyle;

        private System.ComponentModel.IContainer components;
        private Timer lifespanTimer = new Timer();
        #region Public API

        public int Buttons { get { return buttons; } }

        /// <summary>If true, the message will not play a notification sound.</summary>
        public bool Silent { get; set; }

        /// <summary>The length of time (ms) for which the message will persist. -1 indicates an infinite lifespan.</summary>
        public int LifespanMsec { get; set; }
        
        /// <summary>Number of menu items this message supports</summary>
        public int MenuItemCount { get; private set; }
        
        #endregion

        #region Constructors

        /// <example>
        /// MessageBoxOverlay mb = new MessageBoxOverlay(Color.Black, Color.White, Color.White,
        ///     Color.White, Color.Black, Color.White, Color.Black, Color.White, Color.White, 
        ///     "Title", "Message", MessageBoxOverlay.MessageFont.Default, DialogResult.None,
        ///     new MessagePanelMenuItem[] 
        ///     { 
        ///         new MessagePanelMenuItem("OK", DialogResult.OK),
        ///         new MessagePanelMenuItem("Cancel", DialogResult.Cancel)
        ///     }, true);
        /// </example>
        public MessageBoxOverlay(Color messageBack, Color messageBorder, Color messageText,
            Color defaultBack, Color defaultFore, Color focusBack, Color focusFore, Color selectBack, Color selectFore,
            string message, MessageFont messageFontSize, DialogResult defaultButton,  MessagePanelMenuItem[] menuItems, bool enableKeys)
            : this(messageBack, messageBorder, messageText, defaultBack, defaultFore, focusBack, focusFore, selectBack, selectFore, null, message,
                    messageFontSize, defaultButton, menuItems, enableKeys)
        {
        }

        /// <summary>
        /// Passes -1 (LifespanMsecInfinite) as the lifespan, so any instance built through this
        /// constructor must have at least one menu item, or the main constructor throws.
        /// </summary>
        public MessageBoxOverlay(Color messageBack, Color messageBorder, Color messageText,
            Color defaultBack, Color defaultFore, Color focusBack, Color focusFore, Color selectBack, Color selectFore,
            string header, string message, MessageFont messageFontSize, DialogResult defaultButton,  MessagePanelMenuItem[] menuItems, bool enableKeys
            ) : this( messageBack,  messageBorder,  messageText,
             defaultBack,  defaultFore,  focusBack,  focusFore,  selectBack,  selectFore,
             header, message,  messageFontSize,  defaultButton,  menuItems,  enableKeys, -1) 
        {
} 
        /// <param name="lifeSpanMsec">Time in ms before message is automatically dismissed.</param>
        public MessageBoxOverlay(Color messageBack, Color messageBorder, Color messageText,
            Color defaultBack, Color defaultFore, Color focusBack, Color focusFore, Color selectBack, Color selectFore,
            string header, string message, MessageFont messageFontSize, DialogResult defaultButton,  MessagePanelMenuItem[] menuItems, bool enableKeys, int lifeSpanMsec)
        {

            soundFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase)
                + @"\SoundFiles\en-GB\" + "MessageBoxBeep.wav";

            // Runs before the sizing code; the designer's 240x294 client size is overwritten
            // further down by the maximized full-screen size.
            InitializeComponent();

            this.MenuItemCount = (menuItems == null) ? 0 : menuItems.Length;
            this.LifespanMsec = lifeSpanMsec;

            // A message with no buttons and no timeout could never be dismissed, so that
            // combination is rejected. A lifespan of 0 or below (other than -1) does not throw
            // here, but it does not start the timer either.
            if (this.MenuItemCount == 0 && this.LifespanMsec == LifespanMsecInfinite)
            {
                throw new ArgumentException("Attempt to create an unending MessageBoxOverlay");
            }

            MessageBoxBeep = new SoundArgs("MessageBoxBeep.wav");

            // Both handles are read before the overlay is shown, so they refer to whatever window
            // was active before this form. OnClosing later gives focus back to lastWindow.
            lastWindow = Windows.GetActiveWindow();
            lastFocus = Windows.GetFocus();

            Windows.SetWindowPos(lastWindow, new IntPtr(-2), 0, 0, 0, 0, 515);

            // messageFont stays null for any value outside the three named cases.
            switch (messageFontSize)
            {
                case MessageFont.Default:
                    messageFont = defaultFont;
                    break;
                case MessageFont.Large:
                    messageFont = largeFont;
                    break;
                case MessageFont.XLarge:
                    messageFont = xLargeFont;
                    break;
            }

            buttonDefault = defaultBack;
            buttonTextDefault = defaultFore;
            buttonFocus = focusBack;
            buttonTextFocus = focusFore;

            backColor = messageBack;
            backBorder = messageBorder;
            textColor = messageText;
            backBrush = new SolidBrush(backColor);
            textBrush = new SolidBrush(textColor);

            boxStyle = RoundedCornerStyles.None;

            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            // Bounds of the primary screen; Width and Height below, and so scale, all come from
            // this size.
            Size = Screen.PrimaryScreen.Bounds.Size;

            // overlay background
            outerBackground = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
            
            messageBox = message;
            headerText = header;
            
            // For example, a 240-wide screen gives scale 1 and 40-pixel buttons, while a 480-wide
            // screen gives scale 2 and 80-pixel buttons.
            scale = Width / 240;
            buttonHeight = 40 * scale;

            // Start sizing stuff
            {
                int buttons = 0;

                using (Graphics gfx = CreateGraphics())
                {
                    if (menuItems != null)
                    {
                        buttons = menuItems.Length;
                        // Keeps the widest item text in longText. test starts as an empty Size, so
                        // the first item with a positive measured width always replaces it.
                        foreach (MessagePanelMenuItem item in menuItems)
                        {
                            temp = GraphicsEx.MeasureString(gfx, item.Text, messageFont, 200 * scale);
                            if (test.Width < temp.Width)
                            {
                                test = temp;
                                longText = item.Text;
                            }
                        }
                    }

                    // The message wraps at 180*scale and gets 20*scale extra height as padding;
                    // the header, when present, gets 10*scale.
                    textBoxSize = GraphicsEx.MeasureString(gfx, messageBox, messageFont, 180 * scale, true);
                    textBoxSize.Height += scale * 20;
                    if (!string.IsNullOrEmpty(header))
                    {
                        // The header switches to the form's own font family and size in bold; with
                        // no header, the Arial default is kept but never drawn, because headerRect
                        // is then zero-high.
                        HeaderFont = new Font(Font.Name, Font.Size, FontStyle.Bold);
                        headerBoxSize = GraphicsEx.MeasureString(gfx, header, HeaderFont, 180 * scale, true);
                        headerBoxSize.Height += scale * 10;
                    }
                    else
                    {
                        headerBoxSize = new Size(0, 0);
                    }
                }
                messageBoxSize.Height = headerBoxSize.Height + textBoxSize.Height;
                messageBoxSize.Width = 200 * scale;
                // Worked example with scale 1, no header, message height 30+20=50 and two buttons:
                // total height is 50+80+10=140. The box starts at Height/2-70, so the whole dialog
                // is centred vertically.
                totalSize.Height = messageBoxSize.Height + (buttonHeight * buttons) + 10 * scale;
                totalSize.Width = messageBoxSize.Width ;

                // The bounding box removes the button and margin height again, so it covers only
                // the header and message (50 high in the example). The buttons are laid out below
                // it.
                boundingBox = new Rectangle(20 * scale, (Height / 2) - (totalSize.Height / 2), totalSize.Width,
                    totalSize.Height - ((buttonHeight * buttons) + 10 * scale));
            }

            // Text box & Header box
            {
                int boundingY = boundingBox.Y;
                int x = boundingBox.X + 10 * scale;
                int width = messageBoxSize.Width - 20 * scale;
                int y = boundingY;
                int height = headerBoxSize.Height;
                y += height;
                height = messageBoxSize.Height - height;
                // The header sits at the top of the box and the text fills the rest of the message
                // height, both inset 10*scale on each side.
                headerRect = new Rectangle(x, boundingY, width, headerBoxSize.Height);
                textRect = new Rectangle(x, y, width, height);
            }

            // ** Buttons **
            {
                buttonWidth = totalSize.Width - 2 * scale;
                // buttonWidth is 2*scale narrower than the box, so diffX centres the buttons; with
                // scale 1 the width is 198 and the offset is 1.
                int diffX = (totalSize.Width - buttonWidth) / 2;
                
                buttonPoint = new Point(boundingBox.X + diffX, boundingBox.Y + messageBoxSize.Height + 2 * scale);

                int intermediate = 2 * scale;
                int totalHeight = 0;
                if (menuItems != null)
                {
                    foreach (MessagePanelMenuItem item in menuItems)
                    {
                        // The check runs before this.buttons is incremented, so every button
                        // except the last advances the Y position by an extra 2*scale gap. With
                        // two buttons at scale 1 the steps are 42 and 40, for a total of 82.
                        int height = buttonHeight + ((this.buttons < menuItems.Length - 1) ? intermediate : 0);
                        this.buttons++;
                        CustomButton bu = new CustomButton(this, buttonPoint, item.Text, (DialogResult)item.Result,
                            new Size(buttonWidth, buttonHeight), buttonDefault, buttonTextDefault, buttonFocus, buttonTextFocus,
                            buttonSelect, buttonTextSelect, this.buttons, enableKeys);
                        bu.Height = buttonHeight;
                        bu.Width = buttonWidth;
                        Controls.Add(bu);
                        buttonPoint.Y += height;
                        // Gives keyboard focus to the button whose result matches defaultButton.
                        // If several buttons match, each takes focus in turn, so the last one
                        // keeps it.
                        if (bu.DialogResult == defaultButton)
                            bu.Focus();
                        totalHeight += height;
                    }
                }
                // The strip starts back at the first button's Y and is one gap taller than the
                // buttons (84 in the example). With no items its height is zero, and DrawPopup
                // skips it.
                buttonBox = new Rectangle(boundingBox.X, (buttonPoint.Y - totalHeight), totalSize.Width, (MenuItemCount > 0) ? totalHeight + intermediate : 0);
            }
        } 
        #endregion

        #region Alert Lifespan timer
        
        /// <summary>
        /// Callback for expired Alert
        /// </summary>
        private void Lifespan_Tick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Overrides
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Matches the condition under which OnPaint attached the handler, so the handler is
            // detached only when it was attached.
            if (LifespanMsec != LifespanMsecInfinite && LifespanMsec > 0)
            {
                lifespanTimer.Enabled = false;
                lifespanTimer.Tick -= Lifespan_Tick;
            }

            // The bitmaps are disposed but not set to null. A paint that arrives afterwards hits a
            // disposed image, and OnPaint swallows the resulting ObjectDisposedException.
            if (outerBackground != null)
                outerBackground.Dispose();
            if (backgroundScreen != null)
                backgroundScreen.Dispose();

            Windows.SetFocus(lastWindow);
            base.OnClosing(e);
        }

        /// <summary>
        /// Draws in this order: the message box fill, then the button strip (outline, then fill in
        /// the border colour), then the box outline on top, then the header centred and the message
        /// top-left. Pens and brushes are created anew on each call.
        /// </summary>
        private void DrawPopup(Graphics graphics)
        {

            GraphicsEx.FillRoundedRectangle(graphics, backBrush, boundingBox, boxStyle);
            
            if (MenuItemCount > 0)
            {
                GraphicsEx.DrawRoundedRectangle(graphics, new Pen(backBorder, 2 * scale), buttonBox, RoundedCornerStyles.None);
                GraphicsEx.FillRoundedRectangle(graphics, new SolidBrush(backBorder), buttonBox, RoundedCornerStyles.None);
            }

            GraphicsEx.DrawRoundedRectangle(graphics, new Pen(backBorder, 2 * scale), boundingBox, boxStyle);

            if (headerRect.Size.Height > 0)
            {
                GraphicsEx.DrawAlignedString(graphics, headerText, HeaderFont, textBrush, headerRect, Alignment.MiddleCenter, DrawStringOptions.None);
            }
            GraphicsEx.DrawAlignedString(graphics, messageBox, messageFont, textBrush, textRect, Alignment.TopLeft, DrawStringOptions.None);
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            bool firstTime = false;
            // The capture happens only once, so later repaints reuse the same image even if the
            // screen behind has changed.
            if (backgroundScreen == null)
            {
                firstTime = true;
                backgroundScreen = Evvinia.Utils.Image.ScreenCapture(Handle, new Rectangle(0, 0, Width, Height));
            }

            try
            {
                e.Graphics.DrawImage(backgroundScreen, 0, 0);
                // Blends the blank overlay bitmap over the captured screen before the popup itself
                // is drawn.
                Evvinia.Utils.Image.DrawAlpha(e.Graphics, outerBackground, 100, 0, 0);
                DrawPopup(e.Graphics);
            }
            catch (ObjectDisposedException)
            {
            }

            // The beep and the countdown are tied to the first paint, so the lifespan is measured
            // from when the overlay first appears, not from construction.
            if (firstTime)
            {
                if (!Silent)
                    MessageBoxBeep.Emit();

                if (LifespanMsec != LifespanMsecInfinite && LifespanMsec > 0)
                {
                    lifespanTimer.Tick += new EventHandler(this.Lifespan_Tick);
                    lifespanTimer.Interval = LifespanMsec;
                    lifespanTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Left empty so the form background is not erased; OnPaint covers the whole client area
        /// with the captured image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes only the designer container; the bitmaps are freed in OnClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MessageBoxOverlay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Name = "MessageBoxOverlay";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
