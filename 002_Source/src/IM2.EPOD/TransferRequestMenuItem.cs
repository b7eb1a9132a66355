/*
 * Menu entry with the transfer request icon, a title translated from the TransferRequestMenuTitle
 * key and an empty subtitle.
 */
using Evvinia.CEApp.Menu;
using IM2.EPOD.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
    class TransferRequestMenuItem : MenuItem
    {
        public TransferRequestMenuItem()
        {
            Icon = MenuIcons.TransferRequest;
            Title = Translator.Translate("TransferRequestMenuTitle", "Transfer Request");
            SubTitle = "";
        }
    }
}
