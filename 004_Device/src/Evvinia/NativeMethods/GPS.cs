/*
 * Declares the GPS Intermediate Driver's types in the driver's memory layout, with calls that
 * report no device. OpenDevice returns Zero, and the state and position queries return 55
 * (ERROR_DEV_NOT_EXIST) whatever they are passed. A caller that checks the open handle for Zero
 * and the query results for nonzero takes its no-GPS path. Structures passed by ref come back
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Evvinia.NativeMethods
{
    /// <summary>
    /// The GPS Intermediate Driver of Windows Mobile. This machine has no GPS receiver: the device cannot be opened.
    /// </summary>
    public static class GPS
    {
        /// <summary>
        /// The result of the state and position queries, and of closing a Zero handle.
        /// </summary>
        private const int ERROR_DEV_NOT_EXIST = 55;
        /// <summary>
        /// Each satellite array in POSITION marshals as exactly this many ints, as its SizeConst
        /// uses this constant.
        /// </summary>
        private const int GPS_MAX_SATELLITES = 12;

        /// <summary>
        /// Bits of dwValidFields. Several names are aliases sharing one bit, e.g. VERTICAL_ERROR
        /// with ALTITUDE_WRT_SEA_LEVEL, GPS_TIME with UTC_TIME and PDOP with
        /// POSITION_DILUTION_OF_PRECISION.
        /// </summary>
        [Flags]
        public enum ValidFields
        {
            POSITION_VALID_UTC_TIME = 0x00000001,
            POSITION_VALID_LATITUDE = 0x00000002,
            POSITION_VALID_LONGITUDE = 0x00000004,
            /// <summary>
            /// Equals 6, so (fields &amp; LATLON) == LATLON needs both coordinates, while a plain
            /// nonzero test passes with either one.
            /// </summary>
            POSITION_VALID_LATLON = POSITION_VALID_LATITUDE | POSITION_VALID_LONGITUDE,
            POSITION_VALID_SPEED = 0x00000008,
            POSITION_VALID_HEADING = 0x00000010,
            POSITION_VALID_MAGNETIC_VARIATION = 0x00000020,
            POSITION_VALID_ALTITUDE_WRT_SEA_LEVEL = 0x00000040,
            POSITION_VALID_VERTICAL_ERROR = POSITION_VALID_ALTITUDE_WRT_SEA_LEVEL,
            POSITION_VALID_ALTITUDE_WRT_ELLIPSOID = 0x00000080,
            POSITION_VALID_POSITION_DILUTION_OF_PRECISION = 0x00000100,
            POSITION_VALID_PDOP = POSITION_VALID_POSITION_DILUTION_OF_PRECISION,
            POSITION_VALID_HORIZONTAL_DILUTION_OF_PRECISION = 0x00000200,
            POSITION_VALID_HDOP = POSITION_VALID_HORIZONTAL_DILUTION_OF_PRECISION,
            POSITION_VALID_VERTICAL_DILUTION_OF_PRECISION = 0x00000400,
            POSITION_VALID_VDOP = POSITION_VALID_VERTICAL_DILUTION_OF_PRECISION,
            POSITION_VALID_SATELLITE_COUNT = 0x00000800,
            POSITION_VALID_SATELLITES_USED_PRNS = 0x00001000,
            POSITION_VALID_SATELLITES_IN_VIEW = 0x00002000,
            POSITION_VALID_SATELLITES_IN_VIEW_PRNS = 0x00004000,
            POSITION_VALID_SATELLITES_IN_VIEW_ELEVATION = 0x00008000,
            POSITION_VALID_SATELLITES_IN_VIEW_AZIMUTH = 0x00010000,
            POSITION_VALID_SATELLITES_IN_VIEW_SIGNAL_TO_NOISE_RATIO = 0x00020000,
            POSITION_VALID_GPS_TIME = POSITION_VALID_UTC_TIME,
            POSITION_VALID_LATLON_FIX = 0x00040000
        }

        [Flags]
        public enum PositionFlags
        {
            None = 0,
            POSITION_STATUS_F_CACHED = 0x00000001
        }

        /// <summary>
        /// Values run 0, 1, 2 in the order listed, and FIX_QUALITY's likewise.
        /// </summary>
        public enum FIX_TYPE
        {
            FIX_UNKNOWN = 0,
            FIX_2D,
            FIX_3D
        }

        public enum FIX_QUALITY
        {
            FIX_QUALITY_UNKNOWN = 0,
            FIX_QUALITY_NORMAL,
            FIX_QUALITY_EXACT
        }

        /// <summary>
        /// CharSet.Unicode makes each ByValTStr a fixed inline buffer of UTF-16 characters, 16, 16
        /// and 128 of them, so the three strings take 320 bytes; longer text is cut to fit with its
        /// terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct GpsDevice
        {
            public uint dwVersion;
            public uint dwSize;
            public uint dwServiceState;
            public uint dwDeviceState;
            public Time.FILETIME ftLastDataReceived;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szGPSDriverPrefix;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string szGPSMultiplexPrefix;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szGPSFriendlyName;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POSITION
        {
            /// <summary>
            /// Nothing here fills in the version or size, so they keep whatever the caller set.
            /// </summary>
            public int dwVersion;
            public int dwSize;
            public ValidFields dwValidFields;
            public PositionFlags dwFlags;
            public Time.SYSTEMTIME stUTCTime;
            public double dblLatitude;
            public double dblLongitude;
            public float flSpeed;
            public float flHeading;
            public double dblMagneticVariation;
            public float flAltitudeWRTSeaLevel;
            public float flAltitudeWRTEllipsoid;
            public FIX_QUALITY FixQuality;
            public FIX_TYPE FixType;
            public int SelectionType;
            public float flPositionDilutionOfPrecision;
            public float flHorizontalDilutionOfPrecision;
            public float flVerticalDilutionOfPrecision;
            public int dwSatelliteCount;
            /// <summary>
            /// Each array is marshalled inline as 12 ints, so the five arrays take 240 bytes of the
            /// structure.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GPS_MAX_SATELLITES)]
            public int[] rgdwSatellitesUsedPRNs;
            public int dwSatellitesInView;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GPS_MAX_SATELLITES)]
            public int[] rgdwSatellitesInViewPRNs;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GPS_MAX_SATELLITES)]
            public int[] rgdwSatellitesInViewElevation;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GPS_MAX_SATELLITES)]
            public int[] rgdwSatellitesInViewAzimuth;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GPS_MAX_SATELLITES)]
            public int[] rgdwSatellitesInViewSignalToNoiseRatio;
        }

        public static IntPtr OpenDevice(IntPtr newLocationData, IntPtr deviceStateChange, string deviceName, int flags)
        {
            // Returns Zero whatever it is given: no handle is opened and neither passed event is
            // signalled.
            return IntPtr.Zero;
        }

        public static int CloseDevice(IntPtr device)
        {
            // Zero, the only value OpenDevice gives, returns 55; any other value returns 0 without
            // anything being closed.
            return device == IntPtr.Zero ? ERROR_DEV_NOT_EXIST : 0;
        }

        public static int GPSGetDeviceState(ref GpsDevice device)
        {
            // The device structure is left as passed; 55 tells the caller there is no state.
            return ERROR_DEV_NOT_EXIST;
        }

        public static int GetPosition(IntPtr device, ref POSITION position, int maximumAge, int flags)
        {
            // 55 whatever the handle, age or flags; position is left as passed.
            return ERROR_DEV_NOT_EXIST;
        }
    }
}
