/*
 * Screen Lock menu entry with only a translated title and its icon.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class ScreenLockMenuItem : MenuItem
	{
		public ScreenLockMenuItem()
		{
			Title = Translator.Translate("Title", "Screen Lock");
			Icon = MenuIcons.ScreenLock;
		}
	}
}
