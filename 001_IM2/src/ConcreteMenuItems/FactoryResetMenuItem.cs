/*
 * Factory Reset menu entry with only a translated title and its icon.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class FactoryResetMenuItem : MenuItem
	{
		public FactoryResetMenuItem()
		{
			Title = Translator.Translate("Title", "Factory Reset");
			Icon = MenuIcons.FactoryReset;
		}
	}
}
