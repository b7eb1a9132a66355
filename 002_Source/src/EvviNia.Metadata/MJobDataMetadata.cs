/*
 * Describes the M_JobData table for EntitySpaces: 35 columns with their CLR types, sizes,
 * nullability and the single-column primary key, plus name constants and a per-provider type map.
 * One instance is created during type initialization, when the _esDefault field initializer runs
 * RegisterDelegateesDefault. That method stores the singleton in meta, registers the esDefault
 * delegate in mapDelegates, and calls it once so the provider map is built and cached in
 * _providerMetadataMaps before Meta() can hand the instance out. GetProviderMetadata then looks up
 * the delegate by name and returns the cached map.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
namespace BraneRio
{
	public class MJobDataMetadata : EntitySpaces.Core.esMetadata, IMetadata
	{
		/// <summary>
		/// Protected, so the only instance is the one RegisterDelegateesDefault stores in meta.
		/// </summary>
		protected MJobDataMetadata()
		{
			// Each column gets a position that matches the order it is added, from InternalJobID
			// at 0 to SubAccount at 34; a new column needs the next position, a matching
			// ColumnNames and PropertyNames constant, and an AddTypeMap entry in esDefault.
			this._columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();

			EntitySpaces.Interfaces.esColumnMetadata _col;

			// Each column's PropertyName is identical to its column name, which is why ColumnNames
			// and PropertyNames hold the same strings.
			_col = new EntitySpaces.Interfaces.esColumnMetadata("InternalJobID", 0, typeof(System.String), esSystemType.String);
			_col.PropertyName = "InternalJobID";
			// InternalJobID is the only column marked as primary key, so FindByPrimaryKey in the
			// collection takes this one string.
			_col.IsInPrimaryKey = true;
			_col.CharacterMaxLength = 50;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("InternalJobSetID", 1, typeof(System.String), esSystemType.String);
			_col.PropertyName = "InternalJobSetID";
			_col.CharacterMaxLength = 50;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("DisplayedJobID", 2, typeof(System.String), esSystemType.String);
			_col.PropertyName = "DisplayedJobID";
			_col.CharacterMaxLength = 50;
			// Columns where IsNullable is not set here are InternalJobSetID, JobType, JobActive,
			// JobCreationTime and InternalJobID.
			_col.IsNullable = true;
			_columns.Add(_col);

			// JobSequence has a precision of 10 and no scale set here; esDefault maps it to
			// numeric and System.Decimal.
			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobSequence", 3, typeof(System.Decimal), esSystemType.Decimal);
			_col.PropertyName = "JobSequence";
			_col.NumericPrecision = 10;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobType", 4, typeof(System.String), esSystemType.String);
			_col.PropertyName = "JobType";
			_col.CharacterMaxLength = 50;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("CompanyID", 5, typeof(System.String), esSystemType.String);
			_col.PropertyName = "CompanyID";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobActive", 6, typeof(System.String), esSystemType.String);
			_col.PropertyName = "JobActive";
			// The single-character string columns (JobActive, JobAcceptRequired,
			// SignatureRequired, PhotoRequired, Mergeable) all get length 1 here and map to nchar
			// in esDefault.
			_col.CharacterMaxLength = 1;
			_columns.Add(_col);

			// The DateTime columns all use precision 23 and scale 3 here and map to datetime in
			// esDefault.
			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobWindowStart", 7, typeof(System.DateTime), esSystemType.DateTime);
			_col.PropertyName = "JobWindowStart";
			_col.NumericPrecision = 23;
			_col.NumericScale = 3;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobWindowEnd", 8, typeof(System.DateTime), esSystemType.DateTime);
			_col.PropertyName = "JobWindowEnd";
			_col.NumericPrecision = 23;
			_col.NumericScale = 3;
			_col.IsNullable = true;
			_columns.Add(_col);

            _col = new EntitySpaces.Interfaces.esColumnMetadata("JobScheduledETA", 9, typeof(System.DateTime), esSystemType.DateTime);
			_col.PropertyName = "JobScheduledETA";
			_col.NumericPrecision = 23;
			_col.NumericScale = 3;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobAcceptRequired", 10, typeof(System.String), esSystemType.String);
			_col.PropertyName = "JobAcceptRequired";
			_col.CharacterMaxLength = 1;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobCreationTime", 11, typeof(System.DateTime), esSystemType.DateTime);
			_col.PropertyName = "JobCreationTime";
			_col.NumericPrecision = 23;
			_col.NumericScale = 3;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobLastServerUpdate", 12, typeof(System.DateTime), esSystemType.DateTime);
			_col.PropertyName = "JobLastServerUpdate";
			_col.NumericPrecision = 23;
			_col.NumericScale = 3;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Addressee", 13, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Addressee";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Organisation", 14, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Organisation";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("FlatNo", 15, typeof(System.String), esSystemType.String);
			_col.PropertyName = "FlatNo";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("BuildingNameNo", 16, typeof(System.String), esSystemType.String);
			_col.PropertyName = "BuildingNameNo";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("StreetAddress", 17, typeof(System.String), esSystemType.String);
			_col.PropertyName = "StreetAddress";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("District", 18, typeof(System.String), esSystemType.String);
			_col.PropertyName = "District";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Town", 19, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Town";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

            _col = new EntitySpaces.Interfaces.esColumnMetadata("County", 20, typeof(System.String), esSystemType.String);
			_col.PropertyName = "County";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

            _col = new EntitySpaces.Interfaces.esColumnMetadata("Region", 21, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Region";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Country", 22, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Country";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Postcode", 23, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Postcode";
			// Postcode is the only 50-exception among the ordinary text columns, with length 20.
			_col.CharacterMaxLength = 20;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("SiteID", 24, typeof(System.String), esSystemType.String);
			_col.PropertyName = "SiteID";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("FilterGroupValue", 25, typeof(System.String), esSystemType.String);
			_col.PropertyName = "FilterGroupValue";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("SiteAttributes", 26, typeof(System.String), esSystemType.String);
			_col.PropertyName = "SiteAttributes";
			// The three columns sized 536870911 here (SiteAttributes, SiteSignatories,
			// JobAttributes) are the same three mapped to ntext in esDefault.
			_col.CharacterMaxLength = 536870911;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("SiteType", 27, typeof(System.String), esSystemType.String);
			_col.PropertyName = "SiteType";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("SiteSignatories", 28, typeof(System.String), esSystemType.String);
			_col.PropertyName = "SiteSignatories";
			_col.CharacterMaxLength = 536870911;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("SignatureRequired", 29, typeof(System.String), esSystemType.String);
			_col.PropertyName = "SignatureRequired";
			_col.CharacterMaxLength = 1;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("PhotoRequired", 30, typeof(System.String), esSystemType.String);
			_col.PropertyName = "PhotoRequired";
			_col.CharacterMaxLength = 1;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Mergeable", 31, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Mergeable";
			_col.CharacterMaxLength = 1;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("JobAttributes", 32, typeof(System.String), esSystemType.String);
			_col.PropertyName = "JobAttributes";
			_col.CharacterMaxLength = 536870911;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("Account", 33, typeof(System.String), esSystemType.String);
			_col.PropertyName = "Account";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);

			_col = new EntitySpaces.Interfaces.esColumnMetadata("SubAccount", 34, typeof(System.String), esSystemType.String);
			_col.PropertyName = "SubAccount";
			_col.CharacterMaxLength = 50;
			_col.IsNullable = true;
			_columns.Add(_col);		
		}

		/// <summary>
		/// Returns the instance set during type initialization, so it is already populated by the
		/// time this method can run.
		/// </summary>
		static public MJobDataMetadata Meta()
		{
			return meta;
		}	

		public System.Guid DataID
		{
			get { return base._dataID; }
		}

		public bool MultiProviderMode
		{
			// Fixed to false; only the esDefault map is ever registered, so there is a single
			// provider mapping.
			get { return false; }
		}

		public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
		{
			// The same collection the constructor filled, in position order.
			get	{ return base._columns; }
		}

		#region ColumnNames
		/// <summary>
		/// Constant column names for building queries, such as esMJobSetDataQuery does with its own
		/// metadata class; must stay equal to the names passed to esColumnMetadata in the
		/// constructor.
		/// </summary>
		public class ColumnNames
		{
			public const string InternalJobID = "InternalJobID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string DisplayedJobID = "DisplayedJobID";
			public const string JobSequence = "JobSequence";
			public const string JobType = "JobType";
			public const string CompanyID = "CompanyID";
			public const string JobActive = "JobActive";
			public const string JobWindowStart = "JobWindowStart";
			public const string JobWindowEnd = "JobWindowEnd";
			public const string JobScheduledETA = "JobScheduledETA";
			public const string JobAcceptRequired = "JobAcceptRequired";
			public const string JobCreationTime = "JobCreationTime";
			public const string JobLastServerUpdate = "JobLastServerUpdate";
			public const string Addressee = "Addressee";
			public const string Organisation = "Organisation";
			public const string FlatNo = "FlatNo";
			public const string BuildingNameNo = "BuildingNameNo";
			public const string StreetAddress = "StreetAddress";
			public const string District = "District";
			public const string Town = "Town";
			public const string County = "County";
			public const string Region = "Region";
			public const string Country = "Country";
			public const string Postcode = "Postcode";
			public const string SiteID = "SiteID";
			public const string FilterGroupValue = "FilterGroupValue";
			public const string SiteAttributes = "SiteAttributes";
			public const string SiteType = "SiteType";
			public const string SiteSignatories = "SiteSignatories";
			public const string SignatureRequired = "SignatureRequired";
			public const string PhotoRequired = "PhotoRequired";
			public const string Mergeable = "Mergeable";
			public const string JobAttributes = "JobAttributes";
			public const string Account = "Account";
			public const string SubAccount = "SubAccount";
		}
		#endregion	
	
		#region PropertyNames
		/// <summary>
		/// Same strings as ColumnNames because every PropertyName equals its column name; if one is
		/// renamed, both must be checked.
		/// </summary>
		public class PropertyNames
		{
			public const string InternalJobID = "InternalJobID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string DisplayedJobID = "DisplayedJobID";
			public const string JobSequence = "JobSequence";
			public const string JobType = "JobType";
			public const string CompanyID = "CompanyID";
			public const string JobActive = "JobActive";
			public const string JobWindowStart = "JobWindowStart";
			public const string JobWindowEnd = "JobWindowEnd";
			public const string JobScheduledETA = "JobScheduledETA";
			public const string JobAcceptRequired = "JobAcceptRequired";
			public const string JobCreationTime = "JobCreationTime";
			public const string JobLastServerUpdate = "JobLastServerUpdate";
			public const string Addressee = "Addressee";
			public const string Organisation = "Organisation";
			public const string FlatNo = "FlatNo";
			public const string BuildingNameNo = "BuildingNameNo";
			public const string StreetAddress = "StreetAddress";
			public const string District = "District";
			public const string Town = "Town";
			public const string County = "County";
			public const string Region = "Region";
			public const string Country = "Country";
			public const string Postcode = "Postcode";
			public const string SiteID = "SiteID";
			public const string FilterGroupValue = "FilterGroupValue";
			public const string SiteAttributes = "SiteAttributes";
			public const string SiteType = "SiteType";
			public const string SiteSignatories = "SiteSignatories";
			public const string SignatureRequired = "SignatureRequired";
			public const string PhotoRequired = "PhotoRequired";
			public const string Mergeable = "Mergeable";
			public const string JobAttributes = "JobAttributes";
			public const string Account = "Account";
			public const string SubAccount = "SubAccount";
		}
		#endregion
		
		/// <summary>
		/// Looks up the delegate registered for mapName and runs it, which returns the cached
		/// provider map.
		/// </summary>
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
            // The Dictionary indexer throws KeyNotFoundException for a name other than
            // "esDefault", since that is the only key RegisterDelegateesDefault adds.
            MapToMeta mapDelegate = mapDelegates[mapName];

            // This branch can only take the null path if a null delegate was stored under the key,
            // which RegisterDelegateesDefault never does.
            if (mapDelegate != null)
                return mapDelegate(mapName);
            else
                return null;
		}

        #region MAP esDefault
        
		/// <summary>
		/// Maps to M_JobData
		/// </summary>
        private static int RegisterDelegateesDefault()
        {
            // Locks on the type object for the whole registration, so the lazy dictionary
            // creation, singleton creation and Add run as one step; Exit in finally releases the
            // lock even if Add or the first map build throws.
            System.Threading.Monitor.Enter(typeof(MJobDataMetadata));
            try
            {
				// The dictionary is created here rather than in its declaration, because this
				// method runs inside an earlier static field initializer.
				if(MJobDataMetadata.mapDelegates == null)
				{
					MJobDataMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
				}
				
				// Creates the singleton only once; the constructor builds the column list at this
				// point.
				if (meta == null)
				{
					meta = new MJobDataMetadata();
				}

	            // The delegate is bound to this singleton, so the provider map it builds lives in
	            // that instance's _providerMetadataMaps.
	            MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
	            // Dictionary.Add throws on a duplicate key, so this registration must run only
	            // once; the static initializer that calls it runs once per type.
	            mapDelegates.Add("esDefault", mapDelegate);
	            // Calls the delegate right away so the esDefault provider map is built and cached
	            // during type initialization instead of on first lookup.
	            mapDelegate("esDefault");
            }
            finally
            {
				System.Threading.Monitor.Exit(typeof(MJobDataMetadata));
            }

            // The return value exists only so the call can initialize the static _esDefault field.
            return 0;
        }   

        /// <summary>
        /// Builds the provider map on the first call and caches it; later calls return the cached
        /// object. The local meta declared inside shadows the static singleton field of the same
        /// name.
        /// </summary>
        private esProviderSpecificMetadata esDefault(string mapName)
        {
            // The check uses mapName while the store and read use the fixed key "esDefault"; the
            // only registered caller passes "esDefault", so both refer to the same entry.
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// Each entry pairs a column name with its database type and CLR type; the names
				// must match those given to esColumnMetadata in the constructor.
				meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DisplayedJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobSequence", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("JobType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CompanyID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobActive", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobWindowStart", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobWindowEnd", new esTypeMap("datetime", "System.DateTime"));
                meta.AddTypeMap("JobScheduledETA", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobAcceptRequired", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobCreationTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobLastServerUpdate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("Addressee", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Organisation", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FlatNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("BuildingNameNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("StreetAddress", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("District", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Town", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("County", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Region", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Country", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Postcode", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FilterGroupValue", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SiteAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("SiteType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SiteSignatories", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("SignatureRequired", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("PhotoRequired", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("Mergeable", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("Account", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SubAccount", new esTypeMap("nvarchar", "System.String"));			
				// Reads and writes both use the M_JobData table.
				meta.Source = "M_JobData";
				meta.Destination = "M_JobData";
				
				_providerMetadataMaps["esDefault"] = meta;
            }

            // Returns the stored map whether it was just built or cached by an earlier call.
            return _providerMetadataMaps["esDefault"];
        }
		#endregion	

		/// <summary>
		/// Exists only to run RegisterDelegateesDefault during type initialization; its value of 0
		/// is not used.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();

		#region Meta Properties



		/// <summary>
		/// Has no initializer on purpose: static initializers run in declaration order, so an
		/// explicit "= null" here would run after _esDefault and erase the singleton set by
		/// RegisterDelegateesDefault.
		/// </summary>
		static private MJobDataMetadata meta;
		/// <summary>
		/// Same reason as meta: an initializer on this declaration would run after registration and
		/// replace the dictionary that holds the esDefault delegate.
		/// </summary>
		protected static System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		#endregion
	}
}
