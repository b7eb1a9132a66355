/*
 * Contract for filling a menu item list from XML read by an XmlReader.
 */
using System.Xml;


namespace Evvinia.CEApp.Menu
{
    public interface IMenuLoader
    {
        void LoadMenuItems(XmlReader configSettings, MenuItemBoundList menuItems);
    }
}
