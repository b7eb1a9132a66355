/*
 * Resolves a manufacturer object by name through reflection, and supplies a stub manufacturer for
 * design time. DeviceFactory.Manufacturer checks the design-time flag first. When the flag is set,
 * it returns a new DesignTimeManufacturer whose Device method hands back one shared stub device.
 * That stub has fixed identity strings, an empty version list, and keyboard, camera, feedback and
 * battery stubs created together with it. Outside design time, the manufacturer name becomes a
 * type name, which is instantiated with its parameterless constructor and returned only if it
 * implements IManufacturer.
 */
using System;
using System.IO;
using System.Reflection;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.NativeMethods;

namespace Evvinia.DeviceFactory
{
    internal class DesignTimeManufacturer : IManufacturer
    {
        /// <summary>
        /// Created once per manufacturer instance, so every Device call on the same manufacturer
        /// returns this same object.
        /// </summary>
        private readonly DesignTimeDevice designTimeDevice = new DesignTimeDevice();
        
        public override string ToString()
        {
            return "Design Time Stub Manufacturer";
        }

        /// <summary>
        /// The device name is ignored; any value, including null, yields the shared stub.
        /// </summary>
        public IDevice Device(string device)
        {
            return designTimeDevice;
        }

        #region Nested type: DesignTimeDevice

        /// <summary>
        /// Private and nested, so it is a different class from the public DesignTimeDevice in the
        /// DeviceImplementers namespace, which the manufacturer classes create by type name.
        /// </summary>
        private class DesignTimeDevice : IDevice
        {
            private readonly Device.KeyboardImplementers.DesignTimeKeyboard designTimeKeyboard =
                new Device.KeyboardImplementers.DesignTimeKeyboard();

            private readonly DesignTimeCamera designTimeCamera = new DesignTimeCamera();
            /// <summary>
            /// Built with no LED id and no vibrator id, so its vibrate and flash methods do
            /// nothing.
            /// </summary>
            private readonly Feedback.GenericFeedback designTimeFeedback = new Feedback.GenericFeedback(null, null);

            private readonly Device.BatteryImplementers.DesignTimeBattery designTimeBattery =
                new Device.BatteryImplementers.DesignTimeBattery();

            #region IDevice Members

            public AspectRatio ScreenAspectRatio
            {
                get { return AspectRatio.Standard; }
            }

            public override string ToString()
            {
                return "Design Time Stub Device";
            }

            public IKeyboard Keyboard
            {
                get { return designTimeKeyboard; }
            }

            public string ESN
            {
                get { return "UID"; }
            }

            public string FirmwareVersion
            {
                get { return "FirmwareVersion"; }
            }

            /// <summary>
            /// The yield break makes this an iterator that produces an empty sequence on every
            /// enumeration.
            /// </summary>
            public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<String, String>>
                OtherVersions
            {
                get { yield break; }
            }

            public IEvviniaCamera Camera
            {
                get { return designTimeCamera; }
            }

            public IFeedback Feedback
            {
                get { return designTimeFeedback; }
            }

            public string IMEI
            {
                get { return "IMEI"; }
            }

            public string IMSI
            {
                get { return "IMSI"; }
            }

            public IBattery Battery
            {
                get { return designTimeBattery; }
            }

            #endregion
            #region DesignTimeCamera Nested type: DesignTimeCamera

            /// <summary>
            /// Keeps settable values but captures nothing: TakePhoto and ViewFinderControl return
            /// null, and PreInitialise and Dispose are empty.
            /// </summary>
            private class DesignTimeCamera : IEvviniaCamera
            {
                private bool enabled;
                private DeviceImager cameraType;
                private bool illuminate;
                private bool hasLampHardware;
                private CameraOrientation cameraOrientation;
                private int cameraXResolution;
                private int cameraYResolution;
                private System.Drawing.Imaging.PixelFormat imagePixelFormat;

                #region IEvviniaCamera Members

                public System.Windows.Forms.Control ViewFinderControl
                {
                    get { return null; }
                }

                public bool Enabled
                {
                    get { return enabled; }
                    set { enabled = value; }
                }

                public void PreInitialise()
                {
                }

                public Photo TakePhoto(int width, int height)
                {
                    return null;
                }

                public DeviceImager CameraType
                {
                    get { return cameraType; }
                    set { cameraType = value; }
                }

                public bool Illuminate
                {
                    get { return illuminate; }
                    set { illuminate = value; }
                }

                public bool HasLampHardware
                {
                    get { return hasLampHardware; }
                    set { hasLampHardware = value; }
                }

                /// <summary>
                /// Nothing in this class calls these private setters, so orientation, both
                /// resolutions and the pixel format keep their default values.
                /// </summary>
                public CameraOrientation CameraOrientation
                {
                    get { return cameraOrientation; }
                    private set { cameraOrientation = value; }
                }

                public int CameraXResolution
                {
                    get { return cameraXResolution; }
                    private set { cameraXResolution = value; }
                }

                public int CameraYResolution
                {
                    get { return cameraYResolution; }
                    private set { cameraYResolution = value; }
                }

                public System.Drawing.Imaging.PixelFormat ImagePixelFormat
                {
                    get { return imagePixelFormat; }
                    private set { imagePixelFormat = value; }
                }

                public ViewFinderMode ShowCameraType
                {
                    get { return ViewFinderMode.ShowCameraPreview; }
                }

                #endregion

                #region IDisposable Members

                public void Dispose()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }

    public class DeviceFactory
    {
        private static string AppPath
        {
            get
            {
                string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);

                return appPath;
            }
        }

        /// <summary>
        /// Returns null when the created object does not implement IManufacturer; failures to
        /// resolve or construct the type surface as exceptions instead.
        /// </summary>
        public IManufacturer Manufacturer(string manufacturer)
        {
            IManufacturer manufacturerDevice = null;

            // Checked before any reflection, so design-time hosting never loads device types by
            // name.
            if (NativeMethods.Environment.DesignTime)
            {
                return new DesignTimeManufacturer();
            }

            try
            {
                // The name is placed under the Evvinia.Device namespace, so a name N resolves to
                // Evvinia.Device.N. Without an assembly qualifier, Type.GetType searches only the
                // calling assembly and the core library, and it returns null when nothing matches.
                var manufacturerType = Type.GetType(String.Format("Evvinia.Device.{0}", manufacturer));
                // CreateInstance throws for a null type and for a type without a public
                // parameterless constructor.
                var manufacturerObject = Activator.CreateInstance(manufacturerType);

                if (manufacturerObject != null && manufacturerObject is IManufacturer)
                {
                    manufacturerDevice = manufacturerObject as IManufacturer;
                }
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace, so callers see the reflection
                // failure itself.
                throw;
            }

            return manufacturerDevice;
        }
    }
}
