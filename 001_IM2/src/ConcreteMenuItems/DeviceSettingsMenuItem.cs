/*
 * Device Settings menu entry that sets its subtitle to a configured or not-configured text each
 * time it is activated.
 */
using Evvinia.Resources;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	 internal class DeviceSettingsMenuItem : MenuItem
	{
		/// <summary>
		/// Both status texts are translated once in the constructor and reused by every
		/// UpdateStatus call.
		/// </summary>
		private readonly string ConfiguredText;
		private readonly string NotConfiguredText;

		public DeviceSettingsMenuItem()
		{
			Title = Translator.Translate("Title", "Device Settings");
			Icon = MenuIcons.DeviceSettings;
			ConfiguredText = Translator.Translate("ConfiguredText", "Configured");
			NotConfiguredText = Translator.Translate("NotConfiguredText", "Not Configured");
		}

		public void UpdateStatus()
		{
			SubTitle = DeviceSettingsConfigured() ? ConfiguredText : NotConfiguredText;
		}

		public override void Activate()
		{
			UpdateStatus();
		}

		private bool DeviceSettingsConfigured()
		{
			return true;
		}
	}
}
