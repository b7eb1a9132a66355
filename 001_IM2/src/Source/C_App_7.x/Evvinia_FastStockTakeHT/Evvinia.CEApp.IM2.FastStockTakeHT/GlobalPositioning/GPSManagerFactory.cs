using System.Collections.Generic;
using Evvinia.GlobalPositioning;

namespace Evvinia.CEApp.GlobalPositioning
{
    /// <summary>
    /// Used by IM2 to find out what GPS it should use
    /// </summary>
    public class GPSManagerFactory
    {
        public void AttachListener(Evvinia.GlobalPositioning.GPSCallback listenEvent)
        {
			allCallbacks.Add(listenEvent);
        }

        public IGPSManager BuildManager()
        {
			switch (Program.BaseConfig.GPSManager)
			{
				case "Null":
					return new NullGPSManager();
				default:
					return new GPSManager(allCallbacks);
			}
        }

		private readonly List<GPSCallback> allCallbacks = new List<GPSCallback>();
	}
}
