/*
 * Defines the named synchronisation profiles and the agent classes that fill each profile with its
 * tables. Each profile pairs a name with the agent type that syncs it and with the filter names
 * that must be set for it. Every profile instance registers itself in a shared case-insensitive
 * lookup when it is constructed, so the static fields below are also the set that Known returns
 * and Lookup resolves. Each agent passes its profile to the base agent and then adds one sync
 * table per database table, each built with the agent's Group. Profile descriptions come from a
 * translator that is fetched once and can be replaced through ResetTranslator.
 */
using System;
using System.Collections.Generic;
using Microsoft.Synchronization.Services;
using Microsoft.Synchronization.Data;
using Evvinia.CEApp;
using System.Data.SqlServerCe;
using System.Data.Common;
using log4net;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.CEApp.Processes;
using Evvinia.CEApp.Synchronisation;
using IM2.MAIN.Events;

namespace Evvinia.Synchronization.Client
{
    /// <summary>
    /// The collection of possible synchronisation profiles that can be defined
    /// Profiles are a set of SyncAgents
    /// </summary>
    public class SyncProfiles
    {
        /// <summary>
        /// Shared by every profile's Description, and replaced as a whole by ResetTranslator rather
        /// than refreshed on each call.
        /// </summary>
        private static ITranslator synchProfileTranslator = TranslatorFactory.ForName("SynchronisationProfiles");

        /// <summary>
        /// Static initialisers run in textual order, so this dictionary must stay declared above
        /// the static profile fields. Each of their constructors writes into it, and if it were
        /// moved below them it would still be null at that point. Keys ignore case, so "users" and
        /// "USERS" find the same profile.
        /// </summary>
        private static Dictionary<string, SyncProfiles> lookup = new Dictionary<string, SyncProfiles>(StringComparer.OrdinalIgnoreCase);

        public readonly string Name;
        /// <summary>
        /// Names of the filters a profile needs. This is never null, because params gives an empty
        /// array when no names are passed, as for Local or GPS.
        /// </summary>
        public readonly string[] RequiredFilters;
        public readonly Type SyncAgentType;

        public static readonly SyncProfiles Local = new SyncProfiles("Local", typeof(SyncAgent_Local));
        public static readonly SyncProfiles Reference = new SyncProfiles("Reference", typeof(SyncAgent_Reference));
        public static readonly SyncProfiles Metrics = new SyncProfiles("Metrics", typeof(SyncAgent_Metrics));
        public static readonly SyncProfiles Notifications = new SyncProfiles("Notifications", typeof(SyncAgent_Notifications));

        /// <summary>
        /// Users needs one filter and Messages needs four; the other profiles need none.
        /// </summary>
        public static readonly SyncProfiles Users = new SyncProfiles("Users", typeof(SyncAgent_Users), "OperatingSiteID");
        public static readonly SyncProfiles Messages = new SyncProfiles("Messages", typeof(SyncAgent_Messages), 
            "InternalJobSetID", "OperatingSiteID", "UserID", "SerialNo");

        public static readonly SyncProfiles GPS = new SyncProfiles("GPS", typeof(SyncAgent_GPS));
        public static readonly SyncProfiles Images = new SyncProfiles("Images", typeof(SyncAgent_Images));
        public static readonly SyncProfiles ImagesNonUrgent = new SyncProfiles("ImagesNonUrgent", typeof(SyncAgent_ImagesNonUrgent));

        /// <summary>
        /// Fetches the translator again, so later Description reads use whatever TranslatorFactory
        /// now returns for that name; descriptions already read are not changed.
        /// </summary>
        public static void ResetTranslator()
        {
            synchProfileTranslator = TranslatorFactory.ForName("SynchronisationProfiles");
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Returns false and sets profile to null when no profile of that name, in any letter case,
        /// has been constructed.
        /// </summary>
        public static bool TryLookup(string profileName, out SyncProfiles profile)
        {
            return lookup.TryGetValue(profileName, out profile);
        }

        /// <summary>
        /// Unlike TryLookup, an unknown name gives null instead of a failure flag, so callers must
        /// check the result.
        /// </summary>
        public static SyncProfiles Lookup(string profileName)
        {
            SyncProfiles ret;
            lookup.TryGetValue(profileName, out ret);
            return ret;
        }

        /// <summary>
        /// Yields the registered profiles lazily from the dictionary, in an order the code does not
        /// fix. Creating a profile inside a loop over Known changes the dictionary and makes the
        /// enumeration throw.
        /// </summary>
        public static IEnumerable<SyncProfiles> Known
        {
            get
            {
                foreach (SyncProfiles profile in lookup.Values)
                {
                    yield return profile;
                }
            }
        }

        /// <summary>
        /// Constructor for SyncProfile
        /// </summary>
        /// <param name="name">The name of the profile</param>
        /// <param name="requiredFilters">The filters that are required and need to be set for this profile</param>
        /// <param name="syncAgentType">SyncAgents that are to run within this profile</param>
        public SyncProfiles(string name, Type syncAgentType, params string[] requiredFilters)
        {
            this.Name = name;
            this.SyncAgentType = syncAgentType;
            this.RequiredFilters = requiredFilters;
            // Registration uses the indexer, so a later profile with the same name, ignoring case,
            // replaces the earlier one in the lookup. The earlier static field still refers to the
            // old instance.
            lookup[name] = this;
        }

        public string Description
        {
            // Uses the profile name as both arguments to Translate.
            get { return SyncProfiles.synchProfileTranslator.Translate(this.Name, this.Name); }
        }

        /// <summary>
        /// Held per profile instance and null until something sets it. Because the profiles are
        /// static, the value lasts for the life of the process.
        /// </summary>
        private DateTime? lastSuccessfulSyncTime = null;

        public DateTime? LastSuccessfulSyncTime
        {
            get
            {
                return this.lastSuccessfulSyncTime;
            }
            set
            {
                this.lastSuccessfulSyncTime = value;
            }
        }
    }

    /// <summary>
    /// SyncAgent_Reference is a IM2SyncAgent that handles downloading of shared reference tables
    /// </summary>
    class SyncAgent_Reference : IM2SyncAgent
    {
        /// <summary>
        /// Every table is built with this agent's Group, so all thirteen tables added here belong
        /// to this agent's one group.
        /// </summary>
        public SyncAgent_Reference()
            : base(SyncProfiles.Reference)
        {
            this.Add(new S_CategoriesSyncTable(this.Group));
            this.Add(new S_CodesSyncTable(this.Group));
            this.Add(new S_EventTypeSyncTable(this.Group));
            this.Add(new S_DeviceAppConfigSyncTable(this.Group));
            this.Add(new S_IdentifierSubTypesSyncTable(this.Group));
            this.Add(new S_IdentifierTypesSyncTable(this.Group));
            this.Add(new S_LanguageSyncTable(this.Group));
            this.Add(new S_SoftwarePackagesSyncTable(this.Group));
            this.Add(new S_TypeDescriptionSyncTable(this.Group));
            this.Add(new S_ClientIndicesSyncTable(this.Group));
            this.Add(new S_ScheduledProcessesSyncTable(this.Group));
            
            this.Add(new V_SitesSyncTable(this.Group));

            this.Add(new M_QuestionnaireSyncTable(this.Group));
        }
    }

    class SyncAgent_Users : IM2SyncAgent
    {
        public SyncAgent_Users()
            : base(SyncProfiles.Users)
        {
            this.Add(new M_UserSyncTable(this.Group));
            // Of the agents here, only the Users agent turns this flag on.
            this.PassResetAsParameter = true;
        }
    }

    class SyncAgent_Messages : IM2SyncAgent
    {
        public SyncAgent_Messages()
            : base(SyncProfiles.Messages)
        {
            this.Add(new M_MessagesSyncTable(this.Group));
            this.Add(new M_PhoneNumbersSyncTable(this.Group));
        }
    }


    class SyncAgent_Notifications : IM2SyncAgent
    {
        public SyncAgent_Notifications()
            : base(SyncProfiles.Notifications)
        {
            this.Add(new C_EventsSyncTable(this.Group));
            this.Add(new C_HHTSyncTable(this.Group));
            this.Add(new C_MessageAcknowledgementSyncTable(this.Group));
            this.Add(new C_QuestionnaireSyncTable(this.Group));
        }
    }

    class SyncAgent_Local : IM2SyncAgent
    {
        public SyncAgent_Local()
            : base(SyncProfiles.Local)
        {
            this.Add(new L_ApplicationContextSyncTable(this.Group));
            this.Add(new L_DataFilesSyncTable(this.Group));
            this.Add(new L_EventContextSyncTable(this.Group));
            this.Add(new L_MessagesSyncTable(this.Group));
        }
    }

    class SyncAgent_Metrics : IM2SyncAgent
    {
        public SyncAgent_Metrics()
            : base(SyncProfiles.Metrics)
        {
            this.Add(new Z_HHTMetricsSyncTable(this.Group));
        }
    }


    class SyncAgent_GPS : IM2SyncAgent
    {
        public SyncAgent_GPS()
            : base(SyncProfiles.GPS)
        {
            this.Add(new C_GPSSyncTable(this.Group));
        }
    }

    class SyncAgent_Images : IM2SyncAgent
    {
        public SyncAgent_Images()
            : base(SyncProfiles.Images)
        {
            this.Add(new C_ImageGroupSyncTable(this.Group));
            this.Add(new C_ImageSyncTable(this.Group));
        }
    }
    /// <summary>
    /// Mirrors SyncAgent_Images with the non-urgent variants of the same two tables, under its own
    /// profile.
    /// </summary>
    class SyncAgent_ImagesNonUrgent : IM2SyncAgent
    {
        public SyncAgent_ImagesNonUrgent()
            : base(SyncProfiles.ImagesNonUrgent)
        {
            this.Add(new C_ImageGroupNonUrgentSyncTable(this.Group));
            this.Add(new C_ImageNonUrgentSyncTable(this.Group));
        }
    }
}
