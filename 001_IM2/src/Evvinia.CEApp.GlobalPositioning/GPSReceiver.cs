/*
 * Runs a background thread that polls the GPS driver and hands each reading, converted into a
 * Position and a SignalStrength, to every registered callback in order. StartPolling opens the
 * device and starts the thread, and WorkerThreadProc waits on the quit event between reads.
 * EndPolling sets that event, joins the thread and only then closes the device. Callbacks
 * therefore run on the worker thread, not on the caller's thread.
 */
namespace Evvinia.GlobalPositioning
{
	using System;
    using System.Collections.Generic;
    using System.Linq;
	using System.Threading;
	using Evvinia.NativeMethods;
    using Evvinia.CEApp;

	public sealed class Receiver : IDisposable
	{
		GpsDevice m_device;
		/// <summary>
		/// Signalling this ends the worker loop at once, because its timed waits double as the
		/// delay between reads.
		/// </summary>
		readonly ManualResetEvent m_quitEvent;
		Thread m_workerThread;
		readonly List<GPSCallback> m_callbacks;
	    int m_delay;
	    int m_interval;

		public Receiver(params GPSCallback[] callbacks)
		{
			m_callbacks = new List<GPSCallback>(callbacks);
			m_quitEvent = new ManualResetEvent(false);
		}

		public void Dispose()
		{
			try
			{
				if (null != m_workerThread) { EndPolling(); }
			}
			finally
			{
				m_quitEvent.Close();
			}
            m_callbacks.Clear();
		}

		public void StartPolling(int Interval, int Delay)
		{
			// A call made while a worker already runs is ignored, including its new timings.
			if (null == m_workerThread )
			{
			    m_delay = Delay;
			    m_interval = Interval;
				try
				{
					// Clears a Set left by an earlier EndPolling; otherwise the new worker would
					// exit at its first wait.
					m_quitEvent.Reset();

					m_device = GpsDevice.Open(IntPtr.Zero);
					if (null != m_device)
					{
						Thread t = new Thread(new ThreadStart(this.WorkerThreadProc));
						t.Name = "GPS";
                        t.IsBackground = true;
						t.Start();
						m_workerThread = t;
					}
				}
				finally
				{
					// If the thread never started, for example because Start threw, the opened
					// handle is closed here.
					if (null == m_workerThread && null != m_device)
					{
						m_device.Close();
						m_device = null;
					}
				}
			}
		}

		public void EndPolling()
		{
			if (null != m_workerThread)
			{
				m_quitEvent.Set();
				// The thread is joined before Close because ReadPosition uses m_device; closing
				// first could release the handle during a read.
				m_workerThread.Join();
				m_workerThread = null;
				m_device.Close();
				m_device = null;
			}
		}

		void WorkerThreadProc()
		{
            // WaitOne returns true once quit is signalled, so reads start after m_delay ms and
            // repeat every m_interval ms until then.
            bool exit = m_quitEvent.WaitOne(m_delay, false );

			while (!exit)
			{
                SignalStrength sigStrength;
                Position pos = ReadPosition(out sigStrength);

                foreach (GPSCallback callback in m_callbacks)
				{
					callback(pos, sigStrength);
				}

				exit = m_quitEvent.WaitOne( m_interval, false);
			}
		}

		Position ReadPosition(out SignalStrength sigStrength)
		{
			GPS.POSITION pos = new GPS.POSITION();
			m_device.GetPosition(ref pos, 20000);

			DateTime deviceRead = m_device.GetDeviceReadTimeUTC();
            // A reading is cached when the driver flags it so or when its last data is older than
            // the polling interval plus one second. With an interval of 10, anything older than 11
            // s counts, and a failed state query (MinValue) always does.
            bool positionCached = 0 != (GPS.PositionFlags.POSITION_STATUS_F_CACHED & pos.dwFlags) || 
                ( DateTime.UtcNow - deviceRead).TotalSeconds > Program.BaseConfig.GPSTracking_Polling_Interval + 1;
            

            Nullable<double> latitude = null;
            Nullable<double> longitude = null;
            // Coordinates are used only when both the lat/lon bit and the fix bit are set.
            if (0 != (GPS.ValidFields.POSITION_VALID_LATLON & pos.dwValidFields) &&
                0 != (GPS.ValidFields.POSITION_VALID_LATLON_FIX & pos.dwValidFields))
            {
                latitude = pos.dblLatitude;
                longitude = pos.dblLongitude;
            }

            Nullable<DateTime> datetimeutc = null;
            if (0 != (GPS.ValidFields.POSITION_VALID_GPS_TIME & pos.dwValidFields))
            {
                Time.FILETIME utcFileTime = new Time.FILETIME();
                if (Time.SystemTimeToFileTime(ref pos.stUTCTime, ref utcFileTime))
                {
                    // An all-zero FILETIME is left as null rather than turned into a DateTime.
                    if (utcFileTime.dwHighDateTime != 0 || utcFileTime.dwLowDateTime != 0)
                    {
                        datetimeutc = DateTime.FromFileTimeUtc((long)utcFileTime);
                    }
                }
            }

            // Velocity starts at 0, not null, so a missing speed reports 0 and does not on its own
            // stop Position from building Additional.
            Nullable<double> velocity = 0;
            if (0 != (GPS.ValidFields.POSITION_VALID_SPEED & pos.dwValidFields))
            {
                velocity = pos.flSpeed;
            }

            Nullable<Single>  heading = null;
            if (0 != (GPS.ValidFields.POSITION_VALID_HEADING & pos.dwValidFields))
            {
                heading = pos.flHeading;
            }

            Nullable<Single>  aboveSeaLevel = null;
            if (0 != (GPS.ValidFields.POSITION_VALID_VERTICAL_ERROR & pos.dwValidFields))
            {
                aboveSeaLevel = pos.flAltitudeWRTSeaLevel;
            }

            Nullable<float> pdop = null;
            if (0 != (GPS.ValidFields.POSITION_VALID_PDOP & pos.dwValidFields))
            {
                pdop = pos.flPositionDilutionOfPrecision;
            }

            Nullable<float> vdop = null;
            if (0 != (GPS.ValidFields.POSITION_VALID_VDOP & pos.dwValidFields))
            {
                vdop = pos.flVerticalDilutionOfPrecision;
            }

            Nullable<float> hdop = null;
            if (0 != (GPS.ValidFields.POSITION_VALID_HDOP & pos.dwValidFields))
            {
                hdop = pos.flHorizontalDilutionOfPrecision;
            }

            string fixtype;
            // Codes map to the strings that Position and GPSManager compare against: "2"/"3" for
            // fix type and "D"/"G" for quality, with FixUnknown for anything else.
            switch (pos.FixType)
            {
                case GPS.FIX_TYPE.FIX_2D: fixtype = "2"; break;
                case GPS.FIX_TYPE.FIX_3D: fixtype = "3"; break;
                default: fixtype = Position.FixUnknown; break;
            }

            string fixquality;
            switch (pos.FixQuality)
            {
                case GPS.FIX_QUALITY.FIX_QUALITY_EXACT: fixquality = "D"; break;
                case GPS.FIX_QUALITY.FIX_QUALITY_NORMAL: fixquality = "G"; break;
                default: fixquality = Position.FixUnknown; break;
            }
            

            Position retVal = new Position( 
                    positionCached,
                    latitude, 
                    longitude,
                    datetimeutc,
                    velocity,
                    aboveSeaLevel,
                    heading,
                    pdop,
                    vdop, 
                    hdop, 
                    fixtype,
                    fixquality
                    );

            sigStrength = new SignalStrength();
            if (0 != (GPS.ValidFields.POSITION_VALID_SATELLITE_COUNT & pos.dwValidFields))
            {
                // Each used PRN is found in the in-view PRN array, and that index picks elevation,
                // azimuth and SNR from the parallel arrays; used PRNs not in view are dropped.
                // With used [5,12] and in view [12,7,5], satellite 5 reads index 2 and satellite
                // 12 reads index 0.
                var readQuery = from satelliteNumber in pos.rgdwSatellitesUsedPRNs
                                let satInViewIndex = Array.IndexOf(pos.rgdwSatellitesInViewPRNs, satelliteNumber)
                                select new { satelliteNumber, satInViewIndex };
                var containedQuery = from a in readQuery
                                    where a.satInViewIndex >= 0
                                    select new Satellite(a.satelliteNumber, pos.rgdwSatellitesInViewElevation[a.satInViewIndex], pos.rgdwSatellitesInViewAzimuth[a.satInViewIndex], pos.rgdwSatellitesInViewSignalToNoiseRatio[a.satInViewIndex]);

                sigStrength = new SignalStrength(containedQuery);
            }
            else
            {
                sigStrength = new SignalStrength();
            }

			return retVal;
		}
	}
}
