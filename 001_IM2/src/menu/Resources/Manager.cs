using System;
using System.Collections.Generic;
using System.Drawing;

namespace Evvinia.Resources
{
    /// <summary>
    /// The image sources of the application by name (the core's own, and those an application adds), and the
    /// scaling of image sizes to the screen.
    /// </summary>
    public static class Manager
    {
        private static readonly ResourceSource source = new ResourceSource("Evvinia");
        private static readonly Dictionary<string, ResourceSource> sources = new Dictionary<string, ResourceSource>(StringComparer.OrdinalIgnoreCase);
        private static Converter<int, int> scale = size => size;

        /// <summary>
        /// The core's own images.
        /// </summary>
        public static ResourceSource Source
        {
            get { return source; }
        }

        public static void AddSource(string name, ResourceSource resourceSource)
        {
            lock (sources)
            {
                sources[name] = resourceSource;
            }
        }

        /// <summary>
        /// The source registered under the name; the core's own when the name is empty or unknown.
        /// </summary>
        public static ResourceSource LookupSource(string name)
        {
            if (string.IsNullOrEmpty(name))
                return source;
            lock (sources)
            {
                ResourceSource found;
                return sources.TryGetValue(name, out found) ? found : source;
            }
        }

        /// <summary>
        /// Sets how a design size (in pixels of the standard screen) becomes a size on this screen.
        /// </summary>
        public static void Scale(Converter<int, int> scaler)
        {
            scale = scaler ?? (size => size);
        }

        internal static Size Scaled(Size designSize)
        {
            return new Size(Math.Max(1, scale(designSize.Width)), Math.Max(1, scale(designSize.Height)));
        }
    }
}
