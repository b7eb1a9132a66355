using System;

using Evvinia.CEApp;
using Evvinia.GlobalPositioning;

namespace Evvinia.CEApp.FormatProviders
{
	/// <summary>
	///  Usage
	///   Current Position is <CurrentPosition.Lat:LatDMS>/<CurrentPosition.Lng:LngDMS>
	/// Formats
	///  SLatDMS => LatDMS but includes the Sign (+ - one character needed)
	///  LatDMS => # ##' ##.####"
	///  SLngDMS => LngDMS but includes the "sign" (+ -)
	///  LngDMS => ### ##' ##.####" 
	///  SLatDec => Decimal Lat with sign
	///  LatDec => 00.00000
	///  SLngDec => Decimal Lng with sign
	///  LngDec => 000.00000
	/// 
	///  LatH => N or S 
	///  LngH => E or W
	///  LatHem
	///  LngHem
	///  
	///  
	///  Vel => Velocity
	///  Alt => Altitude
	///  Head => Heading
	///  
	///  PDOP
	///  HDOP
	///  VDOP
	///  FT => Fix Type
	///  FQ 
	/// </summary>
	public class GPSFormatProvider : IFormatProvider, ICustomFormatter
	{
		#region ICustomFormatter Implementation
		public object GetFormat(Type formatType)
		{
			return this;
		}

		/// <summary>
		/// Formats the string using the pos item passed. 
		/// </summary>
		/// <param name="format">Format Descriptor</param>
		/// <param name="arg">Must implement IGPS</param>
		/// <param name="formatProvider">IFormatProvider</param>
		/// <returns></returns>
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			IGPS pos = arg as IGPS;
			if (pos != null)
			{
				switch (format.ToLower())
				{
					case "slatdms":
						return pos.Valid(GPSValidity.Key) ? (new DMS(pos.Latitude, true)).ToString() : "";                   
					case "latdms":
						return pos.Valid(GPSValidity.Key) ? (new DMS(Math.Abs(pos.Latitude), false)).ToString() : "";
					case "slngdms":
						return pos.Valid(GPSValidity.Key) ? (new DMS(pos.Longitude, true)).ToString() : "";
					case "lngdms":
						return pos.Valid(GPSValidity.Key) ? (new DMS(Math.Abs(pos.Longitude), false)).ToString() : "";
					case "slatdec":
						return pos.Valid(GPSValidity.Key) ? string.Format("{0:##0.00000}", pos.Latitude) : "";
					case "latdec":
						return pos.Valid(GPSValidity.Key) ? string.Format("{0:##0.00000}", Math.Abs(pos.Latitude)) : "";
					case "slngdec":
						return pos.Valid(GPSValidity.Key) ? string.Format("{0:##0.00000}", pos.Longitude) : "";
					case "lngdec":
						return pos.Valid(GPSValidity.Key) ? string.Format("{0:##0.00000}", Math.Abs(pos.Longitude)) : "";
					case "lath":
						if (pos.Valid(GPSValidity.Key))
							switch (pos.LatitudeHemisphere)
							{
								case LatitudeHemisphere.North: return "N";
								case LatitudeHemisphere.South: return "S";
							}
						return "";
					case "lngh":
						if (pos.Valid(GPSValidity.Key))
							switch (pos.LongitudeHemisphere)
							{
								case LongitudeHemisphere.East: return "E";
								case LongitudeHemisphere.West: return "W";
							}
						return "";
						
					case "lathem":
						return pos.Valid(GPSValidity.Key) ? pos.LatitudeHemisphere.ToString() : "";
					case "lnghem":
						return pos.Valid(GPSValidity.Key) ? pos.LongitudeHemisphere.ToString() : "";

					case "vel":
						return pos.Valid(GPSValidity.Additional) ? string.Format("{0:0}", pos.Velocity) : "";
                    case "alt":
						return pos.Valid(GPSValidity.Additional) ? string.Format("{0:0}", pos.Altitude) : "";
					case "head":
						return pos.Valid(GPSValidity.Additional) ? string.Format("{0:0}", pos.Heading) : "";
					case "pdop":
						return pos.Valid(GPSValidity.Precision) ? string.Format("{0:0.0}", pos.PDOP) : "";
					case "hdop":
						return pos.Valid(GPSValidity.Precision) ? string.Format("{0:0.0}", pos.HDOP) : "";
					case "vdop":
						return pos.Valid(GPSValidity.Precision) ? string.Format("{0:0.0}", pos.VDOP) : "";
					case "ft":
						return pos.FixType;
					case "fq":
						return pos.FixQuality;
					default:
						return "";
				}
			}
			else
				throw new ArgumentException("Object does not implement IGPS, cannot format it");
		}
		#endregion
	}
}
