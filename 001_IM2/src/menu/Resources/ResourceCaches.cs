using System.Drawing;

namespace Evvinia.Resources
{
    /// <summary>
    /// A named image of a source; the bitmap is made on first use and kept.
    /// </summary>
    public class ImageResourceCache
    {
        /// <summary>
        /// The design size of a menu icon (the image size of the menu list).
        /// </summary>
        internal static readonly Size MenuIconSize = new Size(64, 58);

        private readonly Size designSize;
        private Bitmap bitmap;

        public ImageResourceCache(string name, ResourceSource source)
            : this(name, source, MenuIconSize)
        {
        }

        public ImageResourceCache(string name, ResourceSource source, Size designSize)
        {
            Name = name ?? string.Empty;
            Source = source ?? Manager.Source;
            this.designSize = designSize;
        }

        public string Name { get; private set; }

        public ResourceSource Source { get; private set; }

        public static implicit operator Bitmap(ImageResourceCache cache)
        {
            if (cache == null)
                return null;
            if (cache.bitmap == null)
                cache.bitmap = cache.Source.GetBitmap(cache.Name, Manager.Scaled(cache.designSize));
            return cache.bitmap;
        }
    }

    /// <summary>
    /// A named icon of a source; the icon is made on first use and kept.
    /// </summary>
    public class IconResourceCache
    {
        private readonly Size designSize;
        private Icon icon;

        public IconResourceCache(string name, ResourceSource source, Size designSize)
        {
            Name = name ?? string.Empty;
            Source = source ?? Manager.Source;
            this.designSize = designSize;
        }

        public string Name { get; private set; }

        public ResourceSource Source { get; private set; }

        public static explicit operator Icon(IconResourceCache cache)
        {
            if (cache == null)
                return null;
            if (cache.icon == null)
                cache.icon = cache.Source.GetIcon(cache.Name, Manager.Scaled(cache.designSize));
            return cache.icon;
        }
    }
}
