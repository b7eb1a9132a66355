namespace Evvinia.CEApp.Xml.Control
{
    /// <summary>
    /// A link out of a capture screen.
    /// </summary>
    public class NavigationLink
    {
        /// <summary>
        /// Where the link leads; the value is the screen's result index (ImageCaptureForm: 0 back, 1 images taken,
        /// 2 skipped without images, 3 end-of-capture images).
        /// </summary>
        public static class NavigationType
        {
            public const int BACK = 0;
            public const int NEXT = 1;
            public const int SKIP = 2;
            public const int URL = 3;
        }
    }
}
