/*
 * Holds one picture as JPEG bytes with its original size, a fixed-size thumbnail and a
 * gold-bordered pressed variant, all built once at construction. A full-size preview is decoded on
 * demand from the stored bytes through the OS imaging factory. GeneratePreview must run before
 * PreviewImage is read, and DisposePreview drops it again. Dispose releases both thumbnails and
 * runs only once.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Evvinia.Controls;
using Evvinia.Utils;

namespace Evvinia.DeviceFactory.Interfaces
{ 
    public class Photo : IDisposable
    {
        const int BorderWidth = 2;
        /// <summary>
        /// Square thumbnail whose side is 39 passed through Scale.Width; the pressed variant adds a
        /// BorderWidth border around it.
        /// </summary>
        static readonly Rectangle ThumbnailRect = new Rectangle(0, 0, Scale.Width(39), Scale.Width(39));
        // Created on first use: the screens read PreviewRectangle without the OS imaging factory.
        static IImagingFactory imagingFactory;
        static IImagingFactory ImagingFactory { get { return imagingFactory ?? (imagingFactory = (IImagingFactory)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E")))); } }

        public static Rectangle PreviewRectangle { get; private set; }
        public byte[] ImageBytes { get; private set; }
        public int Height { get; private set; }
        public int Width { get; private set; }

        public Bitmap Thumbnail { get; private set; }
        public Bitmap ThumbnailPressed { get; private set; }
        public IImage PreviewImage { get; private set; }
        
        private bool disposed = false;
        
        static Photo()
        {
            PreviewRectangle = new Rectangle(0, 0, Scale.Width(228), Scale.Height(172));
        }

        /// <summary>
        /// Both constructors share this method. The Photo keeps no reference to bmp itself, which
        /// lets the file constructor dispose it as soon as this returns.
        /// </summary>
        private void Initialise(Bitmap bmp, PixelFormat pixelFormat)
        {
            ImageBytes = Utils.Image.ImageToBytes(bmp, ImageFormat.Jpeg);
            
            Height = bmp.Height;
            Width = bmp.Width;

            Thumbnail = Utils.Image.ScaleBitmap(ThumbnailRect.Width, ThumbnailRect.Height, bmp, Utils.Image.ImageScalingOptions.ExactSizeMaintainingAspectRatio, pixelFormat);
            // This is built from the scaled thumbnail, so it has to come after the line above.
            ThumbnailPressed = Utils.Image.DrawBorderAroundImage(Thumbnail, BorderWidth, Color.Gold);
        }
        
        public Photo(Bitmap bmp, PixelFormat pixelFormat)
        {
            Initialise(bmp, pixelFormat); 
        }

        public Photo(string fileSource)
        {
            using (Bitmap bmp = new Bitmap(fileSource))
            {
                // Images loaded from a file are thumbnailed at 24-bit RGB.
                Initialise(bmp, PixelFormat.Format24bppRgb);
            }
        }
        
        public void GeneratePreview()
        {
            IImage image;
            // Each call decodes a new image from the JPEG bytes and replaces any earlier
            // PreviewImage reference.
            ImagingFactory.CreateImageFromBuffer(ImageBytes, (uint)ImageBytes.Length, BufferDisposalFlag.BufferDisposalFlagNone, out image);
            PreviewImage = image;            
        }
             
        public void DisposePreview()
        {
            // This only drops the reference and makes no release call on the image.
            PreviewImage = null;
        }

        public void Dispose()
        {
            Dispose(true);
        }
       
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag turns a second Dispose call into a no-op; ImageBytes is kept.
                if (!disposed)
                {
                    disposed = true;

                    if (Thumbnail != null)
                    {
                        Thumbnail.Dispose();
                    }
                    if (ThumbnailPressed != null)
                    {
                        ThumbnailPressed.Dispose();
                    }
                    Thumbnail = ThumbnailPressed = null;
                    PreviewImage = null;
                }
            }
        }
    }
}
