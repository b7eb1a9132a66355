/*
 * Collects bitmap helpers: GDI interop for alpha blending and screen capture, scaling, bordering,
 * rotating and recolouring bitmaps, picking text colours and font sizes, and an encoder for 1-bit
 * PNG files. The PNG path runs CreateMonoPNG, then CreateCompressedImage, then SaveMonoBitmap.
 * SaveMonoBitmap packs pixels into PNG scanlines, and CreateCompressedImage deflates them into a
 * rewound memory stream. WriteChunk then frames that stream and the fixed header chunks with
 * lengths and CRCs. The remaining methods are independent of each other and share only the logger.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using log4net;

namespace Evvinia.Utils
{
    public static class Image
    {

        /// <summary>
        /// Logger used only by DesktopSnapshot, which reports a failed capture here instead of
        /// throwing.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(Evvinia.Utils.Image));

        /// <summary>
        /// Blends the whole of image onto graphics at (x, y) with one constant alpha, using the
        /// native AlphaBlend between the two device contexts: 255 draws it opaque and 0 leaves the
        /// target unchanged. AlphaFormat 0 means any per-pixel alpha in the bitmap is ignored. Any
        /// exception is swallowed, so callers get no signal when drawing fails.
        /// </summary>
        public static void DrawAlpha(Graphics graphics, Bitmap image, byte transparency, int x, int y)
        {
            //http://social.msdn.microsoft.com/Forums/en-US/netfxcompact/thread/7c2f95a4-e489-4943-8da7-29b77ab06181

            try
            {
                using (var g = Graphics.FromImage(image))
                {
                    // Both HDCs stay out until the blend is done, because a Graphics can't be
                    // drawn on by GDI+ while its HDC is held; the releases therefore come after
                    // AlphaBlend.
                    IntPtr mygraphicsDC = graphics.GetHdc();
                    IntPtr mybitmapDC = g.GetHdc();
                    NativeMethods.Graphics.BlendFunction blendFunction = new NativeMethods.Graphics.BlendFunction
                    {
                        BlendOp = NativeMethods.Graphics.BlendFunction.AC_SRC_OVER,
                        BlendFlags = 0,
                        SourceConstantAlpha = transparency,
                        AlphaFormat = 0
                    };

                    NativeMethods.Graphics.AlphaBlend(mygraphicsDC, x, y, image.Width, image.Height,
                        mybitmapDC, 0, 0, image.Width, image.Height, blendFunction);

                    graphics.ReleaseHdc(mygraphicsDC);
                    g.ReleaseHdc(mybitmapDC);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies a rect-sized block from the top-left of hWnd's device context into a new managed
        /// Bitmap; only rect's size is used, not its X and Y. Returns null when the compatible
        /// bitmap can't be created.
        /// </summary>
        public static Bitmap ScreenCapture(IntPtr hWnd, Rectangle rect)
        {

            IntPtr bmp;

            IntPtr hScreenDC = NativeMethods.Graphics.GetDC(hWnd);

            IntPtr hMemDC = NativeMethods.Graphics.CreateCompatibleDC(hScreenDC);

            bmp = NativeMethods.Graphics.CreateCompatibleBitmap(hScreenDC, rect.Width, rect.Height);


            if (bmp != IntPtr.Zero)
            {

                // The bitmap has to be selected into the memory DC for BitBlt to draw into it, and
                // the previous object is put back before the DC is deleted.
                IntPtr hOld = NativeMethods.Graphics.SelectObject(hMemDC, bmp);
                NativeMethods.Graphics.BitBlt(hMemDC, 0, 0, rect.Width, rect.Height, hScreenDC, 0, 0, (int)NativeMethods.Graphics.Rop3.SRCCOPY);
                NativeMethods.Graphics.SelectObject(hMemDC, hOld);
                NativeMethods.Graphics.DeleteDC(hMemDC);
                NativeMethods.Graphics.ReleaseDC(hWnd, hScreenDC);
                // FromHbitmap makes a GDI+ copy, so the native bitmap can be deleted right after
                // without affecting the returned image.
                Bitmap myBitmap = System.Drawing.Image.FromHbitmap(bmp);
                NativeMethods.Graphics.DeleteObject(bmp);
                return myBitmap;
            }

            return null;
        }

        /// <summary>
        /// Grabs the whole screen at its pixel resolution and saves it as a PNG at destinationFile;
        /// any failure, including a bad path, is logged as a warning and not rethrown.
        /// </summary>
        public static void DesktopSnapshot(string destinationFile)
        {
            try
            {
                //According to MSDN - calling GetWindowDC with IntPtr.Zero returns a DC for entire screen
                IntPtr dtop = NativeMethods.Graphics.GetWindowDC(IntPtr.Zero);
                // These two device-caps queries set the bitmap's height and width, so the capture
                // matches the screen's size in pixels.
                int VertRes = NativeMethods.Graphics.GetDeviceCaps(dtop, 10);
                int HorzRes = NativeMethods.Graphics.GetDeviceCaps(dtop, 8);
                using (Bitmap b = new Bitmap(HorzRes, VertRes))
                {
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        // The bitmap's own HDC is the BitBlt target; releasing it before Save lets
                        // the copied pixels reach the bitmap that gets written.
                        IntPtr hdc = g.GetHdc();
                        NativeMethods.Graphics.BitBlt(hdc, 0, 0, HorzRes, VertRes, dtop, 0, 0, (int)NativeMethods.Graphics.Rop3.SRCCOPY);
                        g.ReleaseHdc(hdc);

                        b.Save(destinationFile, System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WarnFormat("Failed to save dekstop snapshot: {0}:{1}", ex.GetType(), ex.Message);
            }
        }

        public enum ImageScalingOptions
        {
            /// <summary>
            /// Stretch the source to exactly width × height, ignoring its aspect ratio.
            /// </summary>
            ExactSizeFill,
            /// <summary>
            /// Fit the source inside width × height keeping its aspect ratio, centred on a white
            /// canvas of the full requested size.
            /// </summary>
            ExactSizeMaintainingAspectRatio,
            /// <summary>
            /// Fit the same way, but return a bitmap only as large as the fitted image, with no
            /// margins.
            /// </summary>
            ClosestSizeMaintainingAspectRatio,
        }

        /// <summary>
        /// Encodes image in the given format into a new byte array; the memory stream is disposed
        /// only after ToArray has copied its contents.
        /// </summary>
        public static byte[] ImageToBytes(System.Drawing.Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);
                return ms.ToArray();
            }
        }

        public static Bitmap BytesToImage(byte[] bytes)
        {
            // The stream must stay open for the lifetime of the bitmap
            var ms = new MemoryStream(bytes, 0, bytes.Length, false, /*Publically viewable*/ true);
            {
                return new Bitmap(ms);
            }
        }

        /// <summary>
        /// Computes the perceived brightness of a colour.
        /// </summary>
        public static int PerceivedBrightness(System.Drawing.Color c)
        {
            // Weights the squared channels, takes the square root and truncates, giving 0 for
            // black and close to 255 for white. For example, pure red (255,0,0) gives sqrt(65025 ×
            // 0.241) ≈ 125, and pure green ≈ 211.
            return (int)Math.Sqrt(
               (c.R * c.R) * .241 +
               (c.G * c.G) * .691 +
               (c.B * c.B) * .068);
        }

        public static Color SelectForeColor(Color c)
        {
            // Threshold 130: pure green (≈211) gets black text, while pure red (≈125) and mid grey
            // 128 get white.
            if (PerceivedBrightness(c) > 130)
                return Color.Black;
            return Color.White;
            }

        /// <summary>
        /// Tries sizes in the order given and returns the first whose measured text is strictly
        /// narrower and shorter than bounds, so listing sizes largest first yields the biggest fit.
        /// If none fits, the last size is returned anyway; an empty sizes array makes that index -1
        /// and throws.
        /// </summary>
        public static int FindFontSize(string fontName, FontStyle fontStyle, string text,  Graphics gr, SizeF bounds, params int[] sizes)
        {
            foreach (int size in sizes)
            {
                using (Font f = new Font(fontName, size, fontStyle))  //Development at 96DPI Font will be scaled for 92DPI runtime
                {
                    SizeF textSize = gr.MeasureString(text, f);
                    if (textSize.Width < bounds.Width)
                    {
                        if (textSize.Height < bounds.Height)
                        {
                            return size;
                        }
                    }
                }

            }
            return sizes[sizes.Length - 1];

        }


        #region PNG

        public static class PNG
        {
            /// <summary>
            /// Writes colourBitmap to pngStream as a 1-bit, two-colour palette PNG. The order is
            /// the signature, IHDR, PLTE, a single IDAT holding the whole deflated image, and IEND,
            /// which is the order PNG readers require. bFlip is passed straight to the row packer.
            /// </summary>
            public static void CreateMonoPNG(Stream pngStream, Bitmap colourBitmap, bool bFlip)
            {
                using (var stream = CreateCompressedImage(colourBitmap, bFlip))
                {
                    pngStream.Write(
                        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0xD, 0xA, 0x1A, 0xA },
                        0, 8);

                    uint width = (uint)colourBitmap.Width;
                    uint height = (uint)colourBitmap.Height;

                    // IHDR holds width and height as 4-byte big-endian fields with their top two
                    // bytes fixed at zero, so sizes up to 65535 are carried. They are followed by
                    // bit depth 1, colour type 3 (palette), and zero compression, filter and
                    // interlace methods.
                    WriteChunk(pngStream, "IHDR",
                               0, 0, (byte)((width >> 8) & 0xFF), (byte)(width & 0xFF),
                               0, 0, (byte)((height >> 8) & 0xFF), (byte)(height & 0xFF),
                               0x01, 0x03, 0x00, 0x00, 0x00
                               );
                    // Palette entry 0 is black and entry 1 is white, so a set bit in the packed
                    // rows shows white.
                    WriteChunk(pngStream, "PLTE", 0x00, 0x00, 0x00, 0xFF, 0xFF, 0xFF);

                    WriteChunk(pngStream, "IDAT", stream);
                    WriteChunk(pngStream, "IEND");
                }
            }
        }

        /// <summary>
        /// Frames one PNG chunk: the data length as 4 bytes big-endian, the ASCII type, the data,
        /// then a big-endian CRC-32 over type and data but not over the length. With no data, as
        /// for IEND, the length is 0 and the CRC covers the type alone.
        /// </summary>
        private static void WriteChunk(Stream outStream, string hdr, params byte[] data)
        {
            byte[] tmp;
            Crc32 crc32 = new Crc32();

            tmp = new byte[4];
            tmp[0] = (byte)((data.Length >> 24) & 0xFF);
            tmp[1] = (byte)((data.Length >> 16) & 0xFF);
            tmp[2] = (byte)((data.Length >> 8) & 0xFF);
            tmp[3] = (byte)(data.Length & 0xFF);
            outStream.Write(tmp, 0, tmp.Length);

            tmp = Encoding.ASCII.GetBytes(hdr);
            outStream.Write(tmp, 0, tmp.Length);
            outStream.Write(data, 0, data.Length);

            // tmp still holds the type bytes at this point, so the CRC has to be updated before
            // tmp is reused for the CRC output.
            crc32.Update(tmp);
            crc32.Update(data);
            tmp = new byte[4];
            tmp[0] = (byte)((crc32.Value >> 24) & 0xFF);
            tmp[1] = (byte)((crc32.Value >> 16) & 0xFF);
            tmp[2] = (byte)((crc32.Value >> 8) & 0xFF);
            tmp[3] = (byte)(crc32.Value & 0xFF);
            outStream.Write(tmp, 0, tmp.Length);
        }

        /// <summary>
        /// Turns the whole stream into one chunk by reading Length bytes from its current position,
        /// so it expects inStream rewound to 0, as CreateCompressedImage leaves it.
        /// </summary>
        private static void WriteChunk(Stream outStream, string hdr, Stream inStream)
        {
            byte[] data = new byte[inStream.Length];
            inStream.Read(data, 0, (int)inStream.Length);
            WriteChunk(outStream, hdr, data);
        }

        /// <summary>
        /// Deflates the packed rows into a MemoryStream in the zlib format that PNG's IDAT needs.
        /// IsStreamOwner = false lets disposing the deflater finish the compressed data without
        /// closing tmpStream, which is then rewound for reading.
        /// </summary>
        private static Stream CreateCompressedImage(Bitmap colourBitmap, bool bFlip)
        {
            MemoryStream tmpStream = new MemoryStream();
            using (DeflaterOutputStream output = new DeflaterOutputStream(tmpStream) { IsStreamOwner = false })
                SaveMonoBitmap(colourBitmap, output, bFlip);
            tmpStream.Flush();
            tmpStream.Position = 0;
            return tmpStream;
        }

        /// <summary>
        /// Converts bmp into PNG scanlines of 1 bit per pixel: each row is a 0 filter byte followed
        /// by ceil(width/8) bytes. The first pixel goes in the high bit and unused low bits stay 0.
        /// A pixel becomes 1 (white in the palette) when the first of its two RGB555 bytes is
        /// nonzero. With bFlip, rows are written bottom to top and each row's pixels in reverse,
        /// which turns the image by 180 degrees.
        /// </summary>
        private static void SaveMonoBitmap(Bitmap bmp, Stream output, bool bFlip)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            // Locking as 16bpp RGB555 has GDI+ convert whatever format bmp has, giving two bytes
            // per pixel.
            BitmapData bitmapData = bmp.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format16bppRgb555);

            IntPtr memIntPtr = bitmapData.Scan0;
            int totalBytes = bitmapData.Stride * bmp.Height; // Number of bytes total
            // For width 10: (10 + 7) / 8 = 2 pixel bytes plus the leading filter byte, 3 in all.
            int stride = 1 + (((bmp.Width + 7) / 8)); // Stride is width of each line in bytes +1"
            int stride_Count = bmp.Height; // Total number of lines
            int total_OutBytes = stride_Count * stride; // Total displayable bytes ("just over 8x smaller"

            // Create output byte array for displayable data and fill with 0s
            byte[] outByteArr = new byte[total_OutBytes];

            // Create working byte array for output data.
            byte[,] byteTmpArr = new byte[stride_Count, stride];
            byte nullByte = (byte)0x00;

            // Create byte array from RGB_555 colour image
            byte[] totalBytesInArray = new byte[totalBytes];
            // Locked 16bpp rows are padded to a multiple of 4 bytes, so an odd width leaves 2
            // spare bytes per row, skipped after each row; for example, width 5 uses 10 bytes of a
            // 12-byte row.
            int pad = ((bmp.Width & 0x01) != 0) ? 2 : 0;

            // Copy image into byte array
            Marshal.Copy(memIntPtr, totalBytesInArray, 0, totalBytes);

            // outL is the output row being filled and outF its step, so flipped output fills from
            // the last row upward.
            int outL = bFlip ? stride_Count - 1 : 0;
            int outF = bFlip ? -1 : 1;

            int inBytePos = 0;
            for (int arrPos = 0; arrPos < stride_Count; arrPos++)
            {
                // Column 0 is the PNG filter-type byte; 0 stores the row unfiltered.
                byteTmpArr[outL, 0] = 0;

                // oP walks the output bytes left to right, or right to left when flipped.
                int oP = (bFlip) ? stride - 1 : 1;
                int oF = (bFlip) ? -1 : 1;
                // width is the number of pixels the first packed byte takes. Unflipped it is 8,
                // and zero bits shift in after the row's last pixel. Flipped, the first byte goes
                // to the row's end and takes width mod 8 pixels (8 when divisible). For width 10
                // that is 1 + 17 % 8 = 2, so pixels 0 and 1 land at 0x40 and 0x80 of byte 2, and
                // pixels 2 to 9 fill byte 1.
                int width = (bFlip) ? 1 + ((bmp.Width + 7) % 0x08) : 0x08;
                int strideArrayPos = 1;
                int remainingWidth = bmp.Width;
                while (strideArrayPos < stride) // Steps through each line by stride
                {
                    uint encodedByte = 0x00;

                    // For each bit
                    for (int j = 8 - width; j < 8; j++)
                    {
                        // Unflipped, bits enter at 0x01 and move up, so the row's first pixel ends
                        // in the high bit; flipped, they enter at 0x80 and move down, so later
                        // pixels sit higher.
                        encodedByte = (bFlip) ? (uint)(encodedByte >> 1) : (uint)(encodedByte << 1);
                        if (remainingWidth-- > 0)
                        // Ensures only full byte used if 8 bits/pixels left - otherwise device would display partial byte on the right side.
                        {
                            if (totalBytesInArray[inBytePos] != nullByte) encodedByte = (uint)(encodedByte | (bFlip ? 0x80 : 0x01));
                            inBytePos += 2; // Two bytes per pixel in 16 bpp
                        }
                    }
                    byteTmpArr[outL, oP] = (byte)encodedByte;
                    strideArrayPos++;
                    oP = oP + oF;
                    // Every byte after the first takes a full 8 pixels.
                    width = 0x08;
                }
                inBytePos = inBytePos + pad;
                outL = outL + outF;
            }

            // Output allowable bytes to displayable byte array
            int outCount = 0;
            // Flattens the row-major 2D array into the linear scanline buffer.
            for (int i = 0; i <= byteTmpArr.GetUpperBound(0); i++)
                for (int j = 0; j <= byteTmpArr.GetUpperBound(1); j++)
                    outByteArr[outCount++] = byteTmpArr[i, j];

            output.Write(outByteArr, 0, outByteArr.Length);
            bmp.UnlockBits(bitmapData);
        }
        #endregion

        /// <summary>
        /// Draws the whole of src into a new bitmap of pixel format fmt over a white background,
        /// sized and placed according to options. Example: src 200×100 into 100×100 has aspect 2
        /// &gt; 1, so the fitted area is 100×50. ExactSizeMaintainingAspectRatio centres it at Y =
        /// 25 on a 100×100 canvas, ClosestSizeMaintainingAspectRatio returns a 100×50 bitmap, and
        /// ExactSizeFill stretches it to 100×100.
        /// </summary>
        public static Bitmap ScaleBitmap(int width, int height, Bitmap src, ImageScalingOptions options, PixelFormat fmt)
        {
            Rectangle sourceArea = new Rectangle();
            Rectangle destinationArea = new Rectangle();

            sourceArea.Width = src.Width;
            sourceArea.Height = src.Height;
            switch (options)
            {
                case ImageScalingOptions.ExactSizeMaintainingAspectRatio:
                case ImageScalingOptions.ClosestSizeMaintainingAspectRatio:

                    float aspectRatio = (float) src.Width / src.Height;
                    float dspAspectRatio = (float) width / height;
                    
                    // When the source is relatively wider than the target, it fits to width and is
                    // centred vertically; otherwise it fits to height and is centred horizontally.
                    // Sizes are truncated to whole pixels.
                    if (aspectRatio > dspAspectRatio)
                    {
                        destinationArea.Width = width;
                        destinationArea.Height = (int)(width / aspectRatio);
                        destinationArea.X = 0;
                        destinationArea.Y = (height - destinationArea.Height) / 2;
                    }
                    else
                    {
                        destinationArea.Height = height;
                        destinationArea.Width = (int)(height * aspectRatio);
                        destinationArea.X = (width - destinationArea.Width) / 2;
                        destinationArea.Y = 0;
                    }

                    // The Closest mode's bitmap is exactly the fitted size, so the centring
                    // offsets are dropped.
                    if (options == ImageScalingOptions.ClosestSizeMaintainingAspectRatio)
                    {
                        destinationArea.X = 0;
                        destinationArea.Y = 0;
                    }
                    break;

                case ImageScalingOptions.ExactSizeFill:
                    destinationArea.Height = height;
                    destinationArea.Width = width;
                    destinationArea.X = 0;
                    destinationArea.Y = 0;
                    break;
            }

            Bitmap target = null;
            switch (options)
            {
                case ImageScalingOptions.ClosestSizeMaintainingAspectRatio:
                    target = new Bitmap(destinationArea.Width, destinationArea.Height, fmt);
                    break;

                case ImageScalingOptions.ExactSizeFill:
                case ImageScalingOptions.ExactSizeMaintainingAspectRatio:
                    target = new Bitmap(width, height, fmt);
                    break;
            }

            using (Graphics g = Graphics.FromImage(target))
            {
                RectangleF rect = new RectangleF(0, 0, target.Width, target.Height);
                // Pixels the drawn image doesn't cover, such as letterbox margins, stay white.
                Brush backgroundBrush = new SolidBrush(Color.White);
                g.FillRectangle(backgroundBrush, rect);
                backgroundBrush.Dispose();

                g.DrawImage(src, destinationArea, sourceArea, GraphicsUnit.Pixel);
            }

            return target;
        }

        /// <summary>
        /// Returns a copy of src with four borderWidth-wide strips of colour c painted inside its
        /// edges, so the image is covered, not enlarged; src itself is not changed.
        /// </summary>
        public static Bitmap DrawBorderAroundImage(Bitmap src, int borderWidth, Color c)
        {
            Bitmap bmp = new Bitmap(src);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Brush border = new SolidBrush(c);
                Rectangle r;

                //top
                r = new Rectangle();
                r.Location = new Point(0, 0);
                r.Size = new Size(src.Width, borderWidth);
                g.FillRectangle(border, r);
                //left
                r.Size = new Size(borderWidth, src.Height);
                g.FillRectangle(border, r);
                //right
                r.Location = new Point(src.Width - borderWidth , 0);
                r.Size = new Size(borderWidth, src.Height);
                g.FillRectangle(border, r);
                //bottom
                r.Location = new Point(0, src.Height - borderWidth);
                r.Size = new Size(src.Width, borderWidth);
                g.FillRectangle(border, r);

                border.Dispose();
            }
            return bmp;
        }

        /// <summary>
        /// Copies originalBitmap into rotatedBitmap turned clockwise by 90, 180 or 270 degrees; any
        /// other angle copies nothing. rotatedBitmap must already exist, with width and height
        /// swapped for 90 and 270 or equal for 180, since indexes come from its size and are
        /// written through raw pointers. Both are locked as 32bpp, where each row is exactly width
        /// ints, which is why plain row × width indexing works.
        /// </summary>
        public unsafe static void RotateImage(int rotationAngle, Bitmap originalBitmap, Bitmap rotatedBitmap)
        {
            int rotBitmap_Width = rotatedBitmap.Width;
            int rotBitmap_Height = rotatedBitmap.Height;

            int oriBitmap_Width = originalBitmap.Width;
            int oriBitmap_Height = originalBitmap.Height;

            int maxRotIndex_Width = rotBitmap_Width - 1;
            int maxRotIndex_Height = rotBitmap_Height - 1;

            BitmapData originalBmpData = originalBitmap.LockBits(new Rectangle(0, 0, oriBitmap_Width, oriBitmap_Height),
                                                       ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
            BitmapData rotateBmpData = rotatedBitmap.LockBits(new Rectangle(0, 0, rotatedBitmap.Width, rotatedBitmap.Height),
                                                       ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);

            int* originalPtr = (int*)originalBmpData.Scan0.ToPointer();
            int* rotatePtr = (int*)rotateBmpData.Scan0.ToPointer();

            switch (rotationAngle)
            {
                case 90:
                    for (int originalRow = 0; originalRow < oriBitmap_Height; ++originalRow)
                    {
                        // 90°: original row r becomes rotated column maxW − r, and column c
                        // becomes row c. For example, with a 4×2 original into a 2×4 target, pixel
                        // (row 0, col 0) lands at row 0, col 1, the top-right.
                        int rotCol = maxRotIndex_Width - originalRow;

                        for (int originalCol = 0; originalCol < oriBitmap_Width; ++originalCol)
                        {
                            int originalIndex = originalCol + (originalRow * oriBitmap_Width);

                            int rotRow = originalCol;

                            int rotIndex = rotCol + (rotRow * rotBitmap_Width);

                            rotatePtr[rotIndex] = originalPtr[originalIndex];
                        }
                    }   
                    break;
                case 180:
                    for (int originalRow = 0; originalRow < oriBitmap_Height; ++originalRow)
                    {
                        // 180°: row and column both mirror, so (r, c) goes to (maxH − r, maxW −
                        // c).
                        int rotRow = (maxRotIndex_Height - originalRow) * rotBitmap_Width;

                        for (int originalCol = 0; originalCol < oriBitmap_Width; ++originalCol)
                        {
                            int originalIndex = originalCol + (originalRow * oriBitmap_Width);

                            int rotCol = maxRotIndex_Width - originalCol;

                            int rotIndex = rotCol + rotRow;

                            rotatePtr[rotIndex] = originalPtr[originalIndex];
                        }
                    }   
                    break;
                case 270:
                    for (int originalRow = 0; originalRow < oriBitmap_Height; ++originalRow)
                    {
                        // 270°: (r, c) goes to row maxH − c, column r, so the original top-left
                        // lands bottom-left.
                        int rotCol = originalRow;

                        for (int originalCol = 0; originalCol < oriBitmap_Width; ++originalCol)
                        {
                            int originalIndex = originalCol + (originalRow * oriBitmap_Width);

                            int rotRow = maxRotIndex_Height - originalCol;
                            int rotIndex = rotCol + (rotRow * rotBitmap_Width);

                            rotatePtr[rotIndex] = originalPtr[originalIndex];
                        }
                    }   
                    break;
            }

            originalBitmap.UnlockBits(originalBmpData);
            rotatedBitmap.UnlockBits(rotateBmpData);
        }

        /// <summary>
        /// Makes a 32bpp two-colour copy of source. After source is drawn in, each pixel whose
        /// 32-bit value is exactly 0 becomes foreColour and every other pixel becomes backColor;
        /// source itself is not modified.
        /// </summary>
        public static Bitmap RecolourBitmap(Bitmap source, Color foreColour, Color backColor)
        {
            Bitmap returnValue = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppRgb);
            int replacementColor = foreColour.ToArgb();
            int newBackgroundColor = backColor.ToArgb();

            using (Graphics make = Graphics.FromImage(returnValue))
            {
                make.DrawImage(source, 0, 0);
            }

            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            BitmapData bmpData = returnValue.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);

            int startOfRow = 0;
            for (int height = 0; height < bmpData.Height; height++)
            {
                // Steps 4 bytes per pixel; in 32bpp a row's stride equals width × 4, so this
                // visits every pixel once.
                for (int stride = 0; stride < bmpData.Stride; stride += 4)
                {
                    int pixel = Marshal.ReadInt32(bmpData.Scan0, stride + startOfRow);
                    pixel = (pixel == 0) ? replacementColor : newBackgroundColor;
                    Marshal.WriteInt32(bmpData.Scan0, stride + startOfRow, pixel);
                }
                startOfRow += bmpData.Stride;
            }

            returnValue.UnlockBits(bmpData);

            return returnValue;
            }

        }
}
