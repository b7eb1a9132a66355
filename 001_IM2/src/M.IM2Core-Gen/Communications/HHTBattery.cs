using System;
using System.Collections.Generic;
using Evvinia.CEApp.HHT;

namespace Evvinia.CEApp.Communications
{
	/// <summary>
	/// Message to send battery level back to the server with.
	/// </summary>
	public class HHTBattery : ICommunicable
	{
		#region ICommunicable Members
		/// <summary>
		/// Gets the data type.
		/// </summary>
		/// <value>The data type.</value>
		public string DataType
		{
			get { return "H"; }
		}

		/// <summary>
		/// Gets the payload.
		/// </summary>
		/// <value>The payload.</value>
		public string Payload
		{
			get
			{ return
					Clock.UtcNow.ToString( "yyyyMMddHHmmss" ) + "," +                                      //Time
					( Hardware.Instance.Device.Battery.BatteryLevel * 10 ) + "," +                         //Battery level (in percent)
					Hardware.Instance.Device.Battery.BatteryStatus;                                        //Battery Status
			}
		}
		#endregion
	}

	/// <summary>
	/// Gatherer class for collecting battery state data
	/// </summary>
	public class HHTBatteryLevelDataQueueSource : IDataQueueSource
	{
		#region IDataQueueSource Members

		public string Name
		{
			get
			{
				return "Battery Level";
			}
		}

		public IEnumerable<ICommunicable> GetData()
		{
			HHTBattery batt = null;
			try {
				batt = new HHTBattery();
			}
			catch(TypeLoadException) {
				// Not supported on x86
			}

			if(batt != null) {
				yield return batt;
			}
		}

		public int GetFrequency( bool loggedOn )
		{
			if( loggedOn ) {
				return Program.BaseConfig.DataQueue_BatteryCapture;
			}
			return Program.BaseConfig.DataQueue_BatteryCaptureLoggedOff;
		}

		#endregion
	}

	/// <summary>
	/// Methods for collecting GPS data
	/// </summary>
	public class GPSDataQueueSource : IDataQueueSource
	{
		/// <summary>
		/// Stores whether to send a null Gps
		/// </summary>
		private bool sentNullGPS = false;

		public string Name {
			get {
				return "GPS";
			}
		}

		public IEnumerable<ICommunicable> GetData()
		{
			if(Program.GPSManager != null) {
				List<RecentPosition> gpsData = Program.GPSManager.GetRecentData(gpsCounter + 1);
				DateTime prevGpsTime = DateTime.MinValue;
				foreach(RecentPosition recentGps in gpsData) {
					Evvinia.GlobalPositioning.Position gps = recentGps.GPSData;
					gpsCounter = recentGps.Counter;
					if(gps != null) {
						if(!gps.Valid(Evvinia.GlobalPositioning.GPSValidity.Key)) {
							if(!sentNullGPS) {
								sentNullGPS = true;
								yield return gps;
							}
						}
						else {
							sentNullGPS = false;
							yield return gps;
						}
						prevGpsTime = gps.DeviceTime;
					}
				}
				Evvinia.GlobalPositioning.Position latestGPS = Program.GPSManager.Latest;
				if((Clock.UtcNow - prevGpsTime).TotalSeconds > 10) {
					//More than 10 seconds behind, add the latest position
					if(latestGPS != null && latestGPS.DeviceTime > prevGpsTime) {
						if(latestGPS.FixQuality != "N" && latestGPS.FixType != "N") {
							yield return latestGPS;
							Program.GPSManager.UsedRecent(latestGPS.DeviceTime);
						}
					}
				}
			}
		}

		public int GetFrequency(bool loggedOn) {
			if(loggedOn) {
				return Program.BaseConfig.DataQueue_GPSCapture;
			}
			return Program.BaseConfig.DataQueue_GPSCaptureLoggedOff;
		}


		private int gpsCounter = -1;
	}
}
