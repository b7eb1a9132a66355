/*
 * Describes the C_InventoryData table for EntitySpaces: eleven columns with their ordinals, types,
 * nullability and key, plus one provider map that pairs each property with a database type and
 * names the table. A single shared instance is built by the initializer of _esDefault, which runs
 * RegisterDelegateesDefault before Meta() can read the meta field. That call also registers and
 * runs the esDefault builder, so the provider map is cached up front and GetProviderMetadata later
 * finds it by name in mapDelegates. ColumnNames and PropertyNames differ only for the key column:
 * ID versus Id.
 */
namespace BraneRio
{
	using System;
    using System.Collections.Generic;
    using EntitySpaces.DynamicQuery;
    using EntitySpaces.Interfaces;
    using EntitySpaces.Core;

	public class CInventoryDataMetadata : esMetadata, IMetadata
	{
        /// <summary>
        /// Protected, so the one instance comes from RegisterDelegateesDefault. Ordinals run 0 to
        /// 10 in the order the columns are added. ID is the sole primary key, and ID,
        /// InternalJobSetID and EventID are the only columns not marked nullable.
        /// </summary>
        protected CInventoryDataMetadata()
        {
            _columns = new esColumnMetadataCollection();
            esColumnMetadata c;	
            			
			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "Id";			
			c.IsInPrimaryKey = true;			
			_columns.Add(c);
				
			c = new esColumnMetadata("CTaskDataID", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "CTaskDataID";		    
		    c.IsNullable = true;
		    	
			_columns.Add(c);
				
			c = new esColumnMetadata("InternalJobSetID", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "InternalJobSetID";		    
		    c.CharacterMaxLength = 50;		
			_columns.Add(c);
				
			c = new esColumnMetadata("RecordCreateTime", 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "RecordCreateTime";		    
		    // Precision 23 and scale 3 describe a datetime with three fractional-second digits;
		    // InventoryTime uses the same values.
		    c.NumericPrecision = 23;
		    c.NumericScale = 3;
		    c.IsNullable = true;
		    		
			_columns.Add(c);
				
			c = new esColumnMetadata("PrimaryUser", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "PrimaryUser";		    
		    c.CharacterMaxLength = 50;		
		    c.IsNullable = true;
		    		
			_columns.Add(c);
				
			c = new esColumnMetadata("InventoryGPS", 5, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "InventoryGPS";		    
		    c.IsNullable = true;
		    	
			_columns.Add(c);
				
			c = new esColumnMetadata("InventoryTime", 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "InventoryTime";		    
		    c.NumericPrecision = 23;
		    c.NumericScale = 3;
		    c.IsNullable = true;
		    		
			_columns.Add(c);
				
			c = new esColumnMetadata("SignatureImageGroupID", 7, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "SignatureImageGroupID";		    
		    c.IsNullable = true;
		    	
			_columns.Add(c);
				
			c = new esColumnMetadata("PhotoImageGroupID", 8, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "PhotoImageGroupID";		    
		    c.IsNullable = true;
		    	
			_columns.Add(c);
				
			c = new esColumnMetadata("QuestionnaireID", 9, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "QuestionnaireID";		    
		    c.IsNullable = true;
		    	
			_columns.Add(c);
				
			c = new esColumnMetadata("EventID", 10, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "EventID";		
			_columns.Add(c);
				
		}
		
        /// <summary>
        /// Reading the static field guarantees the static initializers, and so
        /// RegisterDelegateesDefault, have already run, so this never sees an unbuilt instance.
        /// </summary>
        public static CInventoryDataMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID
		{
			get { return base._dataID; }
		}
        
		public bool MultiProviderMode
		{
			// Only the esDefault map is registered below.
			get { return false; }
		}
        
        public esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}

        /// <summary>
        /// Unknown names never reach the null branch, because the Dictionary indexer throws
        /// KeyNotFoundException for them; the null branch applies only to a stored null delegate.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapMethod = mapDelegates[mapName];

            if (mapMethod != null)
                return mapMethod(mapName);
            else
                return null;
        }

		/// <summary>
		/// Returns 0 only so it can initialize the _esDefault int. A second call would make
		/// Dictionary.Add throw ArgumentException for the duplicate esDefault key.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{          
            // This is only executed once per the life of the application
            lock (typeof(CInventoryDataMetadata))
            {                
                if (CInventoryDataMetadata.mapDelegates == null)
                {
                    CInventoryDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
                
                if (CInventoryDataMetadata.meta == null)
                {
                    CInventoryDataMetadata.meta = new CInventoryDataMetadata();
                }
                
                // The delegate is bound to the singleton, and invoking it at once builds and
                // caches the esDefault map before any query asks for it.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            
            return 0;		
		}
		
		/// <summary>
		/// On the first call with esDefault it builds the map and caches it in
		/// _providerMetadataMaps; later calls return that same object. Type maps are keyed by
		/// property name, so the key appears as Id, not ID.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();				
				
                
					meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				
                
					meta.AddTypeMap("CTaskDataID", new esTypeMap("uniqueidentifier", "System.Guid"));
				
                
					meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				
                
					meta.AddTypeMap("RecordCreateTime", new esTypeMap("datetime", "System.DateTime"));
				
                
					meta.AddTypeMap("PrimaryUser", new esTypeMap("nvarchar", "System.String"));
				
                
					meta.AddTypeMap("InventoryGPS", new esTypeMap("uniqueidentifier", "System.Guid"));
				
                
					meta.AddTypeMap("InventoryTime", new esTypeMap("datetime", "System.DateTime"));
				
                
					meta.AddTypeMap("SignatureImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				
                
					meta.AddTypeMap("PhotoImageGroupID", new esTypeMap("uniqueidentifier", "System.Guid"));
				
                
					meta.AddTypeMap("QuestionnaireID", new esTypeMap("uniqueidentifier", "System.Guid"));
				
                
					meta.AddTypeMap("EventID", new esTypeMap("uniqueidentifier", "System.Guid"));
				
											
				
				// Reads and writes both target the C_InventoryData table.
				meta.Source = "C_InventoryData";
				meta.Destination = "C_InventoryData";
				
								
				this._providerMetadataMaps["esDefault"] = meta;
			}
			
			return this._providerMetadataMaps["esDefault"];
		}

		#region StringColumnNames
        /// <summary>
        /// Database column names; esCInventoryDataQuery builds its query items from these.
        /// </summary>
        public class ColumnNames
        {
            public const string Id = "ID";
            public const string CTaskDataID = "CTaskDataID";
            public const string InternalJobSetID = "InternalJobSetID";
            public const string RecordCreateTime = "RecordCreateTime";
            public const string PrimaryUser = "PrimaryUser";
            public const string InventoryGPS = "InventoryGPS";
            public const string InventoryTime = "InventoryTime";
            public const string SignatureImageGroupID = "SignatureImageGroupID";
            public const string PhotoImageGroupID = "PhotoImageGroupID";
            public const string QuestionnaireID = "QuestionnaireID";
            public const string EventID = "EventID";
        }
		#endregion

		#region StringPropertyNames
		/// <summary>
		/// Entity property names, matching the PropertyName set on each column above.
		/// </summary>
		public class PropertyNames
		{
			public const string Id = "Id";
			public const string CTaskDataID = "CTaskDataID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string PrimaryUser = "PrimaryUser";
			public const string InventoryGPS = "InventoryGPS";
			public const string InventoryTime = "InventoryTime";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string QuestionnaireID = "QuestionnaireID";
			public const string EventID = "EventID";
		}
		#endregion	
	
		#region Static Meta Properties
        static private CInventoryDataMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Exists only for its initializer. It comes after meta and mapDelegates, which have no
		/// initializers, so nothing resets them once registration has filled them.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		#endregion
	}
}
