/*
 * Coordinates background and on-demand synchronisation between the device's local SQL Server CE
 * store and remote sync services. InitialiseStage1 must run first: it builds the local provider,
 * reads the XML configuration into schedules, endpoints and per-profile settings, and registers
 * every known profile. InitialiseStage2 then starts timers for the startup profiles, and the idle
 * hook starts the queue when the device is inactive. Each activation path, whether a timer
 * callback, a direct call or an idle trigger, ends by placing the profile's ISyncProfile on the
 * one shared SyncQueue. The remaining methods read sync anchors and change-tracking tables to
 * report received dates and pending upload rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Web.Services;
using System.Data.SqlServerCe;
using Evvinia.CEApp;
using Evvinia.CEApp.Synchronisation;
using Evvinia.CEApp.Synchronisation.CeSyncProvider;
using Microsoft.Synchronization.Data;
using Evvinia.Utils;
using Evvinia.CEApp.HHT;
using System.Data;
using static Evvinia.CEApp.Program;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Communications;
using Evvinia.WindowsCE.RadioManager;

namespace Evvinia.Synchronization.Client
{
    public static class IM2SyncManager
    {     
        #region Internal Class TrustAllCertificatePolicy
        /// <summary>
        /// Internal use only. Certificate policy set
        /// through the System.Net.ServicePointManager.CertificatePolicy class for the sync proxy;
        /// it accepts only certificates that the platform reports without problems
        /// </summary>
        internal class TrustAllCertificatePolicy : System.Net.ICertificatePolicy
        {
            /// <summary>
            /// Returns true only when the platform reported problem code 0, so any reported
            /// certificate problem rejects the connection.
            /// </summary>
            public bool CheckValidationResult(System.Net.ServicePoint srvPoint, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Net.WebRequest request, int certificateProblem)
            {
                return certificateProblem == 0;
            }

        }
       
        #endregion

        #region Internal  Class AbortSyncException
        internal class AbortSyncException : Exception
        {
            public AbortSyncException()
            {

            }
        }
        #endregion

        /// <summary>
        /// Default retry interval of two minutes, used when the configuration has no "retry"
        /// schedule.
        /// </summary>
        private static readonly TimeSpan internalRetry = new TimeSpan(0, 2, 0);
        /// <summary>
        /// Default start delay of one minute, used when the configuration has no "delay" schedule.
        /// </summary>
        private static readonly TimeSpan internalDelay = new TimeSpan(0, 1, 0);

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(IM2SyncManager));

        /// <summary>
        /// Single queue shared by every activation path; the timer callbacks, the idle function and
        /// the public Activate methods all enqueue here.
        /// </summary>
        private static SyncQueue queue = new SyncQueue();

        private static IM2SyncProvider localProvider;
        /// <summary>
        /// The per-profile dictionaries are filled once during InitialiseStage1 and read by key
        /// afterwards, so looking up a profile that was never configured throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<SyncProfiles, ISyncProfile> profiles = new Dictionary<SyncProfiles, ISyncProfile>();
        private static Dictionary<SyncProfiles, TimeSpan> profileSchedule = new Dictionary<SyncProfiles, TimeSpan>();
        private static Dictionary<SyncProfiles, ServerSyncProviderProxy> externalRemoteProviders = new Dictionary<SyncProfiles, ServerSyncProviderProxy>();
        private static Dictionary<SyncProfiles, ServerSyncProviderProxy> internalRemoteProviders = new Dictionary<SyncProfiles, ServerSyncProviderProxy>();
        private static Dictionary<SyncProfiles, SyncProviderBehaviour> providerBehaviours = new Dictionary<SyncProfiles, SyncProviderBehaviour>();
        /// <summary>
        /// One timer per profile, created on first delayed activation and reused afterwards by
        /// changing its due time.
        /// </summary>
        private static Dictionary<SyncProfiles, System.Threading.Timer> profileTimers = new Dictionary<SyncProfiles, System.Threading.Timer>();
        /// <summary>
        /// A single delegate shared by all timers; the profile key travels as the timer state
        /// object.
        /// </summary>
        private static readonly System.Threading.TimerCallback callback = new System.Threading.TimerCallback(SchedulerRun);

        /// <summary>
        /// Keyed by the XML element name under schedules, for example "retry" or "delay", or any
        /// name a profile's schedule attribute refers to.
        /// </summary>
        private static Dictionary<string, TimeSpan> schedules = new Dictionary<string, TimeSpan>();
        private static Dictionary<string, ServerSyncProviderProxy> endpoints = new Dictionary<string, ServerSyncProviderProxy>();
        /// <summary>
        /// Profiles marked startup="true", kept in document order; InitialiseStage2 staggers their
        /// timers in this order.
        /// </summary>
        private static readonly List<SyncProfiles> startup = new List<SyncProfiles>();

        /// <summary>
        /// Minus one millisecond, which System.Threading.Timer treats as infinite: a due time of
        /// Never stops a timer, and a period of Never makes it fire only once.
        /// </summary>
        public static readonly TimeSpan Never = new TimeSpan(0, 0, 0, 0, -1);

        static IM2SyncManager()
        {

        }

        public static void InitialiseStage1(string connectionString, XmlNode configuration)
        {
            // This policy accepts only certificates that pass the platform's validation.
            System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

            // The event handler is attached before migration, so tables created during migration
            // already get the creation option set in MyLocalProvider_SchemaCreated.
            localProvider = new IM2SyncProvider(connectionString);

            localProvider.SchemaCreated += MyLocalProvider_SchemaCreated;
            localProvider.MigrateDatabaseToLatestVersion();         
            
            AppEntryPoint.InitialiseSynchronisation();
            
            // Configuration has to be loaded before profiles are used, because scheduling and
            // remote-provider lookups read the dictionaries it fills.
            LoadConfiguration(configuration);

            using (SyncSchema.SyncContext context = new SyncSchema.SyncContext())
            {
                context.Create();

                foreach (SyncProfiles profile in SyncProfiles.Known)
                {
                    AddProfile(profile);
                }

                SyncIndexes.Initialise();

                // tweak the filters in-case the operating site has been changed since we connected:

                string operatingSiteInDatabase = context.Recover(SyncProfiles.Users, SyncSchema.SyncContext.FilterType.Current, "OperatingSiteID");
                // The Users filter is replaced only when a non-empty site is configured and it
                // differs from the stored one; an empty configured site leaves the stored filter
                // in place.
                if (operatingSiteInDatabase != BaseConfig.ActiveSettings.OperatingSite && !string.IsNullOrEmpty(BaseConfig.ActiveSettings.OperatingSite))
                {
                    ISyncProfile profile = IM2SyncManager.GetProfile(SyncProfiles.Users);
                    SyncFilter filter = new SyncFilter();                  
                    filter.Add("OperatingSiteID", BaseConfig.ActiveSettings.OperatingSite);

                    profile.SetNextFilter(filter);
                }                

                // we don't bother to de-activate filters if operating site is None (N/A) as it is intended
                // that the next login would use their good site, hence only activating the filters not deactivating
                // during online operation the filters will be populated onlogin via the LoginControl
                string serialNoInDatabase = context.Recover(SyncProfiles.Messages, SyncSchema.SyncContext.FilterType.Current, "SerialNo");
                // No stored SerialNo means the Messages profile has never synchronised with a
                // filter, so a first filter is built from the device ESN and the current site,
                // with null values turned into empty strings.
                if(string.IsNullOrEmpty(serialNoInDatabase))
                {
                    SyncFilter filter = new SyncFilter();
                    
                    // Subscribes to InternalJobSetID is blank.
                    filter.Add("InternalJobSetID", string.Empty);
                    filter.Add("OperatingSiteID", BaseConfig.ActiveSettings.OperatingSite ?? string.Empty);
                    filter.Add("UserID", string.Empty);
                    filter.Add("SerialNo", Hardware.Instance.Device.ESN ?? string.Empty);
                    GetProfile(SyncProfiles.Messages).SetNextFilter(filter);                    
                }
            }
        }

        /// <summary>
        /// Needs InitialiseStage1 to have run, since activation reads the profiles and
        /// profileSchedule entries that stage fills.
        /// </summary>
        public static void InitialiseStage2(int idleSyncTime)
        {
            // Start the background Sync Processes (Uploading Messages)
            TimeSpan startIn = DelayPeriod;
            if (startIn == IM2SyncManager.Never)
            {
                // a zero delay is stored as Never: start at the first ordering step so each profile still gets its timer
                startIn = TimeSpan.FromMilliseconds(100);
            }
            // Example: a 60 s delay with three startup profiles gives due times of 60.0 s, 60.1 s
            // and 60.2 s; a Never delay gives 100, 200 and 300 ms.
            foreach (SyncProfiles profile in startup)
            {
                // Timers due at the same time fire in any order on Mono's thread pool: 100 ms apart keeps the listed order
                ActivateProfileWithDelay(profile, startIn);
                startIn += TimeSpan.FromMilliseconds(100);
            }

            AppEntryPoint.InitialiseSynchronisationControl();

            queue.IdleSyncTime = idleSyncTime;
            // A value of zero or less disables idle-triggered syncing, although the value is still
            // passed to the queue.
            if (idleSyncTime > 0)
            {
                Program.Inactivity.RegisterFunction(new IdleSyncFunction(idleSyncTime));
            }
        }

        /// <summary>
        /// Registering the same profile twice throws from Dictionary.Add.
        /// </summary>
        private static void AddProfile(SyncProfiles profile)
        {
            SyncProfile new_profile = new SyncProfile(profile, localProvider);

            profiles.Add(profile, new_profile);
            var tablesToQueue = new_profile.SyncTables.GetQueues();
            foreach (IM2SyncQueueTable queuetable in tablesToQueue)
            {
                localProvider.QueueTables.Add(queuetable.TableName);
                // Paging size is set through the indexer, so a later profile that shares a table
                // overwrites the earlier size.
                if (queuetable.PageSize != null)
                {
                    localProvider.UploadPagingSizeByTable[queuetable.TableName] = (int)queuetable.PageSize;
                }
            }
        }

        private static void MyLocalProvider_SchemaCreated(object sender, SchemaCreatedEventArgs e)
        {
            // With this option, table creation fails if the table already exists rather than
            // reusing or replacing it.
            e.Table.CreationOption = TableCreationOption.CreateNewTableOrFail;
        }

        #region Configuration Methods
        /// <summary>
        /// Duplicate element names under schedules or endpoints throw from Dictionary.Add.
        /// </summary>
        private static void LoadConfiguration(XmlNode configuration)
        {
            //Load the various sync schedules (seconds between syncs)
            foreach (XmlNode node in configuration.SelectNodes("//schedules/*[@hours and @minutes and @seconds]"))
            {
                string id = node.Name;
                TimeSpan schedule = node.ReadTimeSpan();
                // Only days, hours, minutes and seconds are checked, so a schedule of all zeros
                // becomes Never and its timer never repeats.
                if (schedule.Days == 0 && schedule.Hours == 0 && schedule.Minutes == 0 && schedule.Seconds == 0)
                {
                    schedules.Add(id, IM2SyncManager.Never);
                }
                else
                {
                    schedules.Add(id, schedule);
                }
            }

            //Load the sync servers' addresses
            foreach (XmlNode node in configuration.SelectNodes("//endpoints/*[@url]"))
            {
                string id = node.Name;
                string address = node.Attributes["url"].Value;

                // Increase the default timeout ten-fold to allow for long-running synchronisation.
                if (!string.IsNullOrEmpty(address))
                {
                        DataSyncService serverProxy = new DataSyncService(address);
                        serverProxy.Timeout = serverProxy.Timeout * 10; 

                        ServerSyncProviderProxy clientSyncProxy = new ServerSyncProviderProxy(serverProxy);                        
                        endpoints.Add(id, clientSyncProxy);
                }
                else
                {
                    // An empty url is stored as null, so GetValidRemoteProvider returns null for
                    // any route mapped to this endpoint.
                    endpoints.Add(id, null);
                }
            }
           
            //Load the sync profiles
            foreach (XmlNode node in configuration.SelectNodes("//syncProfiles/*[@schedule]"))
            {
                SyncProfiles key = SyncProfiles.Lookup(node.Name);
                // Element names that SyncProfiles.Lookup does not recognise are skipped.
                if (key != null)
                {
                    // When the attributes are absent, the endpoints named "internal" and
                    // "external" are used; a name not present under endpoints throws
                    // KeyNotFoundException, as does an unknown schedule name.
                    internalRemoteProviders[key] = endpoints[node.ReadAttribute("internal", "internal")];
                    externalRemoteProviders[key] = endpoints[node.ReadAttribute("external", "external")];                    
                    providerBehaviours[key] = new SyncProviderBehaviour(node.ReadAttribute("behaviour", "normal"));
                    profileSchedule[key] = schedules[node.Attributes["schedule"].Value];

                    if (node.ReadBoolAttribute("startup", false))
                    {
                        startup.Add(key);
                    }
                }
            }
        }
        #endregion

        internal static SyncProviderBehaviour GetBehaviour(SyncProfiles profile)
        {
            SyncProviderBehaviour providerBehaviour;
            // A profile that has no configured behaviour yields the type's default value rather
            // than throwing.
            providerBehaviours.TryGetValue(profile, out providerBehaviour);

            return providerBehaviour;
        }


        #region Scheduling Methods

        /// <summary>
        /// Runs on a timer thread each time a profile's timer fires, and queues a background sync
        /// with relative priority 0 that is not preferred.
        /// </summary>
        private static void SchedulerRun(object scheduledProfile)
        {
            SyncProfiles profileName = (SyncProfiles)scheduledProfile;
            ISyncProfile profile = profiles[profileName];

            queue.EnQueue(profile, SyncPriorityClass.Background, 0, false);
        }

        #endregion

        #region DeletionLogMaintenance

        /// <summary>
        /// Deletes deletion-log rows older than expiryDate inside one transaction; any failure
        /// rolls the transaction back and is not rethrown, so the caller sees no error.
        /// </summary>
        public static void DeletionLogMaintenance(DateTime expiryDate, string connectionString)
        {
            using (SqlCeConnection conn = new SqlCeConnection(connectionString))
            {
                SyncUtils syncUtils = new SyncUtils(conn);

                try
                {
                    conn.Open();
                    syncUtils.BeginTransaction();

                    syncUtils.AsSystem("ClearDeletionLogs"
                        , "DELETE FROM __sysOCSDeletedRows WHERE __sysDeletedTime < @expiryDate"
                        , new string[] { "expiryDate" }
                        , delegate(SqlCeCommand cmd)
                        {
                            cmd.Parameters["expiryDate"].Value = expiryDate;
                            cmd.ExecuteNonQuery();
                        }
                        );

                    syncUtils.EndTransaction(true);
                }
                catch (Exception e)
                {
                    syncUtils.EndTransaction(false);
                }
            }
        }

        #endregion

        #region Profile Activation / Deactivation

        public static TimeSpan RetryPeriod
        {
            get
            {
                // A configured retry of zero has already been stored as Never in
                // LoadConfiguration, and that value is returned as is.
                if (!schedules.ContainsKey("retry"))
                    return internalRetry;
                return schedules["retry"];
            }
        }

        public static TimeSpan DelayPeriod
        {
            get
            {
                if (!schedules.ContainsKey("delay"))
                    return internalDelay;
                return schedules["delay"];
            }
        }

        public static ISyncProfile GetProfile(SyncProfiles profile)
        {
            return profiles[profile];
        }

        /// <summary>
        /// True when the local provider reports uncommitted changes for any of the profile's
        /// tables.
        /// </summary>
        public static bool IsDirty(SyncProfiles profile)
        {
            return IM2SyncManager.IsDirty(profiles[profile].GetTableNames());
        }

        public static bool IsDirty(IEnumerable<string> tableNames)
        {
            SyncContext ctx = localProvider.GetChanges(tableNames);

            return ctx.DataSet.HasChanges();
        }
        /// <summary>
        /// determines if a particular profile is considered for background syncing
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static bool BackgroundProfile(SyncProfiles profile)
        {
            return startup.Contains(profile);
        }

        public static void ActivateProfile(SyncProfiles profile, SyncPriorityClass priorityClass)
        {
            ActivateProfile(profile, priorityClass, false);
        }

        /// <summary>
        /// The prefer flag is passed through to the queue unchanged; relative priority is always 0
        /// here.
        /// </summary>
        public static void ActivateProfile(SyncProfiles profile, SyncPriorityClass priorityClass, bool prefer)
        {
            ISyncProfile profileInstance = profiles[profile];
            queue.EnQueue(profileInstance, priorityClass, 0, prefer);
        }
        public static void ActivateProfile(SyncProfiles profile, SyncPriorityClass priorityClass, bool prefer, SyncFilter filter)
        {
            ISyncProfile profileInstance = profiles[profile];
            // The filter is set before the profile is queued, so the sync that is queued here uses
            // it.
            profileInstance.SetNextFilter(filter);
            queue.EnQueue(profileInstance, priorityClass, 0, prefer);
        }

        public static void ActivateProfile(SyncProfiles profile, SyncPriorityClass priorityClass, int relativePriority)
        {
            ISyncProfile profileInstance = profiles[profile];
            queue.EnQueue(profileInstance, priorityClass, relativePriority, false);
        }

        public static void ActivateProfileWithDelay(SyncProfiles profile, TimeSpan startIn)
        {
            // A zero delay queues the profile at once and creates no timer, so no repeating
            // schedule is started.
            if (startIn == TimeSpan.Zero)
            {
                ActivateProfile(profile, SyncPriorityClass.Background);
                return;
            }

            if (profileTimers.ContainsKey(profile))
            {
                // An existing timer is rescheduled in place; its period is the profile's
                // configured schedule.
                profileTimers[profile].Change(startIn, profileSchedule[profile]);
            }
            else
            {
                profileTimers.Add(profile, new System.Threading.Timer(callback, profile, startIn, profileSchedule[profile]));
            }
        }

        /// <summary>
        /// Calls ActivateProfileWithDelay with the supplied filter 
        /// </summary>
        /// <param name="profile">Profile to activate with the new filters</param>
        /// <param name="startIn">How long (from now) should the Profile wait to become active</param>
        /// <param name="filter">The Filters to apply ONLY to the next sync.</param>
        public static void ActivateProfileWithDelay(SyncProfiles profile, TimeSpan startIn, SyncFilter filter)
        {
            ISyncProfile profileInstance = profiles[profile];
            profileInstance.SetNextFilter(filter);
            ActivateProfileWithDelay(profile, startIn);
        }

        public static void DeactivateProfile(SyncProfiles profile)
        {
            // Profiles without a timer have never been scheduled, so there is nothing to stop. The
            // timer stays in the dictionary so it can be reused later.
            if (profileTimers.ContainsKey(profile))
            {
                System.Threading.Timer timer = profileTimers[profile];
                timer.Change(IM2SyncManager.Never, profileSchedule[profile]);
            }
        }

        /// <summary>
        /// Timers are stopped before the queue is cleared, so scheduled callbacks after this point
        /// do not put profiles back on the queue. Activation later restarts a timer through
        /// ActivateProfileWithDelay.
        /// </summary>
        public static void AbortSynchronisation()
        {
            //Stop Scheduling all profiles
            foreach (KeyValuePair<SyncProfiles, ISyncProfile> kvp in profiles)
            {
                // Deactivate Syncing with this profile in the future
                DeactivateProfile(kvp.Key);
                // Abort the current sync process(if running)
                kvp.Value.MarkAsAbort();
            }

            //Clear the queue
            queue.ClearQueue();
        }

        public static void StartSyncQueue()
        {
            queue.CheckSyncQueue();
        }

        #endregion

        
        #region Profile Synchronisation

        public static void ResetProfileTables(SyncProfiles syncProfiles)
        {
            // The queue is paused so the reset cannot overlap a running sync; Pause may return
            // null, which the finally block checks for.
            IDisposable pause = queue.Pause(); try
            {
                ISyncProfile profile = profiles[syncProfiles];
                profile.ResetTables();
            }
            finally { if (pause != null) pause.Dispose(); }
        }

        /// <summary>
        /// Executes the action only if the sync queue could be paused
        /// </summary>
        public static bool TryWhileNotSynchronising(Action action)
        {
            bool successful;
            // The using statement accepts a null result; the action runs only when the pause
            // succeeded, and the pause is released when the block ends.
            using (queue.TryPause(out successful))
            {
                if (successful) action();
            }
            return successful;
        }

        public static ServerSyncProviderProxy GetValidRemoteProvider(SyncProfiles profile, RadioManager.NetworkRoute requiredRoute)
        {
            ServerSyncProviderProxy remoteProvider = null;

            // Routes other than Internal and External return null, as does a route whose endpoint
            // had an empty url.
            switch (requiredRoute)
            {
                case RadioManager.NetworkRoute.Internal:
                    remoteProvider = internalRemoteProviders[profile];
                    break;
                case RadioManager.NetworkRoute.External:
                    remoteProvider = externalRemoteProviders[profile];
                    break;
            }

            return remoteProvider;
        }

        #endregion

        public static System.Guid SyncClientId
        {
            get 
            {
                return localProvider.ClientId;
            }
        }

        #region Received date
        /// <summary>
        /// Gets the earliest received date of the tables in the specified profile
        /// </summary>
        /// <param name="profileToCheck"></param>
        /// <returns></returns>
        public static DateTime LastReceivedEditDate(SyncProfiles profileToCheck)
        {
            var profile = GetProfile(profileToCheck);
            var tableNames = profile.GetTableNames();

            // Builds a quoted list for the IN clause, for example tables Users and Roles give
            // "'Users', 'Roles'".
            string quotedTableNames = tableNames.Aggregate(new StringBuilder(), (builder, s) =>
                builder.Length <= 0
                ? builder.AppendFormat("'{0}'", s)
                : builder.AppendFormat(", '{0}'", s)
            ).ToString();

            var receivedAnchors = SyncSchema.ExecuteSingleColumn(string.Format("SELECT ReceivedAnchor FROM __sysSyncArticles WHERE TableName in ({0})", quotedTableNames));
            // Anchors that are missing or unreadable map to DateTime.MinValue, so a single such
            // table makes the result MinValue.
            return receivedAnchors.Min(anchor => ExtractdateTimeFromAnchor(anchor as byte[]));           
        }

        /// <summary>
        /// Returns the received date of an anchor (the last edit date which has been received by the client). This
        /// is used for delta-sync
        /// </summary>
        public static DateTime ReceivedDate(this SyncAnchor anchor)
        {
            return ExtractdateTimeFromAnchor(anchor.Anchor);
        }

        /// <summary>
        /// This is a shortcut to find the maximum version which has been uploaded to the server
        /// </summary>
        public static long SentVersion(this SyncAnchor anchor)
        {
            // Reads the first eight bytes of the anchor as a signed 64-bit value.
            return BitConverter.ToInt64(anchor.Anchor, 0);
        }

        private static DateTime ExtractdateTimeFromAnchor(byte[] anchor)
        {
            DateTime versionRecievedAt = DateTime.MinValue;

            // Eight bytes are read starting at offset 61, so the anchor must be at least 69 bytes
            // long; shorter anchors give MinValue.
            if (anchor != null && anchor.Length >= 65 + 4)
            {
                long lastReceivedDurationInt64 = BitConverter.ToInt64(anchor, 61);
                try
                {
                    // The DateTime(long) constructor throws ArgumentOutOfRangeException for tick
                    // counts outside DateTime's range; such values are caught below and give
                    // MinValue.
                    DateTime versionRecievedDateAt = new DateTime(lastReceivedDurationInt64);

                    // Dates outside the years 2000 to 2099 are treated as unset and leave the
                    // result at MinValue.
                    if ((versionRecievedDateAt.Year >= 2000) && (versionRecievedDateAt.Year < 2100))
                        versionRecievedAt = versionRecievedDateAt;
                }
                catch (ArgumentOutOfRangeException)
                {
                    
                }
            }
            return versionRecievedAt;
        }

        #endregion

        #region Pending rows logic
        public static int GetPendingRows(SyncProfiles profile)
        {
            Log.Debug("Refreshing Pending Rows");
            int totalRows = 0;

            // This local variable hides the static provider field; the agent is created only to
            // read the profile's table list and sync directions.
            var localProvider = (IM2SyncAgent)Activator.CreateInstance(profile.SyncAgentType);
            var syncTableLookup = new Dictionary<string, SyncDirection>();
            var syncTableNames = new List<string>();

            foreach (SyncTable table in localProvider.Configuration.SyncTables)
            {
                syncTableNames.Add(table.TableName);
                // Duplicate table names in the agent configuration would throw from
                // Dictionary.Add.
                syncTableLookup.Add(table.TableName, table.SyncDirection);
            }

            // Without the articles table, nothing has been synchronised yet and the method returns
            // 0.
            if (SyncSchema.TableExists("__sysSyncArticles"))
            {
                using (SqlCeConnection connection = new SqlCeConnection(DatabaseStrategy.ConnectionString))
                {
                    connection.Open();
                    Dictionary<string, long> sentVersions = new Dictionary<string, long>();
                    using (SqlCeCommand query = new SqlCeCommand(string.Format("select TableName, SentAnchor, ReceivedAnchor from __sysSyncArticles where TableName in ('{0}')", string.Join("','", syncTableNames.ToArray())), connection))
                    using (SqlCeDataReader reader = query.ExecuteReader())
                    {
                        //Get SentVersion of all Whitelisted tables. Insert them into the sentVersions using their table names as the key for later use.
                        while (reader.Read())
                        {
                            string tableName = reader.GetString(0);
                     
                            // Download-only tables and tables whose SentAnchor is null are not
                            // counted.
                            if (syncTableLookup[tableName] == SyncDirection.UploadOnly || syncTableLookup[tableName] == SyncDirection.Bidirectional ) //Only Upload/Bidirectional tables would need this
                            {
                                if (!reader.IsDBNull(1))  // Ensure we have an available anchor
                                {
                                    SyncAnchor uploadAnchor = new SyncAnchor((byte[])reader.GetValue(1));
                                    sentVersions.Add(tableName, uploadAnchor.SentVersion()); //store Table Name along with the SentVersion

                                }
                            }                                                
                        }
                    }

                    // Loop through the lookup we made.
                    foreach (KeyValuePair<string, long> tableItem in sentVersions)
                    {
                        long sentVersion = tableItem.Value;
                        // Finds the earliest begin sequence among transactions committed after the
                        // sent version.
                        object per = SyncSchema.ExecuteScalar(string.Format("SELECT MIN(__sysTxBsn) FROM __sysTxCommitSequence WHERE __sysTxCsn > {0}", sentVersion));
                        long per3 = sentVersion + 1;

                        // The lower bound is that earliest begin sequence capped at sentVersion +
                        // 1. Example: with sentVersion 100, a minimum of 95 gives 95, a minimum of
                        // 120 gives 101, and no row gives 101.
                        if (per != null && !(per is DBNull))
                        {
                            per3 = (long)per;

                            if (per3 > sentVersion)
                            {
                                per3 = sentVersion + 1;
                            }
                        }

                        // Counts changed rows at or after the lower bound whose insert either has
                        // no commit entry and a sequence above the sent version, or was committed
                        // after the sent version.
                        string comText = string.Format("SELECT COUNT(*) FROM (SELECT ut0.* FROM {0} AS ut0 WHERE ut0.__sysChangeTxBsn IS NOT NULL AND ut0.__sysChangeTxBsn >= @LBSN ) ut LEFT JOIN __sysTxCommitSequence tx ON ut.__sysInsertTxBsn = tx.__sysTxBsn WHERE (tx.__sysTxBsn IS NULL AND ut.__sysInsertTxBsn > @LCSN) OR (tx.__sysTxBsn IS NOT NULL AND tx.__sysTxCsn > @LCSN)", tableItem.Key);

                        using (SqlCeCommand com = new SqlCeCommand(comText, connection))
                        {
                            com.Parameters.Add("@LBSN", System.Data.SqlDbType.BigInt).Value = per3;
                            com.Parameters.Add("@LCSN", System.Data.SqlDbType.BigInt).Value = sentVersion;

                            // The pending counts of all eligible tables are added into a single
                            // total.
                            totalRows = totalRows + (int)com.ExecuteScalar();
                        }
                    }
                    connection.Close();
                }
            }
            Log.Debug("Refreshed Pending Rows");
            return totalRows;
        }

        #endregion

        #region Idle Sync
/// <summary>
/// Starts the sync queue after a period of inactivity
/// </summary>
        private class IdleSyncFunction : InactivityFunction
        {
            public IdleSyncFunction(int timeout)
                : base(timeout)
            {
            }

            /// <summary>
            /// Called when the device has been inactive for the registered timeout, and starts a
            /// queue check.
            /// </summary>
            public override void Invoke()
            {
                IM2SyncManager.StartSyncQueue();
            }
        }

        #endregion



    }    
}
