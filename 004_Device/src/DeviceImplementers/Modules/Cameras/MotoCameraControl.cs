/*
 * A UserControl that shows a live preview from a Symbol imaging device inside itself and captures
 * still photos for IEvviniaCamera. Setting CameraType clears the initialised flag. The next switch
 * of Enabled to true then runs Init, which picks the device, builds the Imager and its Viewfinder
 * and works out the orientation, and after that starts acquisition with the preview drawn into
 * this control. TakePhoto works only while the control is both initialised and enabled.
 * PreInitialise shuts down the barcode scanner and ties its re-initialisation to this control's
 * Disposed event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using log4net;
using Symbol.Generic;
using Symbol.Imaging;
using Evvinia.CEApp;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.Utils;
using Evvinia.WindowsCE.ScanningCF2;

namespace Evvinia.Device.CameraImplementers
{
    public class MotoCameraControl : UserControl, IEvviniaCamera
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MotoCameraControl));
        /// <summary>
        /// Shared by all instances and played once at the start of each capture.
        /// </summary>
        private static SoundArgs TickTock = new SoundArgs("TickTock.wav");

        #region members

        private Symbol.Imaging.Device Device;
        private Imager Imager;
        private Viewfinder ViewFinder;
        private bool enabled;

        private DeviceImager cameraType;
        private CameraOrientation _cameraOrientation;

        private IContainer components;

        /// <summary>
        /// The lamp is requested by default, but it is only switched on if the hardware supports it
        /// when the viewfinder starts.
        /// </summary>
        private bool lampOn = true;

        #endregion  Members

        public MotoCameraControl()
        {
            InitializeComponent();
        }

        public Control ViewFinderControl
        {
            get { return this; }
        }

        public DeviceImager CameraType
        {
            set
            {
                // Only marks the control for re-initialisation; the running viewfinder is not
                // touched. Because the Enabled setter ignores a value it already holds, a new type
                // takes effect only after the control is disabled and enabled again.
                IsInitialized = false;
                cameraType = value;
            }
            get { return cameraType; }
        }


        private Size _imageSize;
        public Size ImageSize { get { return _imageSize; } set { _imageSize = value; } }

        private bool _IsInitialized = false;

        private bool IsInitialized
        {
            get { return _IsInitialized; }
            set { _IsInitialized = value; }
        }

        #region Implementation

        private void Init()
        {
            // The device list is read fresh on every Init, and the choice below depends only on
            // its length.
            Symbol.Imaging.Device[] availableDevices = Symbol.Imaging.Device.AvailableDevices;

            // Remembers whether preview was running, so that it can be restarted on the new imager
            // at the end.
            bool wasEnabled = enabled;

            if (enabled)
            {
                DisableViewfinder();
            }

            // The old imager has to stop acquiring and be disposed before a new one is opened on
            // the device.
            if (Imager != null)
            {
                Imager.StopAcquisition();
                Imager.Dispose();
            }

            switch (CameraType)
            {
                case DeviceImager.UseBest:
                case DeviceImager.Camera:
                    // With two or more devices, index 1 is used as the camera and index 0 as the
                    // barcode imager; with exactly one device, index 0 serves Camera and UseBest;
                    // with none, the indexing throws.
                    Device = ( availableDevices.Length > 1 ) ? availableDevices[1] : availableDevices[0];
                    break;
                case DeviceImager.BarcodeImager:
                    // BarcodeImager needs at least two devices, so on a device with only one it
                    // throws instead of falling back.
                    if (availableDevices.Length > 1)
                    {
                        Device = availableDevices[0];
                    }
                    else
                    {
                        throw new Exception("BarcodeImager not present on device");
                    }
                    break;
                default:
                    throw new Exception("Imager type not supported");
            }

            Imager = new Imager(Device);
            ViewFinder = Imager.Viewfinder;

            // determine orientation
            int width = (int)Imager.Capabilities[CapIDs.CapImageWidth].DefaultValue;
            int height = (int)Imager.Capabilities[CapIDs.CapImageHeight].DefaultValue;
            // A default height greater than the default width gives Landscape, and anything else
            // gives Portrait; for example, 480 wide by 640 high gives Landscape, while 640 by 480
            // or a square gives Portrait.
            _cameraOrientation = height > width
                ? CameraOrientation.Landscape
                : CameraOrientation.Portrait;

            IsInitialized = true;

            // Init is only called from the Enabled setter while the control is disabled, so this
            // restart only happens if Init is called from elsewhere while preview is running.
            if (wasEnabled)
            {
                EnableViewfinder();
            }
        }

        public bool Illuminate
        {
            get { return lampOn; }
            // A change only takes effect at the next EnableViewfinder, so toggling it while
            // preview runs leaves the lamp as it was.
            set { lampOn = value; }
        }

        public bool HasLampHardware
        {
            // Reads from Imager, so it can only be called after Init has created one.
            get { return Imager.Capabilities[CapIDs.CapLampHardware].IsSupported; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Setting the value the control already holds does nothing.
                if (value != enabled) // check to see if setting value is different
                {
                    if (value)
                    {
                        // Failures in Init or in starting preview are logged and swallowed, and
                        // enabled stays false, so the caller only sees the failure as Enabled
                        // still reading false.
                        try
                        {
                            if (!IsInitialized)
                            {
                                Init();
                            }
                            EnableViewfinder();
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Failed to initialise camera");
                            Log.Error(ex);
                        }
                    }
                    else
                    {
                        // Disabling only stops the viewfinder once Init has run.
                        if (IsInitialized)
                        {
                            DisableViewfinder();
                        }
                    }
                }
            }
        }

        private void EnableViewfinder()
        {
            if (Imager != null)
            {
                if (lampOn && HasLampHardware)
                {
                    Imager.AcqParams.LampOn = true;
                }
                else
                {
                    Imager.AcqParams.LampOn = false;
                }
                // Acquisition is started before the viewfinder is attached to this control, and
                // DisableViewfinder undoes the two steps in the reverse order.
                Imager.StartAcquisition();
                ViewFinder.Start(this);
                // Set last, so that any exception thrown above leaves the control reported as
                // disabled.
                enabled = true;
            }
        }

        private void DisableViewfinder()
        {
            if (Imager != null)
            {
                ViewFinder.Stop();
                Imager.StopAcquisition();
                enabled = false;
            }
        }

        /// <summary>
        /// Stops the scanner before the control is used to capture a picture
        /// </summary>
        public void PreInitialise()
        {
            // Regardless of the chosen imager, shutdown the scanning engine
            // to allow the camera device to work properly
            Scanner.getScanner().Shutdown();

            // Ensure the scanning engine gets re-initialised later, 
            // the assumption is that the barcode engine will always be
            // set up for use
            this.Disposed += delegate { Scanner.getScanner().Initialise(); };
        }

        public Photo TakePhoto(int width, int height)
        {
            // Both guards return null instead of throwing, so callers must check the result.
            if (!IsInitialized)
            {
                Log.Warn("Camera not initialized: Must call Init() before attempting to take picture");
                return null;
            }
            if (!enabled)
            {
                return null;
            }
            TickTock.Emit();
            // GetImage returns the frame as an encoded stream, which Bitmap decodes.
            using (System.IO.MemoryStream mem = Imager.GetImage())
            {
                using (Bitmap image = new Bitmap(mem))
                {
                    mem.Close();
                    // A frame that already has the requested size is wrapped as it is; any other
                    // size is scaled with ExactSizeFill to exactly width by height in the camera's
                    // pixel format.
                    if (image.Width == width && image.Height == height)
                    {
                        return new Photo(image, ImagePixelFormat);
                    }
                    else
                    {
                        using (Bitmap scaledImage = Utils.Image.ScaleBitmap(width, height, image, Utils.Image.ImageScalingOptions.ExactSizeFill, ImagePixelFormat))
                        {
                            return new Photo(scaledImage, ImagePixelFormat);
                        }
                    }
                }
            }
        }

        public CameraOrientation CameraOrientation
        {
            get
            {
                return _cameraOrientation;
            }
        }

        public int CameraXResolution
        {
            // Both resolution properties read the capability defaults on every call and need Init
            // to have run.
            get { return (int)Imager.Capabilities[CapIDs.CapImageWidth].DefaultValue; }
        }

        public int CameraYResolution
        {
            get { return (int)Imager.Capabilities[CapIDs.CapImageHeight].DefaultValue; }
        }

        public PixelFormat ImagePixelFormat
        {
            get
            {
                CapabilityInfo colourFormatCapability = Imager.Capabilities[CapIDs.CapColorFormat];
                // Acts as the fallback, so any colour format not matched below is reported as
                // 16bpp RGB555.
                PixelFormat pngFormat = PixelFormat.Format16bppRgb555;

                ColorFormats cameraImageFormat = (ColorFormats)colourFormatCapability.DefaultValue;
                if (cameraImageFormat == ColorFormats.RGB16_555)
                {
                    pngFormat = PixelFormat.Format16bppRgb555;
                }
                else if (cameraImageFormat == ColorFormats.RGB16_565)
                {
                    pngFormat = PixelFormat.Format16bppRgb565;
                }
                else if (cameraImageFormat == ColorFormats.RGB24)
                {
                    pngFormat = PixelFormat.Format24bppRgb;
                }
                else if (cameraImageFormat == ColorFormats.RGB32)
                {
                    pngFormat = PixelFormat.Format32bppRgb;
                }

                return pngFormat;

            }
        }

        public ViewFinderMode ShowCameraType
        {
            // Always preview mode, whatever the imager type.
            get { return ViewFinderMode.ShowCameraPreview; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Going through Enabled stops the viewfinder and acquisition while Imager and
                // ViewFinder still exist, which has to happen before they are disposed and cleared
                // below.
                Enabled = false;
                Device = null;
                if (Imager != null) Imager.Dispose();
                Imager = null;
                ViewFinder = null;
                IsInitialized = false;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // base.Dispose raises the Disposed event, which runs the scanner re-initialise handler
            // that PreInitialise attached.
            base.Dispose(disposing);
        }



        #endregion

        #region Windows Forms Designer

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "MotoCameraControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
