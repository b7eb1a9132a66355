/*
 * Keeps one C_HHT row per handheld, keyed by the device ESN, up to date with the device's
 * versions, phone number, operating site, logged-on user and merged scope attributes. Initialise
 * wires static handlers onto sync, logon, site and scope events. Each handler builds a fresh CHht,
 * calls LoadForThisTerminal to load or create and save the row, and may then change and save it
 * again. The static gateway fields hold the SMS gateway settings last read, so a later reference
 * sync re-registers the phone number only when those settings differ. GetAttribute and
 * SetAttribute read and write single keys in the DeviceAttributes XML.
 */
using Evvinia.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using Evvinia.CEApp;
using Evvinia.CEApp.HHT;
using Evvinia.Phone;
using Evvinia.CEApp.SMS;
using Evvinia.Synchronization.Client;
using static Evvinia.CEApp.Processes.UserActivity;

namespace BraneRio
{
	public class CHht : esCHht
	{
        /// <summary>
        /// Gateway number read from the Config group in Initialise, then compared with a fresh read
        /// after reference syncs to spot a change; it stays empty until Initialise finds the C_HHT
        /// table.
        /// </summary>
        public static string CurrentSMSGatewayNumber = string.Empty;
        /// <summary>
        /// Message template counterpart of CurrentSMSGatewayNumber, compared in the same way.
        /// </summary>
        public static string CurrentSMSGatewayMessageTemplate = string.Empty;

        /// <summary>
        /// Meant to run once at startup, before the events fire. It registers handlers under names
        /// so they can later be removed by those names, then, if the table exists, caches the
        /// gateway settings and writes this terminal's row straight away.
        /// </summary>
        public static void Initialise()
        {
            IM2.MAIN.Events.Sync.Completed.AddHandler(OnNotificationsSyncCompleted, "CHht.OnNotification");
            IM2.MAIN.Events.Sync.Completed.AddHandler(OnReferenceChanged, "CHht.OnReferenceChanged");
            // The same handler serves site selection, logon start, logoff and scope change, so
            // each of these rewrites the site, user and attributes columns.
            IM2.MAIN.Events.Instant.OperatingSiteSelected.AddHandler(OnHHTChanged, "CHht.OnHHTChanged (OOS)");
            IM2.MAIN.Events.Span.Logon.Start.AddHandler(OnHHTChanged, "CHht.OnHHTChanged (Logon)");
            IM2.MAIN.Events.Span.Logon.End.AddHandler(OnHHTChanged, "CHht.OnHHTChanged (Logoff)");
            IM2.MAIN.Events.Instant.UniversalScopeChanged.AddHandler(OnHHTChanged, "CHht.OnHHTChanged (Scope)");

            if (SyncSchema.TableExists("C_HHT")) // Table may not exist.
            {
                var config = new ConfigurationLoader(ConfigurationLoader.GroupName.Config);
                CurrentSMSGatewayNumber = config.Get("SMSGatewayNumber", string.Empty);
                CurrentSMSGatewayMessageTemplate = config.Get("SMSGatewayMessageTemplate", string.Empty);

                var log = new CHht();
                log.LoadForThisTerminal();
            }
        }

        /// <summary>
        /// One-shot: after the first sync whose text is "Notifications" it refreshes the row and
        /// unregisters itself by the name given in Initialise, so later notification syncs do
        /// nothing here.
        /// </summary>
        private static void OnNotificationsSyncCompleted(CEvents Event)
        {
            if (Event.EventText == "Notifications")
            {
                var hhtLog = new CHht();
                hhtLog.LoadForThisTerminal();
                IM2.MAIN.Events.Sync.Completed.RemoveHandler("CHht.OnNotification");
            }
        }

        private static void OnReferenceChanged(CEvents Event)
        {
            if (Event.EventText == SyncProfiles.Reference.Name)
            {
                // Convert.ToInt32 turns a null count into 0, which skips the work; a count such as
                // 12 means reference rows arrived and the gateway settings may have changed.
                if (Convert.ToInt32(Event.Additional1) > 0) // Some Rows were deployed in reference tables.
                {
                    if (SyncSchema.TableExists("C_HHT")) // Table may not exist.
                    {
                        var config = new ConfigurationLoader(ConfigurationLoader.GroupName.Config);
                        string NewSMSGatewayNumber = config.Get("SMSGatewayNumber", string.Empty);
                        string NewSMSGatewayMessageTemplate = config.Get("SMSGatewayMessageTemplate", string.Empty);

                        // Only a change to either setting triggers re-registration; equal values,
                        // including both still empty, leave the row alone.
                        if (NewSMSGatewayNumber != CurrentSMSGatewayNumber ||
                            NewSMSGatewayMessageTemplate != CurrentSMSGatewayMessageTemplate)
                        {
                            var hhtLog = new CHht();
                            hhtLog.LoadForThisTerminal();

                            // LoadForThisTerminal has already called RegisterPhoneNumber with
                            // true; this second call passes false.
                            SMSGateway.RegisterPhoneNumber(hhtLog, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the row first so device details are refreshed and saved, then stamps the current
        /// operating site, the UTC time and the primary user's ID (an empty string when there is no
        /// user), and saves again.
        /// </summary>
        private static void OnHHTChanged(CEvents Event)
        {
            var hhtLog = new CHht();

            hhtLog.LoadForThisTerminal();

            hhtLog.LastOperatingSite = Program.BaseConfig.ActiveSettings.OperatingSite;
            hhtLog.LastUserChange = Clock.UtcNow;
            if (UserAPI.PrimaryUser != null)
                hhtLog.LoggedOnUserID = UserAPI.PrimaryUser.UserID;
            else
                hhtLog.LoggedOnUserID = "";

            // Existing attributes are the base; scope values from the "context" XML overwrite
            // same-named keys and add new ones, so {A=1, B=2} merged with scope {B=3, C=4} gives
            // {A=1, B=3, C=4}.
            Dictionary<string, string> hhtAttributesKVP = Xml.ParseSettingsXml(hhtLog.DeviceAttributes, "Attributes");

            // Merge with the scope...it'll probably have changed
            foreach (var pair in Xml.ParseSettingsXml(Program.AppEntryPoint.UniversalScope.ToXmlString(false), "context"))
            {
                if (hhtAttributesKVP.ContainsKey(pair.Key))
                    hhtAttributesKVP[pair.Key] = pair.Value; // Overwrite
                else
                    hhtAttributesKVP.Add(pair.Key, pair.Value);// New
            }

            // An empty merge stores null rather than an empty Attributes element.
            if (hhtAttributesKVP.Count > 0)
                hhtLog.DeviceAttributes = Xml.ConvertToString("Attributes", hhtAttributesKVP);
            else
                hhtLog.DeviceAttributes = null;

            hhtLog.Save();
        }

		/// <summary>
		/// Loads the row whose key is the device ESN. When none exists, it fills in the key and HHT
		/// type and flags the row as new. It then refreshes the version, IMEI and attribute
		/// columns, saves, registers the phone number and, only for a new row, records the NewHHT
		/// event.
		/// </summary>
		public void LoadForThisTerminal()
		{
            bool addingNewRow = false;
		    if(!this.LoadByPrimaryKey(Hardware.Instance.Device.ESN))
		    {
		        SerialNo = Hardware.Instance.Device.ESN;
                HHTType = AppGlobals.HHTType;
                addingNewRow = true;
		    }
            var phone = new Phone();

            string phoneNumber = phone.GetPhoneNumber();
            // An empty phone read keeps whatever number is stored, and the column is only assigned
            // when the number actually differs.
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                if (PhoneNumber != phoneNumber)
                {
                    PhoneNumber = phoneNumber;
                }
            }

            AppVersion = AppGlobals.VersionNumber;
            PackageVersion = Program.BaseConfig.ProjectCode + AppGlobals.IM2Version.ToString(4);
            SystemImageVersion = AppGlobals.SystemImageVersion;
            FirmwareVersion = Hardware.Instance.Device.FirmwareVersion;
            CustomerHHTID = Program.BaseConfig.DeviceID;
            Imei = Hardware.Instance.Device.IMEI;

            // Stored attributes survive; FrameworkVersion and each OtherVersions entry overwrite
            // keys of the same name, so a key written through SetAttribute is kept unless a
            // version key shares its name.
            Dictionary<string, string> attributesKVP = Xml.ParseSettingsXml(DeviceAttributes, "Attributes");
            attributesKVP["FrameworkVersion"] = Environment.Version.ToString();
            foreach (var keyValuePair in Hardware.Instance.Device.OtherVersions)
            {
                attributesKVP[keyValuePair.Key] = keyValuePair.Value;
            }
            DeviceAttributes = Xml.ConvertToString("Attributes", attributesKVP);

		    Save();

            // Since HHT Log was just saved, we register the phone number after, otherwise it would override the RequestedConfigurationVersion
            // when performing an initial reference synchronization. (Then again, maybe that's not such a bad thing...hmmm)
            SMSGateway.RegisterPhoneNumber(this, true);

            // The NewHHT event fires only on the first load for this ESN, after Save and
            // registration have run.
            if(addingNewRow)
            {
                // We must record the event after the HHT Log table is updated since the Event Logging Monitor relies on that data and we
                // don't want to update the info twice.
                Context ctx = new Context();
                EventRecording.Instant(IM2.MAIN.Events.Instant.NewHHT, new EventData("NewHHT"), ctx);
            }
		}

	    /// <summary>
	    /// Parses DeviceAttributes on every call and returns null when the key is absent.
	    /// </summary>
	    public string GetAttribute(string key)
	    {
            string value = null;
            Dictionary<string, string> attributesKVP = Xml.ParseSettingsXml(DeviceAttributes, "Attributes");
            attributesKVP.TryGetValue(key, out value);
            return value;
	    }

        /// <summary>
        /// Adds or replaces the key and saves at once, so each call writes the row while other keys
        /// are kept.
        /// </summary>
        public void SetAttribute(string key, string value)
        {
            Dictionary<string, string> attributesKVP = Xml.ParseSettingsXml(DeviceAttributes, "Attributes");
            if (attributesKVP.ContainsKey(key))
                attributesKVP[key] = value;
            else
                attributesKVP.Add(key, value);

            if (attributesKVP.Count > 0)
                DeviceAttributes = Xml.ConvertToString("Attributes", attributesKVP);
            else
                DeviceAttributes = null;

            Save();
        }

        #region Private/protected overrided methods

        /// <summary>
        /// No hierarchical child properties, so an empty list is returned.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
            return props;
        }

        protected override void ApplyPreSaveKeys()
        {
        }

        protected override void ApplyPostSaveKeys()
        {
        }

        protected override void ApplyPostOneSaveKeys()
        {
        }
        #endregion

        #region Public properties/methods

        public CHht() { }

        public CHht(DataRow row)
            : base(row)
        {
        }

        protected override IMetadata Meta
        {
            get { return CHhtMetadata.Meta(); }
        }

        /// <summary>
        /// Shared cache for GetDynamicQuery, Query and Load(CHhtQuery); it is built once through
        /// InitQuery and reused until QueryReset sets it to null.
        /// </summary>
        private CHhtQuery query;
        protected override esCHhtQuery GetDynamicQuery()
        {
            if (query == null)
            {
                query = new CHhtQuery();
                this.InitQuery(query);
            }

            return query;
        }

        public CHhtQuery Query
        {
            get
            {
                if (query == null)
                {
                    query = new CHhtQuery();
                    this.InitQuery(query);
                }

                return query;
            }
        }

        public void QueryReset()
        {
            query = null;
        }

        /// <summary>
        /// Takes a CHhtQuery object for loading the current instance of CHht.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>True when successful. False when it fails.</returns>
        public bool Load(CHhtQuery query)
        {
            // The passed query replaces the cached one and is bound to this entity through
            // InitQuery before loading, so its results populate this object.
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        #endregion
	}
}
