namespace Evvinia.CEApp.Forms.Questionnaire
{
    using System;
    using System.Xml;
    using Evvinia.CEApp.DataSources;

    /// <summary>
    /// Identifier.
    /// </summary>
    public class QuestionnaireIdentifier
    {
        private string identifierType;
        private string extract;

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="language">The language.</param>
        /// <returns>Returns a identifier struct</returns>
        public static QuestionnaireIdentifier ReadXml(XmlReader node, LanguageData language)
        {
            string type = node.GetAttribute("type");
            string extract = QuestionBase.ReadAttribute(node, "extract", null);

            QuestionnaireIdentifier identifier = new QuestionnaireIdentifier(type, extract);
            return identifier;
        }

        /// <summary>
        /// Gets or sets IdentifierType.
        /// </summary>
        public string IdentifierType
        {
            get { return identifierType; }
            private set { identifierType = value; }
        }

        /// <summary>
        /// Gets or sets Extract.
        /// </summary>
        public string Extract
        {
            get { return extract; }
            private set { extract = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionnaireIdentifier"/> class.
        /// </summary>
        /// <param name="type">Identifier Type.</param>
        /// <param name="extract">Extract.</param>
        public QuestionnaireIdentifier(string type, string extract)
        {
            this.IdentifierType = type;
            this.Extract = extract;
        }
    }
}
