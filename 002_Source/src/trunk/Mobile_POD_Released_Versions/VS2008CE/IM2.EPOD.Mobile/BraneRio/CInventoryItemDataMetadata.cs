/*
 * Describes the columns, types and table of the C_InventoryItemData table for EntitySpaces. The
 * protected constructor builds the ordered column list once. A static initializer runs
 * RegisterDelegateesDefault, which creates the shared instance returned by Meta and registers and
 * runs the esDefault map builder. GetProviderMetadata later looks the map name up in mapDelegates
 * and calls the builder. The builder returns the type map and source/destination table cached in
 * _providerMetadataMaps. ColumnNames and PropertyNames pair each database column with its entity
 * property name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.SqlServerCe ;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CInventoryItemDataMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The single shared instance, created under the lock in RegisterDelegateesDefault and
		/// returned by Meta.
		/// </summary>
		private static CInventoryItemDataMetadata meta;
		/// <summary>
		/// Maps a provider map name to the delegate that builds its metadata; only "esDefault" is
		/// added, in RegisterDelegateesDefault.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

		/// <summary>
		/// Protected, so instances are created only inside this class. Columns are added in ordinal
		/// order 0 to 11, and each name and PropertyName matches the constants in ColumnNames and
		/// PropertyNames.
		/// </summary>
		protected CInventoryItemDataMetadata()
		{
			_columns = new esColumnMetadataCollection();
				esColumnMetadata c;

				// The only primary-key column; the database column is "ID" while the entity
				// property is "Id".
				c = new esColumnMetadata("ID", 0, typeof(System.Guid), esSystemType.Guid);
				c.PropertyName = "Id";
				c.IsInPrimaryKey = true;
				_columns.Add(c);

				c = new esColumnMetadata("CInventoryDataID", 1, typeof(System.Guid), esSystemType.Guid);
				c.PropertyName = "CInventoryDataID";
				_columns.Add(c);

				c = new esColumnMetadata("InternalItemID", 2, typeof(System.String), esSystemType.String);
				c.PropertyName = "InternalItemID";
				c.CharacterMaxLength = 50;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("InternalJobSetID", 3, typeof(System.String), esSystemType.String);
				c.PropertyName = "InternalJobSetID";
				c.CharacterMaxLength = 50;
				_columns.Add(c);

				c = new esColumnMetadata("RecordCreateTime", 4, typeof(System.DateTime), esSystemType.DateTime);
				c.PropertyName = "RecordCreateTime";
				c.NumericPrecision = 23;
				c.NumericScale = 3;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("DataEntryMechanism", 5, typeof(System.String), esSystemType.String);
				c.PropertyName = "DataEntryMechanism";
				c.CharacterMaxLength = 1;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("ItemAttributes", 6, typeof(System.String), esSystemType.String);
				c.PropertyName = "ItemAttributes";
				// This length goes with the ntext type map given to ItemAttributes in esDefault,
				// unlike the 50-character nvarchar text columns.
				c.CharacterMaxLength = 536870911;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("ItemID", 7, typeof(System.String), esSystemType.String);
				c.PropertyName = "ItemID";
				c.CharacterMaxLength = 50;
				_columns.Add(c);

				c = new esColumnMetadata("ItemIDMatchMode", 8, typeof(System.String), esSystemType.String);
				c.PropertyName = "ItemIDMatchMode";
				c.CharacterMaxLength = 1;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("DisplayedItemID", 9, typeof(System.String), esSystemType.String);
				c.PropertyName = "DisplayedItemID";
				c.CharacterMaxLength = 50;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("ExpectedQuantity", 10, typeof(System.Decimal), esSystemType.Decimal);
				c.PropertyName = "ExpectedQuantity";
				// Precision 12 with scale 3 allows at most 9 digits before the decimal point and 3
				// after, e.g. 123456789.123.
				c.NumericPrecision = 12;
				c.NumericScale = 3;
				c.IsNullable = true;
				_columns.Add(c);

				c = new esColumnMetadata("ItemType", 11, typeof(System.String), esSystemType.String);
				c.PropertyName = "ItemType";
				c.CharacterMaxLength = 50;
				c.IsNullable = true;
				_columns.Add(c);

		}
	
		static public CInventoryItemDataMetadata Meta()
		{
			return meta;
		}	
	
	
		public Guid DataID
		{
			get { return base._dataID; }
		}	
	
		/// <summary>
		/// Always false, so the single esDefault provider map is the one in use.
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
		public class ColumnNames
		{ 
			public const string Id = "ID";
			public const string CInventoryDataID = "CInventoryDataID";
			public const string InternalItemID = "InternalItemID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string DataEntryMechanism = "DataEntryMechanism";
			public const string ItemAttributes = "ItemAttributes";
			public const string ItemID = "ItemID";
			public const string ItemIDMatchMode = "ItemIDMatchMode";
			public const string DisplayedItemID = "DisplayedItemID";
			public const string ExpectedQuantity = "ExpectedQuantity";
			public const string ItemType = "ItemType";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			public const string Id = "Id";
			public const string CInventoryDataID = "CInventoryDataID";
			public const string InternalItemID = "InternalItemID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string RecordCreateTime = "RecordCreateTime";
			public const string DataEntryMechanism = "DataEntryMechanism";
			public const string ItemAttributes = "ItemAttributes";
			public const string ItemID = "ItemID";
			public const string ItemIDMatchMode = "ItemIDMatchMode";
			public const string DisplayedItemID = "DisplayedItemID";
			public const string ExpectedQuantity = "ExpectedQuantity";
			public const string ItemType = "ItemType";
		}
		#endregion	


		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The Dictionary indexer throws KeyNotFoundException for any name other than the
			// registered "esDefault"; the delegate builds the map or returns the cached one.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}


		#region MAP esDefault

		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CInventoryItemDataMetadata))
			{
				if(CInventoryItemDataMetadata.mapDelegates == null)
				{
					CInventoryItemDataMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (CInventoryItemDataMetadata.meta == null)
				{
					CInventoryItemDataMetadata.meta = new CInventoryItemDataMetadata();
				}

				// Binds the builder to the shared instance, registers it, and calls it once so the
				// provider map is built when the type initializes rather than on first lookup.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built once and cached under "esDefault", which is also the only
			// registered name, so later calls return the same object.
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Type maps are keyed by property name (Id, not ID) and pair the SQL Server CE
				// column type with its .NET type.
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CInventoryDataID", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("InternalItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("RecordCreateTime", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DataEntryMechanism", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemAttributes", new esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("ItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemIDMatchMode", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DisplayedItemID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ExpectedQuantity", new esTypeMap("numeric", "System.Decimal"));				
				meta.AddTypeMap("ItemType", new esTypeMap("nvarchar", "System.String"));				
			
				
				
				// Loads and saves both use the same table.
				meta.Source = "C_InventoryItemData";
				meta.Destination = "C_InventoryItemData";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		/// <summary>
		/// This static field initializer is what triggers registration when the type is
		/// initialized; the returned 0 is only stored.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
