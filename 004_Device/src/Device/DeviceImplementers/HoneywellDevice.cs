/*
 * Shared base for Honeywell handhelds, reading device facts through the HSM system-info API. The
 * constructor fills the serial number and keyboard type, retrying up to ten times. The firmware
 * version is read on first access and cached once built. The feedback object is created lazily and
 * reused, while keyboard and camera are new on each access. Helper methods read version strings
 * from the registry, native DLL file info, or package files. Failures become "<unknown>" instead
 * of exceptions.
 */
namespace Evvinia.Device.DeviceImplementers
{
    using System;
    using System.Collections.Generic;
    using DeviceFactory.Cameras;
    using DeviceFactory.Feedback;
    using DeviceFactory.Interfaces;
    using log4net;
    using Microsoft.Win32;
    using Evvinia.Device.Device;
    using Evvinia.NativeMethods;

    /// <summary>
    /// Base for honeywell unmanaged devices
    /// </summary>
    public abstract class HoneywellDevice : BaseDevice
    {
        /// <summary>
        /// Returned by the version helpers and registry lookups when no version can be read.
        /// </summary>
        internal const string UnknownVersionString = "<unknown>";
        /// <summary>
        /// Names the package file that GetPackageVersion opens to read the modem version.
        /// </summary>
        internal const string ModemPackageGuid = "15b74b9d-d86c-4e9e-967e-11bfeaad51e3";
        private static readonly ILog Log = LogManager.GetLogger(typeof (HoneywellDevice));
        /// <summary>
        /// Created on the first Feedback access and shared after that.
        /// </summary>
        private IFeedback feedback;
        private string _esn = null;
        private uint _keyboardType;
        private string _firmwareVersion = null;

        #region Constructors

        protected HoneywellDevice()
        {
            UpdateFromSystemInfo();
        }

        #endregion

        /// <summary>
        /// Loops until the ESN is non-empty or ten attempts have run. Error codes are only logged,
        /// so after ten failures the ESN stays null or empty.
        /// </summary>
        private void UpdateFromSystemInfo()
        {
            // we try a max of 10 times
            int count = 0;
            while (String.IsNullOrEmpty(_esn) && count < 10)
            {
                HSM.Embedded.Info mInfo = new HSM.Embedded.Info();

                try
                {
                    // try various things to get ESN
                    int error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_ESN_STRING, ref _esn);
                    if (error != 0)
                        Log.Debug("Failed to retrieve ESN");

                    // The keyboard type is read again on every pass, because the loop condition
                    // depends only on the ESN.
                    error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_KEYBOARD_TYPE, ref _keyboardType);
                    if (error != 0)
                        Log.Debug("Failed to retrieve Keyboard");

                    // success - the while loop falls through
                }
                catch (Exception exc)
                {
                    Log.Debug("Failed to retrieve ESN or keyboard", exc);
                }
                finally
                {
                    mInfo = null;
                    // The attempt counter is raised in finally, so attempts that throw still count
                    // toward the ten.
                    count++;
                }
            }
        }

        /// <summary>
        /// Gets the keyboard.
        /// </summary>
        public override IKeyboard Keyboard
        {
            get { return new NullKeyboard(); }
        }

        /// <summary>
        /// Gets the screen's aspect ratio
        /// </summary>
        public override AspectRatio ScreenAspectRatio
        {
            get { return AspectRatio.Standard; }
        }

        /// <summary>
        /// Gets the camera.
        /// </summary>
        public override IEvviniaCamera Camera
        {
            get { return new WindowsCamera(CameraOrientation.Portrait); }
        }

        public override IFeedback Feedback
        {
            get
            {
                // Later calls return the same instance, so disposing it affects every caller.
                if (feedback == null)
                    feedback = new HoneywellFeedback();

                return feedback;
            }
        }

        /// <summary>
        /// Gets the electronic serial number.
        /// </summary>
        /// <value>The ESN.</value>
        public override string ESN
        {
            get { return _esn; }
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        public override string FirmwareVersion
        {
            get
            {
                // A null field means no successful build yet. Error codes leave their fields at 0
                // or empty but still cache a string. Only MissingMethodException leaves it null
                // for a retry; other exceptions reach the caller.
                if (_firmwareVersion == null)
                {
                    uint major = 0;
                    uint minor = 0;
                    string suffix = string.Empty;
                    string date = string.Empty;
                    string time = string.Empty;

                    // This call is not always supported, possibly due to problems with the device
                    try
                    {
                        HSM.Embedded.Info mInfo = new HSM.Embedded.Info();

                        int error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_FIRMWARE_DATE, ref date);
                        if (error != 0)
                            Log.Debug("Failed to retrieve firmware date");

                        error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_FIRMWARE_VERSION_MAJOR, ref major);
                        if (error != 0)
                            Log.Debug("Failed to retrieve firmware major");

                        error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_FIRMWARE_VERSION_MINOR, ref minor);
                        if (error != 0)
                            Log.Debug("Failed to retrieve firmware minor");

                        error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_FIRMWARE_VERSION_SUFFIX, ref suffix);
                        if (error != 0)
                            Log.Debug("Failed to retrieve firmware suffix");

                        error = mInfo.RequestSysInfo(HSM.Embedded.Info.SYS_INFO_ENUM.SIE_FIRMWARE_TIME, ref time);
                        if (error != 0)
                            Log.Debug("Failed to retrieve firmware time");

                        // Major 3 and minor 7 with suffix "b" give "03.07b", followed by the date
                        // and time strings separated by spaces.
                        _firmwareVersion = String.Format("{0:D2}.{1:D2}{2} {3} {4}", major, minor, suffix, date, time);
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
                // Registry.GetValue gives the default when the value name is missing and null when
                // the key itself is absent.
                yield return new KeyValuePair<string, string>("Funk",
                    (string) Registry.GetValue(@"HKEY_LOCAL_MACHINE\Services\URODDSvc", "Version", UnknownVersionString));

                yield return new KeyValuePair<string, string>("DHCP", GetNativeDllVersion(@"\Windows\dhcp.dll"));

                yield return new KeyValuePair<string, string>("SSRefClient",
                    (string) Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Intermec\Version", "SS_Ref_Client", UnknownVersionString));
            }
        }

        /// <summary>
        /// Any failure reading the file's version info returns "&lt;unknown&gt;".
        /// </summary>
        internal string GetNativeDllVersion(string dllPath)
        {
            try
            {
                IO.NativeFileInfo fileInfo = IO.GetFileInfo(dllPath);
                return fileInfo.Version.ToString();
            }
            catch
            {
                return UnknownVersionString;
            }
        }

        internal string GetPackageVersion(string packageGuid)
        {
            string result = "";
            System.IO.Stream stream = null;
            System.IO.BinaryReader reader = null;
            try
            {
                // The path is \Windows\<guid>.dsm, and the version fields are read from byte
                // offset 60.
                string fileName = string.Format("\\Windows\\{0}.dsm", packageGuid);
                stream = System.IO.File.OpenRead(fileName);
                stream.Seek(60, System.IO.SeekOrigin.Begin);
                reader = new System.IO.BinaryReader(stream);
                uint major = (uint)reader.ReadInt16();
                uint minor = (uint)reader.ReadInt16();
                uint patch1 = (uint)reader.ReadInt16();
                uint patch2 = (uint)reader.ReadInt16();

                // Values 1, 2, 3, 45 format as "1.02.03.0045". Minor and first patch are padded to
                // two digits, the last to four.
                result = string.Format("{0}.{1:00}.{2:00}.{3:0000}", major, minor, patch1, patch2);
            }
            catch
            {
                result = UnknownVersionString;
            }
            finally
            {
                // Both objects are closed even after a failure, and the result is then either the
                // version or "<unknown>".
                if (reader != null)
                    reader.Close();

                if (stream != null)
                    stream.Close();
            }
            return result;
        }
    }
}
