using System;
using System.Xml;
using Evvinia.Utils;
using Evvinia.CEApp.Communications;

namespace Evvinia.CEApp
{
    /// <summary>
    /// Profile specific settings
    /// </summary>
    public class ProfileSettings : PatchableSettings
    {
        private string profile;
        public string Profile
        {
            get { return profile; }
            private set { profile = value; }
        }

        public ProfileSettings(string ProfileName, XmlNode Node, XmlNode PatchNode)
        {
            Profile = ProfileName;
            Load(Node, PatchNode, "");
        }

        /// <summary>
        /// Gets or sets the Internal service connect points, typically at the provider's domain.
        /// </summary>
        /// <value>The InternalBaseURL.</value>
        public string InternalBaseURL
        {
            get { return Lookup("InternalBaseURL"); }
            set { Override("InternalBaseURL", value); }
        }

        /// <summary>
        /// Gets or sets the External service connect points, typically at the client's domain.
        /// </summary>
        /// <value>The ExternalBaseURL.</value>
        public string ExternalBaseURL
        {
            get { return Lookup("ExternalBaseURL"); }
            set { Override("ExternalBaseURL", value); }
        }

        /// <summary>
        /// Gets or sets the Schema version.
        /// </summary>
        /// <value>The SchemaVersion.</value>
        public string SchemaVersion
        {
            get { return OptionalLookup("SchemaVersion", "12100"); }
            set { Override("SchemaVersion", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the synchronisation endpoint
        /// </summary>
        public string SyncEndpoint
        {
            get { return OptionalLookup("Sync", "Sync" + SchemaVersion + "/Sync.svc"); }
            set { Override("Sync", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the data endpoint
        /// </summary>
        public string DataEndpoint
        {
            get { return OptionalLookup("Data", "Data/Data.svc"); }
            set { Override("Data", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the file endpoint
        /// </summary>
        public string FileEndpoint
        {
            get { return OptionalLookup("File", "File/File.svc"); }
            set { Override("File", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the download endpoint
        /// </summary>
        public string DownloadEndpoint
        {
            get { return OptionalLookup("Download", "DownloadLocationService/FileLocations.svc"); }
            set { Override("Download", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the tdm schema endpoint
        /// </summary>
        public string TdmSchemaEndpoint
        {
            get { return OptionalLookup("TdmSchema", "TdmFiles/TdmSchema.xml"); }
            set { Override("TdmSchema", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the offline images endpoint
        /// </summary>
        public string OfflineImageEndpoint
        {
            get { return OptionalLookup("OfflineImages", "ProductImages"); }
            set { Override("OfflineImages", value); }
        }

        /// <summary>
        /// The component of the URL corresponding to the large images endpoint
        /// </summary>
        public string LargeImageEndpoint
        {
            get { return OptionalLookup("LargeImage", "DownloadLocationService/LargeImage.ashx"); }
            set { Override("LargeImage", value); }
        }

        /// <summary>
        /// Gets or sets the full Internal synchronisation URL.
        /// </summary>
        /// <value>The InternalSyncURL.</value>
        public string InternalSyncURL
        {
            get { return OptionalLookup("InternalSyncURL", URL.Combine(InternalBaseURL, SyncEndpoint)); }
            set { Override("InternalSyncURL", value); }
        }

        /// <summary>
        /// Gets or sets the full External synchronisation URL.
        /// </summary>
        /// <value>The ExternalSyncURL.</value>
        public string ExternalSyncURL
        {
            get { return OptionalLookup("ExternalSyncURL", URL.Combine(ExternalBaseURL, SyncEndpoint)); }
            set { Override("ExternalSyncURL", value); }
        }

        /// <summary>
        /// Gets or sets the full Internal Data URL.
        /// </summary>
        /// <value>The InternalDataURL.</value>
        public string InternalDataURL
        {
            get { return OptionalLookup("InternalDataURL", URL.Combine(InternalBaseURL, DataEndpoint)); }
            set { Override("InternalDataURL", value); }
        }

        /// <summary>
        /// Gets or sets the full External Data URL.
        /// </summary>
        /// <value>The ExternalDataURL.</value>
        public string ExternalDataURL
        {
            get { return OptionalLookup("ExternalDataURL", URL.Combine(ExternalBaseURL, DataEndpoint)); }
            set { Override("ExternalDataURL", value); }
        }

        /// <summary>
        /// Gets or sets the full internal file synchronisation URL.
        /// </summary>
        /// <value>The InternalFileURL.</value>
        public string InternalFileURL
        {
            get { return OptionalLookup("InternalFileURL", URL.Combine(InternalBaseURL, FileEndpoint)); }
            set { Override("InternalFileURL", value); }
        }

        /// <summary>
        /// Gets or sets the full external file synchronisation URL.
        /// </summary>
        /// <value>The ExternalFileURL.</value>
        public string ExternalFileURL
        {
            get { return OptionalLookup("ExternalFileURL", URL.Combine(ExternalBaseURL, FileEndpoint)); }
            set { Override("ExternalFileURL", value); }
        }

        /// <summary>
        /// Gets or sets the full internal download URL.
        /// </summary>
        /// <value>The InternalDownloadURL.</value>
        public string InternalDownloadURL
        {
            get { return OptionalLookup("InternalDownloadURL", URL.Combine(InternalBaseURL, DownloadEndpoint)); }
            set { Override("InternalDownloadURL", value); }
        }

        /// <summary>
        /// Gets or sets the full external download URL.
        /// </summary>
        /// <value>The ExternalDownloadURL.</value>
        public string ExternalDownloadURL
        {
            get { return OptionalLookup("ExternalDownloadURL", URL.Combine(ExternalBaseURL, DownloadEndpoint)); }
            set { Override("ExternalDownloadURL", value); }
        }

        /// <summary>
        /// Gets or sets the full Internal TDM Schema URL.
        /// </summary>
        /// <value>The InternalTdmSchemaURL.</value>
        public string InternalTdmSchemaURL
        {
            get { return OptionalLookup("InternalTdmSchemaURL", URL.Combine(InternalBaseURL, TdmSchemaEndpoint)); }
            set { Override("InternalTdmSchemaURL", value); }
        }

        /// <summary>
        /// Gets or sets the full External TDM Schema URL.
        /// </summary>
        /// <value>The ExternalTdmSchemaURL.</value>
        public string ExternalTdmSchemaURL
        {
            get { return OptionalLookup("ExternalTdmSchemaURL", URL.Combine(ExternalBaseURL, TdmSchemaEndpoint)); }
            set { Override("ExternalTdmSchemaURL", value); }
        }

        /// <summary>
        /// Gets or sets the full Internal Large Image URL
        /// </summary>
        public string InternalLargeImageURL
        {
            get { return OptionalLookup("InternalLargeImageURL", URL.Combine(InternalBaseURL, LargeImageEndpoint)); }
            set { Override("InternalLargeImageURL", value); }
        }

        /// <summary>
        /// Gets or sets the full external Large Image URL
        /// </summary>
        /// <value>The ExternalLargeImageURL.</value>
        public string ExternalLargeImageURL
        {
            get
            {
                return OptionalLookup("ExternalLargeImageURL", URL.Combine(ExternalBaseURL, LargeImageEndpoint));
            }
            set { Override("ExternalLargeImageURL", value); }
        }

        /// <summary>
        /// Gets or sets the full Internal Offline Image Base URL
        /// </summary>
        public string InternalOfflineImageBaseURL
        {
            get { return OptionalLookup("InternalOfflineImageBaseURL", URL.Combine(InternalBaseURL, OfflineImageEndpoint)); }
            set { Override("InternalOfflineImageBaseURL", value); }
        }

        /// <summary>
        /// Gets or sets the full external Offline Image Base URL
        /// </summary>
        public string ExternalOfflineImageBaseURL
        {
            get
            {
                return OptionalLookup("ExternalOfflineImageBaseURL", URL.Combine(ExternalBaseURL, OfflineImageEndpoint));
            }
            set { Override("ExternalOfflineImageBaseURL", value); }
        }

        /// <summary>
        /// Gets or sets the Language used once time has been synchronised.
        /// </summary>
        /// <value>The DefaultLanguageCode.</value>
        public string DefaultLanguageCode
        {
            get { return OptionalLookup("DefaultLanguageCode", "en-GB"); }
            set { Override("DefaultLanguageCode", value); }
        }
        
        /// <summary>
        /// Gets or sets the operating site.
        /// </summary>
        /// <value>The OperatingSite.</value>
        public string OperatingSite
        {
            get { return OptionalLookup("OperatingSite", String.Empty); }
            set { Override("OperatingSite", value); }
        }
        
        /// <summary>
        /// Gets the operating site format.
        /// </summary>
        /// <value>The OperatingSite.</value>
        public string OperatingSiteFormat
        {
            get { return OptionalLookup("OperatingSiteFormat", "0"); }
            // We want to restrict and maintain specific values from PHP, so no setter here.
        }

        /// <summary>
        /// Gets or sets the time zone of the facility being used
        /// </summary>
        /// <value>The SiteTimeZone.</value>
        public string SiteTimeZone
        {
            get { return OptionalLookup("SiteTimeZone", "GMT London,Dublin"); }
            set { Override("SiteTimeZone", value); }
        }

        /// <summary>
        /// Gets the filename of the sync configuration XML file.
        /// </summary>
        /// <value>The SyncConfiguration.</value>
        public string SyncConfiguration
        {
            get { return OptionalLookup("SyncConfiguration", "\\Program Files\\IM2\\Configuration\\IM2-Sync.xml"); }
            /* no setter, because that's the name of the file that we're loading this */
        }

        /// <summary>
        /// Check to see if we actually have enough information to log on
        /// </summary>
        public bool IsSystemSettingComplete
        {
            get
            {
                return !string.IsNullOrEmpty(InternalBaseURL) && !string.IsNullOrEmpty(ExternalBaseURL) &&
                    !string.IsNullOrEmpty(DefaultLanguageCode) && !string.IsNullOrEmpty(OperatingSiteFormat) &&
                    !string.IsNullOrEmpty(SyncConfiguration);
            }
        }
    }
}
