namespace Evvinia.CEApp.ProcessControl
{
    /// <summary>
    /// Result indexes shared by workflows.
    /// </summary>
    public static class Constants
    {
        /// <summary>The index of a plain Next() (WorkBranch.Next&lt;T&gt;()).</summary>
        public const int WorkFlowResultNext = 0;

        /// <summary>The index CheckIfNeedToShowEventQuestionaire gives when there is no questionnaire to show.</summary>
        public const int WorkFlowResultQuestionNotPresent = 1;
    }
}
