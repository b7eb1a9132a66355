/*
 * Tracks how many messages, and how many unread, the primary user has for the current site and job
 * set, and plays a sound when messages arrive. Init loads once on the calling thread and then
 * subscribes to sync, message-change, logon/logoff and job-data events. Those events call Reload,
 * which sets DataChanged and, off the GUI thread, fires the named background timer
 * "Messages.ProcessData". ProcessDataCheckTimer calls ProcessData, which reloads only when
 * DataChanged is set and raises MessagesChanged when the load ran. The counts are public static
 * properties read after each load.
 */
using System;
using System.Data.SqlServerCe;
using System.Runtime.CompilerServices;
using BraneRio;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp;
using static Evvinia.CEApp.Processes.RunActivity;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp.AppWide
{
    public class MessagesChangedArgs : EventArgs
    {
        public MessagesChangedArgs(){}
    }

    public static class MessagesHelper
    {
        public delegate void MessagesChangedHandler(MessagesChangedArgs args);
        /// <summary>
        /// Backing delegate for the MessagesChanged event below; handlers attach through its
        /// synchronized accessors.
        /// </summary>
        private static MessagesChangedHandler messagesChanged;

        /// <summary>
        /// Given a new occurrence on every message change and the total count after every LoadData.
        /// </summary>
        private static readonly BackgroundSoundChecker NewMessagesSoundCheck = new BackgroundSoundChecker(AppSounds.NewMessage);

        public static bool IsDirty = false;
        /// <summary>
        /// Set by Reload and cleared only by a load that actually ran, so while the table or
        /// primary user is missing ProcessData keeps retrying on each call.
        /// </summary>
        public static bool DataChanged = false;


        /// <summary>
        /// Raised after every load that ran, with no comparison of counts, so handlers can be told
        /// even when nothing changed.
        /// </summary>
        public static void ProcessDataCheckTimer(TimerHandlerEventArgs args)
        {
            if (ProcessData())
            {
                if (messagesChanged != null)
                {
                    messagesChanged(new MessagesChangedArgs());
                    IsDirty = false; // We have informed any interested parties, so we can clear this dirty flag.
                }
            }
        }

        private const string SyncCompletedEventName = "MH.JobData.SyncCompleted";
        private const string UserLoggedOnEventName = "MH.JobData.Refresh.UserLogon";
        private const string UserLoggedOffEventName = "MH.JobData.Refresh.UserLogoff";
        private const string JobDataClearedEventName = "MH.JobData.Cleared";
        private const string JobDataChangedEventName = "MH.JobData.Changed";

        /// <summary>
        /// False while loading and whenever the table, primary user or user ID is missing.
        /// </summary>
        public static bool Loaded { get; private set; }

        public static void Init()
        {
            // Loads before any handler is added; the counts are ready when Init returns.
            LoadData();

            IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, SyncCompletedEventName);
            Messaging.LMessagesChanged += Messaging_LMessagesChanged;
            IM2.MAIN.Events.Span.Logon.Start.AddHandler(OnImportantSystemEvent, UserLoggedOnEventName);
            IM2.MAIN.Events.Span.Logon.End.AddHandler(OnImportantSystemEvent, UserLoggedOffEventName);
            Evvinia.EPOD.Events.Instant.JobDataCleared.AddHandler(OnImportantSystemEvent, JobDataClearedEventName);
            Evvinia.EPOD.Events.Instant.JobDataChanged.AddHandler(OnImportantSystemEvent, JobDataChangedEventName);
            LoadAudioConfiguration();
        }

        /// <summary>
        /// Only a reference-data sync is handled, reloading the sound setting; message data is not
        /// reloaded by syncs here.
        /// </summary>
        private static void OnSyncCompleted(CEvents @event)
        {
            switch (@event.EventText)
            {
                case string profileName when profileName == SyncProfiles.Reference.Name:
                    LoadAudioConfiguration();
                    break;
            }
        }

        private static void Messaging_LMessagesChanged(EventArgs args)
        {
            // Records the arrival before scheduling the reload that refreshes the counts.
            NewMessagesSoundCheck.NewOccurence();
            Reload(false);
        }

        public static void Reload(bool guiThread) // Can be called from other threads, but LoadData needs to be done on the GUI thread otherwise ugly exceptions when collection is regenerated.
        {
            // With guiThread true LoadData runs in place and MessagesChanged is not raised.
            DataChanged = true;
            if (!guiThread)
            {
                BackgroundProcess.FireTimerNow("Messages.ProcessData");
            }
            else
            {
                LoadData(); // Should do what is done in the thread.
            }
        }

        private static void OnImportantSystemEvent(CEvents @event)
        {
            Reload(false);
        }

        public static event MessagesChangedHandler MessagesChanged
        {
            // On a static member, Synchronized takes a lock on the type, so concurrent subscribe
            // and unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                messagesChanged += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                messagesChanged -= value;
            }
        }

        /// <summary>
        /// Returns false without loading when no reload is pending.
        /// </summary>
        public static bool ProcessData()
        {
            bool updated = false;
            if (DataChanged)
            {
                updated = LoadData();
            }
            return updated;
        }

        /// <summary>
        /// Loads data, returns true if data changed.
        /// </summary>
        public static bool LoadData()
        {
            Loaded = false;
            // Both counts are zeroed first, so they read zero whenever the prerequisites below are
            // missing.
            TotalMessages = 0;
            TotalUnreadMessages = 0;
            if (SyncSchema.TableExists("L_Messages") && UserAPI.PrimaryUser != null && !String.IsNullOrEmpty(UserAPI.PrimaryUser.UserID))
            {
                string userid = UserAPI.PrimaryUser.UserID;
                // A missing job set or operating site becomes an empty string before the
                // collection is built.
                string currentJobSetId = JobSetStrategy.CurrentInternalJobSetID ?? "";
                string operatingSite = Program.BaseConfig.ActiveSettings.OperatingSite ?? "";

                using (var messages = new LMessagesCollection(operatingSite, currentJobSetId, userid))
                {
                    TotalMessages = messages.TotalMessages;
                    TotalUnreadMessages = messages.TotalUnreadMessages;
                }

                DataChanged = false;
                Loaded = true;
            }
            // Runs on every call, with zero when nothing could be loaded.
            NewMessagesSoundCheck.Check(TotalMessages);
            return Loaded;
        }

        /// <summary>
        /// Re-read at Init and after each reference-data sync.
        /// </summary>
        private static void LoadAudioConfiguration()
        {
            ConfigurationLoader loader = new ConfigurationLoader("AlertSounds");
            NewMessagesSoundCheck.AudibleReminder = loader.IntConfigValue("AudibleReminderForMessages", -1);
        }


        /// <summary>
        /// Overwritten on each LoadData; their public setters let other code change them between
        /// loads.
        /// </summary>
        public static int TotalMessages { get; set; }
        public static int TotalUnreadMessages { get; set; }
    }
}
