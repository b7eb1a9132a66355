namespace Evvinia.DeviceFactory.Cameras
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using log4net;
    using Microsoft.Win32;
    using Evvinia.DeviceFactory.Interfaces;
    using Evvinia.NativeMethods;
    using Timer = System.Threading.Timer;

    public class WindowsCamera : IEvviniaCamera
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WindowsCamera));
        private const string cameraPath = @"\Program Files\IM2 Shared\TempPhoto";
        private readonly Timer checkTimer;
        private readonly Stack<string> previouslyCapturedFiles;
        private readonly int existingFiles;

        private DeviceImager cameraType;
        private bool enabled;
        private bool illuminate;
        private CameraOrientation cameraOrientation;

        public WindowsCamera(CameraOrientation cameraOrientation)
        {
            CheckCameraRegistry();
            CameraOrientation = cameraOrientation;
            if (!Directory.Exists(cameraPath))
            {
                Directory.CreateDirectory(cameraPath);
            }
            existingFiles = Directory.GetFiles(cameraPath).Length;
            previouslyCapturedFiles = new Stack<string>();
            checkTimer = new Timer(CheckPhoto, null, Timeout.Infinite, Timeout.Infinite);
        }

        private void CheckCameraRegistry()
        {
            using (RegistryKey keyTmp = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Pictures\Camera\USER\"))
            {
                keyTmp.SetValue("FullScreen", 1);
                keyTmp.SetValue("Flash", 2);
                keyTmp.SetValue("Resolution", 0);
            }
        }

        private string WindowMobileUseCamera()
        {
            try
            {
                using (WindowsCameraCaptureDialog dlg = new WindowsCameraCaptureDialog
                        {
                            Title = "Take Photo",
                            InitialDirectory = cameraPath
                        })
                {
                    dlg.ShowDialog();
                    return dlg.FileName;
                }
            }
            catch(Exception ex)
            {
                Log.Error("Error showing camera dialog",ex);
                throw;           
            }
        }

        private string OpenDialog()
        {
            checkTimer.Change(500,100);
            string sDevFilePath = WindowMobileUseCamera();
            checkTimer.Change(Timeout.Infinite, Timeout.Infinite);
            if (String.IsNullOrEmpty(sDevFilePath) || !File.Exists(sDevFilePath) || previouslyCapturedFiles.Contains(sDevFilePath))
            {
                return null;
            }
            previouslyCapturedFiles.Push(sDevFilePath);

            return sDevFilePath;
        }

        private void CloseDialog()
        {
            checkTimer.Change(Timeout.Infinite, Timeout.Infinite);
            IntPtr hwndCamera = Windows.FindWindow("Camera View", null);
            if (hwndCamera == IntPtr.Zero)
            {
                hwndCamera = Windows.FindWindow("Dialog", "Pictures & Videos");
            }
            if (hwndCamera != IntPtr.Zero)
            {
                Windows.SendMessage(hwndCamera, 0x10, 0, 0);
            }
        }

        public void CheckPhoto(object state)
        {
            string[] files = Directory.GetFiles(cameraPath);
            if (files.Length > previouslyCapturedFiles.Count + existingFiles)
            {
                CloseDialog();
            }
        }

        #region Implementation of IEvviniaCamera

        /// <summary>
        /// Gets a Control that displays a viewfinder.
        /// </summary>
        public Control ViewFinderControl
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the type of the camera.
        /// </summary>
        /// <value>The type of the camera.</value>
        public DeviceImager CameraType
        {
            get { return cameraType; }
            set { cameraType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IEvviniaCamera"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the camera has a lamp hardware available.
        /// </summary>
        public bool HasLampHardware
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether to illuminate.
        /// </summary>
        public bool Illuminate
        {
            get { return illuminate; }
            set { illuminate = value; }
        }

        /// <summary>
        /// Pre Initialises this instance.
        /// </summary>
        public void PreInitialise()
        {
        }

        /// <summary>
        /// Takes the photo.
        /// </summary>
        /// <param name="width">Width of the image.</param>
        /// <param name="height">Height of the image.</param>
        /// <returns></returns>
        public Photo TakePhoto(int width, int height)
        {
            string selectedFilePath = OpenDialog();
            if (selectedFilePath != null)
            {
                return new Photo(selectedFilePath);
            }
            return null;
        }

        /// <summary>
        /// Returns the native image pixel format of the camera
        /// </summary>
        /// <value>The image pixel format.</value>
        public PixelFormat ImagePixelFormat
        {
            get { return PixelFormat.Format16bppRgb555; }
        }

        /// <summary>
        /// Gets or sets the camera orientation.
        /// </summary>
        public CameraOrientation CameraOrientation
        {
            get { return cameraOrientation; }
            private set { cameraOrientation = value; }
        }

        /// <summary>
        /// Gets the camera X resolution.
        /// </summary>
        public int CameraXResolution
        {
            get { return 640; }
        }

        /// <summary>
        /// Gets the camera Y resolution.
        /// </summary>
        public int CameraYResolution
        {
            get { return 480; }
        }

        /// <summary>
        /// Gets the camera automated method.
        /// </summary>
        public ViewFinderMode ShowCameraType
        {
            get { return ViewFinderMode.ShowCameraDialog; }
        }

        #endregion

        public void Dispose()
        {
            if (checkTimer != null)
                checkTimer.Dispose();
        }
    }
}
