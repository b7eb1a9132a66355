using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Collections.Generic;
using Evvinia.CEApp.Communications;
using Evvinia.Resources;
using IM2.MAIN.Events;
using Evvinia.CEApp.DataSources;
using BraneRio;
using Evvinia.GlobalPositioning;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp
{
    public static class AppGlobals
    {
        private const string ReasonFile = "startreason";

        #region Application events

        /// <summary>
        /// Static constructor, set default values
        /// </summary>
        static AppGlobals()
        {
            #region Hardware Variables

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EVVINIA\Device"))
            {
                if (key != null)
                {
                    Manufacturer = key.GetValue("Manufacturer") as string;
                    Model = key.GetValue("Model") as string;
                    Layout = (key.GetValue("Layout", "WindowsMobile")) as string;
                }
            }
            #endregion Hardware Variables

            activeFormStack = new Stack<IProcessControlUI>();
        }

        #endregion

        #region Global Application Variables

        /// <summary>
        /// Pause the synchorisation job during important user interactions to avoid process clashs.
        /// </summary>
        private static bool pauseSyncDuringJob = false;
        public static bool PauseSyncDuringJob
        {
            get { return pauseSyncDuringJob; }
            set { pauseSyncDuringJob = value; }
        }

        private static bool jobInProgress = false;

        /// <summary>
        /// Gets a value indicating whether [system in a job].
        /// </summary>
        /// <value><c>true</c> if [system in a job]; otherwise, <c>false</c>.</value>
        public static bool JobInProgress
        {
            get { return jobInProgress; }
            set { jobInProgress = value; }
        }

        #endregion

        #region Manufacturer/Device/Layout Lookup

        private static string manufacturer;

        /// <summary>
        /// Gets the manufacturer of the device that IM2 is running on.
        /// </summary>
        /// <value>The Manufacturer.</value>
        public static string Manufacturer
        {
            get { return manufacturer; }
            private set { manufacturer = value; }
        }

        private static string model;

        /// <summary>
        /// Gets the model of the device that the IM2 is running on.
        /// </summary>
        /// <value>The Model.</value>
        public static string Model
        {
            get { return model; }
            private set { model = value; }
        }

        /// <summary>
        /// Gets the type of the device that the IM2 is running on.
        /// </summary>
        /// <value>e.g: OKI ML8600, Intermec CN50.</value>
        public static string DisplayDeviceType
        {
            get { return string.Format("{0} {1}", Manufacturer, Model); }
        }

        /// <summary>
        /// Gets the type of the device that the IM2 is running on.
        /// </summary>
        /// <value>e.g: OKIML8600, IntermecCN50.</value>
        public static string HHTType
        {
            get { return string.Format("{0}{1}", Manufacturer, Model); }
        }
        
        private static string layout;
        
        public static string Layout
        {
            get { return layout; }
            private set { layout = value; }
        }
        #endregion

        #region Application Semver/FirmwareVersion Variables

        /// <summary>
        /// Gets the version number.
        /// </summary>
        /// <value>The version number.</value>
        public static string VersionNumber
        {
            get { return IM2Version.ToString(); }
        }

        /// <summary>
        /// Gets the applications semver.
        /// </summary>
        public static Version IM2Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Gets the earliest conceivable year.
        /// </summary>
        /// <value>The earliest conceivable year.</value>
        public static int EarliestConceivableYear
        {
            get { return 2014; }
        }

        /// <summary>
        /// Get the System Image version from the registry. This is set manually,
        /// and can be overwritten by a new image version through MSD.
        /// </summary>
        public static string SystemImageVersion
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Evvinia\IM2"))
                {
                    return (string)key.GetValue("SystemImageVersion", "");
                }
            }
        }

        #endregion

        #region Closing Application Events

        private static bool stopRunning;

        /// <summary>
        /// Gets a value indicating whether [application is stopping].
        /// </summary>
        /// <value><c>true</c> if [stop running]; otherwise, <c>false</c>.</value>
        public static bool StopRunning
        {
            get { return stopRunning; }
            private set { stopRunning = value; }
        }

        private static string appExitAction = AppExitActionType.NormalExit;

        /// <summary>
        /// Gets whether or not the application is exiting with a reboot.
        /// </summary>
        public static string AppExitWithAction
        {
            get { return appExitAction; }
            private set
            {
                StopRunning = true;
                appExitAction = value;
            }
        }

        private static string appStopReason = AppStopReason.NormalStop;
        private static string lastAppStopReason = null;

        /// <summary>
        /// The current application stop reason. This will get resaved in the stop reason file if altered
        /// If the app crashes, the value is alredy saved in the stop reason file.
        /// </summary>
        public static string CurrentAppStopReason
        {
            get { return appStopReason; }
        }

        /// <summary>
        /// The app stop reason as saved in the stop reason file.
        /// </summary>
        public static string LastAppStopReason
        {
            get { return lastAppStopReason; }
        }

        public static void SetStopApplication(string actionType, string stopReason)
        {
            SetStopApplication(actionType, stopReason, Context.Inferred, true);
        }

        public static void SetStopApplication(string actionType, string stopReason, Context context)
        {
            SetStopApplication(actionType, stopReason, context, true);
        }

        public static void SetStopApplication(string actionType, string stopReason, Context context, bool writeToDB)
        {
            if (writeToDB)
            {
                try
                {
                    EventRecording.Instant(IM2.MAIN.Events.Instant.ApplicationStop, new EventData(actionType, stopReason), context);
                }
                catch (Exception ex)
                {
                    Context ctx = EventRecording.ExceptionContext(ex);
                    ctx.Add("ActionType", actionType);
                    ctx.Add("StopReason", stopReason);

                    Program.DataService.AddUrgentData(new HHTError(HHTError.ErrorTypes.StopReasonRecordingFailed, ctx.ToXmlString(false)));
                }
            }
            AppExitWithAction = actionType;
            AppSetStopReason(stopReason);
        }

        #endregion Application events

        #region Software Update

        /// <summary>
        /// Checks whether a software update is available
        /// </summary>
        /// <param name="returnVersion">Whether to return the version number or the MSD property config</param>
        /// <returns>The version number or MSD config if an update is available, otherwise null</returns>
        public static string CheckSoftwareUpdate(bool returnVersion)
        {
            try
            {
                UpdateMode originalUpdateMode = Program.BaseConfig.UpdateMode;
                UpdateMode newUpdateMode = Program.DataService.CheckForPendingUpdateModeChange(HHT.Hardware.Instance.Device.ESN, originalUpdateMode);

                if (newUpdateMode != originalUpdateMode)
                {
                    Program.BaseConfig.UpdateMode = newUpdateMode;
                    Program.BaseConfig.SaveConfigChanges();

                    Program.DataService.CheckForPendingUpdateModeChange(HHT.Hardware.Instance.Device.ESN, newUpdateMode);
                }

                // check for an overriding automatic update if we're currently working in manual mode
                if (newUpdateMode == UpdateMode.Manual)
                {
                    ConfigurationLoader CFG = new ConfigurationLoader(ConfigurationLoader.GroupName.SoftwareUpgrade);
                    string latestVersion = CFG.Get("SoftwareVersion", string.Empty);

                    if (!string.IsNullOrEmpty(latestVersion) && latestVersion != VersionNumber)
                    {
                        string msdconfig = Program.DataService.GetMSDConfig(HHTType, latestVersion);

                        return returnVersion ? latestVersion : msdconfig;
                    }
                }
            }
            catch (DataServiceException) { }

            return null;
        }

        /// <summary>
        /// Checks whether a software update is available
        /// </summary>
        /// <returns>The MSD config if an update is available, otherwise null</returns>
        public static string CheckSoftwareUpdate()
        {
            return CheckSoftwareUpdate(false);
        }

        /// <summary>
        /// Sets the application up to restart with the new MSD config
        /// </summary>
        /// <param name="config">The property content for the MSD to read</param>
        public static void ApplySoftwareUpdate(string config)
        {
            if (!string.IsNullOrEmpty(config))
            {
                if (!Directory.Exists(@"\Temp\MSD\"))
                {
                    Directory.CreateDirectory(@"\Temp\MSD\");
                }

                using (StreamWriter writer = File.CreateText(@"\Temp\MSD\AutoStart.msd"))
                {
                    writer.Write(config);
                }

                AppGlobals.SetStopApplication(AppGlobals.AppExitActionType.ProgramUpgrade, AppStopReason.AutomaticUpdate);
            }
        }

        #endregion

        #region Relocated from Shell32.cs

        /// <summary>
        /// Loads the last stop reason.
        /// </summary>
        internal static void LoadLastStopReason()
        {
            if (lastAppStopReason != null)
            {
                return;
            }

            string temporaryFile = Path.Combine(Evvinia.Utils.File.AppPath, ReasonFile);

            if (File.Exists(temporaryFile))
            {
                using (StreamReader sr = new StreamReader(temporaryFile))
                {
                    lastAppStopReason = sr.ReadLine();
                }

                using (StreamWriter sw = new StreamWriter(temporaryFile, false))
                {
                    sw.WriteLine(AppStopReason.UnexpectedStop);
                }
            }
            else
            {
                lastAppStopReason = AppStopReason.NoInformation;
            }
        }

        /// <summary>
        /// Checks the factory reset.
        /// </summary>
        internal static void CheckFactoryReset()
        {
            if (LastAppStopReason == AppStopReason.DatabaseReset)
            {
                Program.DatabaseStrategy.FactoryReset();
            }

            if (LastAppStopReason == AppStopReason.FactoryReset)
            {
                Program.DatabaseStrategy.FactoryReset();
                Program.AppEntryPoint.OnFactoryReset();
            }
        }

        /// <summary>
        /// Sets the application stop reason. This will always save changes in the stop reason file.
        /// </summary>
        /// <param name="stopReason">The stop reason.</param>
        private static void AppSetStopReason(string stopReason)
        {
            string temporaryFile = Path.Combine(Evvinia.Utils.File.AppPath, ReasonFile);

            if (File.Exists(temporaryFile))
            {
                File.Delete(temporaryFile);
            }

            using (StreamWriter sw = new StreamWriter(temporaryFile))
            {
                sw.WriteLine(stopReason);
                sw.Close();
            }

            appStopReason = stopReason;
        }

        /// <summary>
        /// Activated via the AppEntryPoint when the application starts, records a log if an unexpected stop is detected
        /// </summary>
        internal static void RecordUnexpectedStop()
        {
            if (LastAppStopReason == AppStopReason.UnexpectedStop)
            {
                EventRecording.Instant(IM2.MAIN.Events.Instant.ApplicationStop, new EventData("Reboot", AppStopReason.UnexpectedStop), Context.Inferred);
            }
        }

        /// <summary>
        /// When running in manual updates mode, need a way of determining if updates were run (successfully)
        /// when no logs were written
        /// Captures the installation of a new version and records the update log in the case of failure
        /// </summary>
        internal static void CheckForManualUpdate()
        {
            string lastVersion = Program.BaseConfig.LastInstalledVersion;
            string currentVersion = AppGlobals.VersionNumber;
            string lastStopReason = LastAppStopReason;
            string statusReason = (lastStopReason == AppStopReason.AutomaticUpdate) ? "Automatic" : "Manual";

            if (lastVersion != null && currentVersion != lastVersion)
            {
                if (lastStopReason != AppStopReason.AutomaticUpdate)
                {
                    Program.BaseConfig.UpdateMode = UpdateMode.Manual;
                }

                EventRecording.Instant(IM2.MAIN.Events.Instant.UpdateSuccessful, new EventData(statusReason, lastVersion, currentVersion), Context.Inferred);
            }

            if (currentVersion != lastVersion)
            {
                Program.BaseConfig.LastInstalledVersion = currentVersion;
                Program.BaseConfig.SaveConfigChanges();
            }

            if (File.Exists(@"\Temp\MSD\FTPLog.txt"))
            {
                string log;
                using (StreamReader reader = File.OpenText(@"\Temp\MSD\FTPLog.txt"))
                {
                    log = reader.ReadToEnd();
                }

                Context ctx = Context.Inferred;
                ctx.Add("FTPLog", log);
                EventRecording.Instant(IM2.MAIN.Events.Instant.UpdateFailed, new EventData(statusReason), ctx);

                File.Delete(@"\Temp\MSD\FTPLog.txt");
            }
        }

        #endregion

        #region GPS Tracking

        private static IDataInterchange gpsDataSource;

        /// <summary>
        /// Creates the GPS data source.
        /// </summary>
        public static void InitialiseGPSDataSources()
        {
            gpsDataSource = FactoryX.Create<IDataInterchange>("GPS");
        }

        public static Guid? SaveGPSPosition(Position currentPos)
        {
            Guid? recordID = null;

            // Only record the signal, if the database schema supports it.
            if (SyncSchema.TableExists("C_GPS") && currentPos != null &&
                currentPos.Valid(GPSValidity.Key)
                && currentPos.Valid(GPSValidity.Precision)
                && currentPos.Valid(GPSValidity.Fix))
            {
                CGps gpsRecord = new CGps();
                gpsRecord.Id = Guid.NewGuid();
                gpsRecord.DeviceTime = currentPos.DeviceTime;
                gpsRecord.SerialNo = HHT.Hardware.Instance.Device.ESN;
                gpsRecord.FixType = currentPos.FixType;
                gpsRecord.FixQuality = currentPos.FixQuality;
                gpsRecord.Latitude = (decimal)currentPos.Location.SignedLatitude;
                gpsRecord.Longitude = (decimal)currentPos.Location.SignedLongitude;
                gpsRecord.GPSTime = currentPos.Location.GPSDateTime;

                // The additional information (heading, velocity, etc) is not very reliable
                // so don't record it at all if it's not valid.
                if (currentPos.Valid(GPSValidity.Additional))
                {
                    gpsRecord.Heading = currentPos.Additional.Heading;
                    gpsRecord.AboveSeaLevel = currentPos.Additional.AboveSeaLevel;
                    gpsRecord.Speed = (decimal)currentPos.Additional.Velocity;
                }

                gpsRecord.Pdop = currentPos.Precision.Positional;
                gpsRecord.Hdop = currentPos.Precision.Horizontal;
                gpsRecord.Vdop = currentPos.Precision.Vertical;

                gpsRecord.OperatingSiteID = Program.BaseConfig.ActiveSettings.OperatingSite;
                gpsRecord.UserID = gpsDataSource.GetValue(Program.BaseConfig.GPSDataSourceUID, String.Empty);
                gpsRecord.InternalJobSetID = gpsDataSource.GetValue(Program.BaseConfig.GPSDataSourceJSID, String.Empty);
                gpsRecord.VehicleID = gpsDataSource.GetValue(Program.BaseConfig.GPSDataSourceVID, String.Empty);

                gpsRecord.Save();
                recordID = gpsRecord.Id.Value;
            }

            return recordID;
        }

        /// <summary>
        /// Save the last known GPS reading to the database.
        /// </summary>
        /// <returns>The ID of the GPS record created</returns>
        public static Guid? RecordGPS()
        {
            Position lastKnown = Program.GPSManager.LastKnown;

            if (lastKnown != null)
            {
                return SaveGPSPosition(lastKnown);
            }

            return null;
        }

        /// <summary>
        /// Save the current latest GPS update to the database.
        /// This does not wait for a signal to record the latest update. See RecordGPS() for more info.
        /// </summary>
        /// <returns>The ID of the GPS record created</returns>
        public static Guid? RecordLatestGPS()
        {
            Position latest = Program.GPSManager.Latest;

            if (latest != null)
            {
                return SaveGPSPosition(latest);
            }

            return null;
        }

        #endregion

        #region Form Control

        /// <summary>
        /// Use a static stack for the different forms running so we know if we're on the
        /// current or a previous form (basically to avoid touchscreen screen conflicts).
        /// </summary>
        private static readonly Stack<IProcessControlUI> activeFormStack;

        public static void PushActiveForm(IProcessControlUI form)
        {
            activeFormStack.Push(form);
        }

        public static void PopActiveForm()
        {
            activeFormStack.Pop();
        }

        public static bool IsActiveForm(IProcessControlUI form)
        {
            return activeFormStack.Peek() == form;
        }

        #endregion

        #region Stop Reasons
        /// <summary>
        /// Contains constants for exiting applications
        /// </summary>
        public static class AppExitActionType
        {
            public const string NormalExit = "NormalExit";
            public const string Reboot = "Reboot";
            public const string ProgramUpgrade = "ProgramUpgrade";
            public const string BootProgram = "BootProgram";
        }

        /// <summary>
        /// Constants that describe possible reasons for the application stopping.
        /// </summary>
        public static class AppStopReason
        {
            /// <summary>
            /// Reason for a normal stop of the application.
            /// </summary>
            public const string NormalStop = "NormalStop";

            /// <summary>
            /// User selection of a stop event.
            /// </summary>
            public const string UserSelected = "UserSelected";

            /// <summary>
            /// Database reset reason.
            /// </summary>
            public const string DatabaseReset = "DatabaseReset";

            /// <summary>
            /// Factory reset reason.
            /// </summary>
            public const string FactoryReset = "FactoryReset";

            /// <summary>
            /// Scheduled stop event (e.g. periodic reboot).
            /// </summary>
            public const string Scheduled = "Scheduled";

            /// <summary>
            /// Scheduled application quit using local mode.
            /// </summary>
            public const string ScheduledStop = "ScheduledStop";

            /// <summary>
            /// Force a logoff event.
            /// </summary>
            public const string ForceLogoff = "ForceLogoff";

            /// <summary>
            /// Unexpected stop (generally a crash).
            /// </summary>
            public const string UnexpectedStop = "UnexpectedStop";

            /// <summary>
            /// No information available.
            /// </summary>
            public const string NoInformation = "NoInformation";

            /// <summary>
            /// An unknown stop event.
            /// </summary>
            public const string Unknown = "Unknown";

            /// <summary>
            /// An unhandled exception was thrown.
            /// </summary>
            public const string Exception = "Exception";

            /// <summary>
            /// The application has stopped to download files.
            /// </summary>
            public const string PreFileDownload = "PreFileDownload";

            /// <summary>
            /// The application has stopped after downloading files.
            /// </summary>
            public const string PostFileDownload = "PostFileDownload";

            /// <summary>
            /// A scheduled download has prematurely stopped
            /// </summary>
            public const string ScheduledDownloadCancelled = "ScheduledDownloadCancelled";

            /// <summary>
            /// The application has stopped to apply a software update.
            /// </summary>
            public const string AutomaticUpdate = "AutomaticUpdate";

            /// <summary>
            /// Exit the application to update the time zone variable.
            /// </summary>
            public const string TimeZoneChanged = "TimeZoneChanged";
        }
        #endregion
    }
}
