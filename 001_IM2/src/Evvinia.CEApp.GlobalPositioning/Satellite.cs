/*
 * Immutable record of one satellite used in a fix, pairing its PRN with the elevation, azimuth and
 * signal-to-noise values reported for it in view.
 */
namespace Evvinia.GlobalPositioning
{
    public class Satellite
    {
        public readonly int SatelliteNumber;
        public readonly int Elevation;
        public readonly int Azimuth;
        public readonly int Signal;
        internal Satellite() { }
        internal Satellite(int satelliteNumber, int elevation, int azimuth, int signal)
        {
            SatelliteNumber = satelliteNumber;
            Elevation = elevation;
            Azimuth = azimuth;
            Signal = signal;
        }
    }
}
