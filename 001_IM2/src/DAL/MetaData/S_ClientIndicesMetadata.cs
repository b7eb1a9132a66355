/*
 * Describes the S_ClientIndices table: a Guid key column and three string columns, plus a default
 * provider map that ties each property to a database type. A static field initialiser creates the
 * singleton, registers the esDefault map builder and runs it once. After that, Meta() and
 * GetProviderMetadata serve the cached metadata.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class SClientIndicesMetadata : esMetadata, IMetadata
	{
	
		#region Singleton
		static SClientIndicesMetadata meta;
		
		protected static Dictionary<string, MapToMeta> mapDelegates;
		
		protected SClientIndicesMetadata()
		{
			this._columns = new esColumnMetadataCollection();

			esColumnMetadata col;

			// The column is named ID but exposed as property Id. ColumnNames keeps the first
			// spelling and PropertyNames the second, and the type map below is keyed by Id.
			col = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			col.PropertyName = "Id";
			col.IsInPrimaryKey = true;
			this._columns.Add(col);

			col = new esColumnMetadata("TableName", 1, typeof(string), esSystemType.String);
			col.PropertyName = "TableName";
			col.CharacterMaxLength = 50;
			this._columns.Add(col);

			col = new esColumnMetadata("IndexOptions", 2, typeof(string), esSystemType.String);
			col.PropertyName = "IndexOptions";
			// No column in this table sets IsNullable.
			col.CharacterMaxLength = 1000;
			this._columns.Add(col);

			// Created is stored as a one-character string, mapped to nchar below, not as a date.
			col = new esColumnMetadata("Created", 3, typeof(string), esSystemType.String);
			col.PropertyName = "Created";
			col.CharacterMaxLength = 1;
			this._columns.Add(col);

		}
		#endregion
	
		static public SClientIndicesMetadata Meta()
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

		#region ColumnNames
		public class ColumnNames
		{ 
            public const string Id = "ID";
            public const string TableName = "TableName";
            public const string IndexOptions = "IndexOptions";
            public const string Created = "Created";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
            public const string Id = "Id";
            public const string TableName = "TableName";
            public const string IndexOptions = "IndexOptions";
            public const string Created = "Created";
		}
		#endregion		
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// An unregistered map name throws from the dictionary indexer before the null check
			// runs.
			MapToMeta mapDelegate = mapDelegates[mapName];
			
			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		
		#region MAP esDefault
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(SClientIndicesMetadata))
			{
                if (SClientIndicesMetadata.mapDelegates == null)
                {
                    SClientIndicesMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (SClientIndicesMetadata.meta == null)
				{
					SClientIndicesMetadata.meta = new SClientIndicesMetadata();
				}				
			
				// Runs under a lock on the type object; a second registration would throw from
				// Dictionary.Add because esDefault is already present.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);					
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{	
			// Checks for mapName but stores under esDefault, so a caller passing esDefault gets a
			// map built once and then reused.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata  meta = new esProviderSpecificMetadata ();
				
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("TableName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("IndexOptions", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Created", new esTypeMap("nchar", "System.String"));			
				
				
				meta.Source = "S_ClientIndices";
				meta.Destination = "S_ClientIndices";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		


        #endregion	
		
		/// <summary>
		/// Assigning this static field triggers the registration during type initialisation; the 0
		/// it holds is not read here.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
