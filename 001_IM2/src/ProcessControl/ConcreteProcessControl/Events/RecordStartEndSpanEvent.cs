/*
 * Records a start or end event for a process that also embeds a questionnaire, linking the event
 * to SavedQuestionnaireID. The ID is null if no save step has run yet. Run requires the observer
 * to implement both the event-observer and the questionnaire-embedder interfaces. If the observer
 * also collects events, the new event is appended to its list. The step finishes with Next.
 */
using System;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.Events
{
    /// <summary>
    /// Pairs an event type with the ID of the captured event. Both fields are fixed at
    /// construction.
    /// </summary>
    public class RecordedEvent
    {
        public readonly String EventType;
        public readonly Guid CapturedEventId;

        public RecordedEvent(String eventType, Guid capturedEventId)
        {
            EventType = eventType;
            CapturedEventId = capturedEventId;
        }
    }

    /// <summary>
    /// This is a helper asking to save an event (Start/End event), and also the questionaire associated with the event
    /// Can be reused in any process to record an event that has embedded Questionaire in it
    /// </summary>
    public class RecordStartEndSpanEvent : SimpleProcessControlLogic
    {
        public override void Run()
        {
            RecordedEvent recordedEvent;

            // These are direct casts, so an observer that lacks either interface throws
            // InvalidCastException here before anything is recorded.
            var eventRecorder = (IStartEndEventObserver)Observer;
            var questionnaireRecorder = (IQuestionnaireEmbedder)Observer;

            // Start and End receive identical arguments; IsStart alone picks which one is called.
            if (eventRecorder.IsStart)
            {
                recordedEvent =
                    EventRecording.Start(
                        eventRecorder.StartOrEndTime,
                        eventRecorder.Event,
                        eventRecorder.EventContext,
                        new EventData(questionnaireRecorder.SavedQuestionnaireID),
                        Context.Inferred);
            }
            else
            {
                recordedEvent =
                    EventRecording.End(
                        eventRecorder.StartOrEndTime,
                        eventRecorder.Event,
                        eventRecorder.EventContext,
                        new EventData(questionnaireRecorder.SavedQuestionnaireID),
                        Context.Inferred);
            }

            // Collecting is optional. The event is also skipped if Start or End returned null.
            var eventCollector = Observer as IEventCollector;
            if (recordedEvent != null && eventCollector != null)
            {
                eventCollector.RecordedEvents.Add(recordedEvent);
            }

            WorkflowResult = new WorkflowResults(ProcessResults.Next);
        }
    }
}
