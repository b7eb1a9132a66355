/*
 * Settings menu entry with only a translated title and its icon.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class SettingsMenuItem : MenuItem
	{
		public SettingsMenuItem()
		{
			Title = Translator.Translate("Title", "Settings");
			Icon = MenuIcons.Settings;
		}
	}
}
