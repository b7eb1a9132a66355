/*
 * Describes the S_JobType table to EntitySpaces: its four string columns with their ordinals, key,
 * lengths and nullability, and the SQL type map for the default provider. The static field
 * _esDefault runs RegisterDelegateesDefault during type initialization. That call creates the
 * single metadata instance returned by Meta(), registers the esDefault map builder and invokes it
 * once, so the map is cached before first use. GetProviderMetadata then looks builders up by map
 * name.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SJobTypeMetadata : EntitySpaces.Core.esMetadata, IMetadata
	{
		private static SJobTypeMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Ordinals 0 to 3 follow the order in which columns are added. JobTypeID is the primary
		/// key and the only column not marked nullable, and JobTypeCategory holds one character.
		/// </summary>
		protected SJobTypeMetadata()
		{
			_columns = new esColumnMetadataCollection();
            esColumnMetadata col;

			col = new esColumnMetadata(SJobTypeMetadata.ColumnNames.JobTypeID, 0, typeof(System.String), esSystemType.String);
		    col.PropertyName = SJobTypeMetadata.PropertyNames.JobTypeID;
			col.IsInPrimaryKey = true;
			col.CharacterMaxLength = 50;
			_columns.Add(col);
				
			col = new esColumnMetadata(SJobTypeMetadata.ColumnNames.JobTypeCategory, 1, typeof(System.String), esSystemType.String);
		    col.PropertyName = SJobTypeMetadata.PropertyNames.JobTypeCategory;
			col.CharacterMaxLength = 1;
			col.IsNullable = true;
			_columns.Add(col);
				
			col = new esColumnMetadata(SJobTypeMetadata.ColumnNames.ClassName, 2, typeof(System.String), esSystemType.String);
		    col.PropertyName = SJobTypeMetadata.PropertyNames.ClassName;
			col.CharacterMaxLength = 50;
			col.IsNullable = true;
			_columns.Add(col);
				
			col = new esColumnMetadata(SJobTypeMetadata.ColumnNames.JobTypeAttributes, 3, typeof(System.String), esSystemType.String);
		    col.PropertyName = SJobTypeMetadata.PropertyNames.JobTypeAttributes;
			col.CharacterMaxLength = 536870911;
			col.IsNullable = true;
			_columns.Add(col);
		}

		public static SJobTypeMetadata Meta()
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
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered; only "esDefault" is registered here.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock(typeof(SJobTypeMetadata))
			{
                if (SJobTypeMetadata.mapDelegates == null)
                {
                    SJobTypeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
                if (SJobTypeMetadata.meta == null)
                {
                    SJobTypeMetadata.meta = new SJobTypeMetadata();
                }
                
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
			}

			return 0;
		}		

		private esProviderSpecificMetadata esDefault(string mapName)
		{
            // The map is built once and cached in _providerMetadataMaps, and later calls return
            // the cached map. Source and Destination both name S_JobType, so reads and writes use
            // the same table.
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
                meta.AddTypeMap("JobTypeID", new esTypeMap("nvarchar", "System.String"));	
                meta.AddTypeMap("JobTypeCategory", new esTypeMap("nchar", "System.String"));	
                meta.AddTypeMap("ClassName", new esTypeMap("nvarchar", "System.String"));	
                meta.AddTypeMap("JobTypeAttributes", new esTypeMap("ntext", "System.String"));	
				meta.Source = "S_JobType";
				meta.Destination = "S_JobType";
				
				this._providerMetadataMaps["esDefault"] = meta;
            }

            return this._providerMetadataMaps["esDefault"];
		}
	
		/// <summary>
		/// This is declared after meta and mapDelegates, which have no initializers, so
		/// registration runs with both still null and the values it sets are not reset.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		/// <summary>
		/// The names here match PropertyNames one for one. The constructor takes column names from
		/// this class and property names from the other.
		/// </summary>
		public class ColumnNames
		{
            public const string JobTypeID = "JobTypeID";
            public const string JobTypeCategory = "JobTypeCategory";
            public const string ClassName = "ClassName";
            public const string JobTypeAttributes = "JobTypeAttributes";
        }
        
        public class PropertyNames
        {
            public const string JobTypeID = "JobTypeID";
            public const string JobTypeCategory = "JobTypeCategory";
            public const string ClassName = "ClassName";
            public const string JobTypeAttributes = "JobTypeAttributes";
        }
	}
}
