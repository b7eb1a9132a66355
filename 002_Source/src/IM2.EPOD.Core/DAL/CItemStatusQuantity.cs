/*
 * Describes the C_ItemStatusQuantity table to EntitySpaces and gives typed access to it. It has
 * three parts: a query class whose properties name the table's columns, a collection that loads
 * and holds CItemStatusQuantity rows, and a metadata singleton listing column types and the SQL
 * type map. The collection lazily creates one CItemStatusQuantityQuery, hooks it up with
 * InitQuery, and runs it through Load. Queries and collections read their schema from
 * CItemStatusQuantityMetadata.Meta(). The metadata singleton and its esDefault provider map are
 * built once, under a lock, by a static field initializer the first time the metadata type is
 * touched.
 */
namespace BraneRio
{
	/// <summary>
	/// Base query for the table; each property yields a column reference for building where, select
	/// and order clauses, typed to match the metadata columns.
	/// </summary>
	public abstract class esCItemStatusQuantityQuery : QueryBase
	{
		#region Query Logic
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			 get { return BraneRio.CItemStatusQuantityMetadata.Meta(); }
		}
		
		/// <summary>
		/// Each getter builds a new esQueryItem on every read, bound to this query, so two reads
		/// give two separate objects. Note the column string is "ID" while the property is Id,
		/// matching ColumnNames.Id rather than PropertyNames.Id.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Id
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem InternalJobSetID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "InternalJobSetID", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem CapturedItemID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CapturedItemID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem ItemStatus
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ItemStatus", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem StatusQuantity
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "StatusQuantity", EntitySpaces.DynamicQuery.esSystemType.Int32); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem ItemStatusQuantityAttributes
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ItemStatusQuantityAttributes", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem SignatureImageGroupID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "SignatureImageGroupID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem PhotoImageGroupID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PhotoImageGroupID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem EnteredLineID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "EnteredLineID", EntitySpaces.DynamicQuery.esSystemType.Int32); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem RecordedAt
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "RecordedAt", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem QuestionnaireID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "QuestionnaireID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
		
		#endregion
		
		/// <summary>
		/// Protected, so only derived query classes such as CItemStatusQuantityQuery can be
		/// created.
		/// </summary>
		protected esCItemStatusQuantityQuery()
		{
		}
	}
	
	
	/// <summary>
	/// Concrete collection of CItemStatusQuantity rows; it adds a typed query, typed AddNew and
	/// FindByPrimaryKey, and generic enumeration on top of the generated base.
	/// </summary>
	public  class CItemStatusQuantityCollection : esCItemStatusQuantityCollection, System.Collections.Generic.IEnumerable<CItemStatusQuantity>, System.Collections.IEnumerable
	{
		public CItemStatusQuantityCollection()
		{
		}
		
		/// <summary>
		/// Copies the entity references into a new List by enumerating the whole collection, so
		/// rows added to or removed from the collection afterwards do not show up in the list.
		/// </summary>
		public static implicit operator System.Collections.Generic.List<CItemStatusQuantity>(CItemStatusQuantityCollection coll)
		{
			System.Collections.Generic.List<CItemStatusQuantity> list = new System.Collections.Generic.List<CItemStatusQuantity>();
			
			foreach (CItemStatusQuantity emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		#region Query Logic
		
		/// <summary>
		/// The one query shared by GetDynamicQuery, Query and Load; QueryReset clears it. It stays
		/// null until first needed.
		/// </summary>
		private CItemStatusQuantityQuery query;
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			 get { return BraneRio.CItemStatusQuantityMetadata.Meta(); }
		}
		
		/// <summary>
		/// Same lazy creation as the Query property, so the framework and callers always see the
		/// same query instance once it exists.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CItemStatusQuantityQuery();
				// InitQuery must run before the query loads, so results are delivered back into
				// this collection.
				this.InitQuery(query);
			}
			return this.query;
		}

		/// <summary>
		/// Called per data row when results are turned into entities, so every row becomes a
		/// CItemStatusQuantity.
		/// </summary>
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new CItemStatusQuantity(row);
		}
		
		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
			return new CItemStatusQuantity();
		}
		
			
		/// <summary>
		/// Creates and hooks up a query on first read; later reads return the same object, so
		/// conditions added across several reads accumulate.
		/// </summary>
		public CItemStatusQuantityQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CItemStatusQuantityQuery();
					this.InitQuery(query);
				}
					
				return this.query;
			}
		}
		
		/// <summary>
		/// Drops the cached query, so the next Query read starts a fresh one without earlier
		/// conditions.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Replaces any cached query with the caller's one and hooks it up. The following Query
		/// read then returns it unchanged, since it is no longer null, and its Load result is
		/// passed back.
		/// </summary>
		public bool Load(CItemStatusQuantityQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public CItemStatusQuantity AddNew() 
		{
		  	// The as-cast yields null if the base ever returns an entity of another type.
		  	CItemStatusQuantity entity = base.AddNewEntity() as CItemStatusQuantity;
		    return entity;
		}

		/// <summary>
		/// Looks up by the Guid of the ID column, the only column marked IsInPrimaryKey; it returns
		/// null when no entity matches the key or the match is not a CItemStatusQuantity.
		/// </summary>
		public CItemStatusQuantity FindByPrimaryKey(System.Guid id) 
		{
		    return base.FindByPrimaryKey(id) as CItemStatusQuantity;
		}
		 
		#endregion
		
		System.Collections.Generic.IEnumerator<CItemStatusQuantity> System.Collections.Generic.IEnumerable<CItemStatusQuantity>.GetEnumerator()
		{
			// The cast to the non-generic IEnumerable reaches the base enumeration instead of
			// calling this method again; each item is cast, so a foreign type would throw
			// InvalidCastException.
			foreach (CItemStatusQuantity entity in (System.Collections.IEnumerable)this)
				yield return entity;
		}
			
		
	}

	
	public class CItemStatusQuantityQuery : esCItemStatusQuantityQuery
	{
		public CItemStatusQuantityQuery()
		{
		}
		
		/// <summary>
		/// Sets the alias this query uses when joined with other queries, so its columns can be
		/// told apart in the SQL.
		/// </summary>
		public CItemStatusQuantityQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		/// <summary>
		/// Fixed name that identifies this query type.
		/// </summary>
		protected override string GetQueryName()
		{
			return "CItemStatusQuantityQuery";
		}

	}
	
	
	/// <summary>
	/// Schema for C_ItemStatusQuantity: column list, property names, and the esDefault map from
	/// properties to SQL and CLR types. One shared instance is reached through Meta().
	/// </summary>
	public class CItemStatusQuantityMetadata : EntitySpaces.Core.esMetadata, EntitySpaces.Interfaces.IMetadata
	{
		/// <summary>
		/// Protected; the only instance is built in RegisterDelegateesDefault. Each column gets its
		/// database name, ordinal, CLR type and EntitySpaces type, then the property it binds to.
		/// </summary>
		protected CItemStatusQuantityMetadata()
		{
			
			_columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();
			EntitySpaces.Interfaces.esColumnMetadata c;
			
			// ID is the only primary key column, so FindByPrimaryKey takes a single Guid.
			c = new EntitySpaces.Interfaces.esColumnMetadata("ID",0, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.Id;
			c.IsInPrimaryKey = true;
			_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("InternalJobSetID",1, typeof(string), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.InternalJobSetID;
			// Limits InternalJobSetID to 50 characters.
			c.CharacterMaxLength = 50;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("CapturedItemID",1, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.CapturedItemID;
			_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("ItemStatus",2, typeof(string), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.ItemStatus;
			c.CharacterMaxLength = 32;
			c.IsNullable = true;
			_columns.Add(c);
				
			c = new EntitySpaces.Interfaces.esColumnMetadata("StatusQuantity",3, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.StatusQuantity;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("ItemStatusQuantityAttributes",4, typeof(string), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.ItemStatusQuantityAttributes;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("SignatureImageGroupID",5, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.SignatureImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("PhotoImageGroupID",6, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.PhotoImageGroupID;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("EnteredLineID",7, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.EnteredLineID;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("RecordedAt",8, typeof(System.DateTime), EntitySpaces.DynamicQuery.esSystemType.DateTime);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.RecordedAt;
			c.NumericPrecision = 23;
			c.NumericScale = 3;
			c.IsNullable = true;
			_columns.Add(c);
			
			c = new EntitySpaces.Interfaces.esColumnMetadata("QuestionnaireID",9, typeof(System.Guid), EntitySpaces.DynamicQuery.esSystemType.Guid);
			c.PropertyName = CItemStatusQuantityMetadata.PropertyNames.QuestionnaireID;
			c.IsNullable = true;
			_columns.Add(c);
				
		}
		
		/// <summary>
		/// Reading the static meta field first runs the static initializers, so the instance built
		/// by RegisterDelegateesDefault is already in place when this returns.
		/// </summary>
		public static CItemStatusQuantityMetadata Meta()
		{
			return meta;
		}
		
		public System.Guid DataID
		{
			get { return base._dataID; }
		}
		
		public bool MultiProviderMode
		{
			// Always false; only the esDefault map is registered.
			get { return false; }
		}
		
		public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
		{
			get	{ return base._columns; }
		}
		
		/// <summary>
		/// Retrieves the metadata for the given map name
		/// </summary>
		/// <value>Returns an IMetadata object </value>
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The Dictionary indexer throws KeyNotFoundException for a name never registered,
			// before the null check runs; so far only "esDefault" is added.
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region MAP esDefault
		
		/// <summary>
		/// Maps to C_ItemStatusQuantity
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// Serialises creation of the shared dictionary and singleton so they are built once.
			lock (typeof(CItemStatusQuantityMetadata))
			{
				if(CItemStatusQuantityMetadata.mapDelegates == null)
				{
					CItemStatusQuantityMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, EntitySpaces.Core.esMetadata.MapToMeta>();
				}
				
				if (CItemStatusQuantityMetadata.meta == null)
				{
					CItemStatusQuantityMetadata.meta = new CItemStatusQuantityMetadata();
				}
				
				// Binds esDefault on the singleton instance, so the cached provider map lives in
				// that instance's _providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws if "esDefault" is already present; this method runs once
				// from the static initializer.
				mapDelegates.Add("esDefault", mapMethod);
				// Builds the provider map right away, so the first GetProviderMetadata call finds
				// it cached.
				mapMethod("esDefault");
			}
			return 0;
		}	
		
		/// <summary>
		/// Builds the provider map on first call and caches it under "esDefault"; later calls
		/// return the same cached object.
		/// </summary>
		private EntitySpaces.Interfaces.esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();
	
			
				// Type maps are keyed by property name (Id, not ID) and pair each property with
				// its SQL Server type and CLR type.
				meta.AddTypeMap("Id", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("InternalJobSetID", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CapturedItemID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("ItemStatus", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("StatusQuantity", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("ItemStatusQuantityAttributes", new EntitySpaces.Interfaces.esTypeMap("ntext", "System.String"));			
				meta.AddTypeMap("SignatureImageGroupID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("PhotoImageGroupID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("EnteredLineID", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("RecordedAt", new EntitySpaces.Interfaces.esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("QuestionnaireID", new EntitySpaces.Interfaces.esTypeMap("uniqueidentifier", "System.Guid"));			
				// Reads and writes both target the same C_ItemStatusQuantity table.
				meta.Source = "C_ItemStatusQuantity";
				meta.Destination = "C_ItemStatusQuantity";
				
				_providerMetadataMaps["esDefault"] = meta;
			}
			
			return _providerMetadataMaps["esDefault"];
		}
		#endregion

        /// <summary>
        /// Static initializers run in textual order, so this call comes first. meta and
        /// mapDelegates below have no initializers of their own, so the values this call assigns
        /// are kept; an explicit "= null" on either would erase them.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
        static private CItemStatusQuantityMetadata meta;
	
		static protected System.Collections.Generic.Dictionary<string, EntitySpaces.Core.esMetadata.MapToMeta> mapDelegates;

		#region ColumnNames
		/// <summary>
		/// Database column names; only Id differs from its property name, being "ID".
		/// </summary>
		public class ColumnNames
		{
			public const string Id = "ID";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string CapturedItemID = "CapturedItemID";
			public const string ItemStatus = "ItemStatus";
			public const string StatusQuantity = "StatusQuantity";
			public const string ItemStatusQuantityAttributes = "ItemStatusQuantityAttributes";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string EnteredLineID = "EnteredLineID";
			public const string RecordedAt = "RecordedAt";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion
		
		#region PropertyNames
		/// <summary>
		/// Entity property names; these match the column metadata PropertyName values and the keys
		/// used in the esDefault type map.
		/// </summary>
		public class PropertyNames
		{
			public const string Id = "Id";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string CapturedItemID = "CapturedItemID";
			public const string ItemStatus = "ItemStatus";
			public const string StatusQuantity = "StatusQuantity";
			public const string ItemStatusQuantityAttributes = "ItemStatusQuantityAttributes";
			public const string SignatureImageGroupID = "SignatureImageGroupID";
			public const string PhotoImageGroupID = "PhotoImageGroupID";
			public const string EnteredLineID = "EnteredLineID";
			public const string RecordedAt = "RecordedAt";
			public const string QuestionnaireID = "QuestionnaireID";
		}
		#endregion
	}
}
