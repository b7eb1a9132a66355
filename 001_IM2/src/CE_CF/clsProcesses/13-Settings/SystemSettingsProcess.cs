/*
 * System settings process that shows SystemSettingsForm with a "General" page plus one page for
 * each configured server profile, writes back changed values, and asks for a reboot when a change
 * touches the active profile. Loading builds SettingProfile pages of SettingKeyValue entries from
 * Program.BaseConfig. Update walks those pages and sends each changed entry to UpdateSettings. If
 * any call reports that a reload is needed, the form result becomes Next. Next leads to
 * SimpleConfirmProcess, which runs a nested confirm-only form process that flags the application
 * for a reboot. SettingProfile and SettingKeyValue are the data carriers shared by the loading and
 * update paths.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.Processes
{
    using Evvinia.Resources;
    using Evvinia.CEApp.Forms;
	using Evvinia.CEApp.Process;
    using Evvinia.CEApp.ProcessControl;
	

    public class SystemSettingsProcess : StandardProcessControllerBaseX
    {
        #region Settings Identifier Constants

        /// <summary>
        /// These IDs are both the keys given to the form in Loading and the case labels in
        /// UpdateSettings, so each must match in both places; as switch labels they must also stay
        /// distinct.
        /// </summary>
        private const string InternalBaseURLID = "InternalBaseURL";
        private const string ExternalBaseURLID = "ExternalBaseURL";
        private const string SchemaVersion = "SchemaVersion";
        private const string SyncEndpoint = "Sync";
        private const string DataEndpoint = "Data";
        private const string FileEndpoint = "File";
        private const string SyncInternalURLID = "SyncInternalURL";
        private const string SyncExternalURLID = "SyncExternalURL";
        private const string DataSvcInternalURLID = "DataSvcInternalURL";
        private const string DataSvcExternalURLID = "DataSvcExternalURL";
        private const string FileSvcInternalURLID = "FileSvcInternalURL";
        private const string FileSvcExternalURLID = "FileSvcExternalURL";
        private const string DefaultCountryCodeID = "DefaultCountryCode";
        private const string DefaultProfile = "DefaultProfile";
        private const string GPSSource = "GPSSource";

        #endregion


        public SystemSettingsProcess()
            : base()
		{
            // A Next result from the settings form leads to the reboot confirmation step.
            flowControl = new WorkBranches 
			{			
				WorkBranch.Inst<SystemSettingsForm>().Next<SimpleConfirmProcess>(),
				WorkBranch.Inst<SimpleConfirmProcess>()
			};
		}

        public override void Update(IProcessControlUI f)
        {
            SystemSettingsForm ssf = f as SystemSettingsForm;

            if (ssf != null)
            {
				// Defaults to Done; any changed setting whose update returns true turns it to
				// Next, and nothing in the loop turns it back.
				ssf.WorkflowResult = ProcessResults.Done;
				bool needReboot;			
				foreach (SettingProfile p in ssf.Profiles)
				{
					foreach (SettingKeyValue s in p.Settings)
					{
						if (s.ValueChanged)
						{
							// The page's ProfileID selects where BaseConfig writes the value;
							// entries on the General page pass "General".
							needReboot = UpdateSettings(p.ProfileID, s.SettingID, s.SettingValue);
							if (needReboot)
								ssf.WorkflowResult = ProcessResults.Next;
						}
					}
				}
            }
        }

        public override void Loading(IProcessControlUI f)
        {
            SystemSettingsForm ssf = f as SystemSettingsForm;
			
            if (ssf != null)
            {
                //create profiles
                List<SettingProfile> profiles = new List<SettingProfile>();

                // Translator scoped to this process's Name; each Translate call gives a key and an
                // English default text.
                ITranslator tr = TranslatorFactory.ForName(Name);


				//add general profile
				SettingProfile general = new SettingProfile("General", tr.Translate("ProfileName[General]", "SYSTEM SETTINGS"));
				// The General page, with ID "General", holds the device-wide default profile and
				// GPS source, so UpdateSettings receives "General" as their profile.
				general.Settings = new List<SettingKeyValue>();

				//add profiles as a list item
				List<string> Profiles = new List<string>();
				// Copied into a list so it can be handed over as the choice array for the
				// default-profile setting.
				foreach (string p in Program.BaseConfig.Profiles)
				{
					Profiles.Add(p);
				}
				general.Settings.Add(new SettingKeyValue(DefaultProfile, tr.Translate("DefaultProfileName", "Default Profile"), 
											Program.BaseConfig.DefaultProfile,  SettingKeyValue.SettingTypeEnum.List, false, Profiles.ToArray()));

                // GPS source choices come from the GPS profile options, and the shown value is the
                // one stored in the config.
                general.Settings.Add(new SettingKeyValue(GPSSource, tr.Translate(GPSSource, "GPS Source"),
                                            Program.BaseConfig.GPSSource, SettingKeyValue.SettingTypeEnum.List, false, GPSHardware.GPSProfiles.GPSSourceOptions));

				// The General page goes first, ahead of the pages for each server profile.
				profiles.Add(general);


				//for each environment profile
				foreach (string p in Program.BaseConfig.Profiles)
				{
					//get profile 
					SettingProfile setting = new SettingProfile(p, tr.TranslateWithParent("ProfileName", Program.BaseConfig[p].Profile, String.Format("Profile ({0})", Program.BaseConfig[p].Profile)));
					
					//create list of settings
					setting.Settings = new List<SettingKeyValue>
						{
                            new SettingKeyValue(InternalBaseURLID, tr.Translate("InternalBaseURLName", "Base URL (Internal)"),
                                            Program.BaseConfig[p].InternalBaseURL, SettingKeyValue.SettingTypeEnum.String, false),

                            new SettingKeyValue(ExternalBaseURLID, tr.Translate("ExternalBaseURLName", "Base URL (External)"),
                                            Program.BaseConfig[p].ExternalBaseURL, SettingKeyValue.SettingTypeEnum.String, false),   

                            new SettingKeyValue(SchemaVersion, tr.Translate(SchemaVersion, "Schema Version"),
                                            Program.BaseConfig[p].SchemaVersion, SettingKeyValue.SettingTypeEnum.String, true), 

                            new SettingKeyValue(SyncEndpoint, tr.Translate("SyncEndpointName", "Sync Endpoint"),
                                            Program.BaseConfig[p].SyncEndpoint, SettingKeyValue.SettingTypeEnum.String, false),   

                            new SettingKeyValue(DataEndpoint, tr.Translate("DataEndpointName", "Data Endpoint"),
                                            Program.BaseConfig[p].DataEndpoint, SettingKeyValue.SettingTypeEnum.String, false),

                            new SettingKeyValue(FileEndpoint, tr.Translate("FileEndpointName", "File Endpoint"),
                                            Program.BaseConfig[p].FileEndpoint, SettingKeyValue.SettingTypeEnum.String, false),   

							new SettingKeyValue(DefaultCountryCodeID, tr.Translate("CountryCodeName", "Default Language Code"),
											Program.BaseConfig[p].DefaultLanguageCode, SettingKeyValue.SettingTypeEnum.String, false), 

							new SettingKeyValue(SyncInternalURLID, tr.Translate("SyncInternalURLName", "Sync URL (Internal)"),
											Program.BaseConfig[p].InternalSyncURL, SettingKeyValue.SettingTypeEnum.String, false),   
                        
							new SettingKeyValue(SyncExternalURLID, tr.Translate("SyncExternalURLName", "Sync URL (External)"),
                                            Program.BaseConfig[p].ExternalSyncURL, SettingKeyValue.SettingTypeEnum.String, false),   
                        
							new SettingKeyValue(DataSvcInternalURLID, tr.Translate("DataSvcInternalURLName", "Data Svc URL (Internal)"),
											Program.BaseConfig[p].InternalDataURL, SettingKeyValue.SettingTypeEnum.String, false),  
                        
							new SettingKeyValue(DataSvcExternalURLID, tr.Translate("DataSvcExternalURLName", "Data Svc URL (External)"),
											Program.BaseConfig[p].ExternalDataURL, SettingKeyValue.SettingTypeEnum.String, false),  
                        
							new SettingKeyValue(FileSvcInternalURLID, tr.Translate("FileSvcInternalURLName", "File Svc URL (Internal)"),
                                            Program.BaseConfig[p].InternalFileURL, SettingKeyValue.SettingTypeEnum.String, false),   
                        
							new SettingKeyValue(FileSvcExternalURLID, tr.Translate("FileSvcExternalURLName", "File Svc URL (External)"),
													Program.BaseConfig[p].ExternalFileURL, SettingKeyValue.SettingTypeEnum.String, false) 
						};

					// Each page's ID is the profile key p, which Update passes back to
					// UpdateSettings, while its caption uses that profile's Profile value with
					// "Profile (name)" as default text. Each page holds thirteen entries, all with
					// a matching case in UpdateSettings, and only SchemaVersion is marked
					// read-only.
					profiles.Add(setting);
					}

				
                // Replaces the form's pages with the freshly built set.
                ssf.Profiles = profiles;
            }
        }

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }

		/// <summary>
		/// Overridden with an empty body, so this process adds nothing at the post-process step.
		/// </summary>
		protected override void PostProcess()
		{
		}

        /// <summary>
        /// Writes one changed value into the config and reports whether a reboot is needed. The
        /// answer depends only on the page's profile, not on the setting. With active profile
        /// "Live", editing Sync URL on the "Live" page returns true and on a "Test" page returns
        /// false. General-page edits return true only if the active profile is itself named
        /// "General".
        /// </summary>
        private bool  UpdateSettings(string profile, string setting, string value)
        {
			bool reloadSetting = false;

			switch (setting)
			{
				case InternalBaseURLID:
					Program.BaseConfig[profile].InternalBaseURL = value;
					break;
				case ExternalBaseURLID:
					Program.BaseConfig[profile].ExternalBaseURL = value;
					break;
				case SyncInternalURLID:
					Program.BaseConfig[profile].InternalSyncURL = value;
					break;
				case SyncExternalURLID:
					Program.BaseConfig[profile].ExternalSyncURL = value;
					break;
				case FileSvcInternalURLID:
						Program.BaseConfig[profile].InternalFileURL = value;
						break;
				case FileSvcExternalURLID:
						Program.BaseConfig[profile].ExternalFileURL = value;
						break; 
				case DataSvcInternalURLID:
						Program.BaseConfig[profile].InternalDataURL = value;
						break;
				case DataSvcExternalURLID:
						Program.BaseConfig[profile].ExternalDataURL = value;
						break;
				case SchemaVersion:
						Program.BaseConfig[profile].SchemaVersion = value;
						break;
				case SyncEndpoint:
						Program.BaseConfig[profile].SyncEndpoint = value;                        
						break;
                case DataEndpoint:
                        Program.BaseConfig[profile].DataEndpoint = value;
						break;
                case FileEndpoint:
						Program.BaseConfig[profile].FileEndpoint = value;
						break;
				// The country-code ID is stored as the profile's default language code.
				case DefaultCountryCodeID:
						Program.BaseConfig[profile].DefaultLanguageCode = value;
						break;
				case DefaultProfile:
						Program.BaseConfig.DefaultProfile = value;
						break;

                case GPSSource:
                        // SwitchReceiver is called only when the stored source actually changes;
                        // re-saving the same source leaves the receiver alone.
                        if (value != Program.BaseConfig.GPSSource)
                        {
                            Program.BaseConfig.GPSSource = value;

                            //change source when needed
                            Program.GPSManager.SwitchReceiver();
                        }
                        break;
			}

			//restart if setting is for current server profile
			if (profile == Program.BaseConfig.ActiveSettings.Profile)
				reloadSetting = true;

			// The config is saved on every call, so once per changed setting.
			Program.BaseConfig.SaveConfigChanges();

			return reloadSetting;
        }
    }


    public class SimpleConfirmProcess : SimpleProcessControlLogic
    {
        public override void Run()
        {
			// Runs the nested confirm-form workflow to completion and passes its result on as this
			// step's result.
			SimpleConfirmFormProcess confirmProc = new SimpleConfirmFormProcess();
            confirmProc.ProcessFlow();
            WorkflowResult = confirmProc.WorkFlowResult;
        }
    }
    
    public class SimpleConfirmFormProcess : StandardProcessControllerBaseX
	{
		public override void Loading(IProcessControlUI f)
		{
			SimpleConfirmForm scf = f as SimpleConfirmForm;
			if (scf != null)
			{
            // Sets a confirm-only dialog with translated text, using the English string as the
            // default.
            scf.ConfirmText = scf.Translator.Translate("ConfirmText",
                                        "Device must reboot to apply changes.");
				scf.ConfirmType = SimpleConfirmForm.ConfirmTypeEnum.ConfirmOnly;
				scf.ExpandedHeader = true;
			}
		}

		public override void Update(IProcessControlUI f)
		{
			SimpleConfirmForm scf = f as SimpleConfirmForm;
			if ( scf != null)
			{                
                // Any Update from the confirm form flags the application to stop for a reboot
                // tagged SystemSettings.
                AppGlobals.SetStopApplication("Reboot", "SystemSettings");
				scf.WorkflowResult = ProcessResults.Done;      //allows the form animation to close
			}
		}

		public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
		{
			return new Evvinia.CEApp.ConcreteMenuItems.RebootMenuItem();
		}

        public SimpleConfirmFormProcess()
            : base()
        {
            flowControl = new WorkBranches 
			{			
				WorkBranch.Inst<SimpleConfirmForm>()
			};		
		}
    }


    /// <summary>
    /// A page of settings: ProfileID is the key that Update passes to UpdateSettings, and
    /// ProfileName is the translated caption.
    /// </summary>
    class SettingProfile
    {
        public SettingProfile(string profileID, string profileName)
        {
            this.ProfileID = profileID;
            this.ProfileName = profileName;
            // Starts empty so Settings is not null right after construction; both Loading methods
            // replace it with their own list.
            this.Settings = new List<SettingKeyValue>();
        }

        #region Variables
        
        private string profileID;
        private string profileName;
        private List<SettingKeyValue> settings;

        #endregion

        #region Properties

        public string ProfileID
        {
            get { return profileID; }
            set { profileID = value; }
        }

        public string ProfileName
        {
            get { return profileName; }
            set { profileName = value; }
        }
        
        public List<SettingKeyValue> Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        #endregion
    }


    /// <summary>
    /// One setting row: SettingID is the switch key, SettingValue holds the current text,
    /// SettingList holds the choices for List entries, and ReadOnly marks it as not editable.
    /// </summary>
    class SettingKeyValue
	{
		#region Enumerators

		public enum SettingTypeEnum
		{
			String = 0,
			Integer = 1,
			List = 2,
		}

		#endregion

		#region Constructor(s) & Destructor

		/// <summary>
		/// Leaves SettingList null; used here for String entries.
		/// </summary>
		public SettingKeyValue(string settingID, string settingName, string settingValue, SettingTypeEnum settingType, bool readOnly)
		{
			this.SettingID = settingID;
			this.SettingName = settingName;
			this.SettingValue = settingValue;
			this.ReadOnly = readOnly;
			this.SettingType = settingType;
			// Starts as unchanged; Update writes only entries whose ValueChanged has become true.
			this.ValueChanged = false;
		}

		/// <summary>
		/// Same as the other constructor, plus the choice array used by List entries.
		/// </summary>
		public SettingKeyValue(string settingID, string settingName, string settingValue, SettingTypeEnum settingType, bool readOnly, string[] list)
		{
			this.SettingID = settingID;
			this.SettingName = settingName;
			this.SettingValue = settingValue;
			this.ReadOnly = readOnly;
			this.ValueChanged = false;
			this.SettingType = settingType;
			this.SettingList = list;
		}
		#endregion

		#region Variables

		private string settingName;
		private string settingValue;
		private string[] settingList = null;
		private SettingTypeEnum settingType;
		private string settingID;
		private bool valueChanged;
		private bool readOnly;

		#endregion

		#region Properties

		public string SettingName
		{
			get { return settingName; }
			set { settingName = value; }
		}

		public string SettingValue
		{
			get { return settingValue; }
			set { settingValue = value; }
		}

		public string[] SettingList
		{
			get { return settingList; }
			set { settingList = value; }
		}

		public SettingTypeEnum SettingType
		{
			get { return settingType; }
			set { settingType = value; }
		}

		public string SettingID
		{
			get { return settingID; }
			set { settingID = value; }
		}

		public bool ValueChanged
		{
			get { return valueChanged; }
			set { valueChanged = value; }
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		#endregion
	}
}
