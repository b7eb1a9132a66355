using System;
using System.Collections.Generic;

using Evvinia.CEApp.DataSources;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Interface implemented by any QuestionnaireData handler.
    /// </summary>
    public interface IQuestionnaireData
    {
        string Type { get;}
        string Version { get; }

        IEnumerable<IDataInterchange> DataSources { get;}

        /// <summary>
        /// True the missing questionnaire message should be displayed upon no questionnaire being available
        /// </summary>
        bool ShowMissingMessage { get; }
        /// <summary>
        /// When true, missing questionnaire screens are skipped and normal workflow continues
        /// </summary>
        bool SkipIfNoQuestionnaire { get; }
    }
}
