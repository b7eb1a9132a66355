/*
 * Defines the kinds of image group and a contract for saving captured images as a group with a
 * format, site and text.
 */
using System.Collections.Generic;
using Evvinia.CEApp.Forms.ImageCapture;

namespace BraneRio
{
    public enum ImageGroupType
    {
        Photo = 0,
        Signature = 1,
        /// <summary>
        /// Primary is an alias with value 0, so it is equal to Photo and cannot be told apart from
        /// it once stored.
        /// </summary>
        Primary = Photo,
        None = 2,
        ScreenshotPhoto = 3
    }

    public interface IImageGroup
    {
        void SaveImages(IEnumerable<CapturedImage> images, bool syncImmediately, ImageGroupType groupType, string format, string siteID, string associatedText);
    }
}
