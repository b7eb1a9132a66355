/*
 * Prepares the break start or end form before it appears: Run copies messages and flags from the
 * subclass onto the observer, which must implement IStartEndBreakSource, fills in the start time
 * of the current span and moves the workflow on. Subclasses only choose the wording and whether
 * the time can be edited or the step cancelled. ConfigureStayOnBreak keeps the end-break wording
 * for invalid times but locks the time and labels it as a duration. Translated text comes from a
 * translator chosen by form name, which depends on the source's IsStart flag.
 */
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.UserActivities
{
    public abstract class ConfigureStartEndBreakBase : SimpleProcessControlLogic
    {
        /// <summary>
        /// Created on the first LanguageText call and then reused, so the form name at that moment
        /// fixes the translator for the life of this instance.
        /// </summary>
        private ITranslator translator;

        protected abstract string InvalidMessage { get; }
        protected abstract string EnterTimeMessage { get; }
        protected abstract bool CanCancel { get; }
        protected abstract bool EdittableTime { get; }
        public abstract bool IsStart { get; }

        protected IStartEndBreakSource BreakSource
        {
            // The cast throws if the observer is of a type not implementing the interface.
            get { return (IStartEndBreakSource) Observer; }
        }

        private string FormName
        {
            get { return BreakSource.IsStart ? BreakSource.StartFormName : BreakSource.EndFormName; }
        }

        protected string LanguageText(string controlName, string defaultText)
        {
            if (translator == null)
            {
                translator = TranslatorFactory.ForName(FormName);
            }

            return translator.Translate(controlName, defaultText);
        }

        /// <summary>
        /// The default "{0:0} minutes" rounds to whole minutes, so 12.6 becomes "13 minutes".
        /// </summary>
        protected virtual string TimeSpanFormat
        {
            get { return LanguageText("TimeSpanFormat", "{0:0} minutes"); }
        }

        /// <summary>
        /// IsStart is assigned first because the getters that follow call LanguageText, which picks
        /// its translator through FormName from BreakSource.IsStart; set later, the wrong form's
        /// texts would load.
        /// </summary>
        public override void Run()
        {
            BreakSource.IsStart = IsStart;
            BreakSource.InvalidMessage = InvalidMessage;
            BreakSource.EnterTimeMessage = EnterTimeMessage;
            BreakSource.TimeSpanFormat = TimeSpanFormat;
            BreakSource.CanCancel = CanCancel;
            BreakSource.CanEditTime = EdittableTime;

            // Span info is looked up by the source's BreakType; with none found, LocalStartTime
            // keeps its existing value.
            StartAndEndOfInfo info = UserActivity.UserStrategy.CurrentUserContext.GetSpanInfo(BreakSource.BreakType);

            if (info != null) BreakSource.LocalStartTime = info.StartedAt;

            // Always continues with Next; the entered time is not checked here.
            WorkflowResult = new WorkflowResults(ProcessResults.Next);
        }
    }

    public class ConfigureStartBreak : ConfigureStartEndBreakBase
    {
        protected override bool CanCancel
        {
            get { return true; }
        }

        protected override bool EdittableTime
        {
            get { return true; }
        }

        public override bool IsStart
        {
            get { return true; }
        }

        protected override string InvalidMessage
        {
            get { return LanguageText("InvalidTime", "You cannot set the start time later than the current time"); }
        }

        protected override string EnterTimeMessage
        {
            get { return LanguageText("EnterStartTime", "Enter start time:"); }
        }
    }

    public class ConfigureEndBreak : ConfigureStartEndBreakBase
    {
        protected override bool CanCancel
        {
            get { return true; }
        }

        protected override bool EdittableTime
        {
            get { return true; }
        }

        public override bool IsStart
        {
            get { return false; }
        }

        protected override string InvalidMessage
        {
            get { return LanguageText("InvalidTime", "You cannot set the end time later than the current time"); }
        }

        protected override string EnterTimeMessage
        {
            get { return LanguageText("EnterEndTime", "Enter end time:"); }
        }
    }

    /// <summary>
    /// Cancel and time editing are turned off, while IsStart and InvalidMessage come from
    /// ConfigureEndBreak.
    /// </summary>
    public class ConfigureStayOnBreak : ConfigureEndBreak
    {
        protected override bool CanCancel
        {
            get { return false; }
        }

        protected override bool EdittableTime
        {
            get { return false; }
        }

        protected override string EnterTimeMessage
        {
            get { return LanguageText("TimeSinceStart", "Duration:"); }
        }
    }
}
