/*
 * Summarises the satellites used in a fix. The no-argument form holds none, and the other copies
 * its input into a list so that a deferred query runs only once.
 */
namespace Evvinia.GlobalPositioning
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SignalStrength
    {
        public readonly IEnumerable<Satellite> Satellites;
        public SignalStrength()
        {
            Satellites = Enumerable.Empty<Satellite>();
        }
        public SignalStrength(IEnumerable<Satellite> satellites)
        {
            Satellites = new List<Satellite>(satellites);
        }

        public int NumberOfSatellites
        {
             get{return Satellites.Count();}
        }

        /// <summary>
        /// Min, Max and Average throw on an empty set, so check NumberOfSatellites first; the
        /// average is truncated, so 30 and 31 give 30.
        /// </summary>
        public int MinimumSignalStrength
        {
            get{return Satellites.Min(s=>s.Signal);}
        }

        public int MaximumSignalStrength
        {
            get{return Satellites.Max(s=>s.Signal);}
        }

        public int AverageSignalStrength
        {
            get{return (int)Satellites.Average(s=>s.Signal);}
        }
    }
}
