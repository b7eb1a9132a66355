/*
 * Gives EntitySpaces typed access to rows of the S_Categories table through three parts: a
 * collection of SCategories entities, a query class for it, and a singleton metadata object that
 * describes eight columns. The collection builds one SCategoriesQuery lazily, wires it through
 * InitQuery and loads rows through it, and CreateEntityForCollection wraps each returned DataRow
 * as an SCategories. A static field initializer builds the metadata singleton and its provider map
 * when the type is first used, so Meta() needs no setup call. Column names and property names
 * match except for ID, whose property is Id.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Collections.Generic;

namespace BraneRio
{
	#region SCategoriesCollection

	public partial class SCategoriesCollection : esSCategoriesCollection, System.Collections.Generic.IEnumerable<SCategories>
	{
		/// <summary>
		/// Cached query shared by GetDynamicQuery, Query and Load; it is null until first needed or
		/// after QueryReset.
		/// </summary>
		private SCategoriesQuery query;

		public SCategoriesCollection() : base()
		{
		}

        /// <summary>
        /// Copies the collection's entities into a new list in enumeration order; an empty
        /// collection gives an empty list, and later adds or removals on the collection do not
        /// change the returned list.
        /// </summary>
        public static implicit operator System.Collections.Generic.List<SCategories>(SCategoriesCollection coll)
        {
            System.Collections.Generic.List<SCategories> list = new System.Collections.Generic.List<SCategories>();

            foreach (SCategories entity in coll)
                list.Add(entity);

            return list;
        }

		protected override IMetadata Meta
		{
			get	{ return SCategoriesMetadata.Meta();	}
		}

        protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
        {
            // The query is created and wired only once, so the framework and callers of Query
            // build on the same object.
            if (this.query == null)
            {
                this.query = new SCategoriesQuery();
                this.InitQuery(query);
            }
            return query;
        }

		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new SCategories(row);
		}

		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
			return new SCategories();
		}
	

		#region Query Logic
        public SCategoriesQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new SCategoriesQuery();
                    this.InitQuery(query);
                }

                return this.query;
            }
        }

        /// <summary>
        /// Dropping the cached query makes the next Query or GetDynamicQuery call create and wire a
        /// fresh one, so conditions added to the old query no longer apply.
        /// </summary>
        public void QueryReset()
        {
            this.query = null;
        }

		public bool Load(SCategoriesQuery query)
		{
            // The supplied query replaces the cached one and is wired to this collection before
            // loading, so Query returns it from now on; the result is whatever its Load reports.
            this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion

		public SCategories AddNew()
		{
			SCategories entity = base.AddNewEntity() as SCategories;
			return entity;
		}

		public SCategories FindByPrimaryKey(System.Int32 autoID)
		{
			// Looks up a loaded entity by its AutoID value; the as cast turns a result of any
			// other type into null.
			return base.FindByPrimaryKey(autoID) as SCategories;
		}
		
        
        #region IEnumerable<SCategories> Members

        System.Collections.Generic.IEnumerator<SCategories> System.Collections.Generic.IEnumerable<SCategories>.GetEnumerator()
        {
            // Enumerates the non-generic sequence and converts each element with as, so an element
            // that is not SCategories comes out as null instead of throwing.
            foreach (object entity in (System.Collections.IEnumerable)this)
            {
                yield return entity as SCategories;
            }
        }


        #endregion
	}
	
	#endregion

    #region SCategoriesQuery
    public class SCategoriesQuery : esSCategoriesQuery
    {
        public SCategoriesQuery()
            : base()
        {

        }

        public SCategoriesQuery(string joinAlias)
            : base()
        {
            // Records joinAlias in es.JoinAlias; the parameterless constructor leaves it unset.
            this.es.JoinAlias = joinAlias;
        }

        protected override string GetQueryName()
        {
            return "SCategoriesQuery";
        }
    }
	
	#endregion
	
    #region SCategoriesMetadata

    public class SCategoriesMetadata : esMetadata, IMetadata
    {
        /// <summary>
        /// Singleton returned by Meta(); RegisterDelegateesDefault sets it once, under a lock.
        /// </summary>
        private static SCategoriesMetadata meta;
        /// <summary>
        /// Maps provider-map names to the delegates that build their provider metadata; only
        /// esDefault is registered in this class.
        /// </summary>
        protected static Dictionary<string, MapToMeta> mapDelegates;

        #region Protected Constructor

        /// <summary>
        /// Protected, so instances come only from RegisterDelegateesDefault or from subclasses.
        /// Each column gets its database name, an ordinal from 0 to 7, a CLR type and the property
        /// it maps to.
        /// </summary>
        protected SCategoriesMetadata()
        {
            _columns = new EntitySpaces.Interfaces.esColumnMetadataCollection();
            EntitySpaces.Interfaces.esColumnMetadata c;

            c = new EntitySpaces.Interfaces.esColumnMetadata("AutoID", 0, typeof(System.Int32), esSystemType.Int32);
            c.PropertyName = "AutoID";
            // AutoID is the only primary-key column, which is why FindByPrimaryKey takes a single
            // Int32.
            c.IsInPrimaryKey = true;
            c.NumericPrecision = 10;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("ID", 1, typeof(System.String), esSystemType.String);
            c.PropertyName = "Id";
            c.CharacterMaxLength = 21;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("ApplicableFunction", 2, typeof(System.String), esSystemType.String);
            c.PropertyName = "ApplicableFunction";
            c.CharacterMaxLength = 10;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("Category", 3, typeof(System.String), esSystemType.String);
            c.PropertyName = "Category";
            c.CharacterMaxLength = 10;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("ApplicableJobType", 4, typeof(System.String), esSystemType.String);
            c.PropertyName = "ApplicableJobType";
            c.CharacterMaxLength = 500;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("ApplicableTaskType", 5, typeof(System.String), esSystemType.String);
            c.PropertyName = "ApplicableTaskType";
            c.CharacterMaxLength = 500;
            // ApplicableTaskType and CategoryAttributes are the only columns marked nullable here.
            c.IsNullable = true;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("DisplaySequence", 6, typeof(System.Int32), esSystemType.Int32);
            c.PropertyName = "DisplaySequence";
            c.NumericPrecision = 10;
            _columns.Add(c);

            c = new EntitySpaces.Interfaces.esColumnMetadata("CategoryAttributes", 7, typeof(System.String), esSystemType.String);
            c.PropertyName = "CategoryAttributes";
            // Length recorded for the column that esDefault maps to ntext.
            c.CharacterMaxLength = 536870911;
            c.IsNullable = true;
            _columns.Add(c);

        }
        #endregion
        
        static public SCategoriesMetadata Meta()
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
        public EntitySpaces.Interfaces.esColumnMetadataCollection Columns
        {
            get { return base._columns; }
        }

        #region ColumnNames
        public class ColumnNames
        {
            public const string AutoID = "AutoID";
            /// <summary>
            /// The column is ID; PropertyNames.Id differs only in case.
            /// </summary>
            public const string Id = "ID";
            public const string ApplicableFunction = "ApplicableFunction";
            public const string Category = "Category";
            public const string ApplicableJobType = "ApplicableJobType";
            public const string ApplicableTaskType = "ApplicableTaskType";
            public const string DisplaySequence = "DisplaySequence";
            public const string CategoryAttributes = "CategoryAttributes";
        }
        #endregion	
        
        #region PropertyNames
        public class PropertyNames
        {
            public const string AutoID = "AutoID";
            public const string Id = "Id";
            public const string ApplicableFunction = "ApplicableFunction";
            public const string Category = "Category";
            public const string ApplicableJobType = "ApplicableJobType";
            public const string ApplicableTaskType = "ApplicableTaskType";
            public const string DisplaySequence = "DisplaySequence";
            public const string CategoryAttributes = "CategoryAttributes";
        }
        #endregion	

        public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            // The dictionary indexer throws KeyNotFoundException for an unregistered mapName, for
            // example any name other than esDefault; a registered name returns its delegate's
            // result.
            MapToMeta mapDel = mapDelegates[mapName];
            if (mapDel != null)
            {
                return mapDel(mapName);
            }
            else
            {
                return null;
            }
        }
        #region MAP esDefault

        /// <summary>
        /// Runs from the static initializer of _esDefault. It creates the dictionary and the
        /// singleton if they are absent, registers esDefault and calls it once so the provider
        /// metadata is built up front. A second registration would throw ArgumentException from
        /// Dictionary.Add on the duplicate key.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            lock (typeof(SCategoriesMetadata))
            {
                if (SCategoriesMetadata.mapDelegates == null)
                {
                    SCategoriesMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (SCategoriesMetadata.meta == null)
                {
                    SCategoriesMetadata.meta = new SCategoriesMetadata();
                }

                MapToMeta mapDel = new MapToMeta(meta.esDefault);
                SCategoriesMetadata.mapDelegates.Add("esDefault", mapDel);
                mapDel("esDefault");
            }
            return 0;
        }

        /// <summary>
        /// Builds type maps keyed by property name (Id, not ID) and names S_Categories as both read
        /// source and write destination. It caches the result under esDefault, so later calls with
        /// esDefault return the same object.
        /// </summary>
        private EntitySpaces.Interfaces.esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!_providerMetadataMaps.ContainsKey(mapName))
            {
                EntitySpaces.Interfaces.esProviderSpecificMetadata meta = new EntitySpaces.Interfaces.esProviderSpecificMetadata();


                meta.AddTypeMap("AutoID", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
                meta.AddTypeMap("Id", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("ApplicableFunction", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Category", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("ApplicableJobType", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("ApplicableTaskType", new EntitySpaces.Interfaces.esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("DisplaySequence", new EntitySpaces.Interfaces.esTypeMap("int", "System.Int32"));
                meta.AddTypeMap("CategoryAttributes", new EntitySpaces.Interfaces.esTypeMap("ntext", "System.String"));			


                meta.Source = "S_Categories";
                meta.Destination = "S_Categories";
                
                _providerMetadataMaps["esDefault"] = meta;
            }

            return _providerMetadataMaps["esDefault"];
        }
        #endregion
        
        /// <summary>
        /// This field initializer sets meta and mapDelegates before the first static access to the
        /// type, which is what lets Meta() return a non-null value.
        /// </summary>
        static private int _esDefault = SCategoriesMetadata.RegisterDelegateesDefault();
	}
	#endregion
	
}
