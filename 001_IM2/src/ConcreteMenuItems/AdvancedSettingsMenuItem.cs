/*
 * Menu entry for Advanced Settings with only a translated title and an icon, and no subtitle or
 * activation behaviour.
 */
using Evvinia.Resources;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class AdvancedSettingsMenuItem : MenuItem
	{
		public AdvancedSettingsMenuItem()
		{
			Title = Translator.Translate("Title", "Advanced Settings");
			Icon = MenuIcons.AdvancedSettings;
		}
	}
}
