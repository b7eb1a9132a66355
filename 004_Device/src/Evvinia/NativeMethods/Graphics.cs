/*
 * Handles are keys into two tables kept under the lock on contexts. DC handles map to a
 * DeviceContext record: a window DC, a whole-window DC, or a memory DC with a selected bitmap.
 * Bitmap handles map to the Bitmap whose native pointer they are. A memory DC is used by creating
 * it, creating a bitmap and selecting it into the DC; BitBlt or AlphaBlend then read the source
 * through ReadPixels into a new bitmap and write it out through Draw, and DeleteObject and
 * DeleteDC drop the records. Window work goes through Host.OnThreadOf.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// GDI device contexts and bitmaps kept in managed code: a window or screen DC reads what is on the screen,
    /// a memory DC draws into the bitmap selected into it. A bitmap handle is the handle Image.FromHbitmap accepts,
    /// and a DC the program did not get here (Graphics.GetHdc) is drawn into through Graphics.FromHdc.
    /// </summary>
    public static class Graphics
    {
        /// <summary>
        /// The indexes GetDeviceCaps answers; any other index gives 0.
        /// </summary>
        private const int HORZRES = 8;
        private const int VERTRES = 10;
        private const int BITSPIXEL = 12;
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        [StructLayout(LayoutKind.Sequential)]
        public struct BlendFunction
        {
            public const byte AC_SRC_OVER = 0x00;
            public const byte AC_SRC_ALPHA = 0x01;

            /// <summary>
            /// AlphaBlend reads only SourceConstantAlpha; BlendOp, BlendFlags and AlphaFormat have
            /// no effect on the result.
            /// </summary>
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        public enum Rop3
        {
            /// <summary>
            /// The only raster operation BitBlt accepts; any other code makes it return false.
            /// </summary>
            SRCCOPY = 0x00CC0020
        }

        private class DeviceContext
        {
            /// <summary>
            /// A window DC when set; otherwise a memory DC whose pixels are those of
            /// SelectedBitmap.
            /// </summary>
            public bool IsWindow;
            public IntPtr Window;
            public IntPtr SelectedBitmap;
            /// <summary>
            /// Set by GetWindowDC: the origin is then the window's outer corner rather than its
            /// client area.
            /// </summary>
            public bool WholeWindow;
        }

        /// <summary>
        /// Both tables, and the handle counter in AddContext, are guarded by the lock on contexts.
        /// </summary>
        private static readonly Dictionary<IntPtr, DeviceContext> contexts = new Dictionary<IntPtr, DeviceContext>();
        private static readonly Dictionary<IntPtr, Bitmap> bitmaps = new Dictionary<IntPtr, Bitmap>();
        /// <summary>
        /// A private IntPtr field of Image, looked up under either name; when neither exists this
        /// is null and CreateCompatibleBitmap returns Zero.
        /// </summary>
        private static readonly FieldInfo nativeImage = typeof(System.Drawing.Image).GetField("nativeObject", BindingFlags.Instance | BindingFlags.NonPublic)
                                                        ?? typeof(System.Drawing.Image).GetField("nativeImage", BindingFlags.Instance | BindingFlags.NonPublic);
        private static int lastHandle = 0x2000;

        private static IntPtr AddContext(DeviceContext context)
        {
            lock (contexts)
            {
                // Handles start at 0x2001 * 4 and rise by four; they are only dictionary keys, not
                // GDI objects.
                IntPtr handle = new IntPtr(++lastHandle * 4);
                contexts[handle] = context;
                return handle;
            }
        }

        private static DeviceContext FindContext(IntPtr hdc)
        {
            lock (contexts)
            {
                DeviceContext context;
                return contexts.TryGetValue(hdc, out context) ? context : null;
            }
        }

        private static Bitmap FindBitmap(IntPtr hbitmap)
        {
            lock (contexts)
            {
                Bitmap bitmap;
                return bitmaps.TryGetValue(hbitmap, out bitmap) ? bitmap : null;
            }
        }

        public static IntPtr GetDC(IntPtr hWnd)
        {
            return AddContext(new DeviceContext { IsWindow = true, Window = hWnd });
        }

        public static IntPtr GetWindowDC(IntPtr hWnd)
        {
            return AddContext(new DeviceContext { IsWindow = true, Window = hWnd, WholeWindow = true });
        }

        public static int ReleaseDC(IntPtr hWnd, IntPtr hdc)
        {
            // Answers 1 or 0 as the Win32 call does; hWnd plays no part.
            return DeleteDC(hdc) ? 1 : 0;
        }

        public static IntPtr CreateCompatibleDC(IntPtr hdc)
        {
            // hdc is ignored: the new memory DC starts with no bitmap, so reading or drawing
            // through it fails until SelectObject gives it one.
            return AddContext(new DeviceContext());
        }

        public static bool DeleteDC(IntPtr hdc)
        {
            lock (contexts)
            {
                // Removes only the record; a bitmap selected into it stays registered until
                // DeleteObject.
                return contexts.Remove(hdc);
            }
        }

        public static IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height)
        {
            if (width <= 0 || height <= 0 || nativeImage == null)
            {
                return IntPtr.Zero;
            }

            // 32 bits a pixel whatever hdc holds; the Bitmap stays in the table, and so alive,
            // until DeleteObject disposes it.
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppRgb);
            IntPtr handle = (IntPtr)nativeImage.GetValue(bitmap);
            lock (contexts)
            {
                bitmaps[handle] = bitmap;
            }
            return handle;
        }

        public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
        {
            DeviceContext context = FindContext(hdc);
            // && binds tighter than ||: an unknown DC fails, as does an object that is neither
            // Zero nor a registered bitmap, while Zero deselects.
            if (context == null || FindBitmap(hgdiobj) == null && hgdiobj != IntPtr.Zero)
            {
                return IntPtr.Zero;
            }

            // Returns the handle selected before, Zero for a new DC, so the caller can select it
            // back.
            IntPtr previous = context.SelectedBitmap;
            context.SelectedBitmap = hgdiobj;
            return previous;
        }

        public static bool DeleteObject(IntPtr hObject)
        {
            Bitmap bitmap;
            lock (contexts)
            {
                if (!bitmaps.TryGetValue(hObject, out bitmap)) return false;
                bitmaps.Remove(hObject);
            }
            // Disposed outside the lock. A DC that still has this handle selected finds no bitmap
            // afterwards, so reads and draws through it give null or false.
            bitmap.Dispose();
            return true;
        }

        public static int GetDeviceCaps(IntPtr hdc, int index)
        {
            // hdc plays no part: every DC reports the primary screen, e.g. HORZRES gives its
            // width, and 96 dots per inch on both axes.
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            switch (index)
            {
                case HORZRES: return screen.Width;
                case VERTRES: return screen.Height;
                case BITSPIXEL: return Screen.PrimaryScreen.BitsPerPixel;
                case LOGPIXELSX:
                case LOGPIXELSY: return 96;
                default: return 0;
            }
        }

        /// <summary>
        /// The pixels of a rectangle of <paramref name="hdc"/>: the screen under a window DC, the selected bitmap of a memory DC.
        /// </summary>
        private static Bitmap ReadPixels(IntPtr hdc, int x, int y, int width, int height)
        {
            DeviceContext context = FindContext(hdc);
            if (context == null)
            {
                return null;
            }

            // A new ARGB bitmap starts all zero, that is transparent, so any area not copied stays
            // transparent.
            Bitmap pixels = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(pixels))
            {
                if (context.IsWindow)
                {
                    Point origin = Point.Empty;
                    // A Zero or unknown window leaves the origin at 0,0, so x and y are read as
                    // screen coordinates.
                    Control window = context.Window == IntPtr.Zero ? null : Control.FromHandle(context.Window);
                    if (window != null)
                    {
                        Point screenOrigin = Point.Empty;
                        Host.OnThreadOf(window, delegate
                        {
                            // A client DC takes the client area's top left on screen. A
                            // whole-window DC takes the window's Location, which lies in its
                            // parent's client coordinates and is turned into screen ones, or is
                            // used as it is for a top-level window.
                            screenOrigin = !context.WholeWindow ? window.PointToScreen(Point.Empty)
                                : window.Parent == null ? window.Location : window.Parent.PointToScreen(window.Location);
                        });
                        origin = screenOrigin;
                    }
                    // Only the part on the screen can be read (X refuses a region that leaves the screen).
                    Rectangle source = Rectangle.Intersect(new Rectangle(origin.X + x, origin.Y + y, width, height), Screen.PrimaryScreen.Bounds);
                    // A screen X can't hand back (e.g. one of 8 bits a pixel) leaves the pixels blank.
                    try
                    {
                        // The destination offset puts clipped pixels where they belong: origin
                        // (0,0), x -20 and width 100 give source X 0 and width 80, drawn at X 20
                        // of pixels.
                        if (!source.IsEmpty)
                            g.CopyFromScreen(source.X, source.Y, source.X - origin.X - x, source.Y - origin.Y - y, source.Size);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
                else
                {
                    Bitmap selected = FindBitmap(context.SelectedBitmap);
                    if (selected == null)
                    {
                        pixels.Dispose();
                        return null;
                    }
                    // Copies the rectangle at x,y of the selected bitmap, at the same size, to the
                    // top left of pixels; any part past the bitmap's edge stays transparent.
                    g.DrawImage(selected, new Rectangle(0, 0, width, height), x, y, width, height, GraphicsUnit.Pixel);
                }
            }
            return pixels;
        }

        /// <summary>
        /// Draws <paramref name="image"/> into <paramref name="hdc"/> with <paramref name="attributes"/>.
        /// </summary>
        private static bool Draw(IntPtr hdc, Rectangle destination, System.Drawing.Image image, ImageAttributes attributes)
        {
            DeviceContext context = FindContext(hdc);
            // Window DC: draws on the window through CreateGraphics, with destination in client
            // coordinates; a Zero or unknown window returns false.
            if (context != null && context.IsWindow)
            {
                Control window = context.Window == IntPtr.Zero ? null : Control.FromHandle(context.Window);
                if (window == null) return false;
                Host.OnThreadOf(window, delegate
                {
                    using (System.Drawing.Graphics g = window.CreateGraphics())
                    {
                        g.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                    }
                });
                return true;
            }

            // Memory DC: draws into the selected bitmap; with none selected it returns false.
            if (context != null)
            {
                Bitmap selected = FindBitmap(context.SelectedBitmap);
                if (selected == null) return false;
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(selected))
                {
                    g.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                }
                return true;
            }

            // An hdc not in the table is taken as a real device context.
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHdc(hdc))
            {
                g.DrawImage(image, destination, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return true;
        }

        public static bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop)
        {
            // Needs SRCCOPY and a positive size. The source is read and drawn at the same size,
            // and pixels is disposed once Draw returns.
            if (dwRop != (int)Rop3.SRCCOPY || nWidth <= 0 || nHeight <= 0)
            {
                return false;
            }

            using (Bitmap pixels = ReadPixels(hdcSrc, nXSrc, nYSrc, nWidth, nHeight))
            {
                return pixels != null && Draw(hdcDest, new Rectangle(nXDest, nYDest, nWidth, nHeight), pixels, null);
            }
        }

        public static bool AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int widthDest, int heightDest,
            IntPtr hdcSrc, int xSrc, int ySrc, int widthSrc, int heightSrc, BlendFunction blendFunction)
        {
            // The source must have a positive size; it is read at widthSrc by heightSrc and
            // stretched to the destination rectangle.
            if (widthSrc <= 0 || heightSrc <= 0)
            {
                return false;
            }

            using (Bitmap pixels = ReadPixels(hdcSrc, xSrc, ySrc, widthSrc, heightSrc))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                if (pixels == null)
                {
                    return false;
                }
                ColorMatrix matrix = new ColorMatrix();
                // Matrix33 scales alpha: SourceConstantAlpha 128 gives 128 / 255, about 0.5 or
                // half opacity, and 255 draws the pixels as they are.
                matrix.Matrix33 = blendFunction.SourceConstantAlpha / 255f;
                attributes.SetColorMatrix(matrix);
                return Draw(hdcDest, new Rectangle(xDest, yDest, widthDest, heightDest), pixels, attributes);
            }
        }

        public static void FillRoundedRectangle(System.Drawing.Graphics graphics, Pen border, Color fill, Rectangle bounds, Size corner)
        {
            // The corner size is clamped to between 1 and the bounds, e.g. a 60x60 corner in
            // 100x40 bounds gives 60x40. It is the size of each corner's ellipse, twice its
            // radius.
            int width = Math.Min(Math.Max(corner.Width, 1), bounds.Width);
            int height = Math.Min(Math.Max(corner.Height, 1), bounds.Height);
            using (GraphicsPath path = new GraphicsPath())
            using (SolidBrush brush = new SolidBrush(fill))
            {
                // Arcs run clockwise from the top left; the path joins each arc to the next with a
                // straight edge, and CloseFigure adds the left edge.
                path.AddArc(bounds.Left, bounds.Top, width, height, 180, 90);
                path.AddArc(bounds.Right - width, bounds.Top, width, height, 270, 90);
                path.AddArc(bounds.Right - width, bounds.Bottom - height, width, height, 0, 90);
                path.AddArc(bounds.Left, bounds.Bottom - height, width, height, 90, 90);
                path.CloseFigure();
                graphics.FillPath(brush, path);
                // The border is drawn after the fill so it lies on top; a null pen gives the fill
                // alone.
                if (border != null)
                {
                    graphics.DrawPath(border, path);
                }
            }
        }

        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            // Only controls of this program are found; any other handle returns false.
            Control window = Control.FromHandle(hWnd);
            if (window == null)
            {
                return false;
            }

            // Activates the form holding the control and raises the control in z-order; true is
            // returned once the control is found, whatever the activation does.
            Host.OnThreadOf(window, delegate
            {
                Form form = window.FindForm() ?? window as Form;
                if (form != null) form.Activate();
                window.BringToFront();
            });
            return true;
        }
    }
}
