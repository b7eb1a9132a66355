/*
 * Device settings process that fills SystemSettingsForm with a single "General" page of device
 * settings, writes back the ones the user changed, and leads to a reboot when a change needs one.
 * Loading lists the read-only ESN, the device ID, the current profile and the update mode. Update
 * passes each changed value to UpdateSettings, which saves the config on every call. A true answer
 * from UpdateSettings turns the form's result to Next. The branch table follows Next to a
 * reboot-required message and, on result 1, to a message box and then the reboot step.
 */
using System;
using System.Collections.Generic;

namespace Evvinia.CEApp.Processes
{
    using Evvinia.Resources;
    using Evvinia.CEApp.Forms;
    using Evvinia.CEApp.Process;
	using Evvinia.CEApp.ProcessControl;
    using Evvinia.CEApp.Communications; //UpdateMode


	public class DeviceSettingsProcess : StandardProcessControllerBaseX, IWorkFlow, IMessageProcessObserver
    {
		#region Settings Identifier Constants
		private const string ESNID = "ESNID";
		private const string DeviceID = "DeviceID";
		private const string DefaultProfile = "DefaultProfile";
        private const string UpdateMode = "UpdateMode";
		#endregion

        #region Member vars

        Evvinia.CEApp.Language.UserErrorMessages userErrorMesage;

        /// <summary>
        /// Translated labels built in Loading, whose positions match UpdateMode enum values (0
        /// Automatic, 1 Manual); UpdateSettings looks values up here, so Loading must have run
        /// before Update.
        /// </summary>
        string[] UpdateModeOptions;

        #endregion

        #region Properties

        public Evvinia.CEApp.Language.UserErrorMessages UserErrorMessage
        {
            get { return userErrorMesage; }
            set { userErrorMesage = value; }
        }

        public override string Name
        {
            get { return "DeviceSettingsProcess"; }
        }

        #endregion

        #region Process methods

        public override void Update(IProcessControlUI f)
	   {
		   SystemSettingsForm ssf = f as SystemSettingsForm;
		   if (ssf != null)
		   {
			   // Starts as Done and can only switch to Next, so one setting that needs a reload is
			   // enough. For example, changing both the update mode and the device ID gives Next,
			   // because the device ID change returns true.
			   ssf.WorkflowResult = ProcessResults.Done;
			   bool device = false;
			   foreach (SettingProfile p in ssf.Profiles)
			   {
				   foreach (SettingKeyValue s in p.Settings)
				   {
					   if (s.ValueChanged)
					   {						   
						   device = UpdateSettings(s.SettingID, s.SettingValue);
						   if (device)
							   ssf.WorkflowResult = ProcessResults.Next;
					   }
				   }
			   }
		   }
	   }

	   /// <summary>
	   /// Function that updates setting with the form, as ESN and other device information can't be changed
	   /// </summary>
		private bool UpdateSettings(string setting, string value)
	   {
		   // Only DeviceID and DefaultProfile ask for a reload. UpdateMode and any other ID, such
		   // as the read-only ESN, return false, but the config is still saved below.
		   bool reloadSetting = false;
		   switch(setting)
		   {
			   case DeviceID:
				   Program.BaseConfig.DeviceID = value;
				   // Loads the handheld record for this terminal, sets its customer ID to the new
				   // device ID and saves it. Any exception here is swallowed, so the config change
				   // stands and a reload is still requested.
				   try
				   {
					   BraneRio.CHht hht = new BraneRio.CHht();
					   hht.LoadForThisTerminal();
					   hht.CustomerHHTID = Program.BaseConfig.DeviceID;
					   hht.Save();
				   }
				   catch
				   { }
				   reloadSetting = true;
				   break;
			   case DefaultProfile:
				   Program.BaseConfig.Profile = value;
				   reloadSetting = true;
				   break;
               case UpdateMode:
                   // Maps the chosen label back to its position in UpdateModeOptions and casts
                   // that index to the enum; for example, "Manual" at index 1 gives enum value 1.
                   Program.BaseConfig.UpdateMode = (Evvinia.CEApp.Communications.UpdateMode)(Array.IndexOf(UpdateModeOptions, value));
                     break;
		   }
		   // Saves after every changed setting, not once per form.
		   Program.BaseConfig.SaveConfigChanges();
		   return reloadSetting;
	   }

		public override void Loading(IProcessControlUI f)
		{
			if (f is SystemSettingsForm)
			{
				SystemSettingsForm ssf = f as SystemSettingsForm;
				
				List<string> Profiles = new List<string>();
				foreach (string p in Program.BaseConfig.Profiles)
				{
					Profiles.Add(p);
				}
                
				//create profiles
				List<SettingProfile> profiles = new List<SettingProfile>();
				ITranslator tr = TranslatorFactory.ForName(Name);

				//add general profile
				SettingProfile general = new SettingProfile("General", tr.Translate("DeviceSettings", "ADVANCED SETTINGS"));
				general.Settings = new List<SettingKeyValue>();
				// The final true marks ESN read-only, and UpdateSettings has no case for it.
				general.Settings.Add(new SettingKeyValue(ESNID, tr.Translate("ESNName", "ESN"), Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN, SettingKeyValue.SettingTypeEnum.String, true));
                general.Settings.Add(new SettingKeyValue(DeviceID, tr.Translate("DeviceIDName", "Device ID"), Program.BaseConfig.DeviceID, SettingKeyValue.SettingTypeEnum.String, false));
				general.Settings.Add(new SettingKeyValue(DefaultProfile, tr.Translate("CurrentProfileName", "Current Profile"), Program.BaseConfig.Profile, SettingKeyValue.SettingTypeEnum.List, false, Profiles.ToArray()));

                // The order here fixes the label-to-enum mapping used just below and in
                // UpdateSettings.
                UpdateModeOptions = new string[] { tr.TextWithDefault("UpdateMode_Automatic", "Automatic"), tr.TextWithDefault("UpdateMode_Manual", "Manual") };
                string updMode = UpdateModeOptions[(int)Program.BaseConfig.UpdateMode];

                general.Settings.Add(new SettingKeyValue(UpdateMode, tr.TextWithDefault("UpdateModeName", "Update Mode"), updMode, 
                        SettingKeyValue.SettingTypeEnum.List, false, UpdateModeOptions));

                profiles.Add(general);
  		        ssf.Profiles = profiles;
			}
		}

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return new Evvinia.CEApp.ConcreteMenuItems.DeviceSettingsMenuItem();
        }
        #endregion
		#region Constructor and Destructor

		public DeviceSettingsProcess()
			: base()
		{
            // A Next result from the settings form goes to the reboot-required message; result 1
            // from that step leads to the message box and then to the reboot step.
            flowControl = new WorkBranches 
			{			
				WorkBranch.Inst<SystemSettingsForm>().Next<RebootRequiredMessage>(),
                WorkBranch.Inst<RebootRequiredMessage>().When(1).Go<DisplayMessageBoxEx>(),
				WorkBranch.Inst<DisplayMessageBoxEx>().Next<DeviceSettingsReboot>(),
                WorkBranch.Inst<DeviceSettingsReboot>()
			};			
		}
		#endregion
	}


   	public class DeviceSettingsReboot : SimpleProcessControlLogic
	{
		public override void Run()
		{
			// Flags the application to stop for a reboot tagged DeviceSettings, then aborts the
			// task.
			AppGlobals.SetStopApplication("Reboot", "DeviceSettings");
			WorkflowResult = ProcessResults.AbortTask;
		}
	}

}
