/*
 * Menu entry titled "Printer" with the printer icon and an explicitly empty subtitle; it has no
 * other behaviour.
 */
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    public class PrinterMenuItem : MenuItem
    {
        public PrinterMenuItem()
        {
            base.Icon = MenuIcons.Printer;
            base.Title = Translator.Translate("Title", "Printer");
            base.SubTitle = "";
        }
    }
 }
