/*
 * Gives typed EntitySpaces access to the M_PhoneNumbers table: a collection that loads rows into
 * MPhoneNumbers entities, a query type exposing one query item per column, and metadata describing
 * nine columns and their SQL Server types. A collection holds at most one query at a time, created
 * lazily or supplied to Load. InitQuery points that query's load callback at OnQueryLoaded and
 * copies the collection's connection onto it, so loading the query fills the collection. Metadata
 * is built once during static initialization, and both the collection and the query reach it
 * through MPhoneNumbersMetadata.Meta().
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	/// <summary>
	/// Abstract base holding the query wiring and typed wrappers; MPhoneNumbersCollection adds
	/// query ownership and entity creation.
	/// </summary>
	abstract public class esMPhoneNumbersCollection : CollectionBase
	{
		public esMPhoneNumbersCollection()
		{
		}
		
		#region Abstract Methods 
		protected override string GetCollectionName()
		{
			return "MPhoneNumbersCollection";
		}
		
		/// <summary>
		/// Must run on every query the collection uses, because the load delegate is what routes
		/// results into PopulateCollection; it also copies this collection's connection onto the
		/// query.
		/// </summary>
		protected  void InitQuery(esMPhoneNumbersQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// Callback for query results: fills this collection from the table, then reports true when
		/// at least one row was loaded and false for an empty result.
		/// </summary>
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			this.PopulateCollection(table);
			
			if (this.RowCount > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Called with the base query type; it must be an esMPhoneNumbersQuery, since the as cast
		/// yields null for any other type and InitQuery then dereferences it.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			InitQuery(query as esMPhoneNumbersQuery);
		}
		#endregion
				
		/// <summary>
		/// Typed wrappers over the base attach and detach; the as cast returns null if the base
		/// returns anything other than MPhoneNumbers.
		/// </summary>
		public virtual MPhoneNumbers DetachEntity(MPhoneNumbers entity)
		{
			return base.DetachEntity(entity) as MPhoneNumbers;
		}
		
		public virtual MPhoneNumbers AttachEntity(MPhoneNumbers entity)
		{
			return base.AttachEntity(entity) as MPhoneNumbers;
		}
		
		public virtual void Combine(MPhoneNumbersCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Hides the base indexer with a read-only typed view; index range handling comes from the
		/// base indexer.
		/// </summary>
		new public MPhoneNumbers this[int index]
		{
			get
			{
				return base[index] as MPhoneNumbers;
			}
		}
		
		override public System.Type GetEntityType()
		{
			return typeof(MPhoneNumbers);
		}
	}




	/// <summary>
	/// Each property builds a new esQueryItem on every read, bound to this query with the column
	/// name and its system type.
	/// </summary>
	abstract public class esMPhoneNumbersQuery : QueryBase
	{		
		override protected IMetadata Meta
		{
			get
			{
				return MPhoneNumbersMetadata.Meta();
			}
		}
		
		#region esQueryItem
		
		/// <summary>
		/// Int32 key column; EmergencyNumber is the only Boolean item and the rest are strings.
		/// </summary>
		public esQueryItem PhoneNumberID
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.PhoneNumberID, esSystemType.Int32);
			}
		} 
		
		public esQueryItem PhoneNumber
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.PhoneNumber, esSystemType.String);
			}
		} 
		
		public esQueryItem Description
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.Description, esSystemType.String);
			}
		} 
		
		public esQueryItem InternalJobSetID
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		} 
		
		public esQueryItem OperatingSiteID
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.OperatingSiteID, esSystemType.String);
			}
		} 
		
		public esQueryItem InternalJobID
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.InternalJobID, esSystemType.String);
			}
		} 
		
		public esQueryItem UserID
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.UserID, esSystemType.String);
			}
		} 
		
		public esQueryItem EmergencyNumber
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.EmergencyNumber, esSystemType.Boolean);
			}
		} 
		
		public esQueryItem PhoneNumberAttributes
		{
			get
			{ 
				return new esQueryItem(this, MPhoneNumbersMetadata.ColumnNames.PhoneNumberAttributes, esSystemType.String);
			}
		} 
        #endregion

	}
	
	public class MPhoneNumbersCollection : esMPhoneNumbersCollection, IEnumerable<MPhoneNumbers>
	{
		#region Convenience Methods
		/// <summary>
		/// Copies entity references into a new list in enumeration order without changing the
		/// collection; an element that is not MPhoneNumbers appears as null through the
		/// enumerator's cast.
		/// </summary>
		public static implicit operator List<MPhoneNumbers>(MPhoneNumbersCollection coll)
		{
			List<MPhoneNumbers> list = new List<MPhoneNumbers>();
			
			foreach (MPhoneNumbers entity in (IEnumerable<MPhoneNumbers>)coll)
			{
				list.Add(entity);
			}	
			
			return list;
		}
		#endregion

		override protected IMetadata Meta
		{
			get
			{
				return MPhoneNumbersMetadata.Meta();
			}
		}

		#region Query Logic
		/// <summary>
		/// The single query shared by GetDynamicQuery, Query and Load; null until first needed or
		/// after QueryReset.
		/// </summary>
		MPhoneNumbersQuery query;

		/// <summary>
		/// Same lazy creation as the Query property, so whichever runs first creates and wires the
		/// query and the other reuses it.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MPhoneNumbersQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		#endregion
		
		/// <summary>
		/// Wraps an existing DataRow during population, whereas CreateEntity makes an entity with
		/// no row.
		/// </summary>
		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new MPhoneNumbers(row);
		}

		override protected esEntity CreateEntity()
		{
			return new MPhoneNumbers();
		}
		
		public MPhoneNumbersQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MPhoneNumbersQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		} 
				
		/// <summary>
		/// Drops the current query with any conditions set on it, so the next Query or
		/// GetDynamicQuery access builds and wires a fresh one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Adopts the caller's query in place of any existing one and wires it before loading so
		/// results land in this collection; the argument must be non-null because InitQuery
		/// dereferences it. The Query property then returns this same object, since the field is no
		/// longer null.
		/// </summary>
		public bool Load(MPhoneNumbersQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);
			return (this.Query.Load());
		}
		
		public MPhoneNumbers AddNew()
		{
			MPhoneNumbers entity = base.AddNewEntity() as MPhoneNumbers;
			
			return entity;
		}

		/// <summary>
		/// PhoneNumberID is the single key column, so one int identifies a row; the result is null
		/// if the base result is not an MPhoneNumbers.
		/// </summary>
		public MPhoneNumbers FindByPrimaryKey(int phoneNumberID)
		{
			return base.FindByPrimaryKey(phoneNumberID) as MPhoneNumbers;
		}

		#region IEnumerable<MPhoneNumbers> Members
		/// <summary>
		/// Walks the non-generic enumerator and casts each element, which lets foreach and the List
		/// conversion see typed entities.
		/// </summary>
		IEnumerator<MPhoneNumbers> IEnumerable<MPhoneNumbers>.GetEnumerator()
		{
			foreach (object entity in (System.Collections.IEnumerable)this)
			{
				yield return entity as MPhoneNumbers;
			}				
		}
		#endregion
	}




	public class MPhoneNumbersQuery : esMPhoneNumbersQuery
	{
		public MPhoneNumbersQuery()
		{
		}

		/// <summary>
		/// Sets the alias this query carries when it is used in a join.
		/// </summary>
		public MPhoneNumbersQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "MPhoneNumbersQuery";
		}
	}




	/// <summary>
	/// Same pattern as MMessagesMetadata: one shared instance plus an esDefault map, both built
	/// during static initialization.
	/// </summary>
	public class MPhoneNumbersMetadata : esMetadata, IMetadata
	{
		private static MPhoneNumbersMetadata meta;		
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		#region MPhoneNumbersMetadata
		protected MPhoneNumbersMetadata()
		{
			_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// PhoneNumberID is the int primary key with precision 10; PhoneNumber and
			// EmergencyNumber are the other non-nullable columns.
			c = new esColumnMetadata("PhoneNumberID", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.PhoneNumberID;
			c.IsInPrimaryKey = true;
			c.NumericPrecision = 10;
			_columns.Add(c);

			c = new esColumnMetadata("PhoneNumber", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.PhoneNumber;
			c.CharacterMaxLength = 50;
			_columns.Add(c);

			c = new esColumnMetadata("Description", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobSetID", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.InternalJobSetID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("OperatingSiteID", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.OperatingSiteID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("InternalJobID", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.InternalJobID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			c = new esColumnMetadata("UserID", 6, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.UserID;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			_columns.Add(c);

			// Boolean flag with precision 1, mapped to bit in esDefault and exposed as a Boolean
			// query item.
			c = new esColumnMetadata("EmergencyNumber", 7, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.EmergencyNumber;
			c.NumericPrecision = 1;
			_columns.Add(c);

			// Large nullable text column that esDefault maps to ntext.
			c = new esColumnMetadata("PhoneNumberAttributes", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = MPhoneNumbersMetadata.PropertyNames.PhoneNumberAttributes;
			c.CharacterMaxLength = 536870911;
			c.IsNullable = true;
			_columns.Add(c);
		}
		#endregion
	
		#region Static Meta Properties
        /// <summary>
        /// Reading meta triggers the static initializer, so callers get the instance built by
        /// RegisterDelegateesDefault.
        /// </summary>
        static public MPhoneNumbersMetadata Meta()
		{
			return meta;
		}	
		#endregion

		public Guid DataID
		{
			get { return _dataID; }
		}

		public bool MultiProviderMode 
		{
			get { return false; }
		}
			
		public esColumnMetadataCollection Columns	
		{
			get	{ return _columns; }
		}	
		
		#region ColumnNames
		public class ColumnNames
		{ 
			public const string PhoneNumberID = "PhoneNumberID";
			public const string PhoneNumber = "PhoneNumber";
			public const string Description = "Description";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string InternalJobID = "InternalJobID";
			public const string UserID = "UserID";
			public const string EmergencyNumber = "EmergencyNumber";
			public const string PhoneNumberAttributes = "PhoneNumberAttributes";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{
			public const string PhoneNumberID = "PhoneNumberID";
			public const string PhoneNumber = "PhoneNumber";
			public const string Description = "Description";
			public const string InternalJobSetID = "InternalJobSetID";
			public const string OperatingSiteID = "OperatingSiteID";
			public const string InternalJobID = "InternalJobID";
			public const string UserID = "UserID";
			public const string EmergencyNumber = "EmergencyNumber";
			public const string PhoneNumberAttributes = "PhoneNumberAttributes";
		}
		#endregion
		
		/// <summary>
		/// Resolves a map name through mapDelegates; an unregistered name throws
		/// KeyNotFoundException from the indexer, while the null branch covers a key holding a null
		/// delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		

		#region MAP esDefault
		
		/// <summary>
        /// Maps to M_PhoneNumbers
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
            // This is only executed once per the life of the application
			lock (typeof(MPhoneNumbersMetadata))
			{
                // Under the type lock, the dictionary and the instance are created before the
                // builder delegate is bound to meta.
                if (MPhoneNumbersMetadata.mapDelegates == null)
                {
                    MPhoneNumbersMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
                }
				
				if (MPhoneNumbersMetadata.meta == null)
				{
					MPhoneNumbersMetadata.meta = new MPhoneNumbersMetadata();
				}
				
                // Binds the builder to the shared instance, registers it under esDefault and runs
                // it once so the provider map is cached before first use.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
			}
            
            return 0;
		}
		
		/// <summary>
		/// Builds the table map on first request, stores it under esDefault in
		/// _providerMetadataMaps, and returns the cached object afterwards.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


                meta.AddTypeMap("PhoneNumberID", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("PhoneNumber", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobSetID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OperatingSiteID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InternalJobID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("UserID", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("EmergencyNumber", new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap("PhoneNumberAttributes", new esTypeMap("ntext", "System.String"));			
				
				
				
				// Reads and writes both target the M_PhoneNumbers table.
				meta.Source = "M_PhoneNumbers";
				meta.Destination = "M_PhoneNumbers";
				
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}
		#endregion
		
		/// <summary>
		/// Runs the registration when the type initializes; the int result exists only so the call
		/// can be a field initializer.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
	}
}
