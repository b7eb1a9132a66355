/*
 * Describes the five columns of the V_AvailableJobSet view for EntitySpaces and exposes them
 * through one shared instance. The static field initializer at the end calls
 * RegisterDelegateesDefault during type initialization. That call creates the singleton, whose
 * constructor fills the column collection. It then registers the esDefault map and runs it at
 * once, which caches the SQL type names and the source view. Meta() hands out that instance, and
 * GetProviderMetadata looks up maps by name in the same shared delegate dictionary.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;

using EntitySpaces.Interfaces.Performance;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class VAvailableJobSetMetadata : esMetadata, IMetadata
	{
		#region Private Loader Stuff
				
		// This is a singleton class
		private static VAvailableJobSetMetadata meta;
	
		// This is the default mapping delegate that is used to laod the metadata
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		/// <summary>
		/// Ordinals 0 to 4 follow the order in which columns are added. InternalJobSetID is the
		/// only primary-key column, and it is the key that the collection's FindByPrimaryKey
		/// searches. JobSetDuration and OperatingSiteID leave IsNullable unset, unlike JobSetDate
		/// and ScheduledUser.
		/// </summary>
		protected VAvailableJobSetMetadata()
		{			
			_columns = new esColumnMetadataCollection();

			esColumnMetadata m = null;

			m = new esColumnMetadata("InternalJobSetID", 0, typeof(System.String), esSystemType.String);
			m.PropertyName = "InternalJobSetID";
			m.IsInPrimaryKey = true;
			m.CharacterMaxLength = 50;
			_columns.Add(m);


			m = new esColumnMetadata("JobSetDate", 1, typeof(System.DateTime), esSystemType.DateTime);
			m.PropertyName = "JobSetDate";
			// Precision 23 and scale 3 are the SQL Server figures for a datetime value with three
			// fractional-second digits.
			m.NumericPrecision = 23;
			m.NumericScale = 3;
			m.IsNullable = true;
			_columns.Add(m);


			m = new esColumnMetadata("JobSetDuration", 2, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "JobSetDuration";
			m.NumericPrecision = 10;
			_columns.Add(m);


			m = new esColumnMetadata("ScheduledUser", 3, typeof(System.String), esSystemType.String);
			m.PropertyName = "ScheduledUser";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			_columns.Add(m);


			m = new esColumnMetadata("OperatingSiteID", 4, typeof(System.String), esSystemType.String);
			m.PropertyName = "OperatingSiteID";
			m.CharacterMaxLength = 50;
			_columns.Add(m);
	
		}

		#endregion

		/// <summary>
		/// Reading the static field triggers type initialization first, so the singleton built by
		/// RegisterDelegateesDefault is in place before it is returned.
		/// </summary>
		static public VAvailableJobSetMetadata Meta()
		{
			return meta;
		}	
		

		public Guid DataID
		{
			get { return base._dataID; }
		}

        public bool MultiProviderMode
        {
            get { return false; }
        }

		public esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}


		#region Properties	
			
		public class PropertyNames
		{ 
			public const string InternalJobSetID = "InternalJobSetID";
			public const string JobSetDate = "JobSetDate";
			public const string JobSetDuration = "JobSetDuration";
			public const string ScheduledUser = "ScheduledUser";
			public const string OperatingSiteID = "OperatingSiteID";
		}
		#endregion
		
		#region ColumnNames
		public class ColumnNames
		{ 
			public const string InternalJobSetID = "InternalJobSetID";
			public const string JobSetDate = "JobSetDate";
			public const string JobSetDuration = "JobSetDuration";
			public const string ScheduledUser = "ScheduledUser";
			public const string OperatingSiteID = "OperatingSiteID";
		}
		#endregion


		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered, so the null branch is reached only if a null delegate was stored under
			// that name; esDefault is the one name registered here.
			esMetadata.MapToMeta mapMethod = mapDelegates[mapName];
			
            if (mapMethod != null)
			    return mapMethod(mapName);
            else
                return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Maps to V_AvailableJobSet
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
            // This is only executed once per the life of the application
            lock (typeof(VAvailableJobSetMetadata))
            {
                if (VAvailableJobSetMetadata.mapDelegates == null)
                {
                    VAvailableJobSetMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
                if (VAvailableJobSetMetadata.meta == null)
                {
                    VAvailableJobSetMetadata.meta = new VAvailableJobSetMetadata();
                }
				
				// The delegate is bound to the singleton, so later GetProviderMetadata calls fill
				// and read that instance's map cache. Calling it right away builds the esDefault
				// map during type initialization, and a second Add under the same key would throw.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
            }
			return 0;
		}		
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Inside this block the local meta shadows the static singleton field; it is the
			// provider map being built, and it is cached under esDefault so later calls return the
			// same object.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("JobSetDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("JobSetDuration", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ScheduledUser", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));			
				
	
				meta.Source = "V_AvailableJobSet";
				meta.Destination = "V_AvailableJobSet";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}
			
			return this._providerMetadataMaps["esDefault"];
		}
		
		#endregion

        static private int _esDefault = RegisterDelegateesDefault();
	}
}
