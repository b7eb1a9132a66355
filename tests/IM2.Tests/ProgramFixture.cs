using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Forms;
using Evvinia.Synchronization.Client;
using Xunit;

// The program keeps its state in statics (Program, AppGlobals, the sync manager, the data layer): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IM2.Tests
{
	/// <summary>
	/// The program started as BackingForm starts it on its first activation (Program.IM2PreInitialise, the base
	/// configuration, the device, Program.IM2Initialise), short of the start-up controller's modal menu loop: against a
	/// server stand-in of its own on a free port (IM2-Config-PAT.xml beside the shipped IM2-Config.xml names its URL), with a
	/// fresh database folder (DatabaseStorage "Custom") and the registry of the device image (see DeviceImage).
	/// Job tests take it with [Collection("Program")] and run Program.MenuController or a job's workflow themselves.
	/// Dispose stops the scheduled synchronisation and the server and removes the patch file and the database folder.
	/// </summary>
	public sealed class ProgramFixture : IDisposable
	{
		public ServerStandIn Server { get; private set; }

		/// <summary>The folder of this start's device database.</summary>
		public string DatabaseFolder { get; private set; }

		/// <summary>Exceptions of the program's background threads (BackingForm records them as non-fatal).</summary>
		public List<Exception> ThreadExceptions { get; private set; }

		private static string PatchFile { get { return Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config-PAT.xml"); } }

		public ProgramFixture()
		{
			ThreadExceptions = new List<Exception>();
			DeviceImage.EnsureInstalled();
			try
			{
				Server = new ServerStandIn();
				DatabaseFolder = Path.Combine(Path.GetTempPath(), "im2-program-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(DatabaseFolder);
				WritePatchFile();
				Start();
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		private void WritePatchFile()
		{
			DeviceImage.RemoveConfigurationChanges();
			var doc = new XmlDocument();
			XmlElement configuration = doc.CreateElement("configuration");
			doc.AppendChild(configuration);
			Add(configuration, "DatabaseStorage", "Custom");
			Add(configuration, "DatabaseStoragePath", DatabaseFolder);
			XmlElement profile = doc.CreateElement("profile");
			profile.SetAttribute("name", new BaseConfigurationData().DefaultProfile);
			configuration.AppendChild(profile);
			Add(profile, "InternalBaseURL", Server.BaseUrl);
			Add(profile, "ExternalBaseURL", Server.BaseUrl);
			doc.Save(PatchFile);
		}

		private static void Add(XmlElement parent, string key, string value)
		{
			XmlElement add = parent.OwnerDocument.CreateElement("add");
			add.SetAttribute("key", key);
			add.SetAttribute("value", value);
			parent.AppendChild(add);
		}

		private void Start()
		{
			// Program.Main: the log (Logging/IM2.log beside IM2.exe).
			log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppFolders.LoggingFolder, "Log4Net.Config")));

			// Program.RunAppLoop: the backing form, which the screens take as their owner.
			typeof(Program).GetProperty("BackingForm").SetValue(null, new BackingForm());

			// BackingForm.OnActivated, first activation.
			Program.IM2PreInitialise();
			Program.BaseConfig = new BaseConfigurationData();
			if (!Program.BaseConfig.HasBaseConfiguration)
				throw new FileNotFoundException("Base configuration not present");
			global::IM2.MAIN.Events.Sync.Completed.AddHandler(TimeZoneControl.OnSyncChanges, "TimeZoneControl.OnSyncChanges");
			AudioQueue.ChangeLanguage(Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
			Program.DeviceSpecificInitialise();
			if (TimeZoneControl.SetTimeZoneIfDifferent(false))
				throw new InvalidOperationException("The start changed the time zone (the device would reboot)");
			if (!Program.IM2Initialise(Program.BackingForm.GPSUpdate))
				throw new InvalidOperationException("Program.IM2Initialise stopped the start: " + AppGlobals.CurrentAppStopReason);
			ThreadQueue.ThreadException += (thread, ex) => { lock (ThreadExceptions) ThreadExceptions.Add(ex); };
		}

		/// <summary>
		/// Waits for the start-up synchronisation (the profiles marked startup in IM2-Sync.xml: local and notification
		/// tables, reference and application reference data) to have reached the device database.
		/// </summary>
		public bool WaitForStartupSync(TimeSpan timeout)
		{
			DateTime end = DateTime.UtcNow + timeout;
			while (DateTime.UtcNow < end)
			{
				if (ReferenceData.ReferenceDataLoaded && ReferenceData.ApplicationReferenceDataLoaded &&
					SyncSchema.SchemaExists(SyncProfiles.Local) && SyncSchema.SchemaExists(SyncProfiles.Notifications))
					return true;
				Thread.Sleep(250);
			}
			return false;
		}

		public void Dispose()
		{
			if (Program.BaseConfig != null && Program.MenuController != null)
			{
				foreach (SyncProfiles profile in SyncProfiles.Known)
				{
					try
					{
						IM2SyncManager.DeactivateProfile(profile);
					}
					catch (Exception)
					{
					}
				}
			}
			if (Server != null)
				Server.Dispose();
			DeviceImage.RemoveConfigurationChanges();
			if (DatabaseFolder != null)
			{
				try
				{
					Directory.Delete(DatabaseFolder, true);
				}
				catch (IOException)
				{
				}
			}
		}
	}

	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramFixture>
	{
	}

	/// <summary>
	/// The device image for this test run, set when the test assembly loads, before anything reads it: the registry values
	/// (Registry/ in the repository, copied beside IM2.exe) in a temporary copy, which Mono's registry (HKLM under
	/// MONO_REGISTRY_PATH) reads and writes, so that the shipped copy stays as shipped; and the configuration as shipped,
	/// without the changes (IM2-Config-PAT.xml, IM2-Config.xml.tmp) that a stopped run may have left beside IM2.exe.
	/// </summary>
	internal static class DeviceImage
	{
		private static string copy;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void EnsureInstalled()
		{
			if (copy != null)
				return;
			RemoveConfigurationChanges();
			copy = Path.Combine(Path.GetTempPath(), "im2-tests-registry-" + System.Diagnostics.Process.GetCurrentProcess().Id + "-" + AppDomain.CurrentDomain.Id);
			CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Registry"), copy);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", copy);
			AppDomain.CurrentDomain.DomainUnload += (s, e) => Remove();
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Remove();
		}

		internal static void RemoveConfigurationChanges()
		{
			File.Delete(Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config-PAT.xml"));
			File.Delete(Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config.xml.tmp"));
		}

		private static void Remove()
		{
			try
			{
				if (Directory.Exists(copy))
					Directory.Delete(copy, true);
			}
			catch (IOException)
			{
			}
		}

		private static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			foreach (string folder in Directory.GetDirectories(from))
				CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
		}
	}
}

namespace System.Runtime.CompilerServices
{
	// net48 lacks the attribute; the compiler recognises it by name and emits a module initializer.
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}
