using System;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    public delegate void NodeHandler(System.Xml.XmlReader questionNode, LanguageData language, DefinedDefault defaults, Questionnaire q, NumericQuestionBase currentQuestion);

    /// <summary>
    /// Specifieds the style of question to display.
    /// </summary>
    public enum QuestionStyle	{Small, Large}

    /// <summary>
    /// Help options that can be shown for a question.
    /// </summary>
    [Flags]
    public enum HelpOptions
    {
        UpDown = 1,
        ENTNext = 2,
        ScannerImage = 4
    }

    /// <summary>
    /// Defines the various ways that a value for a condition can be calculated.
    /// </summary>
    public enum QuestionnaireValueSourceType {
        /// <summary>
        /// A condition is based on a question answer, in which case Value will be specified as the question
        /// reference number.
        /// </summary>
        Question, 

        /// <summary>
        /// A condition is based on an answer to a question within a questions group, in which case Value will be specified as
        /// the instance identifier (if present) and the question reference number.
        /// </summary>
        QuestionGroup, 

        /// <summary>
        /// A condition is based on a literal value specified as part of the condition test.
        /// </summary>
        Literal,

        /// <summary>
        /// A condition is based on the current date
        /// </summary>
        Date, 

        /// <summary>
        /// A condition is based on the current questionnaire
        /// </summary>
        Questionnaire
    }
}
