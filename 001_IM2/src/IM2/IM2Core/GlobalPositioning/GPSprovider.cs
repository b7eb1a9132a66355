/*
 * Callback signature through which a GPS source sends a position together with its signal
 * strength.
 */
namespace Evvinia.GlobalPositioning
{
    public delegate void GPSCallback(Position pos, SignalStrength str);
}
