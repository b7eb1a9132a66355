namespace Evvinia.Device.DeviceImplementers
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using DeviceFactory.Interfaces;
    using log4net;
    using Microsoft.Win32;
    using Evvinia.Device.CameraImplementers;
    using Evvinia.DeviceFactory.Feedback;
    using Evvinia.NativeMethods;
    using Symbol.ResourceCoordination;

    public abstract class MotorolaDevice : BaseDevice
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MotorolaDevice));
        private IFeedback feedback;
        private int _keyboardType;
        private string _esn;
        private string _firmwareVersion;
        private string _wlanVersion = null;

        /// <summary>
        /// Gets the keyboard.
        /// </summary>
        public abstract override IKeyboard Keyboard { get; }

        #region Constructors

        protected MotorolaDevice()
        {
            UpdateFromTerminalInfo();
        }

        #endregion

        /// <summary>
        /// Gets the screen's aspect ratio
        /// </summary>
        public override AspectRatio ScreenAspectRatio
        {
            get { return AspectRatio.Standard; }
        }

        #region Properties

        protected int KeyboardType
        {
            get
            {
                UpdateFromTerminalInfo();
                return _keyboardType;
            }
        }
        #endregion

        public override string ToString()
        {
            return GetType().Name;
        }

        private void UpdateFromTerminalInfo()
        {
            // we try a max of 10 times
            int count = 0;
            while (String.IsNullOrEmpty(_esn) && count < 10)
            {
                TerminalInfo mInfo = new TerminalInfo();

                try
                {
                    _esn = mInfo.ESN;
                    _keyboardType = mInfo.ConfigData.KEYBOARD;
                    // success - the while loop falls through
                }
                catch (Exception exc)
                {
                    Log.Debug("Failed to retrieve ESN or keyboard", exc);
                }
                finally
                {
                    mInfo = null;
                    count++;
                }
            }
        }

        /// <summary>
        /// Gets the electronic serial number.
        /// </summary>
        /// <value>The ESN.</value>
        public override string ESN
        {
            get
            {
                UpdateFromTerminalInfo();
                return _esn;
            }
        }

        /// <summary>
        /// Gets the camera.
        /// </summary>
        public override IEvviniaCamera Camera
        {
            get { return new MotoCameraControl(); }
        }

        public override IFeedback Feedback
        {
            get
            {
                if (feedback == null)
                    feedback = new MotorolaFeedback();

                return feedback;
            }
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        public override string FirmwareVersion
        {
            get
            {
                if (_firmwareVersion == null)
                {
                    // This call is not always supported, possibly due to problems with the device
                    try
                    {
                        int major, minor;
                        Process.CAD_GetOemVersionNumber(out major, out minor);
                        int build;
                        Process.CAD_GetOemBuildNumber(out build);

                        _firmwareVersion = String.Format("{0:D2}.{1:D2}.{2:D4}", major, minor, build);
                    }
                        // This call may throw also throw a missing method exception. We will update the version string the
                        // next time this code is called. Most likely the issue will be resolved by a reboot of the device.
                    catch (MissingMethodException)
                    {
                    }
                }

                return _firmwareVersion ?? "";
            }
        }

        /// <summary>
        /// Gets the other versions of the product
        /// </summary>
        public override IEnumerable<KeyValuePair<string, string>> OtherVersions
        {
            get
            {
                if (_wlanVersion == null)
                {
                    try
                    {
                        using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Symbol Technologies, Inc.\Versions\Fusion\Fusion Build"))
                        {
                            if (key != null)
                                _wlanVersion = (string)key.GetValue("Version", "");
                        }
                    }
                    catch (SecurityException) { } 
                }
                if (_wlanVersion != null)
                    yield return new KeyValuePair<string, string>("WlanVersion", _wlanVersion);
            }
        }
    }
}
