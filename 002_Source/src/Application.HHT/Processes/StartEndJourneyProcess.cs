/*
 * Drives starting or ending a journey. It chooses which from whether the run strategy is on a
 * journey, shows the matching task form, optionally embeds and saves an event questionnaire, and
 * optionally runs an end-of-journey debrief. It then records the journey event. The steps share
 * state through the process as their observer: IsStart, the event time copied from the form, and
 * the saved questionnaire ID passed to the run strategy. Recorded events are collected in the
 * process's list.
 */
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Forms.RunActivities;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.ProcessControl;
using Evvinia.EPOD;
using Evvinia.EPOD.Processes;
using System.Collections.Generic;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Forms;

namespace Evvinia.CEApp.Processes.RunActivities
{
	public class StartEndJourneyProcess : QuestionnaireEmbedderTaskProcessBase, IStartEndEventObserver, IEventCollector
    {
        private readonly EventQuestionnaireHandler eventQuestionnaireHandler;
        private readonly List<RecordedEvent> recordedEvents;

		public SpanEvent Event
		{
			get { return Evvinia.EPOD.Events.Span.Journey; }
		}

		public ISpanEventContext EventContext
		{
			get { return UserActivity.UserStrategy.CurrentUserContext; }
		}

		private bool isStart;
		public bool IsStart
		{
			get { return isStart; }
			set { isStart = value; }
		}

		private System.DateTime startOrEndTime;
		public System.DateTime StartOrEndTime
		{
			get { return startOrEndTime; }
			set { startOrEndTime = value; }
		}
        public override string Type
        {
            get { return eventQuestionnaireHandler.Type; }
        }

        public override string Version
        {
            get { return eventQuestionnaireHandler.Version; }
        }

        public override IEnumerable<Evvinia.CEApp.DataSources.IDataInterchange> DataSources
        {
            get { return eventQuestionnaireHandler.DataSources; }
        }

        public List<RecordedEvent> RecordedEvents
        {
            get { return recordedEvents; }
        }

        public StartEndJourneyProcess()
        {
            recordedEvents = new List<RecordedEvent>();

			// IsStartOfEvent result 0 leads to the start form and 1 to the end form. A
			// questionnaire is embedded and saved only when one is present. Both paths meet at the
			// debrief check before the event is recorded.
			flowControl = new WorkBranches
			 (
				WorkBranch.Inst<IsStartOfEvent>().When(0).Go<StartJourneyTaskForm>().When(1).Go<EndJourneyTaskForm>(),
				WorkBranch.Inst<StartJourneyTaskForm>().Next<CheckIfNeedToShowEventQuestionaire>(),
				WorkBranch.Inst<EndJourneyTaskForm>().Next<CheckIfNeedToShowEventQuestionaire>(),
				WorkBranch.Inst<CheckIfNeedToShowEventQuestionaire>().When(Constants.WorkFlowResultNext).Go<EmbedStandardQuestionnaireProcess>().When(Constants.WorkFlowResultQuestionNotPresent).Go<CheckIfNeedToShowEOJDebrief>(),
				WorkBranch.Inst<CheckIfNeedToShowEOJDebrief>().Next<RecordStartEndJourneyEvent>(),
				WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>(),
				WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<CheckIfNeedToShowEOJDebrief>(),
				WorkBranch.Inst<RecordStartEndJourneyEvent>()
			);

            // IsStart must be set before the handler is built, because the handler takes it. Type,
            // Version and DataSources all come from that handler.
            IsStart = !RunActivity.JobSetStrategy.OnJourney;
            eventQuestionnaireHandler = new EventQuestionnaireHandler(IsStart, Event);
        }

		public override void Update(IProcessControlUI f)
		{
			// Any form that exposes an event time overwrites StartOrEndTime, which
			// RecordStartEndJourneyEvent uses later.
			IEventTimeSource eventTimeSource = f as IEventTimeSource;
			if (eventTimeSource != null)
			{
				StartOrEndTime = eventTimeSource.EventTime;
			}
		}

		/// <summary>
		/// Only the end form is changed. When EndJourneyWithOpenJobsWarning is true and at least
		/// one required job remains, it gets an extra confirmation with translated text, falling
		/// back to the built-in defaults.
		/// </summary>
		public override void Loading(IProcessControlUI f)
		{
			EndJourneyTaskForm endEventForm = f as EndJourneyTaskForm;
			if (endEventForm != null)
			{
				var config = new ConfigurationLoader(ConfigurationLoader.GroupName.RunActivity);

				if (config.BoolConfigValue("EndJourneyWithOpenJobsWarning", false))
				{
					if (JobStatusHelper.CurrentStats.RequiredJobs > 0)
					{
						var translator = TranslatorFactory.ForName("StartEndJourneyTaskForm");
						endEventForm.ExtraConfirmationName = translator.TextWithDefault("OutstandingJobs", "OutstandingJobs");
						endEventForm.ExtraConfirmationDefaultText = translator.TextWithDefault("ConfirmMessage", "You have outstanding jobs, are you sure you want to end your journey?");
					}
				}
			}
		}

		public override Menu.MenuItem PreferredMenuItem()
        {
            return new Evvinia.CEApp.ConcreteMenuItems.StartEndJourneyMenuItem();
        }
	}
	
	   public class CheckIfNeedToShowEOJDebrief: SimpleProcessControlLogic
    {
        public override void Run()
        {    
            var eventObserver = (IStartEndEventObserver) Observer;
            ConfigurationLoader debriefconfig = new ConfigurationLoader(ConfigurationLoader.GroupName.Debrief);
	        
            // The debrief runs only when ending a journey with Debrief ShowScreen/EOJ true. Its
            // flow runs to completion here and its result becomes this step's result; otherwise
            // the step simply continues.
            if (eventObserver.IsStart == false && debriefconfig.BoolConfigValue("ShowScreen", "EOJ", false))
            {
                var subProcess = new DebriefProcess();
                subProcess.ProcessFlow();
                WorkflowResult = subProcess.WorkFlowResult;
            }
            else
            {
                WorkflowResult = new WorkflowResults(ProcessResults.GO);
            }
        }
    }

	public class RecordStartEndJourneyEvent : SimpleProcessControlLogic
	{
		public override void Run()
		{
		    RecordedEvent recordedEvent;
            // Both casts throw InvalidCastException unless the observer implements both
            // interfaces.
            IStartEndEventObserver observer = (IStartEndEventObserver)Observer;
            IQuestionnaireEmbedder questionnaireObserver = (IQuestionnaireEmbedder)Observer;
            if (observer.IsStart)
            {
                recordedEvent = RunActivity.JobSetStrategy.StartJourney(observer.StartOrEndTime, questionnaireObserver.SavedQuestionnaireID);
            }
            else
            {
                // Ending a journey first records a ReturnToBase status, skipped when that code is
                // not configured, and then calls EndJourney.
                Code code = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetReturnToBase);
                if (code != null)
                {
                    RunActivity.JobSetStrategy.CreateCapturedJobsetRecord(code,CreationType.FromScratch);
                }

                recordedEvent = RunActivity.JobSetStrategy.EndJourney(observer.StartOrEndTime, questionnaireObserver.SavedQuestionnaireID);
            }

            // The event is added only when one was returned and the observer collects events. The
            // step then finishes with SAVE.
            var collector = Observer as IEventCollector;
            if (recordedEvent != null && collector != null)
            {
                collector.RecordedEvents.Add(recordedEvent);
            }
            
            WorkflowResult = new WorkflowResults(ProcessResults.SAVE);
		}
	}
}
