/*
 * Records that fuel was taken by running a questionnaire and then saving it. The workflow embeds
 * the standard questionnaire, saves it, and ends with SaveFuelTaken. That last step passes the
 * questionnaire to the vehicle API and adds a FuelTaken event to the owning process's
 * RecordedEvents. The questionnaire used is the one named in configuration.
 */
using System;
using System.Collections.Generic;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Menu;
using EntitySpaces.Interfaces;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes.RunActivities;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.EPOD.Events;

namespace Evvinia.CEApp.Processes.VehicleActivities
{
    public class FuelTakenProcess : QuestionnaireEmbedderTaskProcessBase, IEventCollector
    {
        #region members

        /// <summary>
        /// Filled by SaveFuelTaken through IEventCollector; the getter returns this same list, so
        /// callers add to it directly.
        /// </summary>
        private readonly List<RecordedEvent> recordedEvents = new List<RecordedEvent>();

        #endregion

        #region Constructor

        public FuelTakenProcess()
        {
            // Each branch names the step that follows it, and SaveFuelTaken has no successor, so
            // the order is embed, then save, then record.
            this.flowControl = new WorkBranches
            {
                WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>(),
                WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<SaveFuelTaken>(),
                WorkBranch.Inst<SaveFuelTaken>(),
            };
        }

        #endregion

        public List<RecordedEvent> RecordedEvents
        {
            get { return recordedEvents; }
        }

        public override string Type
        {
            get
            {
                // A new loader is built on every read. The "Questionnaire" setting in the
                // SelectedQuestionnaires group is returned, or an empty string when no value is
                // found.
                ConfigurationLoader cfg = new ConfigurationLoader(
                    ConfigurationLoader.GroupName.SelectedQuestionnaires);
                return cfg.Get("Questionnaire", string.Empty);
            }
        }

        public override string Version
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// An iterator, so every enumeration creates new User, Vehicle and SystemInformation
        /// instances.
        /// </summary>
        public override IEnumerable<IDataInterchange> DataSources 
        { 
            get
            {
                yield return new User();
                yield return new Evvinia.CEApp.DataSources.Vehicle();
                yield return new SystemInformation();
            }
        }

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
        }

        /// <summary>
        /// This process offers no menu item of its own.
        /// </summary>
        public override MenuItem PreferredMenuItem()
        {
            return null;
        }
    }

    #region Sub-processes

    public class SaveFuelTaken : SimpleProcessControlLogic
    {
        public override void Run()
        {
            // Observer must implement IQuestionnaireEmbedder or the cast throws;
            // SavedQuestionnaireID is read from it after the save step has run.
            var embedder = (IQuestionnaireEmbedder)Observer;
            VehicleActivity.VehicleAPI.RecordFuelTaken(embedder);

            var recordedEvent = EventRecording.Instant(Instant.FuelTaken, new EventData(embedder.SavedQuestionnaireID), Context.Inferred);
            IEventCollector eventCollector = Observer as IEventCollector;
            // The event is dropped if EventRecording returns null or the observer does not collect
            // events; the fuel record above is kept either way.
            if (recordedEvent != null && eventCollector != null)
            {
                eventCollector.RecordedEvents.Add(recordedEvent);
            }
            WorkflowResult = ProcessResults.Next;
        }
    }
    #endregion


}
