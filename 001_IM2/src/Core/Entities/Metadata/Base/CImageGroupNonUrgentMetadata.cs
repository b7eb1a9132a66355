/*
 * Column and provider metadata for the C_ImageGroupNonUrgent table, which has the same five
 * columns as C_ImageGroup: an ID Guid primary key, CreateDate, one-character Type and SyncNow, and
 * GroupAttributes text. Initializing _esDefault runs RegisterDelegateesDefault under a lock on the
 * type. That call creates the singleton and the delegate dictionary and invokes the esDefault
 * delegate once to cache the provider map. Meta() then returns the singleton, which
 * esCImageGroupNonUrgentQuery uses as its Meta.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CImageGroupNonUrgentMetadata : esMetadata, IMetadata
	{
		private static CImageGroupNonUrgentMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;

		#region Protected Constructors

		protected CImageGroupNonUrgentMetadata()
		{
			//---------------------
			// For the Data Source
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;
			
			// The ordinals passed below, 0 to 4, follow the order of the Add calls. ID is the only
			// primary key column and is not marked nullable.
			c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = CImageGroupNonUrgentMetadata.ColumnNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);				
			
			c = new esColumnMetadata("CreateDate", 1, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = CImageGroupNonUrgentMetadata.ColumnNames.CreateDate;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			_columns.Add(c);				
			
			c = new esColumnMetadata("Type", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = CImageGroupNonUrgentMetadata.ColumnNames.Type;
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);				
			
			c = new esColumnMetadata("SyncNow", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = CImageGroupNonUrgentMetadata.ColumnNames.SyncNow;
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
			_columns.Add(c);				
			
			c = new esColumnMetadata("GroupAttributes", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = CImageGroupNonUrgentMetadata.ColumnNames.GroupAttributes;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);				
	


	}
		#endregion
		
		static public CImageGroupNonUrgentMetadata Meta()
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
			 public const string CreateDate = "CreateDate";
			 public const string Type = "Type";
			 public const string SyncNow = "SyncNow";
			 public const string GroupAttributes = "GroupAttributes";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string Id = "Id";
			 public const string CreateDate = "CreateDate";
			 public const string Type = "Type";
			 public const string SyncNow = "SyncNow";
			 public const string GroupAttributes = "GroupAttributes";
		}
		#endregion	
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Any name other than "esDefault" throws KeyNotFoundException here rather than
			// returning null.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Runs under a lock on the Type object, which serializes registration with any other code
		/// that locks the same type.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CImageGroupNonUrgentMetadata))
			{		
                if(CImageGroupNonUrgentMetadata.mapDelegates == null)
                {
					CImageGroupNonUrgentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
				
				if (CImageGroupNonUrgentMetadata.meta == null)
				{
					CImageGroupNonUrgentMetadata.meta = new CImageGroupNonUrgentMetadata();
				}

				// meta is non-null here because of the check just above, so its instance method
				// can be bound.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the delegate at once fills _providerMetadataMaps, so later lookups
				// return the cached map.
				mapMethod("esDefault");
			}
			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Repeat calls skip this block and return the map object already cached.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				
				// Keys are property names from PropertyNames, each paired with its SQL Server type
				// and CLR type; for example, "Type" maps to nchar and System.String.
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));				
				meta.AddTypeMap("CreateDate", new esTypeMap("datetime", "System.DateTime"));				
				meta.AddTypeMap("Type", new esTypeMap("nchar", "System.String"));				
				meta.AddTypeMap("SyncNow", new esTypeMap("nchar", "System.String"));				
				meta.AddTypeMap("GroupAttributes", new esTypeMap("ntext", "System.String"));				
				meta.Source = "C_ImageGroupNonUrgent";
				meta.Destination = "C_ImageGroupNonUrgent";
		
				this._providerMetadataMaps["esDefault"] = meta;
			}
			
			return this._providerMetadataMaps["esDefault"];
		}

		#endregion
		
		/// <summary>
		/// Assigning this field is what runs RegisterDelegateesDefault during type initialization,
		/// before Meta() can read meta.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
	}
}
