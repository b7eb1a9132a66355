using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Evvinia.CEApp.EventHandlers;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.SatNavHAL;
using Evvinia.Utils;

namespace Evvinia.CEApp.Forms.Questionnaire
{
    /// <summary>
    /// Interface that provides access to common properties and services required of all GeneralQuestion
    /// subclasses.
    /// </summary>
    public interface IQuestion : IConditional
    {
        /// <summary>
        /// Unique key associated with the quesiton. Multi-instance questions require to a separate key for
        /// each instance.
        /// </summary>
        string Key { get;}
       
        /// <summary>
        /// Question display
        /// </summary>
        string Display { get;}

        /// <summary>
        /// The template that this QuestionBase instance represents
        /// </summary>
        string Template { get;}

        /// <summary>
        /// This property will be the type of the most recent recorded value.  It will be an escaped XML string and requires conversion
        /// to be used.
        /// </summary>
        object RecordedValue { get;}

        /// <summary>
        /// This property is the user friendly format of the recorded value for the question.
        /// </summary>
        string RecordedDisplay { get;}

        /// <summary>
        /// Indicates that the RecordedDisplay value should be set from the provided answer, and should use
        /// the particular knowledge the question has about the RecordedDisplay and RecordedValue properties
        /// to handle any conversions.
        /// </summary>
        /// <param name="answer">The answer value to set</param>
        void SetRecordedDisplayFromAnswerValue(string answer); 

        /// <summary>
        /// Indicates what should be done when the condition for a question is false
        /// </summary>
        string OnConditionFalse { get;}

        /// <summary>
        /// Indicates whether the current question can have a valid response
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Indicates whether the current question can have a valid response
        /// </summary>
        bool AllowNullOrBlankEntry { get; set; }

        /// <summary>
        /// Returns a result according to a test of the conditional expression
        /// </summary>
        /// <param name="q">The Questionnaire providing access to all the current items required to test the condition</param>
        ConditionResult CheckCondition(Questionnaire q);

        /// <summary>
        /// The keyboard template instance to use for soft key menu
        /// </summary>
        IKeyboardTemplate Keyboard{get;}

        /// <summary>
        /// If the keyboard option is not None this must contain the template to display in the bottom row
        /// </summary>
        bool ShowSip {get;}

        /// <summary>
        /// Indicates the help option required for this question
        /// </summary>
        HelpOptions Help{get;}

        /// <summary>
        /// Used to determine if the currentquestion requires an answer: QuestionBase instances can 
        /// override the default (for GeneralQuestion) internal logic and make a decision based on 
        /// current flags and/or dependednt control states.
        /// </summary>
        bool RequiresAnswer(Questionnaire q);

        /// <summary>
        /// Observer method called whenever the screen is about to ask for an answer.
        /// </summary>
        /// <param name="q">The questionnaire that is being worked on.</param>
        bool ExpectingAnswer(Questionnaire q);

        /// <summary>
        /// Add the answer to the document
        /// </summary>
        /// <param name="rootNode">Node to append to</param>
        /// <returns>The node appended</returns>
        XmlElement AppendAnswer(XmlElement rootNode);

        /// <summary>
        /// Returns a pair object indicating the annotation text and value 
        /// Pair&lt;text, value>
        /// </summary>
        List<Pair<string, string>> Annotations {get;}

        /// <summary>
        /// Returns a pair object indicating the Validation values and results 
        /// Pair&lt;result, value>
        /// </summary>
        List<Pair<string, string>> Validations { get; }

        /// <summary>
        /// Returns a pair object indicating the modifications that should be performed by 
        /// a Questionnaire Update handler Pair&lt;result, value>
        /// </summary>
        List<Pair<string, string>> SystemUpdates { get; }
    }
}
