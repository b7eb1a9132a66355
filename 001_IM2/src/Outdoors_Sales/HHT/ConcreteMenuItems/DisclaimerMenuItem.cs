/*
 * Disclaimer menu entry whose subtitle comes from formatting the text "v {0}" through
 * VersionFormatProv's "V" format; what that shows depends on the provider.
 */
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    using FormatProviders;

    using Evvinia.Resources;

    class DisclaimerMenuItem : MenuItem
    {
        private readonly VersionFormatProv fmtProv = new VersionFormatProv();

        public DisclaimerMenuItem()
        {
            base.Icon = MenuIcons.Disclaimer;
            base.Title = Translator.Translate("Title", "Disclaimer");
            SubTitle = string.Format(fmtProv, "{0:V}", "v {0}");
        }
    }
}
