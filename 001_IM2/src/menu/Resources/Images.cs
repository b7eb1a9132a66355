using System.Drawing;

namespace Evvinia.Resources
{
    /// <summary>
    /// The images of the shortcut panel's buttons.
    /// </summary>
    public static class ShortcutImages
    {
        public static readonly ImageResourceCache BackShortcut = new ImageResourceCache("BackShortcut", Manager.Source, new Size(44, 73));
        public static readonly ImageResourceCache ScanShortcut = new ImageResourceCache("ScanShortcut", Manager.Source, new Size(132, 73));
    }

    public static class MiscellaneousImages
    {
        public static readonly ImageResourceCache ImageCaptureBlankThumbnail = new ImageResourceCache("ImageCaptureBlankThumbnail", Manager.Source, new Size(64, 48));
    }

    /// <summary>
    /// Task list images (named by the task list templates).
    /// </summary>
    public static class Images
    {
    }
}
