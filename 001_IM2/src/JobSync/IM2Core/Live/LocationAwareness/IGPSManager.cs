/*
 * A disposable contract for GPS access that exposes the last known and latest positions, enables
 * reads, switches the receiver, records a use time, and returns recent positions starting from a
 * counter.
 */
using System;
using System.Collections.Generic;
using Evvinia.GlobalPositioning;
using System.Security.Permissions;

namespace Evvinia.CEApp
{
    public interface IGPSManager : IDisposable
    {
        Position LastKnown { get; }
        Position Latest { get; }
        void EnableGPSRead();
        void SwitchReceiver();
        void UsedRecent(DateTime deviceTime);
        List<RecentPosition> GetRecentData(int startCounter);
    }
}
