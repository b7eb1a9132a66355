using System.Collections.Generic;
using Evvinia.CEApp.Forms.ImageCapture;

namespace BraneRio
{
    public enum ImageGroupType
    {
        Photo = 0,
        Signature = 1
    }

    public interface IImageGroup
    {
        void SaveImages(IEnumerable<CapturedImage> images, bool syncImmediately, ImageGroupType groupType, string format, string siteID, string associatedText);
    }
}
