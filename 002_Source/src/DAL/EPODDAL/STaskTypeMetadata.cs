/*
 * Describes the S_TaskType table to EntitySpaces: eight string columns with their ordinals, key,
 * lengths and nullability, plus the SQL type map for the default provider. Type initialization
 * runs RegisterDelegateesDefault through the _esDefault field. That call creates the single
 * instance that Meta() returns, registers the esDefault map builder and invokes it, so the map is
 * cached early. esSTaskTypeQuery reads its column definitions from here, and GetProviderMetadata
 * resolves builders by map name.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class STaskTypeMetadata : EntitySpaces.Core.esMetadata, IMetadata
	{
		private static STaskTypeMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Ordinals 0 to 7 follow the order in which columns are added. TaskTypeID is the primary
		/// key. TaskTypeCategory, ClassName and Direction are not marked nullable, while the two
		/// flag columns and the two attribute columns are.
		/// </summary>
		protected STaskTypeMetadata()
		{
			_columns = new esColumnMetadataCollection();
            esColumnMetadata col;

			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.TaskTypeID, 0, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.TaskTypeID;
			col.IsInPrimaryKey = true;
			col.CharacterMaxLength = 50;
			_columns.Add(col);
				
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.TaskTypeCategory, 1, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.TaskTypeCategory;
			col.CharacterMaxLength = 1;
			_columns.Add(col);
				
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.ClassName, 2, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.ClassName;
			col.CharacterMaxLength = 50;
			_columns.Add(col);
				
			// ImpliesJobStarted and AutoStartTaskOnArrival are one-character columns, matching
			// their nchar entries in the esDefault type map.
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.ImpliesJobStarted, 3, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.ImpliesJobStarted;
			col.CharacterMaxLength = 1;
			col.IsNullable = true;
			_columns.Add(col);
				
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.AutoStartTaskOnArrival, 4, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.AutoStartTaskOnArrival;
			col.CharacterMaxLength = 1;
			col.IsNullable = true;
			_columns.Add(col);
				
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.TaskTypeAttributes, 5, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.TaskTypeAttributes;
			col.CharacterMaxLength = 536870911;
			col.IsNullable = true;
			_columns.Add(col);
				
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.TaskLabelAttributes, 6, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.TaskLabelAttributes;
			col.CharacterMaxLength = 536870911;
			col.IsNullable = true;
			_columns.Add(col);
				
			// Direction allows up to 10 characters and maps to nvarchar.
			col = new esColumnMetadata(STaskTypeMetadata.ColumnNames.Direction, 7, typeof(System.String), esSystemType.String);
		    col.PropertyName = STaskTypeMetadata.PropertyNames.Direction;
			col.CharacterMaxLength = 10;
			_columns.Add(col);
		}

		/// <summary>
		/// Reading the meta field triggers type initialization first, so the instance created by
		/// RegisterDelegateesDefault is in place when this returns.
		/// </summary>
		public static STaskTypeMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Comes from the esMetadata base; this class never assigns it.
		/// </summary>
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
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for an unregistered name. For
			// "esDefault" it returns the cached map from esDefault.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock(typeof(STaskTypeMetadata))
			{
                if (STaskTypeMetadata.mapDelegates == null)
                {
                    STaskTypeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
                if (STaskTypeMetadata.meta == null)
                {
                    STaskTypeMetadata.meta = new STaskTypeMetadata();
                }
                
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                // Calling the builder here fills the cache during type initialization rather than
                // on the first provider lookup.
                mapMethod("esDefault");
			}

			return 0;
		}		

		private esProviderSpecificMetadata esDefault(string mapName)
		{
            // Builds the map once and caches it under "esDefault", returning it on every call.
            // Each column gets a SQL type and a .NET type: nchar for the one-character columns,
            // ntext for the attribute columns and nvarchar for the rest.
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
                meta.AddTypeMap("TaskTypeID", new esTypeMap("nvarchar", "System.String"));	
                meta.AddTypeMap("TaskTypeCategory", new esTypeMap("nchar", "System.String"));	
                meta.AddTypeMap("ClassName", new esTypeMap("nvarchar", "System.String"));	
                meta.AddTypeMap("ImpliesJobStarted", new esTypeMap("nchar", "System.String"));	
                meta.AddTypeMap("AutoStartTaskOnArrival", new esTypeMap("nchar", "System.String"));	
                meta.AddTypeMap("TaskTypeAttributes", new esTypeMap("ntext", "System.String"));	
                meta.AddTypeMap("TaskLabelAttributes", new esTypeMap("ntext", "System.String"));	
                meta.AddTypeMap("Direction", new esTypeMap("nvarchar", "System.String"));	
				meta.Source = "S_TaskType";
				meta.Destination = "S_TaskType";
				
				this._providerMetadataMaps["esDefault"] = meta;
            }

            return this._providerMetadataMaps["esDefault"];
		}
	
		/// <summary>
		/// This initializer is what runs registration; meta and mapDelegates have no initializers
		/// of their own, so the values it sets are kept.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		/// <summary>
		/// These constants match PropertyNames one for one. The constructor takes column names from
		/// this class and property names from the other.
		/// </summary>
		public class ColumnNames
		{
            public const string TaskTypeID = "TaskTypeID";
            public const string TaskTypeCategory = "TaskTypeCategory";
            public const string ClassName = "ClassName";
            public const string ImpliesJobStarted = "ImpliesJobStarted";
            public const string AutoStartTaskOnArrival = "AutoStartTaskOnArrival";
            public const string TaskTypeAttributes = "TaskTypeAttributes";
            public const string TaskLabelAttributes = "TaskLabelAttributes";
            public const string Direction = "Direction";
        }
        
        public class PropertyNames
        {
            public const string TaskTypeID = "TaskTypeID";
            public const string TaskTypeCategory = "TaskTypeCategory";
            public const string ClassName = "ClassName";
            public const string ImpliesJobStarted = "ImpliesJobStarted";
            public const string AutoStartTaskOnArrival = "AutoStartTaskOnArrival";
            public const string TaskTypeAttributes = "TaskTypeAttributes";
            public const string TaskLabelAttributes = "TaskLabelAttributes";
            public const string Direction = "Direction";
        }
	}
}
