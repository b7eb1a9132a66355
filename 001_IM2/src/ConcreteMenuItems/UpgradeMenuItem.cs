/*
 * Upgrade menu entry. Its subtitle is the translated "Current Version" template, passed to
 * VersionFormatProv under the V specifier and computed once at construction.
 */
using Evvinia.CEApp.FormatProviders;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class UpgradeMenuItem : MenuItem
	{
		private readonly VersionFormatProv fmtProv = new VersionFormatProv();

		public UpgradeMenuItem()
		{
			Icon = MenuIcons.Upgrade;
			Title = Translator.Translate("Title", "Upgrade");
			SubTitle = string.Format(fmtProv, "{0:V}", Translator.Translate("SubTitle", "Current Version: {0}"));
		}
	}
}
