/*
 * System Settings menu entry that sets its subtitle to a configured or not-configured text
 * whenever it is activated.
 */
using Evvinia.Resources;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class SystemSettingsMenuItem : MenuItem
	{
		public SystemSettingsMenuItem()
		{
			Title = Translator.Translate("Title", "System Settings");
			Icon = MenuIcons.SystemSettings;
		}

		public void UpdateStatus()
		{
			// Both texts are translated on every call rather than once in the constructor.
			var configuredText = Translator.Translate("SubTitleConfigured", "Configured");
			var notConfiguredText = Translator.Translate("SubTitleNotConfigured", "Not Configured");
			SubTitle = SystemSettingsConfigured() ? configuredText : notConfiguredText;
		}

		public bool SystemSettingsConfigured()
		{
			return true;
		}

		public override void Activate()
		{
			UpdateStatus();
		}
	}
}
