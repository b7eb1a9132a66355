/*
 * Maps the S_DeviceAppConfig table for EntitySpaces. A query class exposes one typed column item
 * per table column, and a collection loads and enumerates SDeviceAppConfig entities through a
 * query it creates lazily. A metadata class describes the columns and their database types. Query
 * items, column metadata and type maps all take their names from the ColumnNames constants. The
 * metadata is one static instance built during type initialization, and both the query and the
 * collection reach it through SDeviceAppConfigMetadata.Meta().
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region SDeviceAppConfigQuery

	/// <summary>
	/// Each property returns a new esQueryItem bound to this query, so two reads of the same
	/// property give distinct items. The item pairs a ColumnNames constant with the esSystemType
	/// that matches that column's type in the metadata.
	/// </summary>
	public abstract class esSDeviceAppConfigQuery : QueryBase
	{
		/// <summary>
		/// Returns the shared static metadata, so every query instance sees the same column
		/// definitions.
		/// </summary>
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return SDeviceAppConfigMetadata.Meta(); }
		}
		public esQueryItem AutoID
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.AutoID, esSystemType.Int32); }
		}

		public esQueryItem ConfigGroup
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.ConfigGroup, esSystemType.String); }
		}

		public esQueryItem ConfigKey
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.ConfigKey, esSystemType.String); }
		}

		public esQueryItem ConfigSubKey
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.ConfigSubKey, esSystemType.String); }
		}

		public esQueryItem ConfigElement
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.ConfigElement, esSystemType.Int32); }
		}

		public esQueryItem MinAppVer
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.MinAppVer, esSystemType.String); }
		}

		public esQueryItem DeviceType
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.DeviceType, esSystemType.String); }
		}

		public esQueryItem UserSiteID
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.UserSiteID, esSystemType.String); }
		}

		public esQueryItem UserID
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.UserID, esSystemType.String); }
		}

		public esQueryItem CustomerDeviceID
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.CustomerDeviceID, esSystemType.String); }
		}

		public esQueryItem DeviceESN
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.DeviceESN, esSystemType.String); }
		}

		public esQueryItem Value
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.Value, esSystemType.String); }
		}

		public esQueryItem Image
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.Image, esSystemType.ByteArray); }
		}

		public esQueryItem ImageFormat
		{
			get { return new esQueryItem(this, SDeviceAppConfigMetadata.ColumnNames.ImageFormat, esSystemType.String); }
		}

		#region Parameters

		#endregion

		#region Helper Functions

		#endregion
	}

	#endregion createquery

	#region SDeviceAppConfigCollection

	/// <summary>
	/// The collection keeps one query object at a time, and Query, GetDynamicQuery and Load all
	/// share it.
	/// </summary>
	public class SDeviceAppConfigCollection : esSDeviceAppConfigCollection, System.Collections.Generic.IEnumerable<SDeviceAppConfig>, System.Collections.IEnumerable
	{
		/// <summary>
		/// Null until first needed; Query, GetDynamicQuery and Load set it, and QueryReset clears
		/// it.
		/// </summary>
		private SDeviceAppConfigQuery query;

		/// <summary>
		/// Builds a new List by enumerating the collection, so the list holds the same entity
		/// references. Later adds or removes on either side do not affect the other.
		/// </summary>
		public static implicit operator System.Collections.Generic.List<SDeviceAppConfig>(SDeviceAppConfigCollection coll)
		{
			System.Collections.Generic.List<SDeviceAppConfig> list = new System.Collections.Generic.List<SDeviceAppConfig>();
			
			foreach (SDeviceAppConfig emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		public SDeviceAppConfigCollection()
		{
		}

		/// <summary>
		/// Creates and initializes the query lazily, the same way the Query property does, so the
		/// base class and callers share one query instance.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SDeviceAppConfigQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return SDeviceAppConfigMetadata.Meta(); }
		}

		// Create an Entity for each rows
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			// Wraps an already-loaded DataRow as an entity while the collection is being filled.
			return new SDeviceAppConfig(row);
		}
		
		// Create a new Entity
		protected override esEntity CreateEntity()
		{
			return new SDeviceAppConfig();
		}
		
		public SDeviceAppConfigQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SDeviceAppConfigQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// The next Query or GetDynamicQuery access builds and initializes a fresh query, so any
		/// conditions set on the old one are dropped.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Replaces any stored query with the caller's and initializes it. It then loads through
		/// the Query getter, which returns that same query because the field was just set.
		/// </summary>
		public bool Load(SDeviceAppConfigQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public SDeviceAppConfig AddNew()
		{
			// The "as" cast yields null if AddNewEntity returns something other than
			// SDeviceAppConfig.
			SDeviceAppConfig entity = this.AddNewEntity() as SDeviceAppConfig;
			return entity;
		}
		
		public SDeviceAppConfig FindByPrimaryKey(Int32 autoID)
		{
			// Boxes the Int32 key to call the base object overload. The result is null when
			// nothing matches or when the match is not an SDeviceAppConfig.
			return this.FindByPrimaryKey((object)autoID) as SDeviceAppConfig;
		}

		#region IEnumerable<SDeviceAppConfig> Members

		/// <summary>
		/// Adapts the non-generic enumeration to IEnumerable&lt;SDeviceAppConfig&gt;. Items are
		/// cast with "as", so an item of another type comes through as null instead of throwing.
		/// </summary>
		System.Collections.Generic.IEnumerator<SDeviceAppConfig> System.Collections.Generic.IEnumerable<SDeviceAppConfig>.GetEnumerator()
		{
			foreach (object obj in (System.Collections.IEnumerable)this)
			{
				yield return obj as SDeviceAppConfig;
			}
		}

		#endregion
	}

	#endregion createcollection

	#region SDeviceAppConfigQuery

	/// <summary>
	/// The alias constructor sets the alias this query uses when it takes part in a join.
	/// </summary>
	public class SDeviceAppConfigQuery : esSDeviceAppConfigQuery
	{
		public SDeviceAppConfigQuery()
		{
		}
		
		public SDeviceAppConfigQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "SDeviceAppConfigQuery";
		}

	}

	#endregion

	#region SDeviceAppConfigMetadata

	/// <summary>
	/// Column and provider metadata for S_DeviceAppConfig, held as a single static instance.
	/// </summary>
	public class SDeviceAppConfigMetadata : esMetadata, IMetadata
	{
		#region MethodMaps

		/// <summary>
		/// Runs once, from the static initializer of _esDefault. It creates the delegate map and
		/// the singleton, registers esDefault under "esDefault", and calls it at once so the
		/// provider metadata is cached before first use. A second run would throw, because
		/// Dictionary.Add rejects the duplicate key.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock (typeof(SDeviceAppConfigMetadata))
			{
				if (SDeviceAppConfigMetadata.mapDelegates == null)
				{
					SDeviceAppConfigMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (SDeviceAppConfigMetadata.meta == null)
				{
					SDeviceAppConfigMetadata.meta = new SDeviceAppConfigMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);				
				mapMethod("esDefault");
			}
			
			return 0;
		}

		/// <summary>
		/// Static initializers run in textual order. Because meta and mapDelegates below have no
		/// initializers, the values this call sets stay in place. Giving either of them an
		/// initializer would reset it to null after this line runs.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		/// <summary>
		/// Calling this triggers the type initializer if it has not run yet, so the returned
		/// instance is already populated.
		/// </summary>
		static public SDeviceAppConfigMetadata Meta()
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
		
		/// <summary>
		/// Looks up the delegate by map name and invokes it. Only "esDefault" is registered. Any
		/// other name throws KeyNotFoundException from the indexer before the null check is
		/// reached.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
            esMetadata.MapToMeta mapMethod = mapDelegates[mapName];

            if (mapMethod != null)
            {
                return mapMethod(mapName);
            }

			return null;
		}

		#region esDefault

		/// <summary>
		/// Builds the provider metadata on the first call and caches it in _providerMetadataMaps
		/// under "esDefault"; later calls return the cached object. The check uses mapName while
		/// storing and returning use the fixed key. These agree because "esDefault" is the only
		/// registered name.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Each entry pairs a column name with its SQL type name and .NET type, matching
				// the esSystemType used by the query items and column metadata.
				meta.AddTypeMap("AutoID", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ConfigGroup", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConfigKey", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConfigSubKey", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ConfigElement", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("MinAppVer", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DeviceType", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserSiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("CustomerDeviceID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DeviceESN", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Value", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Image", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("ImageFormat", new esTypeMap("nvarchar", "System.String"));			
				
				
				meta.Source = "S_DeviceAppConfig";
				meta.Destination = "S_DeviceAppConfig";
				
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}

		#endregion
		
		static private SDeviceAppConfigMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Protected, so the only instance comes from RegisterDelegateesDefault. Builds the 14
		/// column descriptions with ordinals 0 to 13 in table order.
		/// </summary>
		protected SDeviceAppConfigMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;	

			// AutoID is the only column flagged IsInPrimaryKey. It is the Int32 that
			// FindByPrimaryKey takes.
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.AutoID, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.AutoID;
			c.IsInPrimaryKey = true;
			c.NumericPrecision = 10;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.ConfigGroup, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.ConfigGroup;
			c.CharacterMaxLength = 20;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.ConfigKey, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.ConfigKey;
			c.CharacterMaxLength = 50;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.ConfigSubKey, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.ConfigSubKey;
			c.CharacterMaxLength = 50;
			// ConfigSubKey, ConfigElement, Value, Image and ImageFormat are marked nullable. The
			// other columns keep whatever default esColumnMetadata gives.
			c.IsNullable = true;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.ConfigElement, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.ConfigElement;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.MinAppVer, 5, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.MinAppVer;
			c.CharacterMaxLength = 20;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.DeviceType, 6, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.DeviceType;
			c.CharacterMaxLength = 50;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.UserSiteID, 7, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.UserSiteID;
			c.CharacterMaxLength = 50;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.UserID, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.UserID;
			c.CharacterMaxLength = 50;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.CustomerDeviceID, 9, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.CustomerDeviceID;
			c.CharacterMaxLength = 50;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.DeviceESN, 10, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.DeviceESN;
			c.CharacterMaxLength = 50;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.Value, 11, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.Value;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.Image, 12, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.Image;
			c.CharacterMaxLength = 1073741823;
			c.IsNullable = true;
			
			_columns.Add(c);
				
				
			c = new esColumnMetadata(SDeviceAppConfigMetadata.ColumnNames.ImageFormat, 13, typeof(System.String), esSystemType.String);
			c.PropertyName = SDeviceAppConfigMetadata.PropertyNames.ImageFormat;
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			
			_columns.Add(c);
				
		}
		
		/// <summary>
		/// Database column names, used by the query items, the type maps and the column metadata.
		/// </summary>
		public class ColumnNames
		{
			public const string AutoID = "AutoID";
			public const string ConfigGroup = "ConfigGroup";
			public const string ConfigKey = "ConfigKey";
			public const string ConfigSubKey = "ConfigSubKey";
			public const string ConfigElement = "ConfigElement";
			public const string MinAppVer = "MinAppVer";
			public const string DeviceType = "DeviceType";
			public const string UserSiteID = "UserSiteID";
			public const string UserID = "UserID";
			public const string CustomerDeviceID = "CustomerDeviceID";
			public const string DeviceESN = "DeviceESN";
			public const string Value = "Value";
			public const string Image = "Image";
			public const string ImageFormat = "ImageFormat";
		}
		
		/// <summary>
		/// Entity property names assigned to each column's PropertyName; here they match the column
		/// names one for one.
		/// </summary>
		public class PropertyNames
		{
			public const string AutoID = "AutoID";
			public const string ConfigGroup = "ConfigGroup";
			public const string ConfigKey = "ConfigKey";
			public const string ConfigSubKey = "ConfigSubKey";
			public const string ConfigElement = "ConfigElement";
			public const string MinAppVer = "MinAppVer";
			public const string DeviceType = "DeviceType";
			public const string UserSiteID = "UserSiteID";
			public const string UserID = "UserID";
			public const string CustomerDeviceID = "CustomerDeviceID";
			public const string DeviceESN = "DeviceESN";
			public const string Value = "Value";
			public const string Image = "Image";
			public const string ImageFormat = "ImageFormat";
		}
	}
	#endregion
}
