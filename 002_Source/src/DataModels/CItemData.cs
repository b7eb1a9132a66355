/*
 * Describes the C_ItemData table to EntitySpaces with a query base, a concrete query and a
 * singleton metadata class. Its metadata class works the same way as the one for
 * C_InventoryItemStatusQuantity. The query base exposes one query item per column, each built from
 * the metadata column names. The metadata lists seven columns: the Guid key, two required
 * 50-character identifiers, an optional Guid, a timestamp, a one-character string and an ntext
 * attributes column. A static initializer creates the singleton and registers the "esDefault"
 * delegate, which builds and caches the SQL type map and table name.
 */
using System;
using System.Collections.Generic;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Meta points the query at the CItemDataMetadata singleton. Each column property builds a new
	/// esQueryItem on every access, bound to this query and carrying the SQL column name and the
	/// esSystemType.
	/// </summary>
	public abstract class esCItemDataQuery : QueryBase
	{
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return CItemDataMetadata.Meta(); }
		}

		/// <summary>
		/// Uses ColumnNames.Id, the SQL name "ID", rather than the property name "Id".
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Id
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.Id, EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem InternalItemID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.InternalItemID, EntitySpaces.DynamicQuery.esSystemType.String); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem InternalJobSetID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.InternalJobSetID, EntitySpaces.DynamicQuery.esSystemType.String); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem TaskCapturedID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.TaskCapturedID, EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem RecordCreateTime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.RecordCreateTime, EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem DataEntryMechanism
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.DataEntryMechanism, EntitySpaces.DynamicQuery.esSystemType.String); }
		}

		public EntitySpaces.DynamicQuery.esQueryItem ItemAttributes
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, CItemDataMetadata.ColumnNames.ItemAttributes, EntitySpaces.DynamicQuery.esSystemType.String); }
		}

		/// <summary>
		/// Protected, so only derived queries such as CItemDataQuery can be created.
		/// </summary>
		protected esCItemDataQuery()
		{
		}
	}

	public class CItemDataQuery : esCItemDataQuery
	{
		public CItemDataQuery()
		{
		}
		
		/// <summary>
		/// Stores the alias in es.JoinAlias so the query can be joined under that name; the
		/// parameterless constructor leaves it unset.
		/// </summary>
		public CItemDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "CItemDataQuery";
		}
	}
	
    /// <summary>
    /// Singleton metadata; the protected constructor is only called from RegisterDelegateesDefault
    /// in the shown code.
    /// </summary>
    public class CItemDataMetadata : EntitySpaces.Core.esMetadata, EntitySpaces.Interfaces.IMetadata
    {
		/// <summary>
		/// Columns get ordinals 0 through 6 in the order they are added.
		/// </summary>
		protected CItemDataMetadata()
        {
			_columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();
            EntitySpaces.Interfaces.esColumnMetadata c;

			// The sole primary key column; its SQL name is "ID" and its property name is "Id".
			c = new EntitySpaces.Interfaces.esColumnMetadata("ID", 0, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "Id";
			c.IsInPrimaryKey = true;
            _columns.Add(c);

			// This column and InternalJobSetID are limited to 50 characters and not marked
			// nullable. The same InternalJobSetID column in CInventoryItemStatusQuantity is marked
			// nullable.
			c = new EntitySpaces.Interfaces.esColumnMetadata("InternalItemID", 1, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "InternalItemID";
			c.CharacterMaxLength = 50;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("InternalJobSetID", 2, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "InternalJobSetID";
			c.CharacterMaxLength = 50;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("TaskCapturedID", 3, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "TaskCapturedID";
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("RecordCreateTime", 4, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = "RecordCreateTime";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
            _columns.Add(c);

			// Limited to a single character, and mapped to nvarchar in esDefault.
			c = new EntitySpaces.Interfaces.esColumnMetadata("DataEntryMechanism", 5, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "DataEntryMechanism";
			c.CharacterMaxLength = 1;
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("ItemAttributes", 6, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "ItemAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
            _columns.Add(c);
		}
		
		/// <summary>
		/// Reading the static meta field makes the static initializers, _esDefault among them, run
		/// first, so the singleton exists before it is returned.
		/// </summary>
		static public CItemDataMetadata Meta()
		{
			return meta;
		}	
		
		public Guid DataID { get { return base._dataID; } }
		public bool MultiProviderMode { get { return false; } }

        public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
        {
            get	{ return base._columns; }
        }

		#region Initialization

		/// <summary>
		/// Only "esDefault" is registered. Any other name makes the Dictionary indexer throw
		/// KeyNotFoundException before the null check is reached.
		/// </summary>
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#endregion
		
		/// <summary>
		/// Runs once from the _esDefault field initializer, under a lock on the type object. It
		/// creates the dictionary and singleton if they are missing, then registers the esDefault
		/// delegate.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CItemDataMetadata))
			{
                if(CItemDataMetadata.mapDelegates == null)
                {
                    CItemDataMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
                }
				
				if(CItemDataMetadata.meta == null)
				{
					CItemDataMetadata.meta = new CItemDataMetadata();
				}

                // Binds the delegate to the singleton's instance method and calls it once, so the
                // type map already exists when lookups begin.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}	
		
		/// <summary>
		/// Builds the map on the first call, then returns the cached copy from
		/// _providerMetadataMaps.
		/// </summary>
		private EntitySpaces.Interfaces.esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local meta hides the static singleton field within this block.
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();

				// Type maps are keyed by property name, so the key is "Id" here, not "ID".
				meta.AddTypeMap("Id", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("InternalItemID", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("TaskCapturedID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("RecordCreateTime", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DataEntryMechanism", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemAttributes", new EntitySpaces.Interfaces.esTypeMap("ntext", "System.String"));			


				// The same table name serves for both reads and writes.
				meta.Source = "C_ItemData";
				meta.Destination = "C_ItemData";
				
				// Stored under the literal "esDefault", so the ContainsKey guard above matches
				// only when mapName is "esDefault".
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}	
		
        static private CItemDataMetadata meta;
		static protected System.Collections.Generic.Dictionary<string, MapToMeta> mapDelegates;
        /// <summary>
        /// The returned 0 is never read; the initializer exists only to trigger registration. meta
        /// and mapDelegates have no initializers and are null when it runs.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
		
		/// <summary>
		/// SQL column names, used by the query items above.
		/// </summary>
		public class ColumnNames
		{
			 public const string Id = "ID";
			 public const string InternalItemID = "InternalItemID";
			 public const string InternalJobSetID = "InternalJobSetID";
			 public const string TaskCapturedID = "TaskCapturedID";
			 public const string RecordCreateTime = "RecordCreateTime";
			 public const string DataEntryMechanism = "DataEntryMechanism";
			 public const string ItemAttributes = "ItemAttributes";
		}

		/// <summary>
		/// Entity property names; they match ColumnNames except for Id.
		/// </summary>
		public class PropertyNames
		{
			 public const string Id = "Id";
			 public const string InternalItemID = "InternalItemID";
			 public const string InternalJobSetID = "InternalJobSetID";
			 public const string TaskCapturedID = "TaskCapturedID";
			 public const string RecordCreateTime = "RecordCreateTime";
			 public const string DataEntryMechanism = "DataEntryMechanism";
			 public const string ItemAttributes = "ItemAttributes";
		}

	}
}
