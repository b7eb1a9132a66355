using System;
using Microsoft.WindowsCE.Forms;

namespace Evvinia.CEApp.ProcessControl.KeyHandling
{
	public class KeyPressAndHoldHandler : KeyPressHandler
	{
		/// <summary>
		/// Gets a value indicating whether the key is Silent (as opposed to physical press feedback) 
		/// Silent keys have feedback online (via vibration after the NotificationTime), and only evaluate a HoldTime()
		/// press. Non silent will feedback after the HoldTime, but will not evaluate the press
		/// unless the key is released 
		/// </summary>
		/// <value><c>true</c> if this instance is silent; otherwise, <c>false</c>.</value>
		public bool IsSilent { get; private set; }

		public int HoldTime { get; private set; }

		public int NotificationTime { get; private set; }

		public KeyPressAndHoldHandler(Func<EventHandler> eventHandlerSource, int notificationTime, int holdTime, bool isSilent, Func<bool> isEnabledSource)
			: base(eventHandlerSource, isEnabledSource)
		{
			this.IsSilent = isSilent;
			this.NotificationTime = notificationTime;
			this.HoldTime = holdTime;
		}

		public KeyPressAndHoldHandler(Func<EventHandler> eventHandlerSource, int holdTime)
			: base(eventHandlerSource)
		{
			this.IsSilent = false;
			this.HoldTime = holdTime;
		}
	}

}
