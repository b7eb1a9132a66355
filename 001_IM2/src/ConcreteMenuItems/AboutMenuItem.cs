/*
 * Menu entry for the About screen: an icon, a translated title, and a subtitle formatted once at
 * construction through VersionFormatProv.
 */
using Evvinia.CEApp.FormatProviders;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class AboutMenuItem : MenuItem
	{
		private readonly VersionFormatProv fmtProv = new VersionFormatProv();

		public AboutMenuItem()
		{
			Icon = MenuIcons.About;
			Title = Translator.Translate("Title", "About");
			SubTitle = string.Format(fmtProv, "{0:V}", "v {0}");
		}
	}
}
