/*
 * Declares the EPOD image source and the menu icon caches bound to it. Manager owns one
 * ResourceSource named "ePOD". Every field in MenuIcons is an ImageResourceCache created from a
 * resource name plus that same source, so all the icons share one source object. The caches are
 * built during each class's static initialization, and reading Manager.Source from MenuIcons'
 * initializers makes Manager initialize first.
 */
using Evvinia.Resources;

namespace IM2.EPOD.Resources
{
    /// <summary>
    /// The EPOD application's images (registered with Evvinia.Resources.Manager as "ePOD").
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// Readonly and built once, so every caller of Source gets the same instance.
        /// </summary>
        private static readonly ResourceSource source = new ResourceSource("ePOD");

        public static ResourceSource Source
        {
            get { return source; }
        }
    }

    /// <summary>
    /// The EPOD menu icons.
    /// </summary>
    public static class MenuIcons
    {
        /// <summary>
        /// The field name and the string passed in are separate values; every field here passes its
        /// own name, so keep the two in step when adding or renaming an icon.
        /// </summary>
        public static readonly ImageResourceCache EnterRunID = new ImageResourceCache("EnterRunID", Manager.Source);
        public static readonly ImageResourceCache FuelTaken = new ImageResourceCache("FuelTaken", Manager.Source);
        public static readonly ImageResourceCache JobList = new ImageResourceCache("JobList", Manager.Source);
        /// <summary>
        /// The Alert variants are separate caches with their own names, alongside the plain JobList
        /// and RunActivities entries.
        /// </summary>
        public static readonly ImageResourceCache JobListAlert = new ImageResourceCache("JobListAlert", Manager.Source);
        public static readonly ImageResourceCache JourneyEnd = new ImageResourceCache("JourneyEnd", Manager.Source);
        public static readonly ImageResourceCache JourneyStart = new ImageResourceCache("JourneyStart", Manager.Source);
        public static readonly ImageResourceCache LoadCheck = new ImageResourceCache("LoadCheck", Manager.Source);
        public static readonly ImageResourceCache RunActivities = new ImageResourceCache("RunActivities", Manager.Source);
        public static readonly ImageResourceCache RunActivitiesAlert = new ImageResourceCache("RunActivitiesAlert", Manager.Source);
        public static readonly ImageResourceCache TrailerChange = new ImageResourceCache("TrailerChange", Manager.Source);
        public static readonly ImageResourceCache TrailerChecks = new ImageResourceCache("TrailerChecks", Manager.Source);
        public static readonly ImageResourceCache TrailerDrop = new ImageResourceCache("TrailerDrop", Manager.Source);
        public static readonly ImageResourceCache TransferRequest = new ImageResourceCache("TransferRequest", Manager.Source);
        public static readonly ImageResourceCache UpdateETA = new ImageResourceCache("UpdateETA", Manager.Source);
        public static readonly ImageResourceCache VehicleAccident = new ImageResourceCache("VehicleAccident", Manager.Source);
        public static readonly ImageResourceCache VehicleBreakdownEnd = new ImageResourceCache("VehicleBreakdownEnd", Manager.Source);
        public static readonly ImageResourceCache VehicleBreakdownStart = new ImageResourceCache("VehicleBreakdownStart", Manager.Source);
        public static readonly ImageResourceCache VehicleChange = new ImageResourceCache("VehicleChange", Manager.Source);
        public static readonly ImageResourceCache VehicleChecks = new ImageResourceCache("VehicleChecks", Manager.Source);
        public static readonly ImageResourceCache VehicleFunctions = new ImageResourceCache("VehicleFunctions", Manager.Source);
        public static readonly ImageResourceCache VehicleMaintenance = new ImageResourceCache("VehicleMaintenance", Manager.Source);
    }
}
