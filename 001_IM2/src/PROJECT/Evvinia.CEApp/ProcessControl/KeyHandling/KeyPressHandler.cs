/*
 * Wraps a key action whose handler and enabled state are fetched through delegates each time it
 * fires, so both can change after construction. InvokeAction calls the handler only when a handler
 * source exists, Enabled is true and the source returns a non-null handler.
 */
using System;
using Microsoft.WindowsCE.Forms;

namespace Evvinia.CEApp.ProcessControl.KeyHandling
{
	public class KeyPressHandler
	{
		protected static readonly Func<bool> Always = () => true;

		private readonly Func<bool> isEnabledSource;
		private readonly Func<EventHandler> eventHandlerSource;

		public bool Enabled => this.isEnabledSource();

		public KeyPressHandler()
		{
			// Defaults to Always, so a handler built without an enabled source is always enabled.
			// The three-argument constructor overrides this afterwards.
			this.isEnabledSource = Always;
		}

		public KeyPressHandler(Func<EventHandler> eventHandlerSource) : this()
		{
			this.eventHandlerSource = eventHandlerSource;
		}

		public KeyPressHandler(Func<EventHandler> eventHandlerSource, Func<bool> isEnabledSource) : this(eventHandlerSource)
		{
			this.isEnabledSource = isEnabledSource;
		}

		public void InvokeAction(object source, EventArgs eventArgs)
		{
			if (this.eventHandlerSource != null && this.Enabled)
			{
				var handler = this.eventHandlerSource();
				handler?.Invoke(source, eventArgs);
			}
		}
	}
}
