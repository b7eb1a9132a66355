/*
 * Gives EntitySpaces typed access to single records and collections of SCodes rows. The abstract
 * base types (esSCodesCollection, esSCodes, esSCodesQuery) carry the shared logic, and the
 * concrete SCodesCollection, SCodes and SCodesQuery supply the queries and create the entities.
 * Every load runs through a cached SCodesQuery whose OnLoadDelegate, set by InitQuery, points back
 * at its owner. The collection's handler fills the whole collection from the DataTable, while the
 * entity's handler fills one entity and rejects more than one row. Typed properties read and write
 * the current row by SCodesMetadata column name, and the nested esStrings view converts them to
 * and from strings for SetProperty.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml;
using System.Collections.Generic;

namespace BraneRio
{
	#region SCodesCollection

	public abstract class esSCodesCollection : CollectionBase
	{
		public esSCodesCollection() : base()
		{
		}
		
		protected override string GetCollectionName()
		{
			return "SCodesCollection";
		}

		/// <summary>
		/// Points the query's load callback at OnQueryLoaded and gives it this collection's
		/// connection, so the rows it loads land here; a null query throws NullReferenceException.
		/// </summary>
		protected void InitQuery(esSCodesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}		

		/// <summary>
		/// Fills the collection from the loaded table and returns true only if at least one row
		/// resulted, so an empty result gives false.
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

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The as cast turns a query of any other type into null, which InitQuery then
			// dereferences.
			InitQuery(query as esSCodesQuery);
		}		

		public virtual SCodes DetachEntity(SCodes entity)
		{
			return base.DetachEntity(entity) as SCodes;
		}
		
		public virtual SCodes AttachEntity(SCodes entity)
		{
			return base.AttachEntity(entity) as SCodes;
		}
		
		public virtual void Combine(SCodesCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Hides the base indexer to return SCodes; an element of another type comes back as null.
		/// </summary>
		new public SCodes this[int index]
		{
			get
			{
				return base[index] as SCodes;
			}
		}

		public override Type GetEntityType()
		{
			return typeof(SCodes);
		}
	}

	#endregion

	#region SCodes

	public abstract class esSCodes : EntityBase
	{
		#region GetDynamicQuery
		/// <summary>
		/// Created lazily by str; NonSerialized, so after deserialization it is rebuilt on first
		/// access.
		/// </summary>
		[System.NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Returns null here; SCodes overrides it. LoadByPrimaryKeyDynamic calls Where on the
		/// result, so any other subclass used with dynamic SQL must override it too.
		/// </summary>
		virtual protected esSCodesQuery GetDynamicQuery()
		{
			return null;
		}
		#endregion
		
		public esSCodes()
		{
		}

		public esSCodes(DataRow row)
			: base(row)
		{
		}

		#region LoadByPrimaryKey

		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		///	<returns>Returns true upon success, false upon failure.</returns>
		public virtual bool LoadByPrimaryKey(System.Int32 autoID)
		{
			// The connection's SqlAccessType picks the loader: DynamicSQL builds a query, and
			// every other value calls the stored procedure.
			if (base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(autoID);
			else
				return LoadByPrimaryKeyStoredProcedure(autoID);
		}

		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		///	<returns>Returns true upon success, false upon failure.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Int32 autoID)
		{
			// Same choice as the overload above, but the caller supplies the access type instead
			// of the connection.
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(autoID);
			else
				return LoadByPrimaryKeyStoredProcedure(autoID);
		}

		/// <summary>
		/// Loads a single row of via the primary key with a dynamic query (no stored procedures).
		/// </summary>
		///	<returns>Returns true upon success, false upon failure.</returns>
		private bool LoadByPrimaryKeyDynamic(System.Int32 autoID)
		{
			esSCodesQuery query = this.GetDynamicQuery();
			// Adds an AutoID equality filter to the entity's cached query; Load then runs it and
			// OnQueryLoaded fills this entity.
			query.Where(query.AutoID == autoID);
			return query.Load();
		}

		/// <summary>
		/// Loads a single row of via the primary key with a stored procedure loader.
		/// </summary>
		///	<returns>Returns true upon success, false upon failure.</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 autoID)
		{
			esParameters parms = new esParameters();
			// The parameter is named after the key column, and es.spLoadByPrimaryKey supplies the
			// procedure name.
			parms.Add("AutoID", autoID);

			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#region SetProperties

		public override void SetProperties(System.Collections.IDictionary values)
		{
			// The foreach casts each key to string, so a non-string key throws
			// InvalidCastException; entries are applied through SetProperty in the dictionary's
			// order.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// Creates a row first so that the raw-column branch below has a table to check.
			if (this.Row == null) this.AddNew();

			// Names with column metadata are converted below; other names may still match a raw
			// column of the row's table, and anything else throws.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null or string values go through the esStrings setters, which parse them. For
				// DisplaySequence, "12" becomes 12, "" or null becomes null, and "abc" throws
				// FormatException. A metadata name missing from this switch is left unchanged.
				if (value == null || value is System.String)
				{
					switch (name)
					{

						case "AutoID":					this.str.AutoID = (string)value; break;
									
						case "Id":					this.str.Id = (string)value; break;
									
						case "CategoryID":					this.str.CategoryID = (string)value; break;
									
						case "StatusCode":					this.str.StatusCode = (string)value; break;
									
						case "DisplaySequence":					this.str.DisplaySequence = (string)value; break;
									
						case "Behaviour":					this.str.Behaviour = (string)value; break;
									
						case "Def":					this.str.Def = (string)value; break;
									
						case "ShowInList":					this.str.ShowInList = (string)value; break;
									
						case "ParentStatus":					this.str.ParentStatus = (string)value; break;
									
						case "ApplicableItemTypes":					this.str.ApplicableItemTypes = (string)value; break;
									
						case "CodeAttributes":					this.str.CodeAttributes = (string)value; break;
					}
				}
				else
				{
					// Other values are assigned only when they are Int32 and the name is AutoID or
					// DisplaySequence. A long 5 for DisplaySequence, or a non-string value for a
					// string property, changes nothing.
					switch (name)
					{
						case "AutoID":
						
							if (value == null || value is System.Int32)
								this.AutoID = (System.Int32?)value;
							break;
						
						case "DisplaySequence":
						
							if (value == null || value is System.Int32)
								this.DisplaySequence = (System.Int32?)value;
							break;					
					}				
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A column without metadata gets the value as given, with no conversion.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		

		#region AutoID
		virtual public System.Int32? AutoID
		{
			get
			{
				// Each typed property reads and writes the current row through the base class,
				// keyed by SCodesMetadata.ColumnNames; null means the field has no value.
				return base.GetSystemInt32(SCodesMetadata.ColumnNames.AutoID);
			}
			
			set
			{
				base.SetSystemInt32(SCodesMetadata.ColumnNames.AutoID, value);
			}
		}
		#endregion
		
		#region Id
		virtual public System.String Id
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.Id, value);
			}
		}
		#endregion
		
		#region CategoryID
		virtual public System.String CategoryID
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.CategoryID);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.CategoryID, value);
			}
		}
		#endregion
		
		#region StatusCode
		virtual public System.String StatusCode
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.StatusCode);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.StatusCode, value);
			}
		}
		#endregion
		
		#region DisplaySequence
		virtual public System.Int32? DisplaySequence
		{
			get
			{
				return base.GetSystemInt32(SCodesMetadata.ColumnNames.DisplaySequence);
			}
			
			set
			{
				base.SetSystemInt32(SCodesMetadata.ColumnNames.DisplaySequence, value);
			}
		}
		#endregion
		
		#region Behaviour
		virtual public System.String Behaviour
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.Behaviour);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.Behaviour, value);
			}
		}
		#endregion
		
		#region Def
		virtual public System.String Def
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.Def);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.Def, value);
			}
		}
		#endregion
		
		#region ShowInList
		virtual public System.String ShowInList
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.ShowInList);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.ShowInList, value);
			}
		}
		#endregion
		
		#region ParentStatus
		virtual public System.String ParentStatus
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.ParentStatus);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.ParentStatus, value);
			}
		}
		#endregion
		
		#region ApplicableItemTypes
		virtual public System.String ApplicableItemTypes
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.ApplicableItemTypes);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.ApplicableItemTypes, value);
			}
		}
		#endregion
		
		#region CodeAttributes
		virtual public System.String CodeAttributes
		{
			get
			{
				return base.GetSystemString(SCodesMetadata.ColumnNames.CodeAttributes);
			}
			
			set
			{
				base.SetSystemString(SCodesMetadata.ColumnNames.CodeAttributes, value);
			}
		}
		#endregion

		#region String Properties

		public esStrings str
		{
			get
			{
				// Built on first use and then reused, so all string access for this entity goes
				// through one esStrings.
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				
				return esstrings;
			}		
		}
		
		/// <summary>
		/// String view over the typed properties. Getters turn null into String.Empty, and setters
		/// turn null or empty into null and convert anything else, so a value that was cleared
		/// reads back as an empty string.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esSCodes entity)
			{
				this.entity = entity;
			}
		
			public System.String AutoID
			{
				get
				{
					System.Int32? data = entity.AutoID;
					return data == null ? String.Empty : Convert.ToString(data.Value);
				}
				
				set
				{
					// Convert.ToInt32 uses the current culture; it throws FormatException for text
					// such as "1a" and OverflowException past the Int32 range, for example
					// "3000000000".
					if (value == null || value.Length == 0)
						entity.AutoID = null;
					else
						entity.AutoID = Convert.ToInt32(value);
				}
			}
			
			public System.String Id
			{
				get
				{
					System.String data = entity.Id;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = Convert.ToString(value);
				}
			}
			
			public System.String CategoryID
			{
				get
				{
					System.String data = entity.CategoryID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.CategoryID = null;
					else
						entity.CategoryID = Convert.ToString(value);
				}
			}
			
			public System.String StatusCode
			{
				get
				{
					System.String data = entity.StatusCode;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.StatusCode = null;
					else
						entity.StatusCode = Convert.ToString(value);
				}
			}
			
			public System.String DisplaySequence
			{
				get
				{
					System.Int32? data = entity.DisplaySequence;
					return data == null ? String.Empty : Convert.ToString(data.Value);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.DisplaySequence = null;
					else
						entity.DisplaySequence = Convert.ToInt32(value);
				}
			}
			
			public System.String Behaviour
			{
				get
				{
					System.String data = entity.Behaviour;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Behaviour = null;
					else
						entity.Behaviour = Convert.ToString(value);
				}
			}
			
			public System.String Def
			{
				get
				{
					System.String data = entity.Def;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Def = null;
					else
						entity.Def = Convert.ToString(value);
				}
			}
			
			public System.String ShowInList
			{
				get
				{
					System.String data = entity.ShowInList;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.ShowInList = null;
					else
						entity.ShowInList = Convert.ToString(value);
				}
			}
			
			public System.String ParentStatus
			{
				get
				{
					System.String data = entity.ParentStatus;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.ParentStatus = null;
					else
						entity.ParentStatus = Convert.ToString(value);
				}
			}
			
			public System.String ApplicableItemTypes
			{
				get
				{
					System.String data = entity.ApplicableItemTypes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.ApplicableItemTypes = null;
					else
						entity.ApplicableItemTypes = Convert.ToString(value);
				}
			}
			
			public System.String CodeAttributes
			{
				get
				{
					System.String data = entity.CodeAttributes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.CodeAttributes = null;
					else
						entity.CodeAttributes = Convert.ToString(value);
				}
			}			
			/// <summary>
			/// Entity whose typed properties this view reads and writes.
			/// </summary>
			private esSCodes entity;
		}
		#endregion

		#region Query Logic
		protected void InitQuery(esSCodesQuery query)
		{
			// Same wiring as the collection's InitQuery but with the entity's connection, so loads
			// fill this entity.
			query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The entity is filled before the row check, so a multi-row result throws only after
			// population; a single row returns PopulateEntity's result.
			bool val = this.PopulateEntity(table);
			if (this.RowCount > 1)
			{
				throw new Exception("esSCodes can only hold one record of data");
			}			
			return val;
		}			
		#endregion
	}

	#endregion
	
	#region SCodes

	/// <summary>
	/// Represents a single record in the <c>S_Codes</c> table.
	/// </summary>
	public class SCodes : esSCodes
	{		
		#region Private Fields
		/// <summary>
		/// Parsed form of CodeAttributes, built on the first read of CodeAttributesXml and then
		/// reused.
		/// </summary>
		private XmlDocument codeAttributesXmlInternal;
		#endregion
		
		#region Hierarchy Load Logic
		
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			// The list is empty: this entity exposes no hierarchical properties.
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor> ();

			return props;
		}		
		#endregion

		#region Preload Functions

		/// <summary>
		/// The pre-save and post-save key hooks do nothing for this entity.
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
		#endregion

		public SCodes()
		{
		}
		
		public SCodes(DataRow row)
			:base(row)
		{
		}
		
		
		#region CodeAttributesXml

		public XmlDocument CodeAttributesXml
		{
			get
			{
				// Parsed only once, so later changes to CodeAttributes are not reflected, and
				// nothing here writes edits of the document back to it.
				if (this.codeAttributesXmlInternal == null)
				{
					this.codeAttributesXmlInternal = new XmlDocument();
					// With no resolver, parsing does not fetch any external resources the XML
					// references.
					this.codeAttributesXmlInternal.XmlResolver = null;
					// Null or empty CodeAttributes leaves an empty document. Malformed text makes
					// LoadXml throw XmlException, and because the field is already set, the next
					// read returns the cached document without parsing again.
					if (!string.IsNullOrEmpty(this.CodeAttributes))
					{
						this.codeAttributesXmlInternal.LoadXml(this.CodeAttributes);
					}
				}

				return this.codeAttributesXmlInternal;
			}

		}
		#endregion

		#region IMetadata

		protected override IMetadata Meta
		{
			get	{ return SCodesMetadata.Meta();	}
		}
		#endregion

		#region GetDynamicQuery
		
		override protected esSCodesQuery GetDynamicQuery()
		{
			// Shares the query field with Query, so LoadByPrimaryKey and callers of Query build on
			// one object until QueryReset.
			if (this.query == null)
			{
				this.query = new SCodesQuery();
				this.InitQuery(query);
			}
			return query;
		}
		#endregion

		#region Query Logic
        public SCodesQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new SCodesQuery();
                    this.InitQuery(query);
                }

                return this.query;
            }
        }

        public void QueryReset()
        {
            // The next Query or GetDynamicQuery call creates and wires a fresh query, so earlier
            // filters such as a LoadByPrimaryKey condition no longer apply.
            this.query = null;
        }

		public bool Load(SCodesQuery query)
		{
            // Replaces and wires the cached query before loading, so Query returns it afterwards.
            this.query = query;
			this.InitQuery(this.query);			
			return Query.Load();
		}
		#endregion
		
		
		private SCodesQuery query;		
	}
	#endregion

	#region SCodesQuery
	
	public abstract class esSCodesQuery : QueryBase
	{
		protected override IMetadata Meta
		{
			get { return SCodesMetadata.Meta(); }
		}
		
		/// <summary>
		/// Each property returns a new esQueryItem bound to this query for one column and its type,
		/// for use in conditions such as the AutoID filter in LoadByPrimaryKeyDynamic.
		/// </summary>
		public esQueryItem AutoID
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.AutoID, esSystemType.Int32); }
		}
		
		public esQueryItem Id
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.Id, esSystemType.String); }
		}
		
		public esQueryItem CategoryID
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.CategoryID, esSystemType.String); }
		}
		
		public esQueryItem StatusCode
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.StatusCode, esSystemType.String); }
		}
		
		public esQueryItem DisplaySequence
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.DisplaySequence, esSystemType.Int32); }
		}
		
		public esQueryItem Behaviour
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.Behaviour, esSystemType.String); }
		}
		
		public esQueryItem Def
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.Def, esSystemType.String); }
		}
		
		public esQueryItem ShowInList
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.ShowInList, esSystemType.String); }
		}
		
		public esQueryItem ParentStatus
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.ParentStatus, esSystemType.String); }
		}
		
		public esQueryItem ApplicableItemTypes
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.ApplicableItemTypes, esSystemType.String); }
		}
		
		public esQueryItem CodeAttributes
		{
			get { return new esQueryItem(this, SCodesMetadata.ColumnNames.CodeAttributes, esSystemType.String); }
		}
	}
	#endregion
	
	public class SCodesCollection : esSCodesCollection, IEnumerable<SCodes>
	{
		/// <summary>
		/// Cached query for this collection; it is null until first use or after QueryReset.
		/// </summary>
		private SCodesQuery query;

		public SCodesCollection() : base()
		{
		}

        /// <summary>
        /// Copies the entities into a new list in enumeration order; an empty collection gives an
        /// empty list.
        /// </summary>
        public static implicit operator System.Collections.Generic.List<SCodes>(SCodesCollection coll)
        {
            System.Collections.Generic.List<SCodes> list = new System.Collections.Generic.List<SCodes>();

            foreach (SCodes entity in coll)
                list.Add(entity);

            return list;
        }

		protected override IMetadata Meta
		{
			get	{ return SCodesMetadata.Meta();	}
		}

        protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
        {
            // The query is created and wired once, so the framework and callers of Query share it.
            if (this.query == null)
            {
                this.query = new SCodesQuery();
                this.InitQuery(query);
            }
            return query;
        }
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			// Called for each loaded DataRow to wrap it as an SCodes.
			return new SCodes(row);
		}

		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
			return new SCodes();
		}
	

		#region Query Logic
        public SCodesQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new SCodesQuery();
                    this.InitQuery(query);
                }

                return this.query;
            }
        }

        public void QueryReset()
        {
            // The next access creates and wires a fresh query without the old conditions.
            this.query = null;
        }

		public bool Load(SCodesQuery query)
		{
            // The supplied query replaces the cached one and is wired to this collection before it
            // loads.
            this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		public SCodes AddNew()
		{
			SCodes entity = base.AddNewEntity() as SCodes;
			return entity;
		}

		public SCodes FindByPrimaryKey(System.Int32 autoID)
		{
			// The as cast turns a result of any other type into null.
			return base.FindByPrimaryKey(autoID) as SCodes;
		}
		
        
        #region IEnumerable<SCodes> Members

        IEnumerator<SCodes> IEnumerable<SCodes>.GetEnumerator()
        {
            // Each element is converted with as, so a non-SCodes element yields null instead of
            // throwing.
            foreach (object entity in (System.Collections.IEnumerable)this)
            {
                yield return entity as SCodes;
            }
        }
        #endregion
	}
	
	#region SCodesQuery
	public class SCodesQuery : esSCodesQuery
	{
		public SCodesQuery()
			: base()
		{
		
		}

		public SCodesQuery(string joinAlias)
			: base()
		{
            // Records joinAlias in es.JoinAlias; the parameterless constructor leaves it unset.
            this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "SCodesQuery";
		}
	}
	#endregion
	
	
}
