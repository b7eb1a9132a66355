/*
 * Read-only view of a GPS fix: position with hemispheres, speed, heading, altitude,
 * dilution-of-precision figures and fix descriptors.
 */
using Evvinia.GlobalPositioning;

namespace Evvinia.CEApp.FormatProviders
{
	internal interface IGPS
	{
        /// <summary>
        /// Checks the fix against the given GPSValidity flag; what counts as valid is left to the
        /// implementer.
        /// </summary>
        bool Valid(GPSValidity ValidFlag);
		decimal Latitude { get;}
		decimal Longitude { get;}
		LatitudeHemisphere LatitudeHemisphere { get;}
		LongitudeHemisphere LongitudeHemisphere { get;}
		double Velocity { get;}
		float Heading { get;}
		float Altitude { get;}
		float PDOP { get;}
		float HDOP { get;}
		float VDOP { get;}
		string FixType{ get;}
		string FixQuality{ get;}
	}
}
