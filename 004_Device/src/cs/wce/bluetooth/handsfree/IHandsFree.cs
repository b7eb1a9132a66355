/*
 * Contract for a Bluetooth hands-free device, plus the fixed set of results its operations return.
 */
using System;

namespace Evvinia.Bluetooth.Handsfree
{
    public interface IHandsFree : IDisposable
    {
        string Name { get; }

        string Address { get; }

        HandsFreePairResult LastPairResult { get; }

        /// <summary>
        /// This is settable, so callers can mark a device as paired without calling Pair.
        /// </summary>
        bool Paired { get; set; }

        HandsFreePairResult Pair();

        HandsFreePairResult UnPair();

        HandsFreePairResult Connect();

        HandsFreePairResult Disconnect();
    }

    public enum HandsfreeType
    {
        Generic
    }

    /// <summary>
    /// The outcome of pairing with, or connecting to, a hands-free device.
    /// </summary>
    public sealed class HandsFreePairResult
    {
        public static readonly HandsFreePairResult Success = new HandsFreePairResult("Success");
        public static readonly HandsFreePairResult DeviceNotFound = new HandsFreePairResult("Device not found");
        public static readonly HandsFreePairResult Failed = new HandsFreePairResult("Failed");

        private readonly string description;

        private HandsFreePairResult(string description)
        {
            this.description = description;
        }

        public override string ToString()
        {
            return description;
        }
    }
}
