using System;

namespace Evvinia.GlobalPositioning
{
    /// <summary>
    /// Attribute that identifies whether the position information is already relative or is relative to us
    /// </summary>
    public enum LatitudeHemisphere 
    {
        North,
        South
    }
    
    
    /// <summary>
    /// Attribute that identifies whether the position information is already relative or is relative to us
    /// </summary>
    public enum LongitudeHemisphere 
    {
        East,
        West
    }

    /// <summary>
    /// The GPS validity flag indicates which parameters are valid (set).
    /// </summary>
    [Flags()]
    public enum GPSValidity{
        None				=	0x0,
        Key					=	0x1,
        Additional			=	0x2,
        Precision			=	0x4,
        Fix					=   0x8,
        Valid				=   0x7,
        // other names: the position (key data), the dilution of precision, the fix solution
        Position			=	Key,
        PDOP				=	Precision,
        Solution			=	Fix
    }
}
