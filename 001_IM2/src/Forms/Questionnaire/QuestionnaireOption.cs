namespace Evvinia.CEApp.Forms.Questionnaire
{
    using System.Xml;

    /// <summary>
    /// Questionnaire Option
    /// </summary>
    public class QuestionnaireOption
    {
        private string key;
        private string display;
        private string keyPress;
        private string group;

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="optionNode">The option node.</param>
        /// <param name="language">The language.</param>
        /// <returns>Returns a option struct</returns>
        public static QuestionnaireOption ReadXml(XmlReader optionNode, LanguageData language)
        {
            string key = optionNode.GetAttribute("key");

            string keypress = optionNode.GetAttribute("keypress");

            string group = QuestionBase.ReadAttribute(optionNode, "group", string.Empty);

            return new QuestionnaireOption(key, language, keypress, group);
        }

        /// <summary>
        /// Gets or sets Key
        /// </summary>
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        
        /// <summary>
        /// Gets or sets Display
        /// </summary>
        public string Display
        {
            get { return display; }
            set { display = value; }
        }

        /// <summary>
        /// Gets or sets KeyPress
        /// </summary>
        public string KeyPress
        {
            get { return keyPress; }
            set { keyPress = value; }
        }

        /// <summary>
        /// Gets or sets Group
        /// </summary>
        public string Group
        {
            get { return group; }
            set { group = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionnaireOption"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="display">The display.</param>
        /// <param name="keyPress">The key press.</param>
        /// <param name="group">The group.</param>
        public QuestionnaireOption(string key, string display, string keyPress, string group)
        {
            this.Key = key;
            this.Display = display;
            this.KeyPress = keyPress;
            this.Group = group;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionnaireOption"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="language">The language.</param>
        /// <param name="keyPress">The key press.</param>
        /// <param name="group">The group.</param>
        public QuestionnaireOption(string key, LanguageData language, string keyPress, string group)
        {
            this.Key = key;
            this.Display = QuestionBase.ReadLanguage(key, language, key);
            this.KeyPress = keyPress;
            this.Group = group;
        }
    }
}
