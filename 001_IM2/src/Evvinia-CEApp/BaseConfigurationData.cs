/*
 * Reads the device configuration from a base XML file and an optional patch XML file in the
 * configuration folder, and exposes each setting as a typed property. The constructor loads the
 * base file, then loads the patch file (or promotes a leftover temporary file to be the patch
 * file), and passes both documents to Load under the root path. It then builds one ProfileSettings
 * per named profile element, pairing it with the patch element of the same name. Setters record
 * changes through Override. SaveConfigChanges writes every exported setting and profile into the
 * patch file, leaving the base file untouched, and FactoryReset deletes the patch file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Evvinia.NativeMethods.FileSystem;
using Evvinia.Resources;
using Evvinia.CEApp;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Evvinia.Utils;
using log4net;
using System.Drawing.Imaging;
using Evvinia.WindowsCE.RadioManager;
using Evvinia.CEApp.Communications;
using BraneRio;
using CEvents = IM2.MAIN.Events;
using File = System.IO.File;

namespace Evvinia.CEApp
{
   public class BaseConfigurationData : PatchableSettings
   {
      /// <summary>
      /// The logger is named after Program rather than this class, so its messages appear under
      /// that logger name.
      /// </summary>
      protected readonly static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Program));

      /// <summary>
      /// Keyed by the profile element's name attribute; filled once in the constructor and read by
      /// ActiveSettings, the indexer, Profiles and SaveConfigChanges.
      /// </summary>
      private readonly Dictionary<string, ProfileSettings> ProfileSettings;

      #region Properties

      public string ProjectCode { get { return Lookup("ProjectCode"); } }

      public string DatabaseStorage { get { return OptionalLookup("DatabaseStorage", "Flash"); } }


      /// <summary>
      /// An empty default makes the derived paths below plain relative file names, because
      /// Path.Combine with an empty first part returns the second part unchanged.
      /// </summary>
      public string TdmDataDirectory { get { return OptionalLookup("TdmDataDirectory", ""); } set { Override("TdmDataDirectory", value); } }

      /// <summary>
      /// Example: TdmDataDirectory "\Data" with no TdmSchemaFile entry gives "\Data\TdmSchema.xml";
      /// with no directory entry either, it gives just "TdmSchema.xml".
      /// </summary>
      public string TdmSchemaFile { get { return OptionalLookup("TdmSchemaFile", Path.Combine(TdmDataDirectory, "TdmSchema.xml")); } set { Override("TdmSchemaFile", value); } }

      public string ProductImageDirectory { get { return OptionalLookup("ProductImageDirectory", Path.Combine(TdmDataDirectory, "ProductImages")); } set { Override("ProductImageDirectory", value); } }

      public string LastInstalledVersion
      {
         // Null, not an empty string, is passed as the fallback, so callers can tell that no
         // version has been recorded yet.
         get { return OptionalLookup("LastInstalledVersion", null); }
         set { Override("LastInstalledVersion", value); }
      }




      public string DeviceID { get { return OptionalLookup("DeviceID", String.Empty); } set { Override("DeviceID", value); } }


      public string Profile { get { return Lookup("Profile"); } set { Override("Profile", value); } }


      public string DefaultProfile
      {
         get
         {
            return Lookup("DefaultProfile");
         }
         set
         {
            Override("DefaultProfile", value);
         }
      }

      public string CustomerID { get { return Lookup("CustomerID"); } }

      /// <summary>
      /// The configuration key is "CustomerLogoName", not the property name; the watermark and
      /// shortcut keys below follow the same pattern.
      /// </summary>
      public string CustomerLogoFileName { get { return OptionalLookup("CustomerLogoName", "CustomerLogo.png"); } }

      public string WatermarkFileName { get { return OptionalLookup("WatermarkName", "Watermark.png"); } }

      public string ShortcutLogoFileName { get { return OptionalLookup("ShortcutLogoName", "ShortcutLogo.png"); } }




      /* Numbers of devices for bluetooth to limit itself */
      public Int32 Bluetooth_Printers_MaxDevCount { get { return LookupInt("Bluetooth_Printers_MaxDevCount", 1); } }

      public Int32 Bluetooth_Scanners_MaxDevCount { get { return LookupInt("Bluetooth_Scanners_MaxDevCount", 1); } }

      public Int32 Bluetooth_Headsets_MaxDevCount { get { return LookupInt("Bluetooth_Headsets_MaxDevCount", 1); } }

      public Int32 Bluetooth_GPS_MaxDevCount { get { return LookupInt("Bluetooth_GPS_MaxDevCount", 1); } }


      public String Bluetooth_Headsets_DiscoverCommand { get { return OptionalLookup("Bluetooth_Headsets_DiscoverCommand", "\\windows\\ctlpnl.exe"); } }

      public String Bluetooth_Headsets_DiscoverArguments { get { return OptionalLookup("Bluetooth_Headsets_DiscoverArguments", "cplmain.cpl,23"); } }

      public Boolean Bluetooth_Headsets_CanScan { get { return LookupBool("Bluetooth_Headsets_CanScan", false); } }

      public int VersionFieldCount { get { return LookupInt("VersionFieldCount", 3); } }

      /// <summary>
      /// The DataQueue values are minutes, since DataQueue turns them into TimeSpan minutes; -1
      /// stops the matching timer there.
      /// </summary>
      public int DataQueue_Transmit { get { return LookupInt("DataQueue_Transmit", 1); } }

      public int DataQueue_BatteryCapture { get { return LookupInt("DataQueue_BatteryCapture", 1); } }

      public int DataQueue_GPSCapture { get { return LookupInt("DataQueue_GPSCapture", 1); } }

      /// <summary>
      /// The logged-off values default to -1, which makes DataQueue stop the transmit timer and
      /// every source timer while nobody is logged on.
      /// </summary>
      public int DataQueue_TransmitLoggedOff { get { return LookupInt("DataQueue_TransmitLoggedOff", -1); } }

      public int DataQueue_BatteryCaptureLoggedOff { get { return LookupInt("DataQueue_BatteryCaptureLoggedOff", -1); } }

      public int DataQueue_GPSCaptureLoggedOff { get { return LookupInt("DataQueue_GPSCaptureLoggedOff", -1); } }

      /// <summary>
      /// Seconds, not minutes: DataQueue multiplies this by 1000 for a one-shot timer, and a
      /// negative value skips the delayed transmission.
      /// </summary>
      public int DataQueue_PowerConnectedDelay { get { return LookupInt("DataQueue_PowerConnectedDelay", 15); } }




      public string GPSDataSourceUID { get { return OptionalLookup("GPSDataSourceUID", "UID"); } }

      public string GPSDataSourceJSID { get { return OptionalLookup("GPSDataSourceJSID", "JSID"); } }

      public string GPSDataSourceVID { get { return OptionalLookup("GPSDataSourceVID", "VID"); } }


      public bool PickListEnabled { get { return LookupBool("PickListEnabled", false); } }

      public bool EnableLanguageLogging { get { return LookupBool("EnableLanguageLogging", false); } }

      public bool DummyTranslations { get { return LookupBool("DummyTranslations", false); } }

      public string GPSManager { get { return OptionalLookup("GPSManager", "Standard"); } set { Override("GPSManager", value); } }

      public string GPSSource { get { return OptionalLookup("GPSSource", "Internal"); } set { Override("GPSSource", value); } }

      /// <summary>
      /// Reads the key "GPSTracking_Poll_Interval", which differs from the property name.
      /// </summary>
      public int GPSTracking_Polling_Interval { get { return LookupInt("GPSTracking_Poll_Interval", 5); } }

      public bool GPSTracking_ShowSignal { get { return LookupBool("GPSTracking_ShowSignal", true); } }

      public bool GPSTracking_Simple { get { return LookupBool("GPSTracking_Simple", false); } }

      public int GPSTracking_Bearing_Threshold_LowSpeed { get { return LookupInt("GPSTracking_Bearing_Threshold_LowSpeed", 45); } }

      public int GPSTracking_Bearing_Speed_Threshold { get { return LookupInt("GPSTracking_Bearing_Speed_Threshold", 15); } }

      public int GPSTracking_Bearing_Threshold_HiSpeed { get { return LookupInt("GPSTracking_Bearing_Threshold_HiSpeed", 30); } }

      public bool GPSTracking_Debug_Beep { get { return LookupBool("GPSTracking_Debug_Beep", false); } }




      /// <summary>
      /// Read as a short and widened to int.
      /// </summary>
      public int AwakeOnDock { get { return LookupShort("AwakeOnDock", 1); } }     // Enabled by default

      public int AwakeOnMainsPower { get { return LookupShort("AwakeOnMainsPower", 1); } }      // Enabled by default

      public int AwakeOnUsb { get { return LookupShort("AwakeOnUsb", 1); } }         // Enabled by default

      public int AutoScreenLock { get { return LookupInt("AutoScreenLock", 0); } }         // Disabled by default


      public int IdleSyncTime { get { return LookupInt("IdleSyncTime", 0); } }   // Disabled by default


      public string ApplicationAssembly { get { return OptionalLookup("ApplicationAssembly", "IM2EPOD.dll"); } }

      public string ApplicationEntryPoint { get { return OptionalLookup("ApplicationEntryPoint", "Evvinia.EPOD.EntryPoint"); } }

      public string AdditionalAssemblies { get { return OptionalLookup("AdditionalAssemblies", ""); } }

      public int TouchSensitivity { get { return LookupInt("TouchSensitivity", 8); } }

      public int Transitions { get { return LookupInt("Transitions", 0); } }


      public string LatestCommsProfile { get { return OptionalLookup("LatestCommsProfile", null); } set { Override("LatestCommsProfile", value); } }


      public bool DatabaseEncryption { get { return LookupBool("DatabaseEncryption", false); } }




      public UpdateMode UpdateMode
      {
         get
         {
            // Any unrecognised text falls back to Automatic, as does a missing entry.
            switch (OptionalLookup("UpdateMode", "Automatic"))
            {
               case "Manual": return UpdateMode.Manual;

               case "Automatic": return UpdateMode.Automatic;

               default: return UpdateMode.Automatic;
            }
         }

         set
         {
            // Only Manual is stored as "Manual"; every other enum value is stored as "Automatic".
            Override("UpdateMode", value == Communications.UpdateMode.Manual ? "Manual" : "Automatic");
         }
      }

      #endregion


      public BaseConfigurationData()
      {
         // Must exist before the profile loop below fills it.
         ProfileSettings = new Dictionary<string, ProfileSettings>();

         // Initialise XML
         XmlDocument configdoc = new XmlDocument();
         // A missing base file leaves an empty document, so Load and the profile query find no
         // nodes.
         if (File.Exists(ConfigFile))
            configdoc.Load(ConfigFile);

         // Initialise patch file XML
         XmlDocument patchdoc = new XmlDocument();
         // SaveConfigChanges writes the temporary file, deletes the patch file and then moves the
         // temporary file into its place. If only the temporary file is found, it is the newest
         // saved copy, so it is copied to the patch name, loaded, and only then deleted.
         if (File.Exists(PatchFile))
         {
            patchdoc.Load(PatchFile);
         }
         else if (File.Exists(TemporaryFile))
         {   // Promote the temporary file to the patch file
            File.Copy(TemporaryFile, PatchFile);
            patchdoc.Load(PatchFile);
            File.Delete(TemporaryFile);
         }

         // Import the XML files in order
         Load(configdoc, patchdoc, "//configuration/");

         // Import the profiles
         foreach (XmlNode node in configdoc.SelectNodes("//configuration/profile[@name]"))
         {
            // The [@name] predicate guarantees that the attribute exists on every node returned.
            string profileName = node.Attributes["name"].Value;
            string xpath = string.Format("//configuration/profile[@name = '{0}']", profileName);
            // Null when the patch file has no profile with this name; ProfileSettings receives
            // that null.
            XmlNode profilePatch = patchdoc.SelectSingleNode(xpath);

            // The indexer assignment means a repeated profile name keeps the last element instead
            // of throwing.
            ProfileSettings[profileName] = new ProfileSettings(profileName, node, profilePatch);
         }
      }

      private static string PatchFile { get { return Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config-PAT.xml"); } }

      private static string TemporaryFile { get { return Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config.xml.tmp"); } }

      private static string ConfigFile { get { return Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Config.xml"); } }

      public bool HasBaseConfiguration { get { return File.Exists(ConfigFile); } }

      /// <summary>
      /// Falls back to DefaultProfile when the current Profile has no settings, and writes that
      /// name back through the Profile setter so later calls find it directly. It throws when
      /// neither profile exists.
      /// </summary>
      public ProfileSettings ActiveSettings
      {
         get
         {
            ProfileSettings settings;
            if (!ProfileSettings.TryGetValue(Profile, out settings))
            {
               log.WarnFormat("Profile {0} not defined, using Default Profile {1}.", Profile, DefaultProfile);
               Profile = DefaultProfile;
               if (!ProfileSettings.TryGetValue(Profile, out settings))
               {
                  log.WarnFormat("DefaultProfile {0} not defined.", DefaultProfile);
                  throw new Exception(string.Format("Profiles \"{0}\" and default profile \"{1}\" not defined", Profile, DefaultProfile));
               }
            }

            return settings;
         }
      }

      /// <summary>
      /// Uses the dictionary indexer, so an unknown name throws KeyNotFoundException.
      /// </summary>
      public ProfileSettings this[string profile] { get { return ProfileSettings[profile]; } }

      /// <summary>
      /// Only the profiles found in the base file are listed; patch-only profiles are never added.
      /// </summary>
      public IEnumerable<string> Profiles { get { return ProfileSettings.Keys; } }



      /// <summary>
      /// Creates a new Bitmap from the file on every read, so each caller owns and should dispose
      /// its copy.
      /// </summary>
      public Bitmap CustomerLogo
      {
         get
         {
            log.Info("Loading Logo " + DateTime.Now.Ticks);
            string pathname = Path.Combine(AppFolders.ConfigurationFileFolder, CustomerLogoFileName);
            log.Info("Loaded Logo " + DateTime.Now.Ticks);

            Bitmap bitmap = new Bitmap(pathname);
            return bitmap;
         }
      }

      public Bitmap Watermark
      {
         get
         {
            long time = DateTime.Now.Ticks;
            string pathname = Path.Combine(AppFolders.ConfigurationFileFolder, WatermarkFileName);
            log.DebugFormat("Loaded Watermark {0}", DateTime.Now.Ticks - time);

            Bitmap bitmap = new Bitmap(pathname);
            return bitmap;
         }
      }

      /// <summary>
      /// Loaded on first read and then shared, so callers must not dispose the returned bitmap.
      /// </summary>
      private Bitmap cachedShortcutLogo;
      public Bitmap ShortcutLogo
      {
         get
         {
            if (cachedShortcutLogo == null)
            {
               log.Info("Loading ShortcutLogo " + DateTime.Now.Ticks);
               string pathname = Path.Combine(AppFolders.ConfigurationFileFolder, ShortcutLogoFileName);
               log.Info("Loaded ShortcutLogo " + DateTime.Now.Ticks);

               Bitmap bitmap = new Bitmap(pathname);
               cachedShortcutLogo = bitmap;
            }
            return cachedShortcutLogo;
         }
      }

      /// <summary>
      /// Builds a fresh document from Export plus one profile element per entry in ProfileSettings,
      /// so the patch file is fully rewritten from the in-memory state each time.
      /// </summary>
      public void SaveConfigChanges()
      {
         XmlDocument doc = new XmlDocument();
         doc.CreateXmlDeclaration("1.0", "UTF8", "yes");
         XmlElement root = doc.CreateElement("configuration");
         doc.AppendChild(root);
         Export(root);

         foreach (KeyValuePair<string, ProfileSettings> kv in ProfileSettings)
         {
            XmlElement profileElement = doc.CreateElement("profile");
            profileElement.SetAttribute("name", kv.Key);
            kv.Value.Export(profileElement);
            root.AppendChild(profileElement);
         }

         // Writing goes to the temporary file first, so a failure during writing leaves the
         // existing patch file in place.
         using (XmlTextWriter writer = new XmlTextWriter(TemporaryFile, Encoding.UTF8))
         {
            writer.Formatting = Formatting.Indented;
            writer.Indentation = 2;
            writer.IndentChar = ' ';
            doc.WriteTo(writer);
            writer.Close();

            if (File.Exists(PatchFile))
            {
               // Remove read-only flag on patch file
               FileInfo info = new FileInfo(PatchFile);
               // The read-only flag is cleared first so that File.Delete on the patch file can
               // succeed.
               if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
               {
                  info.Attributes &= ~FileAttributes.ReadOnly;
               }

               File.Delete(PatchFile);
            }
            // File.Move requires that the target does not exist, which is why the patch file is
            // deleted first.
            File.Move(TemporaryFile, PatchFile);
         }
      }

      /// <summary>
      /// Only the patch file is removed; values already loaded in this instance stay as they are,
      /// and the next construction reads the base file alone.
      /// </summary>
      public void FactoryReset()
      {
         if (File.Exists(PatchFile))
         {
            File.Delete(PatchFile);
         }
      }

   }
}
