/*
 * Resolves identifier definitions by name, preferring ones local to a questionnaire over the
 * shared IdentifiersSource.Instance set. Local definitions come from AddOverride or from
 * ReadFromXml, which builds one IdentifierType and its subtypes from an XML reader. Both store
 * into the one dictionary keyed by IdentifierType.Type. GetIdentifier checks that dictionary first
 * and falls back to the shared source for any name not held locally.
 */
namespace Evvinia.CEApp.Forms.Questionnaire
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Evvinia.Controls;

    /// <summary>
    /// Identifier Source
    /// </summary>
    public class QuestionnaireIdentifiersSource : IIdentifierSource
    {
        private Dictionary<string, IdentifierType> questionnaireIdentifiers;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionnaireIdentifiersSource"/> class.
        /// </summary>
        public QuestionnaireIdentifiersSource()
        {
            questionnaireIdentifiers = new Dictionary<string, IdentifierType>();
        }

        /// <summary>
        /// Adds the override.
        /// </summary>
        /// <param name="newIdentifier">New identifier.</param>
        public void AddOverride(IdentifierType newIdentifier)
        {
            // Indexer assignment replaces any earlier entry with the same Type, so the last
            // override given for a name wins.
            questionnaireIdentifiers[newIdentifier.Type] = newIdentifier;
        }

        /// <summary>
        /// Reads from XML.
        /// </summary>
        /// <param name="identifierXml">The identifier XML.</param>
        public void ReadFromXml(XmlReader identifierXml)
        {
            // Attributes are read from the reader's current element before any Read call moves it;
            // inputmask and attributes fall back to empty strings when missing.
            string identifierName = identifierXml.GetAttribute("type");
            string inputMask = identifierXml.GetAttribute("inputmask") ?? string.Empty;
            string attributes = identifierXml.GetAttribute("attributes") ?? string.Empty;

            IdentifierType overriden = new IdentifierType(identifierName, inputMask, attributes);

            List<IdentifierSubType> subIdentifiers = new List<IdentifierSubType>();
            // Reads until the reader is exhausted, so every subtype element after this point, at
            // any depth, is gathered; a reader covering just one identifier element keeps other
            // identifiers' subtypes out.
            while (identifierXml.Read())
            {
                if (identifierXml.NodeType == XmlNodeType.Element && identifierXml.Name == "subtype")
                {
                    string subIdentifierName = identifierXml.GetAttribute("subtype");
                    // Unlike substitutions and checkdigitalgo, symbologies and regex stay null
                    // when the attribute is absent.
                    string symbologies = identifierXml.GetAttribute("symbologies");
                    string regex = identifierXml.GetAttribute("regex");
                    string substitutions = identifierXml.GetAttribute("substitutions") ?? string.Empty;
                    string checkdigitalgo = identifierXml.GetAttribute("checkdigitalgo") ?? string.Empty;
                    subIdentifiers.Add(new IdentifierSubType(subIdentifierName, symbologies)
                    {
                        Regex = regex,
                        Substitutions = substitutions,
                        CheckDigitAlgorithm = checkdigitalgo,
                    });
                }
            }

            overriden.SubTypes = subIdentifiers.ToArray();
            // Add throws ArgumentException if this Type is already stored, whereas AddOverride
            // replaces the entry.
            questionnaireIdentifiers.Add(overriden.Type, overriden);
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <param name="IdentifierType">Type of the identifier.</param>
        /// <returns>Returns the identifer info</returns>
        public IdentifierType GetIdentifier(string IdentifierType)
        {
            if (questionnaireIdentifiers.ContainsKey(IdentifierType))
            {
                return questionnaireIdentifiers[IdentifierType];
            }
            else
            {
                return IdentifiersSource.Instance.GetIdentifier(IdentifierType);
            }
        }
    }
}
