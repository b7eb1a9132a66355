/*
 * Log On menu entry whose title and logged-off subtitle are both translated once in the
 * constructor.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	public class LogOnMenuItem : MenuItem
	{
		public LogOnMenuItem()
		{
			Title = Translator.Translate("Title", "Log On");
			SubTitle = Translator.Translate("SubTitle", "User is logged off");
			Icon = MenuIcons.Logon;
		}
	}
}
