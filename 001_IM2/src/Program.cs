/*
 * Starts the IM2 handheld application, runs its single UI loop and, once that loop ends, carries
 * out whatever exit action was recorded, usually a device reboot. Main sets the splash profile,
 * refuses to run if another instance holds the named marker, and corrects an implausibly early
 * clock before the message loop starts. IM2Initialise builds the shared services in a fixed order:
 * factory conventions, database strategy, storage card check, database and sync setup, reference
 * data, background processes, GPS, and finally the menu and startup controllers exposed as static
 * properties. Storage card presence decides whether start-up continues, and consecutive card
 * failures are counted in the registry across reboots.
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Xml;

using Microsoft.Win32;

using ICSharpCode.SharpZipLib.Zip;
using InTheHand.Net.Sockets;
using Microsoft.Synchronization.Data;

using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Communications;
using Evvinia.CEApp.Database;
using Evvinia.CEApp.DataSources;
using Evvinia.CEApp.Maintenance;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Forms.Questionnaire;
using Evvinia.CEApp.GlobalPositioning;
using Evvinia.CEApp.HHT;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.MenuScreens.Sentries;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Templates;
using Evvinia.CEApp.Synchronisation;
using Evvinia.CEApp.Synchronisation.CeSyncProvider;
using Evvinia.CEApp.EventHandlers;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Evvinia.GlobalPositioning;
using Evvinia.Synchronization.Client;
using Evvinia.Utils;
using Evvinia.WindowsCE.ScanningCF2;
using File = System.IO.File;
using NativeMethods = Evvinia.NativeMethods;
using ItemType = Evvinia.CEApp.Communications.HHTError.ErrorTypes;

namespace Evvinia.CEApp
{
	public static class Program
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(Program));
		private const FileAttributes attrStorageCard = FileAttributes.Directory | FileAttributes.Temporary;
		/// <summary>
		/// Passed to KernelIoControl by Reboot when ExitWindowsEx is not available on the device.
		/// </summary>
		private const uint halRebootIoControl = 0x0101003C;
		private const int eventAllAccess = 0x1F0003;

		public static Evvinia.CEApp.Synchronisation.SyncMonitor SyncMonitor;
		/// <summary>
		/// Created lazily by the DataService getter and then reused for the life of the process.
		/// </summary>
		private static IDataService dataService;
		private static Inactivity inactivity;
		public static string[] StartupArgs;
		/// <summary>
		/// Set by Main from EnsureDateIsPlausible before the loop starts, and handed to
		/// DataQueue.Initialise later in IM2Initialise.
		/// </summary>
		private static bool needDateAsSoonAsPossible;
		
		private static string storageCardName;
		public static Evvinia.CEApp.EventHandlers.ReferenceDataHandlerManager ReferenceDataHandlerManager { get; private set; }
		public static EntityCacheManager EntityCacheManager {get; private set;}

		public static BaseConfigurationData BaseConfig { get; set; }

		public static Evvinia.CEApp.Database.DatabaseStorageStrategy DatabaseStrategy { get; set; }

		public static IThemeColourData ThemeColours { get; set; }
		public static BackingForm BackingForm { get; private set; }

		public enum StorageCardStatus { NotChecked, DoesNotExist, ExistsInvalid, ExistsValid };

		public static ApplicationEntryPoints AppEntryPoint { get; private set; }

		/// <summary>
		/// Needs BaseConfig to be set before first access, because the provider is built from its
		/// active internal and external data URLs; later calls return the same instance.
		/// </summary>
		public static IDataService DataService
		{ 
			get
			{
				if(dataService == null) 
				{
					dataService = new DataServiceProvider(BaseConfig.ActiveSettings.InternalDataURL, BaseConfig.ActiveSettings.ExternalDataURL) { Timeout = 60 };
				}

				return dataService;
			} 
		}

		public static IInactivity Inactivity
		{
			get { return inactivity; }
		}

		public static IGPSManager GPSManager { get; private set; }

		public static IWorkFlow MenuController { get; private set; }
		public static IWorkFlow StartupController { get; private set; }

		[MTAThread]
		public static void Main(string[] args)
		{
			try
			{
				// Kept so that code outside Main can read the command line after start-up.
				StartupArgs = args;
				log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(Evvinia.Utils.File.AppPath, "Logging", "Log4Net.Config")));
				Log.InfoFormat("Starting up IM2 v{0}", AppGlobals.IM2Version);
				Log.Info(NativeMethods.Environment.GetGlobalMemoryStatus());
				// Resets the splash profile on every start, so that a profile set on the previous
				// exit (file download or boot program) applies to one boot only.
				SetStartupProfile("Default");

				if(ProgramInstance.IsOtherInstanceRunning("EPODAppRunning{bb29a572-5596-4070-8aff-0a9c886d72ef}"))
				{
					Log.Info("Other IM2 instance detected - Instance Terminating");
					return;
				}

				// Recorded before the loop so that later start-up steps know the clock was pulled
				// forward.
				needDateAsSoonAsPossible = EnsureDateIsPlausible();

				// Blocks until the backing form closes; only then is the recorded exit action
				// read.
				RunAppLoop();

				// An exit action that matches no case, or none at all, lets the process end
				// without a reboot.
				switch(AppGlobals.AppExitWithAction)
				{
					case "Reboot":
						switch(AppGlobals.CurrentAppStopReason)
						{
							// A factory reset clears both the database storage and the base
							// configuration, while a database reset clears only the storage.
							case "FactoryReset":
								if(DatabaseStrategy != null) DatabaseStrategy.FactoryReset();
								BaseConfig.FactoryReset();
								break;

							case "DatabaseReset":
								if(DatabaseStrategy != null) DatabaseStrategy.FactoryReset();
								break;

							case "PreFileDownload":
								SetStartupProfile("IM2FileDownload");
								break;
						}

						Reboot();
						break;

					case "ProgramUpgrade":
						// Writes the resume profile for the boot loader before rebooting, so that
						// the next start carries out the upgrade.
						Registry.SetValue("HKEY_LOCAL_MACHINE\\Software\\Evvinia\\BootLoader", "ResumeProfile", "Upgrade");
						Reboot();
						break;

					case "BootProgram":
						// The stop reason doubles as the name of the splash profile to boot into,
						// and all radios are switched off before the reboot.
						SetStartupProfile(AppGlobals.CurrentAppStopReason);
						WindowsCE.RadioManager.RadioManager.SetCurrentProfile(WindowsCE.RadioManager.RadioManager.RadioProfile.AllOff);
						Reboot();
						break;
				}
			}
			catch(Exception ex)
			{
				Log.Fatal("Top Level Crash", ex);
				Log.DebugFormat("[Memory] Top Level Crash\t{0:N0}", GC.GetTotalMemory(true) / 1024);
			}
			// Runs on both the normal and the crash path, so that buffered log lines reach their
			// appenders before the process ends.
			FlushLogBuffers();
		}

		/// <summary>
		/// Moves the clock forward when it reads earlier than 1 January of the earliest conceivable
		/// year, keeping the time of day; for example a clock at 06:00 on a date before that year
		/// becomes 06:00 on 1 January of that year. Returns true only when the clock was changed.
		/// </summary>
		private static bool EnsureDateIsPlausible()
		{
			DateTime now = Clock.Now;
			DateTime earliestDate = new DateTime(AppGlobals.EarliestConceivableYear, 1, 1);
			bool startingWithSensibleDate = now < earliestDate;

			if(startingWithSensibleDate)
			{
				Log.Debug("Enforcing a reasonable date");
				Clock.Now = earliestDate.Add(now.TimeOfDay);
			}

			return startingWithSensibleDate;
		}

		public static void Reboot()
		{
			Log.Info("IM2 Rebooting");
			FlushLogBuffers();
			try
			{
				NativeMethods.Process.ExitWindowsEx(2, 0);
			}
			catch(MissingMethodException)
			{
				NativeMethods.Process.KernelIoControl(halRebootIoControl, IntPtr.Zero, 0, IntPtr.Zero, 0, IntPtr.Zero);
			}

			// A timeout of -1 blocks forever, so nothing else runs on this thread while the device
			// shuts down.
			System.Threading.Thread.Sleep(-1);
		}

		/// <summary>
		/// Only appenders that buffer are flushed; every other appender type is skipped.
		/// </summary>
		public static void FlushLogBuffers()
		{
			var repo = log4net.LogManager.GetRepository();
			foreach(var appender in repo.GetAppenders())
			{
				var buffer = appender as log4net.Appender.BufferingAppenderSkeleton;
				if(buffer != null) buffer.Flush();
			}
		}

		/// <summary>
		/// Registers the executing assembly with the factory, then loads the configured application
		/// assembly (or reuses the core one) and each additional assembly from the application
		/// folder. The entry point object is created by type name from the application assembly.
		/// Throws when no entry point type is configured.
		/// </summary>
		private static ApplicationEntryPoints GetApplicationEntryPoint()
		{
			Assembly coreAssembly = Assembly.GetExecutingAssembly();
			FactoryX.AddAssembly(coreAssembly);

			if(!string.IsNullOrEmpty(BaseConfig.ApplicationEntryPoint))
			{
				Assembly applicationAssembly;
				if(!string.IsNullOrEmpty(BaseConfig.ApplicationAssembly))
				{
					string appAssemblyPath = Path.Combine(Evvinia.Utils.File.AppPath, BaseConfig.ApplicationAssembly);
					applicationAssembly = Assembly.LoadFrom(appAssemblyPath);
					FactoryX.AddAssembly(applicationAssembly);
				}
				else
				{
					applicationAssembly = coreAssembly;
				}

				// Empty entries are skipped, so a list such as "A.dll,,B.dll" loads two
				// assemblies.
				var assemblyList = BaseConfig.AdditionalAssemblies.Split(',');

				foreach(string assemblyName in assemblyList)
				{
					if(!string.IsNullOrEmpty(assemblyName))
					{
						string assemblyPath = Path.Combine(Evvinia.Utils.File.AppPath, assemblyName);
						Assembly additionalAssembly = Assembly.LoadFrom(assemblyPath);
						FactoryX.AddAssembly(additionalAssembly);
					}
				}

				return (ApplicationEntryPoints)applicationAssembly.CreateInstance(BaseConfig.ApplicationEntryPoint);
			}
			else
			{
				throw new Exception("No application specified");
			}
		}

		private static void AddContextClassFactoryConventions()
		{
			FactoryX.AddConvention(typeof(IDataInterchange), "Evvinia.CEApp.DataSources.{0}", typeof(EmptyValues));
		}

		/// <summary>
		/// Each convention ties an interface or base type to a namespace pattern with a {0} slot,
		/// which FactoryX uses to create types by name; the database strategy convention must exist
		/// before IM2Initialise creates the strategy.
		/// </summary>
		private static void AddStandardClassFactoryConventions()
		{
			FactoryX.AddConvention(typeof(IMaintenanceTask), "Evvinia.CEApp.Maintenance.{0}");
			FactoryX.AddConvention(typeof(ISentryProcessController), "Evvinia.CEApp.MenuScreens.Sentries.{0}");
			FactoryX.AddConvention(typeof(Menu.MenuItem), "Evvinia.CEApp.ConcreteMenuItems.{0}");
			FactoryX.AddConvention(typeof(IScheduledProcess), "Evvinia.CEApp.ScheduledProcesses.{0}");
			FactoryX.AddConvention(typeof(IWorkFlow), "Evvinia.CEApp.Processes.{0}");
			FactoryX.AddConvention(typeof(Processes.UserActivities.IUserStrategy), "Evvinia.CEApp.Processes.UserActivities.{0}");
			FactoryX.AddConvention(typeof(DatabaseStorageStrategy), "Evvinia.CEApp.Database.{0}Strategy");
			FactoryX.AddConvention(typeof(ITemplate), "Evvinia.CEApp.Templates.{0}");
			FactoryX.AddConvention(typeof(IFormatProvider), "Evvinia.CEApp.FormatProviders.{0}FormatProvider");
			FactoryX.AddConvention(typeof(ISelectTemplate), "Evvinia.CEApp.Forms.Questionnaire.{0}SelectTemplate");
			FactoryX.AddConvention(typeof(IMenuLoader), "Evvinia.CEApp.Menu.{0}");
		}

		/// <summary>
		/// Reads the number of storage card failures kept in the registry, which survives reboots;
		/// a missing value counts as 0.
		/// </summary>
		private static int GetStorageCardFailureCount()
		{
			string failueCountKey = "StorageCardFailureCount";

			using(RegistryKey im2Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\EVVINIA\\IM2", true))
			{
				return (int) im2Key.GetValue(failueCountKey, 0);
			}
		}

		private static void SetStorageCardFailureCount(int value)
		{
			string failueCountKey = "StorageCardFailureCount";

			using(RegistryKey im2Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\EVVINIA\\IM2", true))
			{
				im2Key.SetValue(failueCountKey, value);
			}
		}

		/// <summary>
		/// Returns the new count so that the caller can decide, without a second read, whether the
		/// failure limit has been passed.
		/// </summary>
		private static int IncrementStorageCardFailureCount()
		{
			int value = GetStorageCardFailureCount() + 1;

			SetStorageCardFailureCount(value);

			return value;
		}

		private static void ResetStorageCardFailureCount()
		{
			SetStorageCardFailureCount(0);
		}

		/// <summary>
		/// Sets the named ready event so that a process waiting on it is released; when no such
		/// event exists the method does nothing. The handle is always closed after setting.
		/// </summary>
		public static void SignalSplash()
		{
			IntPtr readyEvent = NativeMethods.Events.OpenEvent(eventAllAccess, false, "IM2_ReadyEvent");

			if(IntPtr.Zero != readyEvent)
			{
				NativeMethods.Events.SetEvent(readyEvent);
				NativeMethods.Process.CloseHandle(readyEvent);
			}
		}

		public static bool IM2PreInitialise()
		{
			AddContextClassFactoryConventions();
			return true;
		}

		/// <summary>
		/// Order matters here: the entry point must exist before the class factory conventions it
		/// adds, those conventions before the database strategy is created by name, and the
		/// strategy before the storage card check reads its database folder. Returns false when
		/// start-up cannot continue, after recording a reboot as the stop action.
		/// </summary>
		public static bool IM2Initialise(GPSCallback gpsCallbac)
		{
			AppGlobals.LoadLastStopReason();

			// Temporary photos and old IM2 log files are cleared on every start; a log file that
			// cannot be deleted is only logged and the purge continues.
			if(Directory.Exists(@"\Program Files\IM2 Shared\TempPhoto"))
			{
				foreach(var imgFile in Directory.GetFiles(@"\Program Files\IM2 Shared\TempPhoto"))
				{
					File.Delete(imgFile);
				}
			}

			if(Directory.Exists(AppFolders.LoggingFolder))
			{
				foreach(string log in Directory.GetFiles(AppFolders.LoggingFolder, "IM2.log*"))
				{
					try
					{
						File.Delete(log);
					} catch(Exception loggingEx)
					{ 
						Log.WarnFormat("Failed to purge {0}: {1}", log, loggingEx); 
					}
				}
			}

			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionFilter);
			// Mono closes every form (Application.Exit) after an exception in an event handler that nothing takes
			Application.ThreadException += (sender, e) => Log.Error("Unhandled exception in the main thread", e.Exception);
			// Runs on a thread pool thread, so it does not delay the rest of initialisation.
			PreLoadEnums();
			NativeMethods.Input.AllKeys(false);

			Scanner scanner = Scanner.getScanner();
			scanner.PickListMode = BaseConfig.PickListEnabled;

			// Must come before AddStandardClassFactoryConventions and the entry point's own
			// conventions, which call into the application assembly loaded here.
			AppEntryPoint = GetApplicationEntryPoint();

			AddStandardClassFactoryConventions();

			AppEntryPoint.AddClassFactoryConventions();

			ThemeColours = new ThemeColourData();

			//EntitySpaces setup
			EntitySpaces.Interfaces.esProviderFactory.Factory = new EntitySpaces.LoaderMT.esDataProviderFactory();
			// Created by name from the configured storage setting through the database strategy
			// convention registered above.
			DatabaseStrategy = FactoryX.Create<DatabaseStorageStrategy>(BaseConfig.DatabaseStorage);

			AppGlobals.CheckFactoryReset();

			Log.Info("IM2 Checking for storage card");
			if(CheckStorageCard())
			{
				ResetStorageCardFailureCount();
			}
			else
			{
				// The failure is queued as urgent data and counted before the reboot; the message
				// box appears only from the fourth consecutive failure (count 4 and above), so the
				// first three failures reboot silently.
				DataService.AddUrgentData(new HHTError(ItemType.StorageCardMissing, string.Empty));
				int failureCount = IncrementStorageCardFailureCount();
				if(failureCount > 3)
				{
					SignalSplash();
					MessageBox.Show("Storage card failure. Please contact support.", "IM2", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}

				AppGlobals.SetStopApplication("Reboot", "StorageCardFailure", null, false);
				return false;
			}

			// Subscribed before the strategy is initialised, so any database creation raised
			// during Initialise also resets the machine id and comms profile.
			DatabaseStrategy.OnCreateDatabase += OnCreateDatabase;
			AppEntryPoint.AddEventMonitors();

			DatabaseStrategy.Initialise();
			DatabaseStrategy.PurgeDatabases();

			DALUtils.Connect(DatabaseStrategy.ConnectionString);

			Evvinia.Synchronization.Client.SyncSchema.Initialise(DatabaseStrategy.ConnectionString);

			// The sync configuration is loaded from file and its internal and external endpoint
			// URLs are overwritten in memory with the active settings before the sync manager
			// reads it; the file itself is not saved.
			var sync = new XmlDocument();
			sync.Load(Path.Combine(Evvinia.Utils.File.AppPath, BaseConfig.ActiveSettings.SyncConfiguration));

			var node = sync.SelectSingleNode("//endpoints/internal");
			node.Attributes["url"].Value = BaseConfig.ActiveSettings.InternalSyncURL;

			node = sync.SelectSingleNode("//endpoints/external");
			node.Attributes["url"].Value = BaseConfig.ActiveSettings.ExternalSyncURL;

			IM2SyncManager.InitialiseStage1(DatabaseStrategy.ConnectionString, sync);
			// The result of stage 1 is carried into InitialiseStage2 further down, after the
			// reference data handlers have been registered.
			bool startWithSensibleDate = ReferenceData.InitialiseStage1();

			inactivity = new Inactivity(BaseConfig.AutoScreenLock);
			inactivity.AddTimeout(BaseConfig.AutoScreenLock);

			AppEntryPoint.InitialiseMaintenanceTasks();
			Maintenance.Maintenance.RunStartupMaintenance();

			IM2SyncManager.InitialiseStage2(BaseConfig.IdleSyncTime);

			inactivity.RegisterFunction(DatabaseStrategy.InactivityFunction);
			inactivity.Start();

			// Falls back to the default profile name when no latest profile has been stored.
			CommsProfile.CurrentProfile = BaseConfig.LatestCommsProfile ?? "**Default**";
			DevicePowerControl.Initialise(BaseConfig.AwakeOnMainsPower, BaseConfig.AwakeOnDock, BaseConfig.AwakeOnUsb);

			AppGlobals.InitialiseGPSDataSources();

			ReferenceDataHandlerManager = new ReferenceDataHandlerManager();

			var commsProfileHandler = new EventDrivenCommsProfileHandler();
			ReferenceDataHandlerManager.Add(commsProfileHandler);

			// Caches are added by the entry point before the cache manager is registered as a
			// reference data handler.
			EntityCacheManager = new EntityCacheManager();
			AppEntryPoint.AddEntityCaches(EntityCacheManager);
			
			ReferenceDataHandlerManager.Add(EntityCacheManager);

			AppEntryPoint.AddReferenceDataHandlers(ReferenceDataHandlerManager);

			ReferenceData.InitialiseStage2(startWithSensibleDate);

			DataQueue.Initialise(DataService, needDateAsSoonAsPossible);
			BraneRio.CHht.Initialise();

			SyncMonitor = new SyncMonitor();
			var img = new IconStripSyncIconHandler(SyncMonitor, Controls.FooterPanel.FooterIcons, false);
			img.Initialise();

			AppEntryPoint.AddBackgroundProcesses();

			BackgroundProcess.Init();

			FileManager.Initialise();

			if(!SatNavHAL.SatNav.Instance.IsInstalled)
			{
				Log.Info("No SatNav found.");
			}

			GPSManagerFactory mgr = new GPSManagerFactory();
			// The caller's GPS callback is attached only when showing the signal is enabled in the
			// configuration.
			if(BaseConfig.GPSTracking_ShowSignal)
			{
				mgr.AttachListener(gpsCallbac);
			}

			GPSManager = mgr.BuildManager();
			GPSManager.EnableGPSRead();

			AppGlobals.RecordUnexpectedStop();

			Context instantContext = new Context{{"IM2Version", AppGlobals.IM2Version.ToString()}};
			EventRecording.Instant(IM2.MAIN.Events.Instant.ApplicationStart, EventData.Empty, instantContext);

			AppGlobals.CheckForManualUpdate();
			AppEntryPoint.AdditionalContext();
			AppEntryPoint.AddResourceManagers();
			AppEntryPoint.InitialiseUniversalScope();

			// Both controllers are requested last, after every service they may depend on has been
			// set up.
			MenuController = AppEntryPoint.MenuController();
			StartupController = AppEntryPoint.StartupController();

			return true;
		}
		
		private static void PreLoadEnums()
		{
			ThreadPool.QueueUserWorkItem(PreloadIM2Enums);
		}

		/// <summary>
		/// Reading one enum value is enough to make the runtime load the enum type; the value
		/// itself is not used.
		/// </summary>
		static void PreloadIM2Enums(object ignore)
		{
			var dummyStyle = QuestionStyle.Large;
		}

		public static void DeviceSpecificInitialise()
		{
			Hardware.Initialise();
		}


		/// <summary>
		/// With checkStatus false the file system is not touched and the status is NotChecked;
		/// otherwise the folder must exist and carry both the Directory and Temporary attributes to
		/// count as ExistsValid, and a plain folder is ExistsInvalid.
		/// </summary>
		public static Pair<StorageCardStatus, string> StorageCardInfo(bool checkStatus)
		{
			// Note: The storage card path is hardcoded
			string cardPath = @"\Storage Card";

			if( !checkStatus )
			{
				return new Pair<StorageCardStatus, string>( StorageCardStatus.NotChecked, cardPath );
			}

			var storageFolder = new DirectoryInfo(cardPath);
			if(storageFolder.Exists)
			{
				// This is the only way to determine __for sure__ if an SD card is present in the expected location
				if((storageFolder.Attributes & attrStorageCard) == attrStorageCard)
					return new Pair<StorageCardStatus, string>(StorageCardStatus.ExistsValid, cardPath);

				return new Pair<StorageCardStatus, string>(StorageCardStatus.ExistsInvalid, cardPath);
			}
			
			return new Pair<StorageCardStatus, string>(Program.StorageCardStatus.DoesNotExist, cardPath);
		}

		/// <summary>
		/// Cached after the first read; the name always comes from StorageCardInfo without a status
		/// check.
		/// </summary>
		public static string StorageCardName
		{
			get
			{
				if( string.IsNullOrEmpty(storageCardName) )
					storageCardName = StorageCardInfo(false).Second;
				return storageCardName;
			}
		}

		/// <summary>
		/// True when the database folder, the data directory or the product image directory starts
		/// with the storage card path, for example a database folder of "\Storage Card\DB". A null
		/// setting simply does not count.
		/// </summary>
		public static bool StorageCardRequired
		{
			get
			{
				string dbFolder = string.Empty;
				if(DatabaseStrategy != null)
				{
					dbFolder = DatabaseStrategy.DatabaseFolder;
				}

				string im2Directory = BaseConfig.TdmDataDirectory;
				string productDirectory = BaseConfig.ProductImageDirectory;

				return (dbFolder != null && dbFolder.StartsWith(StorageCardName)) ||
					im2Directory != null && im2Directory.StartsWith(StorageCardName) ||
					productDirectory != null && productDirectory.StartsWith(StorageCardName);
			}
		}

		/// <summary>
		/// Checks the card afresh on every read; any status other than ExistsValid counts as
		/// invalid.
		/// </summary>
		public static bool StorageCardInvalid
		{
			get
			{
				return StorageCardInfo(true).First != StorageCardStatus.ExistsValid;
			}
		}


		//Returns false if the storage card is required but is not present.
		public static bool CheckStorageCard()
		{
			if(StorageCardRequired)
			{
				Log.Info("Storage card is required, checking whether it exists");
				// Only the card status decides the outcome: a missing card or an unknown status
				// fails, and a valid card passes.
				switch(StorageCardInfo(true).First)
				{
					case StorageCardStatus.DoesNotExist:
						Log.Info("Storage card folder not found - no card present");
						return false;
					case StorageCardStatus.ExistsInvalid:
						Log.Info("Storage card folder is not a storage card, attempting to delete folder");
						try
						{
							// A folder with the card's name but not the card attributes is deleted
							// recursively so that it does not stand in for the card; the check
							// still fails either way, and a deletion error is logged only.
							var folder = new DirectoryInfo(StorageCardName);
							folder.Delete(true);
						}
						catch(IOException ioEx)
						{
							Log.Error("Could not delete unwanted SD card folder", ioEx);
						}
						return false;
					case StorageCardStatus.ExistsValid:
						Log.Info("Storage card folder is a storage card - continuing");
						return true;
					default:
						Log.Info("Unexpected Storage card information");
						return false;
				}
			}
			else
			{
				Log.Info("Storage card folder not required");
				return true;
			}
		}

		/// <summary>
		/// Raised by the database strategy when it creates a database: the registry machine id is
		/// reset and the comms profile goes back to the default.
		/// </summary>
		private static void OnCreateDatabase(string connectionString)
		{
			IM2SyncProvider.ResetRegistryMachineId();
			CommsProfile.CurrentProfile = "**Default**";
		}

		/// <summary>
		/// Logs the exception, records a reboot as the stop action and shows a message, which
		/// blocks until the user dismisses it; the device then always reboots. A desktop snapshot
		/// is saved unless the exception is out of memory or a SqlCe exception with the listed
		/// HResult.
		/// </summary>
		private static void UnhandledExceptionFilter(object sender, UnhandledExceptionEventArgs e)
		{
			var ex = e.ExceptionObject as Exception;

			Log.Fatal("Unhandled Exception!");
			if(ex != null)
			{
				Log.FatalFormat("Unhandled exception caught by Exception Filter\r\n{0}", ex.AllStackTraces());
				Log.InfoFormat("[Memory] Unexpected exception\t{0:N0}", GC.GetTotalMemory(true) / 1024);

				var info = string.Format("An unexpected error has occurred in the application. The device will now reboot.\n\nTechnical information: {0}\n{1}", ex.GetType().Name, ex.Message);

				Log.Info("IM2 Stopping due to fatal error in background thread");
				FlushLogBuffers();
				AppGlobals.SetStopApplication("Reboot", "Exception", EventRecording.ExceptionContext(ex));
				MessageBox.Show(info, "Unexpected error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
			if(ex == null || (!(ex is OutOfMemoryException) && !(ex is SqlCeException && ((SqlCeException)ex).HResult == -2147024882))) Evvinia.Utils.Image.DesktopSnapshot(System.IO.Path.Combine(AppFolders.LoggingFolder, "Exception.png"));

			Reboot();
		}

		private static void RunAppLoop()
		{
			Program.BackingForm = new BackingForm();
			Application.Run(Program.BackingForm);
		}

		/// <summary>
		/// Writes the profile name that the splash reads on the next start; Main writes Default on
		/// every start and other names only before a reboot.
		/// </summary>
		private static void SetStartupProfile(string profileName)
		{
			Registry.SetValue("HKEY_LOCAL_MACHINE\\Software\\Evvinia\\IM2Splash", "Profile", profileName);
		}
	}
}
