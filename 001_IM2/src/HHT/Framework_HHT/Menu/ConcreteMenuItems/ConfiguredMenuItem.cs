/*
 * Menu item whose title, subtitle, icon and parameter dictionary come from configuration. The
 * configuration arrives either as XML attributes through ReadConfig or as a ready-made dictionary.
 * ConfiguredMenuItemParameters turns both into a single dictionary and exposes typed properties,
 * and SetMenuProperties then copies them onto the item.
 */
namespace Evvinia.CEApp.ConcreteMenuItems
{
    using System.Collections.Generic;
    using System.Xml;

    using Evvinia.CEApp.Menu;
    using Evvinia.Resources;


    public class ConfiguredMenuItem : MenuItem, IMenuConfigReader
    {
        /// <summary>
        /// Explicit implementation, so it runs only when called through IMenuConfigReader; the
        /// item's own translator is passed in to translate the title and subtitle.
        /// </summary>
        void IMenuConfigReader.ReadConfig(XmlReader configSettings)
        {
            ConfiguredMenuItemParameters menuParameters = new ConfiguredMenuItemParameters(configSettings, Translator);

            SetMenuProperties(menuParameters);
        }

        /// <summary>
        /// Leaves title, icon and parameters unset until ReadConfig supplies them.
        /// </summary>
        public ConfiguredMenuItem() { }

        public ConfiguredMenuItem(Dictionary<string, string> menuParameters)
        {
            ConfiguredMenuItemParameters itemParameters = new ConfiguredMenuItemParameters(menuParameters);

            SetMenuProperties(itemParameters);
        }

        private void SetMenuProperties(ConfiguredMenuItemParameters menuParameters)
        {
            Title = menuParameters.Title;
            Icon = menuParameters.Icon;
            SubTitle = menuParameters.SubTitle;
            Parameters = menuParameters.Parameters;
        }
    }

    public class ConfiguredMenuItemParameters
    {
        public string Title { get { return this["Title"]; } }
        public string SubTitle { get { return this["SubTitle"]; } }
        /// <summary>
        /// A missing, null or empty Icon entry gives the blank icon. Otherwise a new
        /// ImageResourceCache is built on each access, with its source looked up from IconSource.
        /// </summary>
        public ImageResourceCache Icon 
        { 
            get 
            {
                if (string.IsNullOrEmpty(this["Icon"]))
                {
                    return MenuIcons.Blank;
                }
                else
                {
                    return new ImageResourceCache(this["Icon"], Manager.LookupSource(this["IconSource"]));
                }
            } 
        }

        public Dictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// A missing key reads as an empty string, but a key that is present with a null value, as
        /// the XML constructor can store, reads as null.
        /// </summary>
        private string this[string key]
        {
            get
            {
                if (Parameters.ContainsKey(key))
                    return Parameters[key];
                else
                    return string.Empty;
            }
        }

        public ConfiguredMenuItemParameters(Dictionary<string, string> menuParameters)
        {
            // Keeps the caller's dictionary itself, so later changes by the caller show through
            // these properties.
            Parameters = menuParameters;
        }

        public ConfiguredMenuItemParameters(XmlReader configSettings, ITranslator pageTranslator)
        {
            Parameters = new Dictionary<string, string>();

            // XmlReader returns null for an absent attribute, so each fallback below covers both
            // absent and empty values.
            string processGroupName = configSettings["Process"];

            if (string.IsNullOrEmpty(processGroupName))
            {
                processGroupName = configSettings["SubMenu"];
            }

            if (string.IsNullOrEmpty(processGroupName))
            {
                // With neither Process nor SubMenu set, the title in brackets becomes the
                // translation group; for example, Title "Stock" gives the group "[Stock]".
                processGroupName = "[" + configSettings["Title"] + "]";
            }

            // The raw config text is the fallback when the group has no translation for the key.
            Parameters.Add("Title", pageTranslator.TranslateWithParent(processGroupName, "Title", configSettings["Title"]));
            Parameters.Add("SubTitle", pageTranslator.TranslateWithParent(processGroupName, "SubTitle", configSettings["SubTitle"]));
            Parameters.Add("Icon", configSettings["Icon"]);
            Parameters.Add("IconSource", configSettings["IconSource"]);
        }
    }
}
