/*
 * Builds a Questionnaire from XML text in one forward pass. ReadXml finds the first questionnaire
 * element and reads its id, version and title attributes. When at least one of them is non-empty,
 * it hands the reader to ReadTopLevelComponents, which passes each child section to its own reader
 * on a subtree. The current language travels through this pass, so a languages section affects
 * only the questions and parameters that come after it. Questions are built by a switch on their
 * type attribute, parameters are filled from matching data sources, and events collect the value
 * setters that pass attribute checks.
 */
using System;
using System.IO;
using System.Xml;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes;
using Evvinia.Utils;
using log4net;
using Evvinia.CEApp;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public static class QuestionnaireLoader
    {
        /// <summary>
        /// A questionnaire object is returned even when the XML has no questionnaire element, or
        /// the element lacks id, title and version; in that case it stays empty apart from
        /// UpdateConditions.
        /// </summary>
        public static Forms.Questionnaire.Questionnaire ReadXml(string sourceXml, IQuestionnaireData handler)
        {
            var newMe = new Forms.Questionnaire.Questionnaire();
            using (StringReader textReader = new StringReader(sourceXml))
            {
                using (var processXml = XmlReader.Create(textReader))
                {
                    if (processXml.ReadToFollowing("questionnaire"))
                    {
                        newMe.Type = processXml.GetAttribute("id");
                        newMe.Version = processXml.GetAttribute("version");
                        var titleKey = processXml.GetAttribute("title");
                        // Any one of the three attributes is enough for the body to be read.
                        if (!string.IsNullOrEmpty(newMe.Type) || !string.IsNullOrEmpty(titleKey) || !string.IsNullOrEmpty(newMe.Version))
                        {

                            ReadTopLevelComponents(newMe, processXml, handler, titleKey);
                        }
                    }
                }
            }
            // Runs once, after every section has been read, and also on an empty questionnaire.
            newMe.UpdateConditions();
            return newMe;
        }

        /// <summary>
        /// Sections are read in document order. Each case passes ReadSubtree so the section reader
        /// cannot move past its own element, and the outer loop goes on from there.
        /// </summary>
        private static void ReadTopLevelComponents(Forms.Questionnaire.Questionnaire questionnaire, XmlReader processXml, IQuestionnaireData handler, string titleKey)
        {
            // Questions or parameters that come before a languages section are read with this
            // empty table.
            LanguageData currentLanguage = new LanguageData();
            while (processXml.Read())
            {
                if (processXml.NodeType == XmlNodeType.Element)
                {
                    switch (processXml.Name)
                    {
                        case "languages":
                            LanguageLookup languages = ReadLanguages(processXml.ReadSubtree());
                            string chosenId;
                            // The language is chosen from the configured default language code.
                            // Title is set only in this case, so a file without a languages
                            // section leaves the title unset by this loader.
                            currentLanguage = languages.ChooseLanguage(Program.BaseConfig.ActiveSettings.DefaultLanguageCode, out chosenId);
                            questionnaire.ChosenLanguageId = chosenId;
                            questionnaire.Title = QuestionBase.ReadLanguage(titleKey, currentLanguage, "QUESTIONNAIRE");
                            break;

                        case "identifiers":
                            ReadIdentifiers(questionnaire, processXml.ReadSubtree());
                            break;

                        case "questions":
                            ReadQuestions(questionnaire, processXml.ReadSubtree(), currentLanguage);
                            break;

                        case "parameters":
                            ReadParameters(questionnaire, processXml.ReadSubtree(), handler, currentLanguage);
                            break;

                        case "events":
                            ReadEvents(questionnaire, processXml.ReadSubtree());
                            break;

                        default:
                            // Unknown sections are logged but not skipped. This loop then reads
                            // into them, so their child elements pass through this same switch.
                            Log.WarnFormat("Unexpected child element in questionnaire: {0}",
                                           processXml.Name);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects key/value pairs from add elements into a table and stores it under the langid
        /// of the enclosing language element when that element closes. A language with a missing or
        /// empty langid is not stored and its table is not reset, so its pairs carry into the next
        /// language.
        /// </summary>
        private static LanguageLookup ReadLanguages(XmlReader languageNodes)
        {
            LanguageLookup languages = new LanguageLookup();
            LanguageData lang = new LanguageData();
            string langId = string.Empty;
            while (languageNodes.Read())
            {
                if (languageNodes.NodeType == XmlNodeType.Element)
                {
                    if (languageNodes.Name == "language" && languageNodes.NodeType == XmlNodeType.Element)
                        langId = languageNodes.GetAttribute("langid");
                    if (languageNodes.Name == "add")
                        lang.Add(languageNodes.GetAttribute("key"), languageNodes.GetAttribute("value"));
                }
                else if (languageNodes.NodeType == XmlNodeType.EndElement
                    && languageNodes.Name == "language"
                    && !string.IsNullOrEmpty(langId))
                {
                    // For example, language elements with langid en and fr, each holding two add
                    // entries, give two tables of two pairs each.
                    languages.Add(langId, lang);
                    lang = new LanguageData();
                }
            }

            return languages;
        }

        /// <summary>
        /// Each type element is handed to the questionnaire's identifier source, positioned on
        /// itself, for parsing.
        /// </summary>
        private static void ReadIdentifiers(Forms.Questionnaire.Questionnaire q, XmlReader identifierNodes)
        {
            while (identifierNodes.Read())
            {
                if (identifierNodes.NodeType == XmlNodeType.Element && identifierNodes.Name == "type")
                {
                    q.IdentifierSource.ReadFromXml(InitialisedSubTree(identifierNodes));
                }
            }
        }

        /// <summary>
        /// A default element replaces CurrentDefault, which every question read after it receives,
        /// so a default applies to the questions that follow it in document order.
        /// </summary>
        private static void ReadQuestions(Forms.Questionnaire.Questionnaire q, XmlReader questionNodes, LanguageData currentLanguage)
        {
            while (questionNodes.Read())
            {
                if (questionNodes.NodeType == XmlNodeType.Element)
                    switch (questionNodes.Name)
                    {
                        case "question":
                            ReadQuestionFromXml(q, questionNodes, currentLanguage);

                            break;
                        case "condition":
                            ReadConditionFromXml(q, questionNodes);

                            break;
                        case "default":
                            q.CurrentDefault = ReadCurrentDefaultXml(questionNodes);

                            break;
                    }
            }
        }

        /// <summary>
        /// Each parameter is read from its own subtree. If a handler is given, every data source
        /// whose TypeName equals the parameter's source is asked for the value, so when several
        /// match, the last one wins.
        /// </summary>
        private static void ReadParameters(Forms.Questionnaire.Questionnaire q, XmlReader parametersNode, IQuestionnaireData handler, LanguageData currentLanguage)
        {
            while (parametersNode.Read())
            {
                if (parametersNode.NodeType == XmlNodeType.Element && parametersNode.Name == "parameter")
                {
                    var newParameter = ReadParameterXml(parametersNode.ReadSubtree(), currentLanguage);
                    if (handler != null)
                    {
                        foreach (IDataInterchange src in handler.DataSources)
                            if (src.TypeName == newParameter.Source)
                                newParameter.Value = src.GetValue(newParameter.Key, newParameter.Path);
                    }
                    q.Parameters.Add(newParameter.Name, newParameter);
                }
            }
        }

        /// <summary>
        /// The question class is chosen from the type attribute, and a missing or unrecognised type
        /// falls to UnknownQuestion. Reading, number, range and text questions also receive the
        /// questionnaire. A reader that returns null adds nothing.
        /// </summary>
        private static void ReadQuestionFromXml(Forms.Questionnaire.Questionnaire q, XmlReader questionNode, LanguageData currentLanguage)
        {
            IQuestion newQuestion;
            switch (questionNode.GetAttribute("type"))
            {
                case "select":
                    newQuestion = SelectQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault);
                    break;

                case "scan":
                    newQuestion = ScanQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault);
                    break;

                case "reading":
                    newQuestion = ReadingQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault, q);
                    break;

                case "number":
                    newQuestion = NumberQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault, q);
                    break;

                case "range":
                    newQuestion = RangeQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault, q);
                    break;

                case "photo":
                    newQuestion = PhotoQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault);
                    break;

                case "text":
                    newQuestion = TextQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault, q);
                    break;

                case "date":
                    newQuestion = DateQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault);
                    break;

                default:
                    newQuestion = UnknownQuestion.XmlRead(InitialisedSubTree(questionNode), currentLanguage, q.CurrentDefault);
                    break;
            }

            if (newQuestion != null)
                q.Add(newQuestion);
        }

        /// <summary>
        /// ReadSubtree returns a reader placed before its first node; the extra Read moves it onto
        /// the element itself, so callers can call GetAttribute at once.
        /// </summary>
        private static XmlReader InitialisedSubTree(XmlReader currentReader)
        {
            var newReader = currentReader.ReadSubtree();
            newReader.Read();
            return newReader;
        }

        /// <summary>
        /// A condition without a name is skipped; the name is passed to Condition.ReadXml and is
        /// also used as the key.
        /// </summary>
        private static void ReadConditionFromXml(Forms.Questionnaire.Questionnaire q, XmlReader conditionNode)
        {
            string condName = conditionNode.GetAttribute("name");
            if (!string.IsNullOrEmpty(condName))
            {
                Condition newCondition = Condition.ReadXml(condName, InitialisedSubTree(conditionNode));
                if (newCondition != null)
                    q.Conditions.Add(condName, newCondition);
            }
        }

        /// <summary>
        /// Only the condition and onfalse attributes are read; missing ones come back as null from
        /// GetAttribute.
        /// </summary>
        public static DefinedDefault ReadCurrentDefaultXml(XmlReader defaultNode)
        {
            return new DefinedDefault()
            {
                Condition = defaultNode.GetAttribute("condition"),
                OnConditionFalse = defaultNode.GetAttribute("onfalse")
            };
        }

        /// <summary>
        /// Expects a fresh subtree reader. The first Read lands on the parameter element for its
        /// attributes, and the loop then collects every option element beneath it.
        /// </summary>
        public static Parameter ReadParameterXml(XmlReader parameterNode, LanguageData currentLanguage)
        {
            parameterNode.Read();
            Parameter newParameter = new Parameter
            {
                Source = parameterNode.GetAttribute("source"),
                Name = parameterNode.GetAttribute("name"),
                Key = parameterNode.GetAttribute("key"),
                Path = parameterNode.GetAttribute("path")
            };
            while (parameterNode.Read())
            {
                if (parameterNode.Name == "option" && parameterNode.NodeType == XmlNodeType.Element)
                    newParameter.Options.Add(QuestionnaireOption.ReadXml(parameterNode, currentLanguage));
            }
            return newParameter;
        }

        private static readonly ILog Log = LogManager.GetLogger(typeof(Forms.Questionnaire.Questionnaire));
        private static void ReadEvents(Forms.Questionnaire.Questionnaire questionnaire, XmlReader eventsXml)
        {
            // ReadToFollowing finds event elements at any depth in the events subtree, and each
            // one is read through its own subtree.
            while (eventsXml.ReadToFollowing("event"))
                ReadEvent(questionnaire, eventsXml.ReadSubtree());
        }

        private static void ReadEvent(Forms.Questionnaire.Questionnaire questionnaire, XmlReader eventXml)
        {
            if (!eventXml.Read())
                return;

            // An unknown type is logged, but the request is still added, with a null EventType.
            InstantEvent eventType = InstantEvent.ForName(eventXml.GetAttribute("type"));
            if (eventType == null)
                Log.ErrorFormat("Unknown type \"{0}\" in questionnaire event", eventXml.GetAttribute("type"));

            QuestionnaireEventRequest eventRequest = new QuestionnaireEventRequest
                {
                    EventType = eventType,
                    Condition = eventXml.GetAttribute("condition")
                };

            // A setter that fails any check in ReadEventValueSetter is logged and left out, while
            // the event itself is kept.
            while (eventXml.ReadToFollowing("setvalue"))
                ReadEventValueSetter(eventXml.ReadSubtree(), eventRequest);

            questionnaire.Events.Add(eventRequest);
        }

        private static void ReadEventValueSetter(XmlReader setterXml, QuestionnaireEventRequest eventRequest)
        {
            if (!setterXml.Read())
                return;
            QuestionnaireValueSourceType sourceType;

            string sourceTypeString = setterXml.GetAttribute("sourcetype");
            // A missing or unparsable sourcetype drops the setter.
            if (!Enum<QuestionnaireValueSourceType>.TryParse(sourceTypeString, out sourceType))
            {
                Log.ErrorFormat("Missing or unknown <setvalue> sourcetype: \"{0}\" in  in <event><setvalue>", sourceTypeString);
                return;
            }

            QuestionnaireEventValueSetter valueSetter = new QuestionnaireEventValueSetter
                {
                    SourceType = sourceType,
                    ValueSource = setterXml.GetAttribute("source"),
                    Target = setterXml.GetAttribute("target"),
                    Field = setterXml.GetAttribute("field"),
                    Condition = setterXml.GetAttribute("condition")
                };
            if (string.IsNullOrEmpty(valueSetter.Target) ||
                string.IsNullOrEmpty(valueSetter.Field))
            {
                Log.ErrorFormat("Missing \"target\" or \"field\" in <event><setvalue>");
                return;
            }

            // Only the Date and Questionnaire source types may leave out source. For example, a
            // Date setter with target and field but no source is accepted, while any other type
            // without source is dropped.
            if (string.IsNullOrEmpty(valueSetter.ValueSource) &&
                valueSetter.SourceType != QuestionnaireValueSourceType.Date &&
                valueSetter.SourceType != QuestionnaireValueSourceType.Questionnaire)
            {
                Log.ErrorFormat("Missing \"source\" for \"{0}\" in <event><setvalue>", valueSetter.SourceType);
                return;
            }

            eventRequest.ValueSetters.Add(valueSetter);
        }
    }
}
