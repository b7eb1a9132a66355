/*
 * Describes the C_InventoryItemStatusQuantity table to EntitySpaces through two classes: a query
 * class that can carry a join alias, and a singleton metadata class. The metadata class lists
 * eleven columns with their ordinal, .NET type, length, nullability and primary key. A static
 * field initializer builds the singleton and a dictionary of map delegates when the class is first
 * used, and registers the "esDefault" delegate. GetProviderMetadata resolves that delegate, which
 * builds the SQL type mappings and table name once and then returns the cached map. SQL column
 * names and entity property names are the same except for the key, which is "ID" as a column and
 * "Id" as a property.
 */
using System;
using System.Collections.Generic;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Concrete query for this table; its column query items come from the
	/// esCInventoryItemStatusQuantityQuery base class.
	/// </summary>
	public class CInventoryItemStatusQuantityQuery : esCInventoryItemStatusQuantityQuery
	{
		public CInventoryItemStatusQuantityQuery()
		{
		}
		
		/// <summary>
		/// Stores the alias in es.JoinAlias so the query can take part in a join under that name;
		/// the parameterless constructor leaves the alias unset.
		/// </summary>
		public CInventoryItemStatusQuantityQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "CInventoryItemStatusQuantityQuery";
		}
	}
	
    /// <summary>
    /// Singleton: the constructor is protected, so the shown code creates the only instance inside
    /// RegisterDelegateesDefault.
    /// </summary>
    public class CInventoryItemStatusQuantityMetadata : EntitySpaces.Core.esMetadata, EntitySpaces.Interfaces.IMetadata
    {
		/// <summary>
		/// Columns are added with ordinals 0 through 10 in the order they appear below. Each entry
		/// holds the SQL column name, the CLR type and the esSystemType, followed by the property
		/// name and any constraints.
		/// </summary>
		protected CInventoryItemStatusQuantityMetadata()
        {
			_columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();
            EntitySpaces.Interfaces.esColumnMetadata c;

			// The single primary key column; the SQL name is "ID" but the property name is "Id".
			// It is not marked nullable.
			c = new EntitySpaces.Interfaces.esColumnMetadata("ID", 0, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "Id";
			c.IsInPrimaryKey = true;
            _columns.Add(c);

			// Like ID, this column is not marked nullable; every column after it is.
			c = new EntitySpaces.Interfaces.esColumnMetadata("CInventoryItemDataID", 1, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "CInventoryItemDataID";
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("InternalJobSetID", 2, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "InternalJobSetID";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("ItemStatus", 3, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "ItemStatus";
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("StatusQuantity", 4, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = "StatusQuantity";
			c.NumericPrecision = 10;
			c.IsNullable = true;
            _columns.Add(c);

			// Given the largest length in the table; esDefault maps this column to ntext rather
			// than nvarchar.
			c = new EntitySpaces.Interfaces.esColumnMetadata("ItemStatusQuantityAttributes", 5, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = "ItemStatusQuantityAttributes";
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("SignatureImageGroupID", 6, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "SignatureImageGroupID";
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("PhotoImageGroupID", 7, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "PhotoImageGroupID";
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("QuestionnaireID", 8, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = "QuestionnaireID";
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("EnteredLineID", 9, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = "EnteredLineID";
			c.NumericPrecision = 10;
			c.IsNullable = true;
            _columns.Add(c);

			c = new EntitySpaces.Interfaces.esColumnMetadata("RecordedAt", 10, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = "RecordedAt";
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
            _columns.Add(c);
		}
		
		/// <summary>
		/// Reading the static field meta forces the static field initializers to run first,
		/// _esDefault among them, so the singleton is already built when it is returned.
		/// </summary>
		static public CInventoryItemStatusQuantityMetadata Meta()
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
		/// Only names registered in mapDelegates resolve, and registration adds just "esDefault".
		/// For any other name the Dictionary indexer throws KeyNotFoundException, so the null
		/// branch runs only if a null delegate was stored under the name.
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
		/// Runs from the _esDefault field initializer, inside a lock on the type object. It makes
		/// sure the delegate dictionary and the singleton exist, then binds esDefault to the
		/// singleton and registers it.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(CInventoryItemStatusQuantityMetadata))
			{
                if(CInventoryItemStatusQuantityMetadata.mapDelegates == null)
                {
                    CInventoryItemStatusQuantityMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
                }
				
				if(CInventoryItemStatusQuantityMetadata.meta == null)
				{
					CInventoryItemStatusQuantityMetadata.meta = new CInventoryItemStatusQuantityMetadata();
				}

                // After registering the delegate, calls it once so the provider map is built
                // during type initialization instead of on the first lookup.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}	
		
		/// <summary>
		/// Builds the type map on the first call and caches it in _providerMetadataMaps; later
		/// calls return the same object.
		/// </summary>
		private EntitySpaces.Interfaces.esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				// This local meta hides the static singleton field of the same name within this
				// block.
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();

				// Type maps are keyed by property name ("Id"), not by SQL column name ("ID").
				meta.AddTypeMap("Id", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("CInventoryItemDataID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("InternalJobSetID", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ItemStatus", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("StatusQuantity", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("ItemStatusQuantityAttributes", new EntitySpaces.Interfaces.esTypeMap("ntext", "System.String"));
				meta.AddTypeMap("SignatureImageGroupID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PhotoImageGroupID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("QuestionnaireID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("EnteredLineID", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("RecordedAt", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));			


				// Source and Destination name the same table, so reads and writes both target
				// C_InventoryItemStatusQuantity.
				meta.Source = "C_InventoryItemStatusQuantity";
				meta.Destination = "C_InventoryItemStatusQuantity";
				
				// The map is stored and read under the literal "esDefault". The ContainsKey check
				// above therefore skips the build only when mapName is also "esDefault".
				this._providerMetadataMaps["esDefault"] = meta;
			}

			return this._providerMetadataMaps["esDefault"];
		}	
		
        /// <summary>
        /// Neither static field has an initializer, so both are still null when the _esDefault
        /// initializer below calls RegisterDelegateesDefault.
        /// </summary>
        static private CInventoryItemStatusQuantityMetadata meta;
		static protected System.Collections.Generic.Dictionary<string, MapToMeta> mapDelegates;
        /// <summary>
        /// The stored value, always 0, is not read anywhere in the shown code. The initializer
        /// exists to run the registration during type initialization.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
		
		/// <summary>
		/// SQL column names; only Id differs from its PropertyNames counterpart.
		/// </summary>
		public class ColumnNames
		{
			 public const string Id = "ID";
			 public const string CInventoryItemDataID = "CInventoryItemDataID";
			 public const string InternalJobSetID = "InternalJobSetID";
			 public const string ItemStatus = "ItemStatus";
			 public const string StatusQuantity = "StatusQuantity";
			 public const string ItemStatusQuantityAttributes = "ItemStatusQuantityAttributes";
			 public const string SignatureImageGroupID = "SignatureImageGroupID";
			 public const string PhotoImageGroupID = "PhotoImageGroupID";
			 public const string QuestionnaireID = "QuestionnaireID";
			 public const string EnteredLineID = "EnteredLineID";
			 public const string RecordedAt = "RecordedAt";
		}

		public class PropertyNames
		{
			 public const string Id = "Id";
			 public const string CInventoryItemDataID = "CInventoryItemDataID";
			 public const string InternalJobSetID = "InternalJobSetID";
			 public const string ItemStatus = "ItemStatus";
			 public const string StatusQuantity = "StatusQuantity";
			 public const string ItemStatusQuantityAttributes = "ItemStatusQuantityAttributes";
			 public const string SignatureImageGroupID = "SignatureImageGroupID";
			 public const string PhotoImageGroupID = "PhotoImageGroupID";
			 public const string QuestionnaireID = "QuestionnaireID";
			 public const string EnteredLineID = "EnteredLineID";
			 public const string RecordedAt = "RecordedAt";
		}

	}
}
