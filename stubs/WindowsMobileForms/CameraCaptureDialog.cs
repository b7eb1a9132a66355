// Stand-in for Microsoft.WindowsMobile.Forms: the camera dialog of the handheld (CameraCaptureDialog). This machine has
// no camera: a still is taken at once, without a viewfinder, as a blank frame of the camera's size with the time it was
// taken on it, and saved as a JPEG file in the dialog's initial folder, as the device's camera does.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

[assembly: AssemblyVersion("1.0.0.0")]

namespace Microsoft.WindowsMobile.Forms
{
    public enum CameraCaptureMode
    {
        Still,
        VideoOnly,
        VideoWithAudio
    }

    public enum CameraCaptureStillQuality
    {
        Default,
        Low,
        Normal,
        High
    }

    public class CameraCaptureDialog : IDisposable
    {
        /// <summary>The size of the camera's stills.</summary>
        private static readonly Size StillSize = new Size(640, 480);

        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        /// <summary>The file of the still taken; empty until one is.</summary>
        public string FileName { get; private set; }

        public CameraCaptureMode Mode { get; set; }

        public CameraCaptureStillQuality StillQuality { get; set; }

        /// <summary>Takes a still (the only mode here) into InitialDirectory and gives its file in FileName.</summary>
        public DialogResult ShowDialog()
        {
            if (Mode != CameraCaptureMode.Still)
                throw new NotSupportedException("The camera takes stills only");
            DateTime taken = DateTime.Now;
            string folder = string.IsNullOrEmpty(InitialDirectory) ? Directory.GetCurrentDirectory() : InitialDirectory;
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "IMG_" + taken.ToString("yyyyMMdd_HHmmssfff") + ".jpg");
            using (var still = new Bitmap(StillSize.Width, StillSize.Height))
            {
                using (Graphics g = Graphics.FromImage(still))
                using (var font = new Font(FontFamily.GenericSansSerif, 20))
                {
                    g.Clear(Color.DimGray);
                    g.DrawString(taken.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.White, 10, 10);
                }
                still.Save(file, ImageFormat.Jpeg);
            }
            FileName = file;
            return DialogResult.OK;
        }

        public void Dispose()
        {
        }
    }
}
