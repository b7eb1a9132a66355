/*
 * Exit menu entry with a translated title and the Exit icon.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class ExitMenuItem : MenuItem
	{
		public ExitMenuItem()
		{
			Title = Translator.Translate("Title", "Exit");
			Icon = MenuIcons.Exit;
		}
	}
}
