/*
 * Describes the U_TaskData table to EntitySpaces with ordinals 0 to 3. InternalTaskID is a
 * 50-character key and InternalJobSetID is a non-nullable 50-character string.
 * CurrentCapturedRecordID is a nullable Guid and Updated is a nullable one-character flag. Static
 * initialization of _esDefault builds the single instance, registers the esDefault map delegate
 * and calls it once, so Meta() returns an instance whose provider map is already cached.
 * GetProviderMetadata resolves a map name through mapDelegates and returns that cached map, which
 * gives the SQL types and names U_TaskData as both source and destination.
 */
namespace BraneRio
{
	using System;
	using System.Collections.Generic;
	using System.Data.Common;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public class UTaskDataMetadata: esMetadata, IMetadata
	{
		#region Protected Constructor
			
		protected UTaskDataMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;	
		
			// Column and property names come from the nested const classes, so renaming a constant
			// changes both this metadata and the type map keys in esDefault.
			c = new esColumnMetadata(UTaskDataMetadata.ColumnNames.InternalTaskID, 0, typeof(System.String), esSystemType.String);			
			c.PropertyName = UTaskDataMetadata.PropertyNames.InternalTaskID;
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
		
			// Not marked nullable, unlike the two columns after it.
			c = new esColumnMetadata(UTaskDataMetadata.ColumnNames.InternalJobSetID, 1, typeof(System.String), esSystemType.String);			
			c.PropertyName = UTaskDataMetadata.PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
            
            c = new esColumnMetadata(UTaskDataMetadata.ColumnNames.CurrentCapturedRecordID, 2, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = UTaskDataMetadata.PropertyNames.CurrentCapturedRecordID;
			c.IsNullable = true;
			_columns.Add(c);
        
			c = new esColumnMetadata(UTaskDataMetadata.ColumnNames.Updated, 3, typeof(System.String), esSystemType.String);			
			c.PropertyName = UTaskDataMetadata.PropertyNames.Updated;
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);
	
		}
		#endregion
		
		static public UTaskDataMetadata Meta()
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

        #region Private Data Members
		private static UTaskDataMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Its initializer runs RegisterDelegateesDefault when the type is first used; meta and
		/// mapDelegates above have no initializers, so the values it sets are kept.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		#endregion

		#region ColumnNames
		public class ColumnNames
		{ 
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
			public const string Updated = "Updated";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{
			public const string InternalTaskID = "InternalTaskID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string CurrentCapturedRecordID = "CurrentCapturedRecordID";
			public const string Updated = "Updated";
		}
		#endregion	
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// An unregistered name throws KeyNotFoundException from the Dictionary indexer; a
			// registered delegate is invoked with the same name.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#pragma warning disable 169		
		private static int RegisterDelegateesDefault()
		{
			// Registration runs under a lock on the type object; adding esDefault a second time
			// would throw ArgumentException, and the static initializer runs this only once.
			lock (typeof(UTaskDataMetadata))
			{
				if(UTaskDataMetadata.mapDelegates == null)
				{
					UTaskDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(UTaskDataMetadata.meta == null)
				{
					UTaskDataMetadata.meta = new UTaskDataMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		#pragma warning restore 169		

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Built once; the result is stored under esDefault and returned on every later call.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap(UTaskDataMetadata.ColumnNames.InternalTaskID, new esTypeMap("nvarchar", "System.String"));
			
				meta.AddTypeMap(UTaskDataMetadata.ColumnNames.InternalJobSetID, new esTypeMap("nvarchar", "System.String"));
			
				meta.AddTypeMap(UTaskDataMetadata.ColumnNames.CurrentCapturedRecordID, new esTypeMap("uniqueidentifier", "System.Guid"));
			
				meta.AddTypeMap(UTaskDataMetadata.ColumnNames.Updated, new esTypeMap("nchar", "System.String"));

				meta.Source = "U_TaskData";
				meta.Destination = "U_TaskData";

				_providerMetadataMaps["esDefault"] = meta;
			}
			
			return _providerMetadataMaps["esDefault"];
		}
		
	}
}
