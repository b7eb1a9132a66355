/*
 * Supplies the footer icon strip's icons as IconResourceCache objects with a 16x16 design size.
 * They are shared per name through a lazily created dictionary guarded by a lock, so asking for a
 * name twice yields the same cache object.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Evvinia.Resources
{
    /// <summary>
    /// The icons of the footer panel's icon strip.
    /// </summary>
    public static class FooterPanelIcons
    {
        public static class NormalSize
        {
            private static readonly Size IconSize = new Size(16, 16);
            private static readonly object sync = new object();
            /// <summary>
            /// Created inside Get rather than here, so the null check there works wherever this
            /// field sits relative to the fields that call Get.
            /// </summary>
            private static Dictionary<string, IconResourceCache> icons;

            /// <summary>
            /// Each of these runs Get during static initialisation, so these fields and any later
            /// Get call with the same name share one object.
            /// </summary>
            public static readonly IconResourceCache Barcode = Get("Barcode");
            public static readonly IconResourceCache Blank = Get("Blank");
            public static readonly IconResourceCache GPSBad = Get("GPSBad");
            public static readonly IconResourceCache GPSBest = Get("GPSBest");
            public static readonly IconResourceCache GPSGood = Get("GPSGood");
            public static readonly IconResourceCache GPSMid = Get("GPSMid");
            public static readonly IconResourceCache GPSNone = Get("GPSNone");
            public static readonly IconResourceCache GPSPoor = Get("GPSPoor");
            public static readonly IconResourceCache SyncStatus_Active = Get("SyncStatus_Active");
            public static readonly IconResourceCache SyncStatus_XX = Get("SyncStatus_XX");

            /// <summary>
            /// The icon of the given name (one object per name).
            /// </summary>
            public static IconResourceCache Get(string resourceName)
            {
                // The lock covers both the lazy creation and the lookup-then-insert, so two
                // threads asking for a new name get the same object.
                lock (sync)
                {
                    if (icons == null)
                        icons = new Dictionary<string, IconResourceCache>();
                    IconResourceCache icon;
                    if (!icons.TryGetValue(resourceName, out icon))
                    {
                        icon = new IconResourceCache(resourceName, Manager.Source, IconSize);
                        icons[resourceName] = icon;
                    }
                    return icon;
                }
            }
        }
    }
}
