/*
 * Builds the EntitySpaces data-access layer for two tables: one keyed by a string identifier type,
 * and one of software packages keyed by an int. For each table, a query class exposes typed column
 * items for building filters, and a collection class loads many rows through that query; for
 * packages, an entity class also holds exactly one row. Collections and entities each lazily
 * create one cached query and wire its load callback back to themselves through InitQuery, so
 * running the query's Load fills the owner. Metadata classes describe column names, CLR types,
 * lengths and the backing table, and register a default provider map during static initialization,
 * so Meta() returns a prepared instance.
 */
using System;
using System.Data;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	/// <summary>
	/// Each column property returns a new esQueryItem bound to this query, typed to match the
	/// column, for use in Where, OrderBy and similar expressions.
	/// </summary>
	public abstract class esSIdentifierTypesQuery : QueryBase
	{
		override protected IMetadata Meta
        {
            get { return SIdentifierTypesMetadata.Meta(); }
        }
        public esQueryItem IdentifierType
        {
            get { return new esQueryItem(this, SIdentifierTypesMetadata.ColumnNames.IdentifierType, esSystemType.String); }
        }
        public esQueryItem InputMask
        {
            get { return new esQueryItem(this, SIdentifierTypesMetadata.ColumnNames.InputMask, esSystemType.String); }
        }
        public esQueryItem Attributes
        {
            get { return new esQueryItem(this, SIdentifierTypesMetadata.ColumnNames.Attributes, esSystemType.String); }
        }
	}

	/// <summary>
	/// Keeps one cached query in the query field, which is shared by GetDynamicQuery, the Query
	/// property and Load.
	/// </summary>
	public class SIdentifierTypesCollection : esSIdentifierTypesCollection, System.Collections.Generic.IEnumerable<SIdentifierTypes>
	{
		private SIdentifierTypesQuery query;

        public SIdentifierTypesCollection()
        {

        }
        
		/// <summary>
		/// Copies the entity references into a new List, so adding to or removing from the list
		/// does not change the collection.
		/// </summary>
		public static implicit operator System.Collections.Generic.List<SIdentifierTypes>(SIdentifierTypesCollection coll)
        {
			System.Collections.Generic.List<SIdentifierTypes> list = new System.Collections.Generic.List<SIdentifierTypes>();
 			
			foreach (SIdentifierTypes emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
        }

		override protected IMetadata Meta
        {
            get { return SIdentifierTypesMetadata.Meta(); }
        }
		
		/// <summary>
		/// Creates and wires the query on first use; the Query property below does the same check,
		/// so whichever is reached first builds the one instance.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null) 
			{
				this.query = new SIdentifierTypesQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		/// <summary>
		/// Wraps an already-loaded DataRow when the collection is populated; CreateEntity below
		/// builds an empty entity for AddNew.
		/// </summary>
		override protected EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new BraneRio.SIdentifierTypes(row);
		}

		override protected EntitySpaces.Core.esEntity CreateEntity()
		{
			return new BraneRio.SIdentifierTypes();
		}
		
		#region QUERY LOGIC
		/// <summary>
		/// Returns the cached query, creating it and hooking its load callback to this collection
		/// on first access; filters set here persist until QueryReset or Load replaces the query.
		/// </summary>
		public SIdentifierTypesQuery Query
		{
			get 
			{
				if(this.query == null) 
				{
					this.query = new SIdentifierTypesQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		/// <summary>
		/// Drops the cached query so the next Query or GetDynamicQuery access starts from a fresh,
		/// unfiltered one.
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}

		/// <summary>
		/// Adopts a query built elsewhere as the cached one, rewires its callback and connection to
		/// this collection, then runs it, so the loaded rows land here.
		/// </summary>
		public bool Load(SIdentifierTypesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
		#region IEnumerable<SIdentifierTypes> Members

		/// <summary>
		/// Casting to the non-generic IEnumerable calls the base enumerator instead of this method,
		/// avoiding endless recursion; each item is cast to the entity type as it is yielded.
		/// </summary>
		System.Collections.Generic.IEnumerator<SIdentifierTypes> System.Collections.Generic.IEnumerable<SIdentifierTypes>.GetEnumerator()
		{
			foreach(SIdentifierTypes entity in (System.Collections.IEnumerable)this)
				yield return entity;
		}

		#endregion

		/// <summary>
		/// Returns null if the base creates an entity of another type, because of the as cast.
		/// </summary>
		public SIdentifierTypes AddNew()
		{
			SIdentifierTypes entity = base.AddNewEntity() as SIdentifierTypes;
			
			return entity;
		}

		/// <summary>
		/// Searches rows already held by the collection by the string key; it does not load from
		/// the database.
		/// </summary>
		public SIdentifierTypes FindByPrimaryKey(string identifierType)
		{
			return base.FindByPrimaryKey(identifierType) as SIdentifierTypes;
		}
	}

	public class SIdentifierTypesQuery : esSIdentifierTypesQuery
	{
        public SIdentifierTypesQuery()
        {

        }
        
	    /// <summary>
	    /// The join alias names this query's table when it is joined with other queries.
	    /// </summary>
	    public SIdentifierTypesQuery(string joinAlias)
	    {
		    this.es.JoinAlias = joinAlias;
	    }
		
		override protected string GetQueryName()
		{
			return "SIdentifierTypesQuery";
		}
	}
	
	/// <summary>
	/// A single static instance serves every caller via Meta(); it is created during static
	/// initialization by RegisterDelegateesDefault.
	/// </summary>
	public class SIdentifierTypesMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Column ordinals 0, 1 and 2 follow declaration order; IdentifierType is the sole primary
		/// key column.
		/// </summary>
		protected SIdentifierTypesMetadata()
		{
            this._columns = new esColumnMetadataCollection();
            esColumnMetadata c;
            
            // Maximum lengths are 50, 200 and 1000 characters for IdentifierType, InputMask and
            // Attributes.
            c = new esColumnMetadata(SIdentifierTypesMetadata.ColumnNames.IdentifierType, 0, typeof(string), esSystemType.String);
			c.PropertyName = SIdentifierTypesMetadata.PropertyNames.IdentifierType;
			c.IsInPrimaryKey = true;
		    c.CharacterMaxLength = 50;
			this._columns.Add(c);
			
            c = new esColumnMetadata(SIdentifierTypesMetadata.ColumnNames.InputMask, 1, typeof(string), esSystemType.String);
			c.PropertyName = SIdentifierTypesMetadata.PropertyNames.InputMask;
		    c.CharacterMaxLength = 200;
			this._columns.Add(c);
			
            c = new esColumnMetadata(SIdentifierTypesMetadata.ColumnNames.Attributes, 2, typeof(string), esSystemType.String);
			c.PropertyName = SIdentifierTypesMetadata.PropertyNames.Attributes;
		    c.CharacterMaxLength = 1000;
			this._columns.Add(c);
		}

		/// <summary>
		/// Touching this method triggers the static initializer first, so meta is already set when
		/// it is returned.
		/// </summary>
		public static SIdentifierTypesMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID { get { return base._dataID; } }
		/// <summary>
		/// Always false, so callers use the single default provider map.
		/// </summary>
		public bool MultiProviderMode { get { return false; } }
        
        public esColumnMetadataCollection Columns { get { return	this._columns;  } }

        #region ColumnNames
        /// <summary>
        /// Database column names; PropertyNames below holds the matching entity property names,
        /// which here are the same strings.
        /// </summary>
        public class ColumnNames
        {
            public const string IdentifierType = "IdentifierType";
            public const string InputMask = "InputMask";
            public const string Attributes = "Attributes";
        }
        #endregion
        
        #region PropertyNames
        public class PropertyNames
        {
            public const string IdentifierType = "IdentifierType";
            public const string InputMask = "InputMask";
            public const string Attributes = "Attributes";
        }
        #endregion

        /// <summary>
        /// A map name with no registered delegate makes the dictionary indexer throw; null is
        /// returned only when a registered delegate is itself null.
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
		/// Runs once, from the _esDefault field initializer. It creates the delegate dictionary and
		/// the metadata instance if they are missing, then registers and immediately invokes the
		/// esDefault map so provider metadata is built before first use.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			lock(typeof(SIdentifierTypesMetadata))
			{
				// The null checks keep an existing dictionary or instance instead of replacing it.
				if(SIdentifierTypesMetadata.mapDelegates == null)
				{
					SIdentifierTypesMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, MapToMeta>();
				}
				
				if(SIdentifierTypesMetadata.meta == null)
				{
					SIdentifierTypesMetadata.meta = new SIdentifierTypesMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);				
				mapDelegates.Add("esDefault", mapMethod);
				// Invoking the map now fills _providerMetadataMaps, so later lookups only return
				// the cached entry.
				mapMethod("esDefault");
			}

			return 0;
		}			

		/// <summary>
		/// Maps every column to nvarchar and System.String and names the table that reads and
		/// writes go to.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
		    // The check skips rebuilding when an entry already exists, so repeated calls return
		    // the same object.
		    if(!_providerMetadataMaps.ContainsKey(mapName))
		    {
			    esProviderSpecificMetadata meta = new esProviderSpecificMetadata();            

                meta.AddTypeMap("IdentifierType", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InputMask", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Attributes", new esTypeMap("nvarchar", "System.String"));			


				// Source and Destination are the same table, so loads and saves target one place.
				meta.Source = "S_IdentifierTypes";
				meta.Destination = "S_IdentifierTypes";
						
				_providerMetadataMaps["esDefault"] = meta;
			}

			return _providerMetadataMaps["esDefault"];
		}

		#endregion
				
		/// <summary>
		/// Static field initializers run in textual order; meta and mapDelegates below have no
		/// initializers, so the values this call assigns are not overwritten afterwards.
		/// </summary>
		private static int _esDefault = RegisterDelegateesDefault();
		private static SIdentifierTypesMetadata meta;
		protected static System.Collections.Generic.Dictionary<string, MapToMeta> mapDelegates;

	}
}

namespace BraneRio
{
	/// <summary>
	/// Base for the package collection: wires queries to the collection and narrows base members to
	/// the package entity type.
	/// </summary>
	public abstract class esSSoftwarePackagesCollection : CollectionBase
	{
		public esSSoftwarePackagesCollection()
		{

		}

		protected override string GetCollectionName()
		{
			return "SSoftwarePackagesCollection";
		}
    	
		/// <summary>
		/// Routes query results back into this collection and gives the query the collection's
		/// connection; this must run before the query loads.
		/// </summary>
		protected void InitQuery(esSSoftwarePackagesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;	

		}
		
		/// <summary>
		/// Fills the collection from the result table and reports success only when at least one
		/// row came back, so an empty result gives false.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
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
		/// Lets the base re-attach an arbitrary dynamic query; a query of another type becomes null
		/// after the as cast.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSSoftwarePackagesQuery);
		}

		#region IEnumerable<SSoftwarePackages> Members
		/// <summary>
		/// Typed wrappers over base detach and attach; a result that is not an SSoftwarePackages
		/// becomes null.
		/// </summary>
		public virtual new SSoftwarePackages DetachEntity(SSoftwarePackages entity)
		{
			return base.DetachEntity(entity) as SSoftwarePackages;
		}
    	
		public virtual new SSoftwarePackages AttachEntity(SSoftwarePackages entity)
		{
			return base.AttachEntity(entity) as SSoftwarePackages;
		}
		
		public virtual new void Combine(SSoftwarePackagesCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Read-only indexer; an entry of another type yields null.
		/// </summary>
		new public SSoftwarePackages this[int index]
		{
			get 
			{ 
				return base[index] as SSoftwarePackages; 
			}
		}

		#endregion

		public override Type GetEntityType()
		{
			return typeof(SSoftwarePackages);
		}
	}

	/// <summary>
	/// Base for a single package row: key-based loading, string-keyed property setting, typed
	/// accessors and the string view in str.
	/// </summary>
	public abstract class esSSoftwarePackages : EntityBase
	{
		/// <summary>
		/// Returns null here; the dynamic load path relies on a derived class such as
		/// SSoftwarePackages overriding it.
		/// </summary>
		protected virtual esSSoftwarePackagesQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esSSoftwarePackages()
		{

		}
		
		public esSSoftwarePackages(DataRow row)
			: base(row)
		{

		}
	
		#region LoadByPrimaryKey
		/// <summary>
		/// Picks the load path from the connection: DynamicSQL builds a query, and any other access
		/// type calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(int packageID)
		{		
		    if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
		        return this.LoadByPrimaryKeyDynamic(packageID);
		    else
				return this.LoadByPrimaryKeyStoredProcedure(packageID);
		}

		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, int packageID)
		{
		    if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
		        return this.LoadByPrimaryKeyDynamic(packageID);
		    else
				return this.LoadByPrimaryKeyStoredProcedure(packageID);
		}

		#endregion
			
		#region LoadByPrimaryKeyDynamic(s)
		
        /// <summary>
        /// Adds an equality filter on PackageID to the cached query and runs it; OnQueryLoaded
        /// fills this entity from the result.
        /// </summary>
        private bool LoadByPrimaryKeyDynamic(int packageID)
        {
            esSSoftwarePackagesQuery query = this.GetDynamicQuery();
            query.Where(query.PackageID == packageID);		    
            return query.Load();
        }

		#endregion

		#region LoadByPrimaryKeyStoredProcedure
		
		/// <summary>
		/// Passes the key under the PackageID property name to the stored procedure the entity
		/// names as its load-by-key procedure.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(int packageID)
        {
            esParameters parms = new esParameters();
            parms.Add(SSoftwarePackagesMetadata.PropertyNames.PackageID, packageID);		    
            return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }
        #endregion

		#region IEnumerable Members

		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Sets a value by property name, with conversion chosen by the value's runtime type.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
		    // Ensures a row exists to write into, so setting a property on a fresh entity works.
		    if (this.Row == null) this.AddNew();

            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
            
            if (col != null)
            {
                // Null and strings go through the str wrapper, which parses them; for example,
                // "42" for PackageID becomes 42 through Convert.ToInt32, and null or "" clears the
                // value.
                if (value == null || value is string)
                {
					switch (name)
					{
						case "PackageID" : this.str.PackageID = (string)value; break;
 						case "ReleaseNumber" : this.str.ReleaseNumber = (string)value; break;
 						case "Description" : this.str.Description = (string)value; break;
						case "ReleaseDate" : this.str.ReleaseDate = (string)value; break;
 						case "FileName" : this.str.FileName = (string)value; break;
 						case "PackageLocation" : this.str.PackageLocation = (string)value; break;
					}
                }
                else
                {
					// Only int for PackageID and DateTime for ReleaseDate are accepted here; any
					// other type, such as a long for PackageID, leaves the entity unchanged
					// without an error.
					switch (name)
					{
						case "PackageID":
						
							if (value == null || value is int)
								this.PackageID = (System.Nullable<int>)value;
							break;
						case "ReleaseDate":
						
							if (value == null || value is System.DateTime)
								this.ReleaseDate = (System.Nullable<System.DateTime>)value;
							break;
						default: break;
					}		
                }
            }
            else if (this.Row.Table.Columns.Contains(name))
            {
            	// A name not in the metadata but present as a row column is written as is, with no
            	// conversion.
            	this.Row[name] = value;
            }
            else
            {
                // A name that is neither a mapped property nor a row column raises an exception.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
		}
		#endregion	

        #region Properties

		/// <summary>
		/// Typed accessors read and write the row by column name; nullable types let database nulls
		/// come through as null.
		/// </summary>
		public virtual System.Nullable<int> PackageID
		{
			get
			{
				return base.GetSystemInt32(SSoftwarePackagesMetadata.ColumnNames.PackageID);
			}
			set
			{
				base.SetSystemInt32(SSoftwarePackagesMetadata.ColumnNames.PackageID, value);
			}
		}			
		
		public virtual System.String ReleaseNumber
		{
			get
			{
				return base.GetSystemString(SSoftwarePackagesMetadata.ColumnNames.ReleaseNumber);
			}
			set
			{
				base.SetSystemString(SSoftwarePackagesMetadata.ColumnNames.ReleaseNumber, value);
			}
		}			
		
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString(SSoftwarePackagesMetadata.ColumnNames.Description);
			}
			set
			{
				base.SetSystemString(SSoftwarePackagesMetadata.ColumnNames.Description, value);
			}
		}			
		
		public virtual System.Nullable<System.DateTime> ReleaseDate
		{
			get
			{
				return base.GetSystemDateTime(SSoftwarePackagesMetadata.ColumnNames.ReleaseDate);
			}
			set
			{
				base.SetSystemDateTime(SSoftwarePackagesMetadata.ColumnNames.ReleaseDate, value);
			}
		}			
		
		public virtual System.String FileName
		{
			get
			{
				return base.GetSystemString(SSoftwarePackagesMetadata.ColumnNames.FileName);
			}
			set
			{
				base.SetSystemString(SSoftwarePackagesMetadata.ColumnNames.FileName, value);
			}
		}			
		
		public virtual System.String PackageLocation
		{
			get
			{
				return base.GetSystemString(SSoftwarePackagesMetadata.ColumnNames.PackageLocation);
			}
			set
			{
				base.SetSystemString(SSoftwarePackagesMetadata.ColumnNames.PackageLocation, value);
			}
		}			
		
		#endregion
		
		#region esStrings	
		[NonSerialized]
		private esStrings esstrings = null;		
		
		/// <summary>
		/// Created on first access and then reused for this entity; marked NonSerialized, so it is
		/// rebuilt after deserialization.
		/// </summary>
		public esStrings str
		{
			get
			{
				if (this.esstrings == null)
				{
					this.esstrings = new esStrings(this);
				}
			
				return this.esstrings;
			}
		}
		
        /// <summary>
        /// Exposes each column as text: getters return an empty string for null, and setters treat
        /// null or empty as null.
        /// </summary>
        public sealed class esStrings
        {	
			#region Constructor
			public esStrings(esSSoftwarePackages entity)
            {	
                this.entity = entity;
            }
            #endregion
			
			#region Properties
			 
			public System.String PackageID
			{
				get
				{
					System.Nullable<System.Int32> data = entity.PackageID;
					// Uses Convert.ToString with the current culture.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Non-numeric text throws FormatException, and numbers beyond the int range
					// throw OverflowException.
					if (value == null || value.Length == 0) 
						entity.PackageID = null;
					else
						entity.PackageID = System.Convert.ToInt32(value);
				}
			}

			 
			public System.String ReleaseNumber
			{
				get
				{
					System.String data = entity.ReleaseNumber;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.ReleaseNumber = null;
					else
						entity.ReleaseNumber = System.Convert.ToString(value);
				}
			}

			 
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.Description = null;
					else
						entity.Description = System.Convert.ToString(value);
				}
			}

			 
			public System.String ReleaseDate
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.ReleaseDate;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Parsing uses the current culture, so the same text can mean different dates
					// on machines with different culture settings.
					if (value == null || value.Length == 0) 
						entity.ReleaseDate = null;
					else
						entity.ReleaseDate = System.Convert.ToDateTime(value);
				}
			}

			 
			public System.String FileName
			{
				get
				{
					System.String data = entity.FileName;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.FileName = null;
					else
						entity.FileName = System.Convert.ToString(value);
				}
			}

			 
			public System.String PackageLocation
			{
				get
				{
					System.String data = entity.PackageLocation;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.PackageLocation = null;
					else
						entity.PackageLocation = System.Convert.ToString(value);
				}
			}
			

			#endregion
			

			private esSSoftwarePackages entity;
		}
		#endregion

        #region RowAction Delegates

		/// <summary>
		/// Same wiring as in the collection, but it uses the entity's connection and routes results
		/// to PopulateEntity.
		/// </summary>
		protected void InitQuery(esSSoftwarePackagesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}

        /// <summary>
        /// An entity holds one record; a result with more than one row throws, and the result of
        /// PopulateEntity is passed back as the load result.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected bool OnQueryLoaded(DataTable table)
        {
            bool retVal = this.PopulateEntity(table);

            if(this.RowCount > 1)
            {
                throw new Exception("esSSoftwarePackages can only hold one record of data");
            }

            return retVal;
        }
        #endregion
     
	}
}

namespace BraneRio
{
	/// <summary>
	/// Concrete package entity: it owns the cached query that the base's dynamic LoadByPrimaryKey
	/// uses.
	/// </summary>
	public class SSoftwarePackages : esSSoftwarePackages
	{
		private SSoftwarePackagesQuery query;

        /// <summary>
        /// Returns an empty list, so no child collections are exposed as hierarchical properties.
        /// </summary>
        protected override System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> GetHierarchicalProperties()
		{
            System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor> props = new System.Collections.Generic.List<EntitySpaces.Core.esPropertyDescriptor>();

            return props;
		}

        /// <summary>
        /// These key hooks are empty, so saving copies no keys to or from related objects.
        /// </summary>
        protected override void ApplyPreSaveKeys() 
		{
		}

        protected override void ApplyPostSaveKeys()
		{
		}

        protected override void ApplyPostOneSaveKeys()
		{
		}
		
		#region Default Constructor
		public SSoftwarePackages()
		{

		}
		#endregion	
        	
		#region Constructor with DataRow
		public SSoftwarePackages(DataRow row) : base(row)
		{
	
		}
		#endregion

		override protected IMetadata Meta
        {
            get { return SSoftwarePackagesMetadata.Meta(); }
        }

		/// <summary>
		/// Supplies the query for LoadByPrimaryKeyDynamic, creating and wiring it on first use and
		/// then reusing it.
		/// </summary>
		override protected esSSoftwarePackagesQuery GetDynamicQuery()
		{
			if(this.query == null) 
			{
				this.query = new SSoftwarePackagesQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		#region QUERY LOGIC
		/// <summary>
		/// Shares the query field with GetDynamicQuery, so filters set here and key loads act on
		/// the same instance until QueryReset.
		/// </summary>
		public SSoftwarePackagesQuery Query
		{
			get 
			{
				if(this.query == null) 
				{
					this.query = new SSoftwarePackagesQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			query = null;
		}

		/// <summary>
		/// Replaces the cached query with the caller's, wires it to this entity, then loads; more
		/// than one matching row throws in OnQueryLoaded.
		/// </summary>
		public bool Load(SSoftwarePackagesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
	}
}

namespace BraneRio
{
	/// <summary>
	/// Column items for package filters; PackageID is typed Int32 and ReleaseDate DateTime, and the
	/// rest are strings.
	/// </summary>
	public abstract class esSSoftwarePackagesQuery : QueryBase
	{
		override protected IMetadata Meta
        {
            get { return SSoftwarePackagesMetadata.Meta(); }
        }
        public esQueryItem PackageID
        {
            get { return new esQueryItem(this, SSoftwarePackagesMetadata.ColumnNames.PackageID, esSystemType.Int32); }
        }
        public esQueryItem ReleaseNumber
        {
            get { return new esQueryItem(this, SSoftwarePackagesMetadata.ColumnNames.ReleaseNumber, esSystemType.String); }
        }
        public esQueryItem Description
        {
            get { return new esQueryItem(this, SSoftwarePackagesMetadata.ColumnNames.Description, esSystemType.String); }
        }
        public esQueryItem ReleaseDate
        {
            get { return new esQueryItem(this, SSoftwarePackagesMetadata.ColumnNames.ReleaseDate, esSystemType.DateTime); }
        }
        public esQueryItem FileName
        {
            get { return new esQueryItem(this, SSoftwarePackagesMetadata.ColumnNames.FileName, esSystemType.String); }
        }
        public esQueryItem PackageLocation
        {
            get { return new esQueryItem(this, SSoftwarePackagesMetadata.ColumnNames.PackageLocation, esSystemType.String); }
        }
	}

	/// <summary>
	/// Concrete package collection with the same cached-query pattern as the identifier-type
	/// collection.
	/// </summary>
	public class SSoftwarePackagesCollection : esSSoftwarePackagesCollection, System.Collections.Generic.IEnumerable<SSoftwarePackages>
	{
		private SSoftwarePackagesQuery query;

        public SSoftwarePackagesCollection()
        {

        }
        
		/// <summary>
		/// Copies the entity references into a new List; the list and the collection share the same
		/// entity objects.
		/// </summary>
		public static implicit operator System.Collections.Generic.List<SSoftwarePackages>(SSoftwarePackagesCollection coll)
        {
			System.Collections.Generic.List<SSoftwarePackages> list = new System.Collections.Generic.List<SSoftwarePackages>();
 			
			foreach (SSoftwarePackages emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
        }

		override protected IMetadata Meta
        {
            get { return SSoftwarePackagesMetadata.Meta(); }
        }
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null) 
			{
				this.query = new SSoftwarePackagesQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		override protected EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new BraneRio.SSoftwarePackages(row);
		}

		override protected EntitySpaces.Core.esEntity CreateEntity()
		{
			return new BraneRio.SSoftwarePackages();
		}
		
		#region QUERY LOGIC
		public SSoftwarePackagesQuery Query
		{
			get 
			{
				if(this.query == null) 
				{
					this.query = new SSoftwarePackagesQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			query = null;
		}

		public bool Load(SSoftwarePackagesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion
		
		#region IEnumerable<SSoftwarePackages> Members

		/// <summary>
		/// The cast calls the non-generic base enumerator, not this method, and each item is cast
		/// to SSoftwarePackages.
		/// </summary>
		System.Collections.Generic.IEnumerator<SSoftwarePackages> System.Collections.Generic.IEnumerable<SSoftwarePackages>.GetEnumerator()
		{
			foreach(SSoftwarePackages entity in (System.Collections.IEnumerable)this)
				yield return entity;
		}

		#endregion

		public SSoftwarePackages AddNew()
		{
			SSoftwarePackages entity = base.AddNewEntity() as SSoftwarePackages;
			
			return entity;
		}

		/// <summary>
		/// Looks up the int key among rows already in the collection, without querying the
		/// database.
		/// </summary>
		public SSoftwarePackages FindByPrimaryKey(int packageID)
		{
			return base.FindByPrimaryKey(packageID) as SSoftwarePackages;
		}
	}

	/// <summary>
	/// Concrete query that the collection and entity create; GetQueryName returns the name that
	/// identifies it.
	/// </summary>
	public class SSoftwarePackagesQuery : esSSoftwarePackagesQuery
	{
        public SSoftwarePackagesQuery()
        {

        }
        
	    /// <summary>
	    /// Sets the alias used for this table when the query takes part in a join.
	    /// </summary>
	    public SSoftwarePackagesQuery(string joinAlias)
	    {
		    this.es.JoinAlias = joinAlias;
	    }
		
		override protected string GetQueryName()
		{
			return "SSoftwarePackagesQuery";
		}
	}
}
