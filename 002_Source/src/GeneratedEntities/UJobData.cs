/*
 * Describes the U_JobData table to EntitySpaces. The constructor builds one esColumnMetadata entry
 * per column: 21 in all, ordinals 0 to 20, with InternalJobID as the only primary key column. The
 * esDefault map adds each column's SQL Server and CLR types plus the source and destination table
 * name. The static field _esDefault creates a single shared instance during type initialization,
 * registers the esDefault map delegate and runs it once, so the provider metadata is cached before
 * any caller reaches Meta() or GetProviderMetadata. Callers then read column facts through Columns
 * and look up provider maps by name.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'U_JobData' table
	/// </summary>
	public class UJobDataMetadata : esMetadata, IMetadata
	{
		#region Shared Instance
		/// <summary>
		/// Shared instance handed out by Meta(); it stays null until RegisterDelegateesDefault runs
		/// as part of initializing _esDefault.
		/// </summary>
		private static UJobDataMetadata meta;
        /// <summary>
        /// Maps a map name to the delegate that builds that map's provider metadata; this class
        /// fills it only with the esDefault entry.
        /// </summary>
        protected static Dictionary<string, MapToMeta> mapDelegates;
		#endregion

        /// <summary>
        /// Protected, so instances come from the static registration. Columns are added in ordinal
        /// order, so the ordinal passed to each esColumnMetadata equals its position in _columns.
        /// </summary>
        protected UJobDataMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			// The key column: a string of at most 50 characters and the only one in this table
			// flagged IsInPrimaryKey.
			c = new esColumnMetadata("InternalJobID", 0, typeof(System.String), esSystemType.String );
			c.PropertyName = "InternalJobID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);


				
			// Neither this column nor InternalJobID sets IsNullable; every column after them does.
			c = new esColumnMetadata("InternalJobSetID", 1, typeof(System.String), esSystemType.String );
			c.PropertyName = "InternalJobSetID";
			c.CharacterMaxLength = 50;
			_columns.Add(c);


				
			c = new esColumnMetadata("CurrentCapturedRecordID", 2, typeof(System.Guid), esSystemType.Guid );
			c.PropertyName = "CurrentCapturedRecordID";
			c.IsNullable = true;
			_columns.Add(c);


				
			// Precision 23 and scale 3 go with the datetime type the esDefault map gives this
			// column; the same pair is repeated for each time column below.
			c = new esColumnMetadata("JobAcceptTime", 3, typeof(System.DateTime), esSystemType.DateTime );
			c.PropertyName = "JobAcceptTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);


				
			// The GPS columns are typed as Guid (uniqueidentifier in the esDefault map), not as
			// numbers; the same shape repeats for the started, completed, en-route and received
			// GPS columns.
			c = new esColumnMetadata("JobAcceptGPS", 4, typeof(System.Guid), esSystemType.Guid );
			c.PropertyName = "JobAcceptGPS";
			c.IsNullable = true;
			_columns.Add(c);


				
			// Single-character column with maximum length 1, mapped to nchar; JobStarted,
			// JobCompleted and Updated follow the same pattern.
			c = new esColumnMetadata("JobAcceptAnswer", 5, typeof(System.String), esSystemType.String );
			c.PropertyName = "JobAcceptAnswer";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobAcceptReason", 6, typeof(System.String), esSystemType.String );
			c.PropertyName = "JobAcceptReason";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobStarted", 7, typeof(System.String), esSystemType.String );
			c.PropertyName = "JobStarted";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobStartedTime", 8, typeof(System.DateTime), esSystemType.DateTime );
			c.PropertyName = "JobStartedTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobStartedGPS", 9, typeof(System.Guid), esSystemType.Guid );
			c.PropertyName = "JobStartedGPS";
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobCompleted", 10, typeof(System.String), esSystemType.String );
			c.PropertyName = "JobCompleted";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobCompletedTime", 11, typeof(System.DateTime), esSystemType.DateTime );
			c.PropertyName = "JobCompletedTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobCompletedGPS", 12, typeof(System.Guid), esSystemType.Guid );
			c.PropertyName = "JobCompletedGPS";
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("MergedIntoJobID", 13, typeof(System.String), esSystemType.String );
			c.PropertyName = "MergedIntoJobID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);


				
			// Precision 15 with scale 5 leaves 10 digits before the decimal point, so a value such
			// as 1234567890.12345 fits while 12345678901 does not.
			c = new esColumnMetadata("FinalJobSequence", 14, typeof(System.Decimal), esSystemType.Decimal );
			c.PropertyName = "FinalJobSequence";
			c.NumericPrecision = 15;
			c.NumericScale = 5;
			c.IsNullable = true;
			_columns.Add(c);


				
			// The very large CharacterMaxLength pairs with the ntext type given to this column in
			// the esDefault map.
			c = new esColumnMetadata("ResultSummary", 15, typeof(System.String), esSystemType.String );
			c.PropertyName = "ResultSummary";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobEnRouteTime", 16, typeof(System.DateTime), esSystemType.DateTime );
			c.PropertyName = "JobEnRouteTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobEnRouteGPS", 17, typeof(System.Guid), esSystemType.Guid );
			c.PropertyName = "JobEnRouteGPS";
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("Updated", 18, typeof(System.String), esSystemType.String );
			c.PropertyName = "Updated";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobReceivedTime", 19, typeof(System.DateTime), esSystemType.DateTime );
			c.PropertyName = "JobReceivedTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);


				
			c = new esColumnMetadata("JobReceivedGPS", 20, typeof(System.Guid), esSystemType.Guid );
			c.PropertyName = "JobReceivedGPS";
			c.IsNullable = true;
			_columns.Add(c);

		}
		
	    #region Shared Metadata instance
		/// <summary>
		/// Returns the instance built by RegisterDelegateesDefault. Reading the static field makes
		/// the static initializers, including _esDefault, run first, so callers receive the
		/// constructed instance.
		/// </summary>
		public static UJobDataMetadata Meta()
		{
			return meta;
		}
        #endregion

		/// <summary>
		/// Identifier held by the esMetadata base, exposed here for IMetadata.
		/// </summary>
		public Guid DataID
		{
            get { return base._dataID; }
		}

		/// <summary>
		/// Always false; this class registers only the esDefault map.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return false; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}

        #region ColumnNames
        /// <summary>
        /// Database column names, used by the entity and query classes as keys when reading,
        /// writing and filtering values; each equals its counterpart in PropertyNames.
        /// </summary>
        public class ColumnNames
        {
            public const string InternalJobID = "InternalJobID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
            public const string JobAcceptTime = "JobAcceptTime";
            public const string JobAcceptGPS = "JobAcceptGPS";
            public const string JobAcceptAnswer = "JobAcceptAnswer";
            public const string JobAcceptReason = "JobAcceptReason";
            public const string JobStarted = "JobStarted";
            public const string JobStartedTime = "JobStartedTime";
            public const string JobStartedGPS = "JobStartedGPS";
            public const string JobCompleted = "JobCompleted";
            public const string JobCompletedTime = "JobCompletedTime";
            public const string JobCompletedGPS = "JobCompletedGPS";
            public const string MergedIntoJobID = "MergedIntoJobID";
            public const string FinalJobSequence = "FinalJobSequence";
            public const string ResultSummary = "ResultSummary";
            public const string JobEnRouteTime = "JobEnRouteTime";
            public const string JobEnRouteGPS = "JobEnRouteGPS";
            public const string Updated = "Updated";
            public const string JobReceivedTime = "JobReceivedTime";
            public const string JobReceivedGPS = "JobReceivedGPS";
        }
        #endregion
		
        #region PropertyNames
        /// <summary>
        /// Property-side names, identical to ColumnNames; a rename in one must be mirrored in the
        /// other and in the constructor's PropertyName assignments.
        /// </summary>
        public class PropertyNames
        {
            public const string InternalJobID = "InternalJobID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
            public const string JobAcceptTime = "JobAcceptTime";
            public const string JobAcceptGPS = "JobAcceptGPS";
            public const string JobAcceptAnswer = "JobAcceptAnswer";
            public const string JobAcceptReason = "JobAcceptReason";
            public const string JobStarted = "JobStarted";
            public const string JobStartedTime = "JobStartedTime";
            public const string JobStartedGPS = "JobStartedGPS";
            public const string JobCompleted = "JobCompleted";
            public const string JobCompletedTime = "JobCompletedTime";
            public const string JobCompletedGPS = "JobCompletedGPS";
            public const string MergedIntoJobID = "MergedIntoJobID";
            public const string FinalJobSequence = "FinalJobSequence";
            public const string ResultSummary = "ResultSummary";
            public const string JobEnRouteTime = "JobEnRouteTime";
            public const string JobEnRouteGPS = "JobEnRouteGPS";
            public const string Updated = "Updated";
            public const string JobReceivedTime = "JobReceivedTime";
            public const string JobReceivedGPS = "JobReceivedGPS";
        }
        #endregion

        /// <summary>
        /// Looks the name up in mapDelegates and invokes the delegate to get the provider metadata.
        /// Only esDefault is registered, so any other name makes the Dictionary indexer throw
        /// KeyNotFoundException before the null check is reached.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapDelegate = mapDelegates[mapName];

            if (mapDelegate != null)
                return mapDelegate(mapName);
            else
                return null;
        }

        #region MAP esDefault
		
        /// <summary>
        /// Runs from the initializer of _esDefault. It creates the dictionary and the shared
        /// instance if absent, registers esDefault, and calls the delegate at once so the provider
        /// metadata is built and cached up front. The lock on the type object serializes this with
        /// any other code locking the same object. The returned 0 is stored in _esDefault and is
        /// not otherwise used here.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            lock (typeof(UJobDataMetadata))
            {
                if (UJobDataMetadata.mapDelegates == null)
                {
                    UJobDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (UJobDataMetadata.meta == null)
                {
                    UJobDataMetadata.meta = new UJobDataMetadata();
                }

                // Bound to the shared instance, so the cached map ends up in that instance's
                // _providerMetadataMaps.
                MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
                // Dictionary.Add throws if the key already exists, so this registration must
                // happen only once per type.
                UJobDataMetadata.mapDelegates.Add("esDefault", mapDelegate);
                mapDelegate("esDefault");
            }
            return 0;
        }
        /// <summary>
        /// Builds the type maps on the first call and stores them in _providerMetadataMaps under
        /// esDefault; later calls skip the build and return the cached object. The local named meta
        /// shadows the static field of the same name.
        /// </summary>
        private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Each entry pairs a column with its SQL Server type and CLR type; the column
				// names here match those in ColumnNames and in the constructor.
				meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CurrentCapturedRecordID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobAcceptTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobAcceptGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobAcceptAnswer", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobAcceptReason", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobStarted", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobStartedTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobStartedGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("JobCompleted", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobCompletedTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobCompletedGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("MergedIntoJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FinalJobSequence", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("ResultSummary", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("JobEnRouteTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobEnRouteGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Updated", new esTypeMap("nchar", "System.String"));
				meta.AddTypeMap("JobReceivedTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobReceivedGPS", new esTypeMap("uniqueidentifier", "System.Guid"));			
				
				
				
				// Source and Destination both name U_JobData, so reading and writing use the same
				// table name.
				meta.Source = "U_JobData";
                meta.Destination = "U_JobData";

                _providerMetadataMaps["esDefault"] = meta;
            }
            
            // Always read back from the map, so the first and every later call return the same
            // instance.
            return _providerMetadataMaps["esDefault"];		
        } 
        #endregion
        
        /// <summary>
        /// Its initializer triggers RegisterDelegateesDefault during type initialization. It is
        /// declared after meta and mapDelegates, which have no initializers and start null.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
	}
}
