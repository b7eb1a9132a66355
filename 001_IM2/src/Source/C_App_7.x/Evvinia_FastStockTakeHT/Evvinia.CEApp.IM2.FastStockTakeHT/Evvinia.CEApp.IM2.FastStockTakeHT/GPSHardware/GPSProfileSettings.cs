/*
 * Loads named GPS profiles once, in the static constructor, from IM2-GPSProfiles.xml in the
 * configuration folder. They go into a dictionary keyed by the name attribute. Each profile keeps
 * the key/value settings of its gpsprofile element through PatchableSettings, with no patch layer,
 * and exposes the Port and Baud values. ActiveGPSSettings picks the profile named by
 * Program.BaseConfig.GPSSource.
 */
using System.Collections.Generic;
using System.IO;
using Evvinia.CEApp;
using System.Xml;

namespace Evvinia.CEApp.GPSHardware
{
    public class GPSProfileSettings : PatchableSettings
    {
    	public string GPSSource { get; private set; }
    	
        public GPSProfileSettings(string ProfileName, XmlNode Node)
        {
        	GPSSource = ProfileName;
            Load(Node, null, "");
        }
        
        public string CommPort
        {
        	get
        	{
        		return Lookup("Port");
        	}
        }
        
        public string BaudRate
        {
        	get
        	{
        		return Lookup("Baud");
        	}
        }
    }

    public static class GPSProfiles
    {
    	static GPSProfiles()
    	{
    		var profileFilePath = Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-GPSProfiles.xml");
    		if (File.Exists(profileFilePath))
    		{
				XmlDocument document = new XmlDocument();
				document.Load(profileFilePath);
				foreach (XmlNode node in document.SelectNodes("//im2-gpsprofiles/gpsprofile[@name]"))
				{
					var profileName = node.Attributes["name"].Value;
					// A later profile with the same name replaces the earlier one.
					profiles[profileName] = new GPSProfileSettings(profileName, node);
				}
    		}
    	}
    	
    	public static GPSProfileSettings ActiveGPSSettings
    	{
    		get
    		{
    			// The dictionary indexer throws KeyNotFoundException when no profile has the
    			// configured name, which includes the case where the file does not exist.
    			return profiles[Program.BaseConfig.GPSSource];
    		}
    	}
    	
    	public static string[] GPSSourceOptions
    	{
    		get
    		{
    			if (profiles.Keys.Count > 0)
    			{
	    			string[] result = new string[profiles.Keys.Count];
	    			profiles.Keys.CopyTo(result, 0);
	    			return result;
    			}
    			
    			// With no profiles loaded, the configured source is still offered as the only
    			// choice.
    			return new[] { Program.BaseConfig.GPSSource };
    		}
    	}
    	
    	/// <summary>
    	/// The field initializer runs before the static constructor body, so the dictionary already
    	/// exists when profiles are added.
    	/// </summary>
    	private static Dictionary<string, GPSProfileSettings> profiles = new Dictionary<string, GPSProfileSettings>();
    }
}
