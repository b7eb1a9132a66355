/*
 * Holds one captured image's bytes together with its format and pixel size, all fixed at
 * construction, and renders the size as a small XML attribute element.
 */
namespace Evvinia.CEApp.Forms.ImageCapture
{
  using System.Web.Services;
  using Evvinia.CEApp;
  using Evvinia.CEApp.DataSources;
  using Evvinia.CEApp.Processes;
  using Evvinia.Controls;
  using Evvinia.Utils;
  using System.Drawing.Imaging;

  public class CapturedImage {
    private ImageFormat _ImageFormat;
    public ImageFormat ImageFormat {
      get { return _ImageFormat; }
      private set { _ImageFormat = value; }
    }

    private int _ImageHeight;
    public int ImageHeight {
      get { return _ImageHeight; }
      private set { _ImageHeight = value; }
    }

    private int _ImageWidth;
    public int ImageWidth {
      get { return _ImageWidth; }
      private set { _ImageWidth = value; }
    }

    private byte[] _ImageBuffer;
    public byte[] ImageBuffer {
      get { return _ImageBuffer; }
      private set { _ImageBuffer = value; }
    }

    /// <summary>
    /// Height comes before width in the argument list, so callers must pass them in that order.
    /// </summary>
    public CapturedImage(byte[] i, ImageFormat format, int height, int width) {
      ImageBuffer = i;
      ImageFormat = format;
      ImageHeight = height;
      ImageWidth = width;
    }


    /// <summary>
    /// For example, height 480 and width 640 give &lt;imageattributes height='480' width='640'
    /// /&gt;.
    /// </summary>
    public string GetImageAttributes() {
      return string.Format(@"<imageattributes height='{0}' width='{1}' />", ImageHeight, ImageWidth);
    }
  }
}
