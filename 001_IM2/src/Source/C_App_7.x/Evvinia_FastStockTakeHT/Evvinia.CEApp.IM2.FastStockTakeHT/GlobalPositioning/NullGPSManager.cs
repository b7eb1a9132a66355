/*
 * Implements the GPS manager contract without any receiver: both position properties return null,
 * recent data is empty, and the enable, switch, usage and dispose calls do nothing.
 */
using System;
using System.Collections.Generic;
using log4net;
using Evvinia.CEApp;
using Evvinia.GlobalPositioning;

namespace Evvinia.CEApp
{
    /// <summary>
    /// GPS manager used when no GPS is configured; it never supplies a position
    /// </summary>
    public class NullGPSManager : IGPSManager
    {
    	#region IGPSManager implementation
		public Position LastKnown 
		{ 
			get 
			{ 
				return null; 
			} 
		}

		public Position Latest 
		{ 
			get 
			{ 
				return null; 
			} 
		}

		public void EnableGPSRead() { }

		public void SwitchReceiver() { }

		public void UsedRecent(DateTime deviceTime) { }

		/// <summary>
		/// Returns a new empty list whatever startCounter is, so callers can iterate the result
		/// without a null check.
		/// </summary>
		public List<RecentPosition> GetRecentData(int startCounter)
		{
			return new List<RecentPosition>();
		}
		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
		}
		#endregion
	}
}
