/*
 * Declares the core menu icons as static ImageResourceCache fields, each naming an image of
 * Manager.Source. Creating a field draws nothing. The bitmap is fetched only when the field is
 * first converted to Bitmap, at its design size scaled by Manager's current scaler, and is then
 * kept. The nested Overlay class holds a smaller image at its own design size.
 */
using System.Drawing;

namespace Evvinia.Resources
{
    /// <summary>
    /// The core's menu icons.
    /// </summary>
    public static class MenuIcons
    {
        /// <summary>
        /// The two-argument constructor gives every field in this class the menu icon design size
        /// of 64x58. The name string, together with the scaled size, forms the key under which the
        /// source caches the bitmap, so each distinct name yields its own image.
        /// </summary>
        public static readonly ImageResourceCache About = new ImageResourceCache("About", Manager.Source);
        public static readonly ImageResourceCache AdvancedSettings = new ImageResourceCache("AdvancedSettings", Manager.Source);
        /// <summary>
        /// This shares its name with FooterPanelIcons.NormalSize.Blank, but the two never collide
        /// in the source: bitmaps and icons use separate caches, and the sizes differ.
        /// </summary>
        public static readonly ImageResourceCache Blank = new ImageResourceCache("Blank", Manager.Source);
        public static readonly ImageResourceCache Bluetooth = new ImageResourceCache("Bluetooth", Manager.Source);
        public static readonly ImageResourceCache BreakEnd = new ImageResourceCache("BreakEnd", Manager.Source);
        public static readonly ImageResourceCache BreakStart = new ImageResourceCache("BreakStart", Manager.Source);
        public static readonly ImageResourceCache ChangeDepot = new ImageResourceCache("ChangeDepot", Manager.Source);
        public static readonly ImageResourceCache ConfirmLocation = new ImageResourceCache("ConfirmLocation", Manager.Source);
        public static readonly ImageResourceCache Connectivity = new ImageResourceCache("Connectivity", Manager.Source);
        public static readonly ImageResourceCache DailyActivities = new ImageResourceCache("DailyActivities", Manager.Source);
        public static readonly ImageResourceCache DataMaintenance = new ImageResourceCache("DataMaintenance", Manager.Source);
        public static readonly ImageResourceCache DayEnd = new ImageResourceCache("DayEnd", Manager.Source);
        public static readonly ImageResourceCache DayStart = new ImageResourceCache("DayStart", Manager.Source);
        public static readonly ImageResourceCache DeviceSettings = new ImageResourceCache("DeviceSettings", Manager.Source);
        public static readonly ImageResourceCache Disclaimer = new ImageResourceCache("Disclaimer", Manager.Source);
        public static readonly ImageResourceCache Exit = new ImageResourceCache("Exit", Manager.Source);
        public static readonly ImageResourceCache FactoryReset = new ImageResourceCache("FactoryReset", Manager.Source);
        public static readonly ImageResourceCache Handsfree = new ImageResourceCache("Handsfree", Manager.Source);
        public static readonly ImageResourceCache Logoff = new ImageResourceCache("Logoff", Manager.Source);
        public static readonly ImageResourceCache Logon = new ImageResourceCache("Logon", Manager.Source);
        public static readonly ImageResourceCache Messaging = new ImageResourceCache("Messaging", Manager.Source);
        /// <summary>
        /// A separate name from Messaging, so it gets its own cached bitmap rather than a variant
        /// of that one.
        /// </summary>
        public static readonly ImageResourceCache MessagingAlert = new ImageResourceCache("MessagingAlert", Manager.Source);
        public static readonly ImageResourceCache OtherFunctions = new ImageResourceCache("OtherFunctions", Manager.Source);
        public static readonly ImageResourceCache POAEnd = new ImageResourceCache("POAEnd", Manager.Source);
        public static readonly ImageResourceCache POAStart = new ImageResourceCache("POAStart", Manager.Source);
        public static readonly ImageResourceCache Phone = new ImageResourceCache("Phone", Manager.Source);
        public static readonly ImageResourceCache Printer = new ImageResourceCache("Printer", Manager.Source);
        public static readonly ImageResourceCache Reboot = new ImageResourceCache("Reboot", Manager.Source);
        public static readonly ImageResourceCache SatNav = new ImageResourceCache("SatNav", Manager.Source);
        public static readonly ImageResourceCache ScreenLock = new ImageResourceCache("ScreenLock", Manager.Source);
        public static readonly ImageResourceCache SetClock = new ImageResourceCache("SetClock", Manager.Source);
        public static readonly ImageResourceCache Settings = new ImageResourceCache("Settings", Manager.Source);
        /// <summary>
        /// The source is chosen when the field is created, so every icon in this class comes from
        /// the core's own source, not from one added through Manager.AddSource.
        /// </summary>
        public static readonly ImageResourceCache Synchronisation = new ImageResourceCache("Synchronisation", Manager.Source);
        public static readonly ImageResourceCache SystemSettings = new ImageResourceCache("SystemSettings", Manager.Source);
        public static readonly ImageResourceCache Telnet = new ImageResourceCache("Telnet", Manager.Source);
        /// <summary>
        /// The cached bitmap is made at the scale in force on first use. A later call to
        /// Manager.Scale leaves icons that were already used at their old size.
        /// </summary>
        public static readonly ImageResourceCache Upgrade = new ImageResourceCache("Upgrade", Manager.Source);

        /// <summary>
        /// Images drawn over a menu icon.
        /// </summary>
        public static class Overlay
        {
            /// <summary>
            /// Uses its own design size instead of the menu icon size, so under the default
            /// identity scaler it comes out 14 pixels wide and 24 high. Scaled also keeps each side
            /// at least 1.
            /// </summary>
            public static readonly ImageResourceCache Padlock = new ImageResourceCache("Padlock", Manager.Source, new Size(14, 24));
        }
    }
}
