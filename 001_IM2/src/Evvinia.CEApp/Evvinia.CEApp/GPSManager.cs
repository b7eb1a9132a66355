/*
 * Sits between the Receiver and the application. The Receiver calls Update on its worker thread
 * for each reading; Update keeps the latest and the last fully valid positions, feeds track points
 * into a bounded list, and forwards the reading to every registered callback. EnableGPSRead loads
 * tracking thresholds from BaseConfig and then starts polling. SwitchReceiver rewrites the serial
 * settings of the current GPS Intermediate Driver entry in the registry and restarts polling.
 * GetRecentData returns track points from a given counter onward.
 */
namespace Evvinia.CEApp
{
    using Evvinia.CEApp;
    using Evvinia.CEApp.GPSHardware;
    using Evvinia.GlobalPositioning;
    using Microsoft.Win32;
    using System.Text.RegularExpressions;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using log4net;

    public class GPSManager : IGPSManager, IDisposable
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(GPSManager));

        public void Dispose()
        {
            Log.Info("Shutting Down");
            DisableGPSRead();
            this.receiver.Dispose();
            this.allCallbacks.Clear();
        }

        /// <summary>
        /// Seconds of track history to keep; it is divided by the polling interval to give
        /// maxRecent.
        /// </summary>
        private const int MaxRecentTime = 180;
        /// <summary>
        /// Speed at or below which the device counts as stopped, compared against
        /// Additional.Velocity.
        /// </summary>
        private const int SpeedThreshold = 5;
        readonly Receiver receiver;
        readonly List<RecentPosition> recentData = new List<RecentPosition>();
        int maxRecent = 18;
        int bearingThreshold = 20;
        int bearingSpeedChange = 16;
        int bearingHighSpeed = 15;
        int pollingInterval = 10;
        readonly List<GPSCallback> allCallbacks;
        /// <summary>
        /// Last position not added to the track; it is inserted before a turning point so the track
        /// keeps where the turn began.
        /// </summary>
        Position recentDiscarded;
        Position lastKnown;
        Position latest;

        /// <summary>
        /// Only ever points to an object GPSKey, Additional, Precision validated
        /// </summary>
        public Position LastKnown
        {
            get
            {
                return lastKnown;
            }
            private set
            {
                lastKnown = value;
            }
        }

        public Position Latest
        {
            get
            {
                return latest;
            }
            private set
            {
                latest = value;
            }
        }

        public GPSManager(IEnumerable<GPSCallback> allCallbacks)
        {
            this.allCallbacks = new List<GPSCallback>(allCallbacks);
            this.receiver = new Receiver(new GPSCallback(this.Update));
        }

        public void EnableGPSRead()
        {
            this.bearingThreshold = Program.BaseConfig.GPSTracking_Bearing_Threshold_LowSpeed;
            this.bearingSpeedChange = Program.BaseConfig.GPSTracking_Bearing_Speed_Threshold;
            this.bearingHighSpeed = Program.BaseConfig.GPSTracking_Bearing_Threshold_HiSpeed;
            this.pollingInterval = Program.BaseConfig.GPSTracking_Polling_Interval;
            // With a 10 s interval this keeps 180 / 10 = 18 points; an interval of 0 throws
            // DivideByZeroException here.
            this.maxRecent = GPSManager.MaxRecentTime / this.pollingInterval;

            // The interval is converted to milliseconds, and the first read is delayed by 2000 ms.
            this.receiver.StartPolling(pollingInterval * 1000, 2000);
        }

        void DisableGPSRead()
        {
            this.receiver.EndPolling();
        }

        public void SwitchReceiver()
        {
            string comPort = GPSProfiles.ActiveGPSSettings.CommPort;
            string baudRate = GPSProfiles.ActiveGPSSettings.BaudRate;
            // Nothing changes unless a port is set and the baud rate is 4 to 6 digits, such as
            // 9600 or 115200.
            if (!string.IsNullOrEmpty(comPort) && Regex.Match(baudRate, @"^\d{4,6}$").Success)
            {
                DisableGPSRead();
                foreach (var callback in allCallbacks)
                {
                    // Callbacks receive (null, null), so listeners see that no reading is
                    // available while the receiver restarts.
                    callback(null, null);
                }
                {
                    // The driver key is named by CurrentDriver; if that value is missing, polling
                    // still restarts with the old settings.
                    String driver = Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\GPS Intermediate Driver\Drivers\", "CurrentDriver", null) as string;
                    if (!string.IsNullOrEmpty(driver))
                    {
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\GPS Intermediate Driver\Drivers\" + driver, "CommPort", comPort);
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\GPS Intermediate Driver\Drivers\" + driver, "Baud", int.Parse(baudRate));
                    }
                    Thread.Sleep(200);
                    EnableGPSRead();
                }
            }
        }

        public void Update(Position pos, SignalStrength str)
        {
            // Null, cached or keyless readings clear Latest but are still forwarded to the
            // callbacks below.
            if ((pos == null) || pos.Cached || !pos.Valid(GPSValidity.Key))
            {
                this.Latest = null;
            }
            else
            {
                // Only readings with movement data and a known fix become LastKnown and track
                // candidates, so AddChangedData can read Additional without a null check.
                if (pos.Valid(GPSValidity.Additional) && pos.Valid(GPSValidity.Fix))
                {
                    LastKnown = pos;
                    AddChangedData(pos);
                }
                this.Latest = pos;
            }
            foreach (var callback in this.allCallbacks)
            {
                callback(pos, str);
            }
        }

        public List<RecentPosition> GetRecentData()
        {
            return GetRecentData(0);
        }

        public List<RecentPosition> GetRecentData(int startCounter)
        {
            // With counters 5, 6, 7: start 6 returns [6,7]; start 2, already trimmed, returns all
            // three; start 9, or an empty list, returns nothing.
            int sendFromIndex = recentData.FindIndex((item) => { return item.Counter == startCounter; });
            if (sendFromIndex == -1)
            {
                if (recentData.Count > 0 && startCounter < recentData[0].Counter)
                {
                    sendFromIndex = 0;
                }
                else
                {
                    sendFromIndex = recentData.Count;
                }
            }
            return recentData.GetRange(sendFromIndex, recentData.Count - sendFromIndex);
        }

        public void UsedRecent(DateTime deviceTime)
        {
            // Forgets the pending discarded point once a caller reports using it, matched by
            // DeviceTime, so it is not reinserted before a later turn.
            if (recentDiscarded != null && recentDiscarded.DeviceTime == deviceTime)
            {
                recentDiscarded = null;
            }
        }

        void AddChangedData(Position pos)
        {
            if (Program.BaseConfig.GPSTracking_Simple)
            {
                recentData.Clear();
                recentData.Add(new RecentPosition(pos));
                return;
            }

            bool addPoint = false;
            // Only 3D fixes with known quality are considered; anything else becomes the discarded
            // point.
            if (pos.FixType == "3" && pos.FixQuality != Position.FixUnknown)
            {
                if (recentData.Count == 0)
                {
                    addPoint = true;
                }
                else
                {
                    Position last = recentData[recentData.Count - 1].GPSData;
                    int dirChange = bearingThreshold;
                    if (pos.Additional.Velocity > bearingSpeedChange)
                    {
                        dirChange = bearingHighSpeed;
                    }
                    // With a threshold of 20 and speed above SpeedThreshold, headings 90 then 130
                    // differ by 40 and count as a turn. Headings 350 then 10 differ by 340, which
                    // is not below 340, so a wrap through north is not counted.
                    if (Math.Abs(last.Additional.Heading - pos.Additional.Heading) > dirChange
                        && pos.Additional.Velocity > SpeedThreshold
                        && Math.Abs(last.Additional.Heading - pos.Additional.Heading) < (360 - dirChange))//Heading is 359 => 0
                    {
                        addPoint = true;
                        if (recentDiscarded != null)
                        {
                            recentData.Add(new RecentPosition(recentDiscarded));
                        }
                    }
                    // Crossing SpeedThreshold in either direction, whether stopping or starting,
                    // also records a point.
                    if (last.Additional.Velocity > SpeedThreshold && pos.Additional.Velocity <= SpeedThreshold)
                    {
                        addPoint = true;
                    }
                    else if (last.Additional.Velocity <= SpeedThreshold && pos.Additional.Velocity > SpeedThreshold)
                    {
                        addPoint = true;
                    }
                }
            }

            if (addPoint)
            {
                recentData.Add(new RecentPosition(pos));
                recentDiscarded = null;
            }
            else
            {
                recentDiscarded = pos;
            }

            //This cycle safeguards against weird GPS driver timing, which would signal multiple times between logging GPS points
            while (recentData.Count > this.maxRecent)
            {
                // The oldest points are dropped first, bounding the list to maxRecent.
                recentData.RemoveAt(0);
            }
        }
    }

    public class RecentPosition
    {
        /// <summary>
        /// Shared by all instances and incremented on each construction, so counters rise in
        /// creation order and identify points for GetRecentData.
        /// </summary>
        static int counter;
        public readonly Position GPSData;
        public readonly int Counter;
        public RecentPosition(Position pos) 
        {
            GPSData = pos;
            Counter = counter++;
        }
    }
}
