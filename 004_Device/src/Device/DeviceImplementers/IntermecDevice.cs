/*
 * Abstract base for one manufacturer's devices that reads identity and version data from the
 * registry and from native files. The ESN is read once in the constructor, while firmware and
 * other versions are read each time they are requested. Each lookup falls back to a default string
 * when the value is absent or the read fails. OtherVersions is lazy, so an entry is fetched only
 * when enumeration reaches it, and subclasses use the two internal helpers to add further entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Evvinia.DeviceFactory.Cameras;
using Evvinia.DeviceFactory.Feedback;
using Evvinia.DeviceFactory.Interfaces;
using Evvinia.NativeMethods;

namespace Evvinia.Device.DeviceImplementers
{
    public abstract class IntermecDevice : BaseDevice
    {
        internal const string UnknownVersionString = "<unknown>";
        internal const String ModemPackageGuid = "15b74b9d-d86c-4e9e-967e-11bfeaad51e3";

        private readonly String _esn;

        protected IntermecDevice()
        {
            // Read once and cached, so this instance never sees later registry changes; the third
            // argument is returned when the value is missing.
            _esn = (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Intermec\SSClient", "UniqueID", "DDDDNNNNNNNNNNN");
        }

        public override AspectRatio ScreenAspectRatio
        {
            get { return AspectRatio.Standard; }
        }

        public override IKeyboard Keyboard
        {
            get { return new Device.IntermecKeyboard(); }
        }

        public override IEvviniaCamera Camera
        {
            get { return new WindowsCamera(CameraOrientation.Portrait); }
        }

        public override IFeedback Feedback
        {
            get { return new GenericFeedback(null, null); }
        }

        public override String ESN
        {
            get { return _esn; }
        }

        public override String FirmwareVersion
        {
            get
            {
                return (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Intermec\DeviceMonitor\Values\Firmware", "Version",
                       UnknownVersionString);
            }
        }

        public override IEnumerable<KeyValuePair<String, String>> OtherVersions
        {
            get
            {
                yield return
                    new KeyValuePair<String, String>("Funk",
                        (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Services\URODDSvc", "Version", UnknownVersionString));
                yield return new KeyValuePair<String, String>("DHCP", GetNativeDllVersion(@"\Windows\dhcp.dll"));
                yield return
                    new KeyValuePair<string, string>("SSRefClient",
                        (String)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Intermec\Version", "SS_Ref_Client", UnknownVersionString));
            }
        }

        /// <summary>
        /// Any exception while reading the file's version info, such as a missing file, yields
        /// UnknownVersionString instead of propagating.
        /// </summary>
        internal String GetNativeDllVersion(String dllPath)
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

        /// <summary>
        /// Reads four consecutive little-endian 16-bit numbers starting at byte offset 60 of
        /// \Windows\&lt;guid&gt;.dsm. It formats them as major.minor.rev.build, padding minor and
        /// rev to two digits and build to four, so 1, 2, 3 and 45 give 1.02.03.0045. A missing or
        /// too-short file gives UnknownVersionString.
        /// </summary>
        internal String GetPackageVersion(String packageGuid)
        {
            String version = "";
            Stream astream = null;
            BinaryReader binaryReader = null;

            try
            {
                String fullPath = String.Format("\\Windows\\{0}.dsm", packageGuid);
                astream = File.OpenRead(fullPath);
                astream.Seek(60, SeekOrigin.Begin);
                binaryReader = new BinaryReader(astream);
                uint major = (uint)binaryReader.ReadInt16();
                uint minor = (uint)binaryReader.ReadInt16();
                uint rev = (uint)binaryReader.ReadInt16();
                uint build = (uint)binaryReader.ReadInt16();
                version = String.Format("{0}.{1:00}.{2:00}.{3:0000}", major, minor, rev, build);
            }
            catch
            {
                version = UnknownVersionString;
            }
            finally
            {
                // Runs on success and failure alike, so the file is released either way.
                if (binaryReader != null) binaryReader.Close();
                if (astream != null) astream.Close();
            }
            return version;
        }
    }
}
