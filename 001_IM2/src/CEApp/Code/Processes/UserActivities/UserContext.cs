/*
 * Holds one user slot: the logged-on user, keyed by a context ID, plus the span events recorded
 * against it. Logon loads the user, marks them logged on, saves their site and user IDs under the
 * context ID in app recording and starts a logon span. Logoff ends that span, keeps the IDs as
 * "previous" and deletes the saved IDs. ReLogon restores a user from those saved IDs without
 * starting a span. The day, break and POA methods record start and end events against this
 * context, and the info properties read them back.
 */
using System;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.Synchronisation;
using Evvinia.Synchronization.Client;


namespace Evvinia.CEApp.Processes.UserActivities
{
    public class UserContext : ISpanEventContext
    {
        User vStore;

        string IEventContext.GetEventContext(SpanEvent Event)
        {
            // Events are keyed by the context ID alone when nobody is logged on, else by
            // ContextID/UserID, e.g. "SingleUser1/U7".
            return (CurrentUser == null) ? ContextID : string.Format("{0}/{1}", ContextID, CurrentUser.UserID);
        }

        /// <summary>
        /// Returns false for every span event, so none is flagged for deletion when it ends.
        /// </summary>
        bool IEventContext.DeleteOnEndEvent(SpanEvent Event)
        {
            return false;
        }

        public UserContext(string ContextID, string ContextDescription)
        {
            CurrentUser = null;

            this.ContextID = ContextID;
            this.ContextDescription = ContextDescription;
        }

        public void Logon(string OperatingSiteID, string UserID)
        {
            // Unlike ReLogon, the loaded user's IDs are not checked before UserLogOn saves the
            // row.
            CurrentUser = User.Get(OperatingSiteID, UserID);
            CurrentUser.UserLogOn();
            // These saved IDs are what SingleUserStrategy.RecoverContext reads back to call
            // ReLogon.
            AppRecording.Save(this.ContextID, "OperatingSiteID", OperatingSiteID);
            AppRecording.Save(this.ContextID, "UserID", UserID);
            // The span starts after CurrentUser is set, so its context key includes the user ID.
            EventRecording.Start(IM2.MAIN.Events.Span.Logon, this, EventData.Empty, Context.Inferred);
            IM2SyncManager.ActivateProfile(SyncProfiles.Notifications, SyncPriorityClass.Normal);
        }

        public void ReLogon(string OperatingSiteID, string UserID)
        {
            CurrentUser = User.Get(OperatingSiteID, UserID);
            // A user whose row did not load has empty IDs; in that case the slot is cleared
            // instead of being logged on.
            if (!string.IsNullOrEmpty(CurrentUser.UserID) && !string.IsNullOrEmpty(CurrentUser.OperatingSiteID))
                CurrentUser.UserLogOn();
            else
                CurrentUser = null;
        }

        public void Logoff()
        {
            // The site ID is read before it is deleted below, so it can be stored as the previous
            // site.
            string OperatingSiteID = AppRecording.Load(this.ContextID, "OperatingSiteID");

            // The span is ended before CurrentUser is cleared, so its context key matches the
            // ContextID/UserID key that Logon started it under.
            EventRecording.End(IM2.MAIN.Events.Span.Logon, this, EventData.Empty, Context.Inferred);
            if (CurrentUser != null)
            {
                // The previous IDs let PreviousUserLoggedOn tell whether the next logon is the
                // same user.
                AppRecording.Save(ContextID, "PreviousUserID", CurrentUser.UserID);
                AppRecording.Save(ContextID, "PreviousOperatingSiteID", OperatingSiteID);

                try
                {
                    CurrentUser.UserLogOff();
                }
                catch (EntitySpaces.Interfaces.esConcurrencyException)
                {
                    //is caused by someone else modifying the user at the same time
                    //which is expected outcome when using lastOneWins provider behaviour
                    AppRecording.Delete(ContextID, "PreviousUserID");
                    AppRecording.Delete(ContextID, "PreviousOperatingSiteID");
                    
                    // couldn't update
                }
                
                // The user is cleared whether or not the logoff save succeeded.
                CurrentUser = null;
            }
            // Saved IDs are removed even when no user was set, so recovery will find nothing for
            // this context.
            AppRecording.Delete(this.ContextID, "OperatingSiteID");
            AppRecording.Delete(this.ContextID, "UserID");

            //Required to make sure any local changes to queue tables are uploaded as part of the logoff
            IM2SyncManager.ActivateProfile(SyncProfiles.Notifications, SyncPriorityClass.Normal);
        }

        public StartAndEndOfInfo LogonInfo
        {
            get { return GetSpanInfo(IM2.MAIN.Events.Span.Logon); }
        }

        public bool PreviousUserLoggedOn
        {
            get
            {
                string previousOperatingSiteId;
                string previousUserId;

                // True only when a user is current, both previous IDs were recorded and both match
                // the current user. When the logoff save failed, those IDs were deleted, so this
                // is false.
                return CurrentUser != null &&
                       AppRecording.TryLoad(ContextID, "PreviousOperatingSiteID", out previousOperatingSiteId) &&
                       AppRecording.TryLoad(ContextID, "PreviousUserID", out previousUserId)
                       &&
                       previousOperatingSiteId == CurrentUser.OperatingSiteID && previousUserId == CurrentUser.UserID;
            }
        }

        public User CurrentUser
        {
            get { return vStore; }
            private set { vStore = value; }
        }

        public string ContextDescription { get; private set; }

        public string ContextID { get; private set; }

        public StartAndEndOfInfo GetSpanInfo(SpanEvent spanEvent)
        {
            var eventCache = EventRecording.GetEventsFromContext(spanEvent, this);
            // Null when the span never started; TimeEnd stays null while the span is still open.
            if (eventCache.TimeStart != null)
                return new StartAndEndOfInfo(eventCache.TimeStart.Value, eventCache.TimeEnd);
            return null;
        }

        public StartOfInfo StartOfDayInfo
        {
            get
            {
                var eventCache = EventRecording.GetEventsFromContext(IM2.MAIN.Events.Span.Day, this);
                // Null unless a day has started and not yet ended, so a finished day reports no
                // start info.
                if (eventCache.TimeStart == null || eventCache.TimeEnd != null)
                    return null;

                return new StartOfInfo(eventCache.TimeStart.Value);
            }
        }

        public void StartDay(DateTime startedAt, Guid? questionnaireId)
        {
            EventRecording.Start(startedAt, IM2.MAIN.Events.Span.Day, this, new EventData(questionnaireId), Context.Inferred);
        }

        public void EndDay(DateTime endedAt, Guid? questionnaireId)
        {
            EventRecording.End(endedAt, IM2.MAIN.Events.Span.Day, this, new EventData(questionnaireId), Context.Inferred);
        }

        public void StartBreak(IStartEndBreakSource source, Guid? questionnaireId)
        {
            // The source's break type selects which span starts, and its time becomes the event
            // time.
            EventRecording.Start(source.StartOrEndTime, source.BreakType, this,
                                 new EventData(questionnaireId), Context.Inferred);
        }

        public void EndBreak(IStartEndBreakSource source, Guid? questionnaireId)
        {
            EventRecording.End(source.StartOrEndTime, source.BreakType, this,
                               new EventData(questionnaireId), Context.Inferred);
        }

        public Events.RecordedEvent StartPOA(IStartPOASource source)
        {
            // Unlike the day and break methods, the POA start and end return the recorded event
            // and attach no questionnaire data.
            return EventRecording.Start(source.StartedAt, IM2.MAIN.Events.Span.POA, this, EventData.Empty, Context.Inferred);
        }

        public Events.RecordedEvent EndPOA(IEndPOASource source)
        {
            return EventRecording.End(source.EndedAt, IM2.MAIN.Events.Span.POA, this, EventData.Empty, Context.Inferred);
        }
    }
}
