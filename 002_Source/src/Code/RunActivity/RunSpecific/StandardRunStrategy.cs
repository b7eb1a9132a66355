/*
 * Keeps track of which job set is the current run and records journeys against it. The selected ID
 * is persisted with AppRecording under this type's name so that RecoverContext can restore it, and
 * changing the ID drops the cached M_JobSetData row that GetCurrentJobSet loads lazily. Journey
 * start and end are written both as span events and as C_JobSetData rows that hold a status code.
 * The job set's U_JobSetData row points at the latest such row and copies its status.
 * CreateCapturedJobsetRecord decides, by CreationType, whether a new row is written, and
 * JourneyInfo reads those rows back to work out start and end times.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Processes.Events;
using Evvinia.EPOD.Events;
using Evvinia.Utils;
using BraneRio;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes.RunActivities
{
    public class StandardRunStrategy : IJobSetStrategy, IEventContext
    {	
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(StandardRunStrategy));

        /// <summary>
        /// Cache for GetCurrentJobSet. It is reset to null whenever CurrentInternalJobSetID is
        /// assigned, so a row belonging to an earlier job set is not returned.
        /// </summary>
        private MJobSetData dbJobSet;
        private string currentInternalJobSetID;
		
		/// <summary>
		/// Runtime type name, used both as the AppRecording key and as the prefix of the event
		/// context, so a derived type keeps its state under its own name.
		/// </summary>
		string Name { get { return GetType().Name; } }

        static class EventContext
        {
            public const string LastRunNotesRead = "LastRunNotesRead"; // Set to jobsetid when read
			public const string InternalJobSetId = "InternalJobSetID";
        }

        public string CurrentInternalJobSetID
        {
            get { return currentInternalJobSetID; }
            // Assigning also clears the cached job set row. RecoverContext and NukeJobSet rely on
            // this when they set the ID directly.
            private set { currentInternalJobSetID = value; dbJobSet = null; }
        }
        
        public bool OnJourney
        {
            get
            {
                var info = JourneyInfo;
                // True only while the latest journey has a start but no end. It is false when no
                // job set is selected or no matching rows exist.
                return info != null && !info.EndedAt.HasValue;
            }
        }

        public void SetInternalJobSetID(string internalJobSetID)
        {
            // Called before the ID is replaced, so the auto-end check can still act on the
            // outgoing job set.
            if (!string.IsNullOrEmpty(CurrentInternalJobSetID))
            {
                RunActivity.JobSetStrategy.HandleAutoJourneyEnd();
            }

            // A null or empty ID clears the selection, deletes the persisted ID and records
            // JobSetCleared instead of JobSetSelected.
            if (!string.IsNullOrEmpty(internalJobSetID))
            {
                CurrentInternalJobSetID = internalJobSetID;
                AppRecording.Save(Name, EventContext.InternalJobSetId, CurrentInternalJobSetID);
                EventRecording.Instant(Instant.JobSetSelected, EventData.Empty, Context.Inferred);
            }
            else
            {
                CurrentInternalJobSetID = null;
                AppRecording.Delete(Name, EventContext.InternalJobSetId);
                EventRecording.Instant(Instant.JobSetCleared, EventData.Empty, Context.Inferred);
            }
        }
        
        public StartAndEndOfInfo JourneyInfo
        {
            get
            {
                if (CurrentInternalJobSetID == null)
                    return null;
                
                var inprogressCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetInProgress);
                var completeCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetComplete);

                var query = new CJobSetDataQuery("cjsdq");
                // Only in-progress and complete rows are fetched, newest assignment date first.
                // Both status codes are looked up again on every read.
                query.Where(query.InternalJobSetID == CurrentInternalJobSetID, query.Status.In(inprogressCode.StatusCodeID, completeCode.StatusCodeID));
				query.OrderBy(query.UserAssignmentDate, esOrderByDirection.Descending);
				query.Select(query.Status, query.UserAssignmentDate);

                var cjsdc = new CJobSetDataCollection();
                cjsdc.Load(query);

                // Example: rows [complete 10:00, in-progress 08:00] give a journey from 08:00 to
                // 10:00, and a newest in-progress row at 11:00 gives an open journey from 11:00.
                // Any other pattern, such as a complete row with no in-progress row after it, or
                // an in-progress row with no date, falls through to the log and returns null.
                if (cjsdc.Count == 0)
                    return null;
                else if ((cjsdc[0].Status == inprogressCode.StatusCodeID) && cjsdc[0].UserAssignmentDate != null)
                    return new StartAndEndOfInfo(cjsdc[0].UserAssignmentDate.Value, null);
                else if ((cjsdc.Count > 1) && (cjsdc[0].Status == completeCode.StatusCodeID) && (cjsdc[1].Status == inprogressCode.StatusCodeID) && cjsdc[1].UserAssignmentDate != null)
                    return new StartAndEndOfInfo(cjsdc[1].UserAssignmentDate.Value, cjsdc[0].UserAssignmentDate);

                // Count is at least 1 here, so indexing the first row is in range.
                Log.ErrorFormat("Unexpected C_JobSetData results in JourneyInfo. Count = {0}, cjsdc[0].Status = {1}, cjsdc[0].UserAssignmentDate = {2}", cjsdc.Count, cjsdc[0].Status, cjsdc[0].UserAssignmentDate);
                return null;
            }
        }

        string IEventContext.GetEventContext(SpanEvent Event)
		{
			// Events are keyed as Name/ID, so journey spans are tracked separately for each job
			// set. With no job set selected, the ID part is empty.
			return string.Format("{0}/{1}", Name, CurrentInternalJobSetID);
		}
		
        bool IEventContext.DeleteOnEndEvent(SpanEvent Event)
		{
			return false;
		}
		
		public RecordedEvent StartJourney(DateTime startTime, Guid? questionnaireId)
        {
            // The span event is recorded first. The in-progress C_JobSetData row is written only
            // if that status code exists and the current captured status is not already that code.
            var startJourney = EventRecording.Start(startTime, Span.Journey, this, new EventData(questionnaireId), Context.Inferred);

            var statusCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetInProgress);
            if (statusCode != null)
                CreateCapturedJobsetRecord(statusCode, CreationType.DifferPrevious);

            return startJourney;
        }

        public RecordedEvent EndJourney(DateTime endTime, Guid? questionnaireId)
        {
            var endJourney = EventRecording.End(endTime, Span.Journey, this, new EventData(questionnaireId), Context.Inferred);

            var statusCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetComplete);
            if (statusCode != null)
            {
                // FromScratch writes a complete row even if the last row was already complete. The
                // run is cleared only when ClearRunOnEndJourney is set, and only on this branch,
                // so a missing complete code leaves the run selected.
                CreateCapturedJobsetRecord(statusCode, CreationType.FromScratch);
                
                var configLoader = new ConfigurationLoader(ConfigurationLoader.GroupName.RunActivity);
                if (configLoader.BoolConfigValue("ClearRunOnEndJourney"))
                    ClearCurrentRun();
            }

            return endJourney;
        }

        public void HandleAutoJourneyStart()
        {
            // Uses the cached job set row. When the Journey XML element is missing, the setting is
            // treated as "no", and the value is lowered before matching.
            var jobset = GetCurrentJobSet();
            if (jobset != null)
            {
                // Check for auto journey STARTing
                var journeyElement = jobset.AttributeXml(MJobSetData.Attribute.Journey);
                string autoStartSetting = journeyElement != null
                    ? journeyElement.ReadAttribute("AutoStart", "no").ToLower()
                    : "no";

                switch (autoStartSetting)
                {
                    case "onjobstart":
                        var statusCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetInProgress);
                        if (statusCode != null)
                            CreateCapturedJobsetRecord(statusCode, CreationType.DifferPrevious);
                        break;
                    case "no":     // No auto start
                    default:
                        break;
                }
            }
        }

        public void HandleAutoJourneyEnd()
        {
            if (MJobSetData.TableExists)
            {
                // Check for auto journey ending
                var jobset = new MJobSetData();
                // Loads the row directly rather than through GetCurrentJobSet, and is guarded by
                // MJobSetData.TableExists instead of the sync-schema check.
                if (jobset.LoadByPrimaryKey(CurrentInternalJobSetID))
                {
                    var journeyElement = jobset.AttributeXml(MJobSetData.Attribute.Journey);
                    string autoEndSetting = journeyElement != null 
                        ? journeyElement.ReadAttribute("AutoEnd", "no").ToLower()
                        : "no";

                    switch (autoEndSetting)
                    {
                        // DifferPreviousExists writes the complete row only when a captured row
                        // already exists, so a job set whose journey never started is not marked
                        // complete here.
                        case "startedandchanged":
                            var statusCode = CodesLoader.Categories(ApplicableFunctions.JSetStatus).Code(DefaultCodes.JobSetComplete);
                            if (statusCode != null)
                                CreateCapturedJobsetRecord(statusCode, CreationType.DifferPreviousExists);
                            break;
                        case "no":     // No auto stop
                        default:
                            break;
                    }
                }
            }
        }
        
        public string CurrentJobSetStatus
        {
            get
            {
                var capturedRecord = CurrentCapturedJobSetRecord();
                return capturedRecord != null ? capturedRecord.Status : null;
            }
        }
        
		public Guid? CreateCapturedJobsetRecord(Code statusCode, CreationType type)
        {
            // Without the C_JobSetData table or a selected job set, nothing is written and null is
            // returned, whatever the creation type.
            if (!Synchronization.Client.SyncSchema.TableExists("C_JobSetData") ||
                string.IsNullOrEmpty(CurrentInternalJobSetID))
            {
                return null;
            }

            var capturedRecord = CurrentCapturedJobSetRecord();
			Guid? id = null;

			switch (type)
			{
                // Writes unless the last captured status resolves to the requested code. Having no
                // previous row, or a previous status that no longer resolves, both lead to a
                // write.
                case CreationType.DifferPrevious:
                    if (capturedRecord != null)
                    {
                        var lastCode = CodesLoader.Code(capturedRecord.Status, ApplicableFunctions.JSetStatus);
                        if (lastCode != null)
                        {
                            if (lastCode != statusCode)
                                id = InternalCreateCapturedJobsetRecord(statusCode);
                        }
                        else
                            id = InternalCreateCapturedJobsetRecord(statusCode);
                    }
                    else
                        id = InternalCreateCapturedJobsetRecord(statusCode);
                    
                    break;

				// Same as DifferPrevious, except that nothing is written when there is no previous
				// captured row.
				case CreationType.DifferPreviousExists:
                    if (capturedRecord != null)
					{
						var lastCode = CodesLoader.Code(capturedRecord.Status, ApplicableFunctions.JSetStatus);
                        if (lastCode != null)
                        {
                            if (lastCode != statusCode)
                                id = InternalCreateCapturedJobsetRecord(statusCode);
                        }
                        else
                            id = InternalCreateCapturedJobsetRecord(statusCode);
					}
                    break;

                // Writes only when the job set has no captured row yet.
                case CreationType.NoPrevious:
                    if (capturedRecord == null)
                        id = InternalCreateCapturedJobsetRecord(statusCode);
                    break;

				// Repeats the previous status as a new row and ignores statusCode. Nothing is
				// written if there is no previous row or its status no longer resolves.
				case CreationType.CopyPrevious:
                    if (capturedRecord != null)
					{
                        var lastCode = CodesLoader.Code(capturedRecord.Status, ApplicableFunctions.JSetStatus);
                        if (lastCode != null)
                            id = InternalCreateCapturedJobsetRecord(lastCode);
                    }
                    break;

                case CreationType.FromScratch:
                    id = InternalCreateCapturedJobsetRecord(statusCode);
                    break;
            }

			// Null means no row was written, either because the creation type chose not to or
			// because the job set row could not be loaded.
			return id;
        }

        /// <summary>
        /// Attempt to load the current jobsets C_JobSetData:
        /// </summary>
        /// <returns>The record if one is available, otherwise null.</returns>
        private CJobSetData CurrentCapturedJobSetRecord()
        {
            // Two lookups: the U_JobSetData row supplies CurrentCapturedRecordID, which is then
            // loaded from C_JobSetData. A missing ID, row or pointer at any step yields null. The
            // job set ID is read through RunActivity.JobSetStrategy, not this instance's property.
            UJobSetData jobset = new UJobSetData();

            if (
                !string.IsNullOrEmpty(RunActivity.JobSetStrategy.CurrentInternalJobSetID) &&
                jobset.LoadByPrimaryKey(RunActivity.JobSetStrategy.CurrentInternalJobSetID) &&
                jobset.CurrentCapturedRecordID != null)
            {
                CJobSetData captured = new CJobSetData();
                if (captured.LoadByPrimaryKey(jobset.CurrentCapturedRecordID.Value))
                {
                    return captured;
                }
            }

            return null;
        }

        /// <summary>
        /// Internal method to create a C_JobSetData holding the given status for the current jobset,
        /// and to make it the jobset's current captured record.
        /// </summary>
        /// <param name="statusCode"></param>
        /// <returns>Guid of the new record</returns>
        private Guid? InternalCreateCapturedJobsetRecord(Code statusCode)
        {
            if (!Synchronization.Client.SyncSchema.TableExists("C_JobSetData") && !string.IsNullOrEmpty(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
                return null;

            UJobSetData jobset = new UJobSetData();
            // A job set without a U_JobSetData row gets no captured record.
            if (!jobset.LoadByPrimaryKey(RunActivity.JobSetStrategy.CurrentInternalJobSetID))
                return null;

            CJobSetData cjobSetData = new CJobSetData()
            {
                Id = Guid.NewGuid(),
                InternalJobSetID = RunActivity.JobSetStrategy.CurrentInternalJobSetID,
            };

            // User and assignment time are set only when a primary user is present. JourneyInfo
            // cannot use a row without a date as a journey start.
            if (UserActivity.UserAPI.PrimaryUser != null)
            {
                cjobSetData.PrimaryUser = UserActivity.UserAPI.PrimaryUser.UserID;
                cjobSetData.UserAssignmentDate = Clock.UtcNow;
            }

            // A missing device serial is stored as an empty string, whereas empty vehicle and
            // trailer IDs below are stored as null.
            cjobSetData.SerialNo = HHT.Hardware.Instance.Device.ESN ?? "";
            IDataInterchange Vehicle = FactoryX.Create<IDataInterchange>("Vehicle");

            string vehicleID = Vehicle.GetValue("VehicleID", string.Empty);
            string trailerID = Vehicle.GetValue("TrailerID", string.Empty);

            if (!string.IsNullOrEmpty(vehicleID))
                cjobSetData.VehicleID = vehicleID;
            else
                cjobSetData.VehicleID = null;

            if (!string.IsNullOrEmpty(trailerID))
                cjobSetData.TrailerID = trailerID;
            else
                cjobSetData.TrailerID = null;

            // The new row, and the job set's pointer to it and copied status, are saved inside one
            // transaction scope that is completed only after both saves have run.
            using (var transaction = new EntitySpaces.Interfaces.esTransactionScope())
            {
                cjobSetData.Status = statusCode.StatusCodeID;
                cjobSetData.Save();

                jobset.CurrentCapturedRecordID = cjobSetData.Id;
                jobset.Status = statusCode.StatusCodeID;
                jobset.Save();

                transaction.Complete();
            }

            return cjobSetData.Id;
        }

		public void RecoverContext()
        {
			// Restores the ID only when recording storage is available. Assigning through the
			// property also drops the cached job set row.
			if (AppRecording.Available)
				CurrentInternalJobSetID = AppRecording.Load(Name, EventContext.InternalJobSetId);
        }

        public void ClearCurrentRun()
        {
            // Goes through SetInternalJobSetID so that the auto-end check runs and JobSetCleared
            // is recorded.
            if (!string.IsNullOrEmpty(CurrentInternalJobSetID))
                SetInternalJobSetID(null);
        }

        public void NukeJobSet()
        {
            // Clears job set data first. Then, if a job set was selected, it drops the ID without
            // the auto-end check or a JobSetCleared event, tells the JobSet and Inventory sync
            // profiles to clear out on their next filter, and deletes every value recorded under
            // this type's name, including the notes-read flag.
            var job = new Maintenance.ClearJobSetData();
            job.Run(null);

            // clear the current run jobset
            if (!string.IsNullOrEmpty(CurrentInternalJobSetID))
            {
                CurrentInternalJobSetID = null;

                // Need to clear jobset and inventory
                Synchronization.Client.IM2SyncManager.GetProfile(Synchronization.Client.SyncProfiles.Lookup("JobSet")).SetNextFilterAsClearOut();
                Synchronization.Client.IM2SyncManager.GetProfile(Synchronization.Client.SyncProfiles.Lookup("Inventory")).SetNextFilterAsClearOut();
				
				// And clear the run-activity's recorded state
				AppRecording.Delete(Name);
            }
        }

        #region Notes Read Flag
        /// <summary>
        /// Whether the notes have been read for the current jobset
        /// </summary>
        public bool CurrentJobSetNotesRead
        {
            // Stores the ID of the job set whose notes were read, so selecting a different job set
            // makes this false without any explicit reset.
            get { return CurrentInternalJobSetID != null && AppRecording.Load(Name, EventContext.LastRunNotesRead) == CurrentInternalJobSetID; }
            set
            {
                // Setting false, or setting true with no job set selected, deletes the stored ID.
                if (value && CurrentInternalJobSetID != null)
                    AppRecording.Save(Name, EventContext.LastRunNotesRead, CurrentInternalJobSetID);
                else
                    AppRecording.Delete(Name, EventContext.LastRunNotesRead);
            }
        }
        #endregion

        /// <summary>
        /// Gets a class that reads the job set notes from the current job set. Note that this class
        /// returned does not update automatically - the displaying classes are responsible for updating
        /// themselves
        /// </summary>
        public AdditionalInformation CurrentJobSetNotes
        {
            get
            {
                // A new AdditionalInformation is built on every read, from a null node when no job
                // set row is loaded.
                var currentJobSet = GetCurrentJobSet();
                var additionalInfoNode = currentJobSet == null ? null : currentJobSet.AttributeXml(MJobSetData.Attribute.AdditionalInformation);
                return new AdditionalInformation(additionalInfoNode);
            }
        }

        public string ScheduledVehicleId
        {
            get
            {
                ConfigurationLoader configLoader = new ConfigurationLoader("Config");
                // Both scheduled IDs are gated by the AllowScheduledVehicleIDConfirm setting,
                // which is read on every access. When it is off, they return null even if the job
                // set has a schedule.
                if (!configLoader.BoolConfigValue("AllowScheduledVehicleIDConfirm"))
                    return null; //return null, as we shouldn't trigger the warnings etc 
                MJobSetData currentJobSet = GetCurrentJobSet();
                if (currentJobSet != null)
                    return currentJobSet.ScheduledVehicle;
                return null;
            }
        }

        public string ScheduledTrailerId
        {
            get
            {

                // Same gate as ScheduledVehicleId.
                ConfigurationLoader configLoader = new ConfigurationLoader("Config");
                if (!configLoader.BoolConfigValue("AllowScheduledVehicleIDConfirm"))
                    return null; //return null, as we shouldn't trigger the warnings etc 
                MJobSetData currentJobSet = GetCurrentJobSet();
                if (currentJobSet != null)
                    return currentJobSet.ScheduledTrailer;
                return null;

            }
        }

        public MJobSetData GetCurrentJobSet()
        {
            // A failed load leaves the cache null, so the next call queries again. If M_JobSetData
            // is not in the sync schema, nothing is loaded.
            if (dbJobSet == null && CurrentInternalJobSetID != null && Synchronization.Client.SyncSchema.TableExists("M_JobSetData"))
            {
                var query = new MJobSetData();
                dbJobSet = query.LoadByPrimaryKey(CurrentInternalJobSetID) ? query : null;
            }
            
            return dbJobSet;
        }
    }
}
