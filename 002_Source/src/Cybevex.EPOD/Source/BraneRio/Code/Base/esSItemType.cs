/*
 * Describes the S_ItemType table to EntitySpaces. A single shared metadata object lists its three
 * string columns, with ItemTypeID as the primary key, and a provider map named "esDefault" pairs
 * each column with its database type. The static field initializer builds both the instance and
 * the map before Meta() can return anything. GetProviderMetadata later looks the map up by name
 * through the registered delegate.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using BraneRio;


namespace BraneRio
{
	public class SItemTypeMetadata : esMetadata, IMetadata
	{
		#region ColumnNames
		
		public class ColumnNames
		{
			public const string ItemTypeID = "ItemTypeID";
			/// <summary>
			/// Uom and UOM hold the same column name "UOM", so either spelling reaches the same
			/// column; the property itself is named Uom.
			/// </summary>
			public const string Uom = "UOM";
			public const string UOM = "UOM";
			public const string ItemTypeAttributes = "ItemTypeAttributes";
		}
		
		#endregion
		
		#region PropertyNames

		public class PropertyNames
		{
			public const string ItemTypeID = "ItemTypeID";
			public const string Uom = "Uom";
			public const string ItemTypeAttributes = "ItemTypeAttributes";
		}
		
		#endregion
		
		#region Singleton
		
		public static SItemTypeMetadata Meta()
		{
			return meta;
		}
		
		#endregion
		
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
		
		#region ProviderMetadataMaps

		/// <summary>
		/// Resolves a map name through the delegate table filled when the type loads. Only
		/// "esDefault" is registered, and a name that was never added makes the dictionary indexer
		/// throw before the null check is reached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		
		#endregion
		
		/// <summary>
		/// Runs once, from the static initializer of _esDefault, under a lock on the type. It
		/// creates the shared dictionary and instance if they are missing, registers esDefault, and
		/// calls it once so the map exists before first use.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(SItemTypeMetadata))
			{
				if (SItemTypeMetadata.mapDelegates == null)
				{
					SItemTypeMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (SItemTypeMetadata.meta == null)
				{
					SItemTypeMetadata.meta = new SItemTypeMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");				
			}
			return 0;
		}

		/// <summary>
		/// Builds the map on the first call and returns the cached copy afterwards; the result is
		/// stored under "esDefault" whatever name was passed.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();			
				meta.AddTypeMap("ItemTypeID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Uom", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemTypeAttributes", new esTypeMap("ntext", "System.String"));			
				meta.Source = "S_ItemType";
				meta.Destination = "S_ItemType";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}
			
			return this._providerMetadataMaps["esDefault"];
		}
		
		/// <summary>
		/// Static fields initialize in textual order, but mapDelegates and meta below have no
		/// initializer of their own, so the values set by this call are not overwritten.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		
		#region MapDelegates

		protected static Dictionary<string, MapToMeta> mapDelegates;		
		
		#endregion
		
		#region Internal MetaData Class

		static private SItemTypeMetadata meta;

		#endregion
		
		/// <summary>
		/// Ordinals 0 to 2 follow the column order; the 536870911 maximum length goes with the
		/// column mapped as ntext in esDefault.
		/// </summary>
		protected SItemTypeMetadata()
		{

			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// ================================================
			//  ItemTypeID
			c = new esColumnMetadata("ItemTypeID", 0, typeof(System.String), esSystemType.String);
			c.PropertyName = "ItemTypeID";
			c.IsInPrimaryKey = true;
			c.CharacterMaxLength = 50;
			_columns.Add(c);
		
			// ================================================
			//  Uom
			c = new esColumnMetadata("UOM", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "Uom";
			c.CharacterMaxLength = 50;
			_columns.Add(c);
		
			// ================================================
			//  ItemTypeAttributes
			c = new esColumnMetadata("ItemTypeAttributes", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "ItemTypeAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		
		}
	}
}
