/*
 * Hands out images and icons by name and size, each fully transparent. Each is made on the first
 * request and kept in a per-instance dictionary under a "name|WxH" key, so one name at two sizes
 * gives two objects, and a repeated name-size pair returns the stored object. Bitmaps are drawn
 * directly. Icons are built by writing a minimal single-image .ico file into memory and loading it
 * through Icon. Each dictionary has its own lock, so bitmap and icon requests do not block each
 * other.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Evvinia.Resources
{
    /// <summary>
    /// A named set of the application's images and icons. The art itself is not shipped: each image is a blank
    /// (transparent) placeholder of the size asked for, made once per name and size and kept.
    /// </summary>
    public class ResourceSource
    {
        private readonly Dictionary<string, Bitmap> bitmaps = new Dictionary<string, Bitmap>();
        private readonly Dictionary<string, Icon> icons = new Dictionary<string, Icon>();

        public ResourceSource(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        private static string Key(string name, Size size)
        {
            // Example: "About" at 64x58 gives "About|64x58".
            return string.Format("{0}|{1}x{2}", name, size.Width, size.Height);
        }

        public Bitmap GetBitmap(string name, Size size)
        {
            lock (bitmaps)
            {
                string key = Key(name, size);
                Bitmap bitmap;
                if (!bitmaps.TryGetValue(key, out bitmap))
                {
                    // 32bpp ARGB provides an alpha channel, and Clear with Transparent then gives
                    // every pixel zero alpha.
                    bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.Transparent);
                    }
                    bitmaps[key] = bitmap;
                }
                return bitmap;
            }
        }

        public Icon GetIcon(string name, Size size)
        {
            lock (icons)
            {
                string key = Key(name, size);
                Icon icon;
                if (!icons.TryGetValue(key, out icon))
                {
                    // The icon bytes are built afresh for each new name-size pair and are not
                    // shared between keys.
                    using (var stream = new MemoryStream(BlankIconFile(size.Width, size.Height)))
                    {
                        icon = new Icon(stream);
                    }
                    icons[key] = icon;
                }
                return icon;
            }
        }

        /// <summary>
        /// A .ico file holding one fully transparent 32-bit image.
        /// </summary>
        private static byte[] BlankIconFile(int width, int height)
        {
            // Each mask row holds one bit per pixel, rounded up to a whole 32-bit word. Example
            // for 16x16: maskStride (16+31)/32*4 = 4, pixelBytes 16*16*4 = 1024, maskBytes 4*16 =
            // 64, imageBytes 40+1024+64 = 1128.
            int maskStride = ((width + 31) / 32) * 4;
            int pixelBytes = width * height * 4;
            int maskBytes = maskStride * height;
            int imageBytes = 40 + pixelBytes + maskBytes;

            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // ICONDIR
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                // ICONDIRENTRY
                writer.Write((byte)(width >= 256 ? 0 : width));
                writer.Write((byte)(height >= 256 ? 0 : height));
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(imageBytes);
                // The image data starts after the 6-byte header and the single 16-byte entry, at
                // offset 22.
                writer.Write(6 + 16);
                // BITMAPINFOHEADER (height counts the image and its mask)
                writer.Write(40);
                writer.Write(width);
                writer.Write(height * 2);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(0);
                // The colour and mask bytes without the header, 1088 in the 16x16 example.
                writer.Write(pixelBytes + maskBytes);
                writer.Write(0);
                writer.Write(0);
                writer.Write(0);
                writer.Write(0);
                // colour (all transparent) then the mask (all set: transparent)
                writer.Write(new byte[pixelBytes]);
                byte[] mask = new byte[maskBytes];
                for (int i = 0; i < mask.Length; i++)
                    mask[i] = 0xFF;
                writer.Write(mask);
                // Flush pushes everything the writer holds into the stream before ToArray copies
                // it out.
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
