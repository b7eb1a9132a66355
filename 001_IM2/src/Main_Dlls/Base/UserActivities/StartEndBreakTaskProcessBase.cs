/*
 * Drives starting or ending a timed span, such as a break, through a branch table of configuration
 * steps, a time form, an optional questionnaire and event recording. The constructor builds the
 * flow, then asks the current user context for the span's status to decide whether this run starts
 * or ends it. It also creates a questionnaire handler for that direction, whose type, version and
 * data sources the process exposes. Steps share state through this object, which acts as break
 * source and event observer. It carries the start flag, chosen time, messages, edit permissions
 * and recorded events, and Update stores the time chosen on the form.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Forms.UserActivities;
using IM2.MAIN;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Process;

namespace Evvinia.CEApp.Processes.UserActivities
{
    using System;
    using System.Collections.Generic;
    using Evvinia.CEApp.ConcreteMenuItems;
    using Evvinia.CEApp.Forms.UserActivities;
    using Evvinia.CEApp.Menu;
    using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp.Processes.Events;
    using Evvinia.Resources;

    /// <summary>
    /// Common code to start and end breaks.
    /// </summary>
    public abstract class StartEndBreakTaskProcessBase : QuestionnaireEmbedderTaskProcessBase, IStartEndBreakSource, IStartEndEventObserver, IEventCollector
    {
        /// <summary>
        /// Created once in the constructor with the start or end direction, so Type, Version and
        /// DataSources keep reflecting that direction for the life of the process.
        /// </summary>
        readonly EventQuestionnaireHandler eventQuestionnaireHandler;

        /// <summary>
        /// Needs to be returned by implementing classes to indicate the beginning of an end of span
        /// </summary>
        public abstract SpanEvent BreakType
        {
            get;
        }

        /// <summary>
        /// Provide a name to determine what event type we have, and also what menu to activate
        /// </summary>
        public abstract string StartFormName
        {
            get;
        }

        /// <summary>
        /// Counterpart of StartFormName for the end of the span; the shown subclasses return
        /// constant names.
        /// </summary>
        public abstract string EndFormName
        {
            get;
        }

        /// <summary>
        /// Returned by PreferredMenuItem; the shown subclasses build a new item on each read.
        /// </summary>
        public abstract MenuItem MenuItem
        {
            get;
        }

        #region used by ConfigStarEventEndEventType, StartEndEvent, IStartEndEventObserver

        #region additional handlers
        private bool isStart;
        /// <summary>
        /// Set in the constructor from the span status; ShouldStayOnBreak reads it so only a
        /// starting break can keep the user on the break screen.
        /// </summary>
        public bool IsStart
        {
            get { return isStart;}
            set {isStart = value;}
        }

        private DateTime startOrEndTime;
        /// <summary>
        /// Holds the time chosen on StartEndBreakTaskForm, written by Update after that form
        /// finishes.
        /// </summary>
        public DateTime StartOrEndTime
        {
            get { return startOrEndTime; }
            set { startOrEndTime = value; }
        }

        private string invalidMessage;
        public string InvalidMessage
        {
            get { return invalidMessage; }
            set { invalidMessage = value; }
        }

        private string enterTimeMessage;
        public string EnterTimeMessage
        {
            get { return enterTimeMessage; }
            set { enterTimeMessage = value; }
        }

        private string timeSpanFormat;
        public string TimeSpanFormat
        {
            get { return timeSpanFormat; }
            set { timeSpanFormat = value; }
        }

        private bool canCancel;
        public bool CanCancel
        {
            get { return canCancel; }
            set { canCancel = value; }
        }

        private bool canEditTime;
        public bool CanEditTime
        {
            get { return canEditTime; }
            set { canEditTime = value; }
        }

        private DateTime localStartTime;
        public DateTime LocalStartTime
        {
            get { return localStartTime; }
            set { localStartTime = value; }
        }

        #endregion

        /// <summary>
        /// The list instance never changes; callers add to it through the getter instead of
        /// replacing it.
        /// </summary>
        private readonly List<RecordedEvent> recordedEvents = new List<RecordedEvent>();
        public List<RecordedEvent> RecordedEvents
        {
            get { return recordedEvents; }
        }

        #endregion

        protected StartEndBreakTaskProcessBase()
        {
            // IsStartOfEvent sends branch 0 to the start configuration and 1 to the end
            // configuration, and both lead to the time form. The form's result 0 goes to the
            // questionnaire check, which either embeds and saves a questionnaire or goes straight
            // to recording the span event. After recording, ShouldStayOnBreak's branch 0
            // reconfigures for staying on break and shows the form again; it routes only branch 0.
            flowControl = new WorkBranches()
            {
                WorkBranch.Inst<IsStartOfEvent>().When(0).Go<ConfigureStartBreak>().When(1).Go<ConfigureEndBreak>(),
                WorkBranch.Inst<ConfigureStartBreak>().Next<StartEndBreakTaskForm>(),
                WorkBranch.Inst<ConfigureEndBreak>().Next<StartEndBreakTaskForm>(),
                WorkBranch.Inst<ConfigureStayOnBreak>().Next<StartEndBreakTaskForm>(),
                WorkBranch.Inst<StartEndBreakTaskForm>().When(0).Go<CheckIfNeedToShowEventQuestionaire>(),
                WorkBranch.Inst<CheckIfNeedToShowEventQuestionaire>().When(Constants.WorkFlowResultNext).Go<EmbedStandardQuestionnaireProcess>().When(Constants.WorkFlowResultQuestionNotPresent).Go<RecordStartEndSpanEvent>(),
                WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>(),
                WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<RecordStartEndSpanEvent>(),
                WorkBranch.Inst<RecordStartEndSpanEvent>().When(0).Go<ShouldStayOnBreak>(),
                WorkBranch.Inst<ShouldStayOnBreak>().When(0).Go<ConfigureStayOnBreak>(),
            };

            // BreakType is virtual, so the subclass override runs here before any subclass
            // constructor body; the shown overrides return constants.
            StartAndEndOfInfo currentBreakStatus = UserActivity.UserStrategy.CurrentUserContext.GetSpanInfo(BreakType);
            // A run is a start when there is no span info or the last span has ended; an open
            // span, with EndedAt null, makes this run an end.
            IsStart = currentBreakStatus == null || currentBreakStatus.EndedAt != null;

            // Must come after IsStart is set, because the handler receives the direction at
            // construction.
            eventQuestionnaireHandler = new EventQuestionnaireHandler(IsStart, Event);
        }


        #region override members

        /// <summary>
        /// Same value as BreakType, exposed for the event observer interface.
        /// </summary>
        public SpanEvent Event
        {
            get { return BreakType; }
        }

        /// <summary>
        /// Spans are tracked on the current user's context, the same object consulted in the
        /// constructor.
        /// </summary>
        public ISpanEventContext EventContext
        {
            get { return UserActivity.UserStrategy.CurrentUserContext; }
        }

        public override string Type
        {
            get { return eventQuestionnaireHandler.Type; }
        }
        public override string Version
        {
            get { return eventQuestionnaireHandler.Version; }
        }
        public override IEnumerable<IDataInterchange> DataSources
        {
            get { return eventQuestionnaireHandler.DataSources; }
        }

        /// <summary>
        /// When the break task form completes store the start or end time
        /// </summary>
        /// <param name="f"></param>
        public override void Update(IProcessControlUI f)
        {
            StartEndBreakTaskForm set = f as StartEndBreakTaskForm;
            // Other forms in the flow are ignored, so only the time form changes StartOrEndTime.
            if (set != null)
            {
                StartOrEndTime = set.EventTime;
            }
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        public override MenuItem PreferredMenuItem()
        {
            return MenuItem;
        }

        

        #endregion


    }
}
