/*
 * Holds one process-wide device object, resolved from the DeviceFactory using the manufacturer and
 * model in AppGlobals. Initialise must run before Instance is read, because Instance stays null
 * until a construction succeeds. Calling Initialise again replaces the held object.
 */
namespace Evvinia.CEApp.HHT
{
    using System;
    using log4net;
    using Evvinia.DeviceFactory.Interfaces;
    using Evvinia.DeviceFactory;

    /// <summary>
    /// Implements a hardware layer based on the Evvinia.DeviceFactory
    /// to provide statics access to the hardware throughout the application
    /// </summary>
    public sealed class Hardware
    {
        #region Declarations
        private static readonly ILog log = LogManager.GetLogger(typeof(Hardware));
        #endregion

        #region Construction
        static Hardware instance;

        public static void Initialise() { instance = new Hardware(); }

        private Hardware()
        {
            DeviceFactory df = new DeviceFactory();
            // A failed lookup is logged with both names and rethrown, so Initialise leaves the
            // previous instance untouched.
            try
            {
                device = df.Manufacturer(AppGlobals.Manufacturer).Device(AppGlobals.Model);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Error Hardware Layer for '{0}', '{1}'", AppGlobals.Manufacturer, AppGlobals.Model), ex);
                throw;
            }
        }
        #endregion

        #region Public Interface
        public static Hardware Instance { get { return instance; } }
        #endregion

        IDevice device;
        public IDevice Device { get { return device; } }
    }
}
