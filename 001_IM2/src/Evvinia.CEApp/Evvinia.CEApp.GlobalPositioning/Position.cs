/*
 * Models one GPS reading as a Position made of optional parts (location key, movement data,
 * dilution of precision) plus a GPSValidity bit set recording which parts exist. The constructor
 * fills each part only when all its inputs are present and then sets the matching bit. A part
 * whose bit is not set is null, so check Valid before reading it. Payload serialises the reading
 * into comma-separated, pipe-delimited blocks, and the IGPS members expose the same parts through
 * that interface.
 */
namespace Evvinia.GlobalPositioning
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evvinia.CEApp.Communications;
    using Evvinia.CEApp.FormatProviders;
    using Evvinia.CEApp;

    public class GPSKey
    {
        public readonly DateTime GPSDateTime;
        public readonly double SignedLatitude;
        public readonly double SignedLongitude;

        public LatitudeHemisphere LatitudeHemisphere
        {
            // Zero counts as North here and as East below.
            get { return SignedLatitude >= 0 ? LatitudeHemisphere.North : LatitudeHemisphere.South; }
        }

        public LongitudeHemisphere LongitudeHemisphere
        {
            get { return SignedLongitude >= 0 ? LongitudeHemisphere.East : LongitudeHemisphere.West; }
        }

        public GPSKey(DateTime gpsDateTime, double Latitude, double Longitude)
        {
            GPSDateTime = gpsDateTime;
            SignedLatitude = Latitude;
            SignedLongitude = Longitude;
        }

        public GPSKey(GPSKey toCopy)
        {
            GPSDateTime = toCopy.GPSDateTime;
            SignedLatitude = toCopy.SignedLatitude;
            SignedLongitude = toCopy.SignedLongitude;
        }
    }

    public class GPSAdditional
    {
        public readonly double Velocity;
        public readonly float Heading;
        public readonly float AboveSeaLevel;

        public GPSAdditional(double Velocity, float Heading, float AboveSeaLevel)
        {
            this.Velocity = Velocity;
            this.Heading = Heading;
            this.AboveSeaLevel = AboveSeaLevel;
        }

        public GPSAdditional(GPSAdditional toCopy)
        {
            Velocity = toCopy.Velocity;
            Heading = toCopy.Heading;
            AboveSeaLevel = toCopy.AboveSeaLevel;
        }
    }

    public class GPSPrecision
    {
        public readonly float Positional;
        public readonly float Horizontal;
        public readonly float Vertical;

        public GPSPrecision(float Positional, float Horizontal, float Vertical)
        {
            // Values are rounded to one decimal through decimal, whose Math.Round rounds halves to
            // even by default, so 1.25 becomes 1.2 and 1.35 becomes 1.4.
            this.Positional = (float)Math.Round((decimal)Positional, 1);
            this.Horizontal = (float)Math.Round((decimal)Horizontal, 1);
            this.Vertical = (float)Math.Round((decimal)Vertical, 1);
        }

        public GPSPrecision(GPSPrecision toCopy)
        {
            Positional = toCopy.Positional;
            Horizontal = toCopy.Horizontal;
            Vertical = toCopy.Vertical;
        }
    }

    public class Position : ICommunicable, IGPS
    {
        #region GPSNotifyParameters
        /// <summary>
        /// Marker for an unknown fix type or quality; the Fix bit is set only when neither value
        /// equals it.
        /// </summary>
        public const string FixUnknown = "N";
        public readonly GPSValidity Validity;
        public readonly GPSKey Location;
        public readonly GPSPrecision Precision;
        public readonly GPSAdditional Additional;
        public readonly Boolean Cached;
        public readonly String FixType;
        public readonly String FixQuality;
        public readonly DateTime DeviceTime;

        public Position(
            Boolean cached,
            Double? latitude,
            Double? longitude,
            DateTime? datetimeutc,
            Double? velocity,
            Single? aboveSeaLevel,
            Single? heading,
            Single? pdop,
            Single? vdop,
            Single? hdop,
            String fixType,
            String fixQuality)
        {
            Validity = GPSValidity.None;
            Cached = cached;
            FixType = fixType;
            FixQuality = fixQuality;

            // Fix type and quality must both be known here; GPSManager additionally requires type
            // "3" before it adds a track point.
            if (fixType != FixUnknown && fixQuality != FixUnknown)
            {
                Validity |= GPSValidity.Fix;
            }

            // DeviceTime is the handheld clock at construction, not the GPS time;
            // GPSManager.UsedRecent matches on it.
            DeviceTime = Clock.UtcNow;

            // The GPS time must also be later than DateTime.MinValue for the key to count.
            if (datetimeutc != null
                && datetimeutc > DateTime.MinValue
                && longitude != null && latitude != null)
            {
                Validity |= GPSValidity.Key;
                Location = new GPSKey(datetimeutc.Value, latitude.Value, longitude.Value);
            }
            else
            {
                Location = null;
            }

            // Velocity, altitude and heading are all required; if any one is missing, Additional
            // stays null.
            if (velocity != null && aboveSeaLevel != null && heading != null)
            {
                Validity |= GPSValidity.Additional;
                Additional = new GPSAdditional(velocity.Value, heading.Value, aboveSeaLevel.Value);
            }
            else
            {
                Additional = null;
            }

            if (pdop != null && vdop != null && hdop != null)
            {
                Validity |= GPSValidity.Precision;
                // Arguments are reordered here to match GPSPrecision's (positional, horizontal,
                // vertical) parameters.
                Precision = new GPSPrecision(pdop.Value, hdop.Value, vdop.Value);
            }
            else
            {
                Precision = null;
            }
        }

        #endregion

        /// <summary>
        /// True only when every bit of flag is set, so Valid(Key | Fix) needs both.
        /// </summary>
        public bool Valid(GPSValidity flag)
        {
            return flag == (Validity & flag);
        }

        #region ICommunicable

        public string DataType
        {
            get { return "GX"; }
        }

        public string Payload
        {
            get
            {
                List<String> ret = new List<string>();
                // The G and F blocks are always sent; K, A and P follow only when their part is
                // valid, and any blocks from the application entry point come last.
                ret.Add(string.Format("G|{0:yyyyMMddHHmmss}", DeviceTime));
                ret.Add(string.Format("F|{0}|{1}", FixType, FixQuality));

                if (Valid(GPSValidity.Key))
                {
                    // For example, latitude -33.5 prints as -33.500000, and times use the 14-digit
                    // yyyyMMddHHmmss form.
                    ret.Add(string.Format("K|{0:0.000000}|{1:0.000000}|{2:yyyyMMddHHmmss}",
                        Location.SignedLatitude, Location.SignedLongitude, Location.GPSDateTime));
                }
                if (Valid(GPSValidity.Additional))
                {
                    // Velocity prints to two decimals, while altitude and heading print as whole
                    // numbers.
                    ret.Add(string.Format("A|{0:0.00}|{1:0}|{2:0}", Additional.Velocity, Additional.AboveSeaLevel, Additional.Heading));
                }
                if (Valid(GPSValidity.Precision))
                {
                    // The P block orders positional, vertical, horizontal, unlike the field
                    // declaration order.
                    ret.Add(string.Format("P|{0:0.0}|{1:0.0}|{2:0.0}", Precision.Positional, Precision.Vertical, Precision.Horizontal));
                }

                foreach (string block in Program.AppEntryPoint.GPSBlocks())
                {
                    ret.Add(block);
                }

                return String.Join(",", ret.ToArray());
            }
        }

        #endregion

        #region IGPS Members

        bool IGPS.Valid(GPSValidity ValidFlag)
        {
            return Valid(ValidFlag);
        }

        /// <summary>
        /// These IGPS getters dereference Location, Additional or Precision directly and throw
        /// NullReferenceException when that part is null; check Valid with the matching flag first.
        /// </summary>
        decimal IGPS.Latitude
        {
            get { return (decimal)Location.SignedLatitude; }
        }

        decimal IGPS.Longitude
        {
            get { return (decimal)Location.SignedLongitude; }
        }

        LatitudeHemisphere IGPS.LatitudeHemisphere
        {
            get { return Location.LatitudeHemisphere; }
        }

        LongitudeHemisphere IGPS.LongitudeHemisphere
        {
            get { return Location.LongitudeHemisphere; }
        }

        double IGPS.Velocity
        {
            get { return Additional.Velocity; }
        }

        float IGPS.Heading
        {
            get { return Additional.Heading; }
        }

        float IGPS.Altitude
        {
            get { return Additional.AboveSeaLevel; }
        }

        float IGPS.PDOP
        {
            get { return Precision.Positional; }
        }

        float IGPS.HDOP
        {
            get { return Precision.Horizontal; }
        }

        float IGPS.VDOP
        {
            get { return Precision.Vertical; }
        }

        string IGPS.FixType
        {
            get { return FixType; }
        }

        string IGPS.FixQuality
        {
            get { return FixQuality; }
        }

        #endregion
    }

}
