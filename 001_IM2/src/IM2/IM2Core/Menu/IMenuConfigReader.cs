/*
 * Contract for components that take their menu settings from XML.
 */
using System.Xml;

namespace Evvinia.CEApp.Menu
{
    public interface IMenuConfigReader
    {
        void ReadConfig(XmlReader configSettings);
    }
}
