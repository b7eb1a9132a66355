namespace Evvinia.CEApp.Forms.Questionnaire
{
    using System;

    using Evvinia.CEApp.DataSources;
    /// <summary>
    /// Questionnaire Action Option
    /// </summary>
    public class QuestionnaireActionOption : QuestionnaireOption
    {
        private Func<HandlerResult> action;

        /// <summary>
        /// Gets Action
        /// </summary>
        public Func<HandlerResult> Action
        {
            get { return action; }
            private set { action = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionnaireActionOption"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="display">The display.</param>
        /// <param name="keyPress">The key press.</param>
        /// <param name="group">The group.</param>
        /// <param name="action">The action.</param>
        public QuestionnaireActionOption(string key, string display, string keyPress, string group, Func<HandlerResult> action)
            : base(key, display, keyPress, group)
        {
            this.Action = action;
        }
    }
}
