/*
 * Menu screens that differ only in how each constructor sets MenuTitle through the inherited
 * Translator. The first two look up the "MenuTitle" key alone, and the last two also pass an
 * uppercase title string.
 */
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Menu;

namespace Evvinia.EPOD.MenuScreens
{
	class RunActivitiesMenu : MenuForm
	{
		public RunActivitiesMenu()
		{
			this.MenuTitle = this.Translator.Text("MenuTitle");
		}
	}

	class VehicleActivitiesMenu : MenuForm
	{
		public VehicleActivitiesMenu()
		{
			this.MenuTitle = this.Translator.Text("MenuTitle");
		}
	}

	class DailyActivitiesMenu : MenuForm
	{
		public DailyActivitiesMenu()
		{
			// Translate takes a second argument here, unlike the Text call used by the two menus
			// above.
			this.MenuTitle = this.Translator.Translate("MenuTitle", "DAILY ACTIVITIES");
		}
	}

	class OtherFunctionsMenu : MenuForm
	{
		public OtherFunctionsMenu()
		{
			this.MenuTitle = this.Translator.Translate("MenuTitle", "OTHER FUNCTIONS");
		}
	}

}
