/*
 * Data-access base for one SCategories row, keyed by an integer AutoID. LoadByPrimaryKey takes one
 * of two paths, chosen by the access type. One filters the subclass-supplied query on AutoID, and
 * its results pass through OnQueryLoaded, which fills the entity and rejects more than one row.
 * The other calls a stored procedure. Typed properties read and write row columns by name. The
 * nested esStrings view converts them to and from strings, and SetProperty routes each name and
 * value through whichever of the two fits the value.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.LoaderMT;
using EntitySpaces.Core;

namespace BraneRio
{
    public abstract class esSCategories : EntityBase
    {
        #region Spaces
		/// <summary>
		/// Created lazily by str; NonSerialized keeps the string view out of serialized entity
		/// state.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
        #endregion

        #region Virtual Query

        /// <summary>
        /// Returns null here, so LoadByPrimaryKeyDynamic depends on a subclass override, such as
        /// the one in SCategories, to supply a query.
        /// </summary>
        virtual protected esSCategoriesQuery GetDynamicQuery()
        {
            return null;
        }

        #endregion


        #region esSaveLoad                
	
		public esSCategories()
		{
		}
		
		public esSCategories(DataRow row) : base(row)
		{
		}

	    /// <summary>
	    /// The connection's SqlAccessType chooses the path; every access type other than DynamicSQL
	    /// takes the stored procedure route.
	    /// </summary>
	    public virtual bool LoadByPrimaryKey(Int32 autoID)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(autoID);
			else
				return LoadByPrimaryKeyStoredProcedure(autoID);
		}
        
		/// <summary>
		/// Makes the same choice, but the caller names the access type instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, Int32 autoID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(autoID);
			else
				return LoadByPrimaryKeyStoredProcedure(autoID);
		}

		private bool LoadByPrimaryKeyDynamic(Int32 autoID)
		{
		    // Adds a filter of AutoID equal to autoID to the entity's query; the loaded table then
		    // reaches OnQueryLoaded through the delegate that InitQuery attached.
		    esSCategoriesQuery query = this.GetDynamicQuery();
            query.Where(query.AutoID == autoID);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(Int32 autoID)
        {
            
            // The single parameter is named AutoID and goes to the procedure named in
            // es.spLoadByPrimaryKey.
            esParameters parms = new esParameters();
            parms.Add("AutoID",autoID);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }

		#endregion
        
        #region IDynamicEntity members

		/// <summary>
		/// Applies each key in turn through SetProperty, so an unknown name throws partway and
		/// leaves the earlier keys applied.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// A row is added first when none exists, because the fallback branch below reads
			// Row.Table.
			if (this.Row == null) this.AddNew();

			// Names with column metadata take the typed paths. Other names fall back to a raw
			// column in the row's table, and if neither exists the call throws.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and strings go through the esStrings view, which parses numeric text. For
				// example, SetProperty("DisplaySequence", "7") stores 7, and "" or null stores
				// null.
				if (value == null || value is string)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "AutoID": this.str.AutoID = (string)value; break; 
						case "Id": this.str.Id = (string)value; break; 
						case "ApplicableFunction": this.str.ApplicableFunction = (string)value; break; 
						case "Category": this.str.Category = (string)value; break; 
						case "ApplicableJobType": this.str.ApplicableJobType = (string)value; break; 
						case "ApplicableTaskType": this.str.ApplicableTaskType = (string)value; break; 
						case "DisplaySequence": this.str.DisplaySequence = (string)value; break; 
						case "CategoryAttributes": this.str.CategoryAttributes = (string)value; break; 
					}
				}
				else
				{
					// Set the property using the native type
					switch (name)
					{
						// Only the two integer properties accept native values, and only as Int32.
						// Any other type, or any other property name given a non-string value,
						// leaves the row unchanged.
						case "AutoID":
							if (value == null || value is System.Int32)
								this.AutoID = (System.Nullable<System.Int32>)value;
							break;
						case "DisplaySequence":
							if (value == null || value is System.Int32)
								this.DisplaySequence = (System.Nullable<System.Int32>)value;
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Writes the raw value into a column that exists in the table but has no metadata
				// entry.
				this.Row[name] = value;
			}
			else
			{
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
		}
		#endregion


		
		/// <summary>
		/// Reads and writes the AutoID column, the key that both primary-key load paths use.
		/// </summary>
		virtual public System.Nullable<System.Int32> AutoID
		{
			get
			{
				return base.GetSystemInt32("AutoID");
			}
			
			set
			{
				base.SetSystemInt32("AutoID", value);
			}
		}
		
		/// <summary>
		/// Property Id is stored in column ID; the Id query item in esSCategoriesQuery uses the
		/// same column name.
		/// </summary>
		virtual public System.String Id
		{
			get
			{
				return base.GetSystemString("ID");
			}
			
			set
			{
				base.SetSystemString("ID", value);
			}
		}
		
		virtual public System.String ApplicableFunction
		{
			get
			{
				return base.GetSystemString("ApplicableFunction");
			}
			
			set
			{
				base.SetSystemString("ApplicableFunction", value);
			}
		}
		
		virtual public System.String Category
		{
			get
			{
				return base.GetSystemString("Category");
			}
			
			set
			{
				base.SetSystemString("Category", value);
			}
		}
		
		virtual public System.String ApplicableJobType
		{
			get
			{
				return base.GetSystemString("ApplicableJobType");
			}
			
			set
			{
				base.SetSystemString("ApplicableJobType", value);
			}
		}
		
		virtual public System.String ApplicableTaskType
		{
			get
			{
				return base.GetSystemString("ApplicableTaskType");
			}
			
			set
			{
				base.SetSystemString("ApplicableTaskType", value);
			}
		}
		
		virtual public System.Nullable<System.Int32> DisplaySequence
		{
			get
			{
				return base.GetSystemInt32("DisplaySequence");
			}
			
			set
			{
				base.SetSystemInt32("DisplaySequence", value);
			}
		}
		
		virtual public System.String CategoryAttributes
		{
			get
			{
				return base.GetSystemString("CategoryAttributes");
			}
			
			set
			{
				base.SetSystemString("CategoryAttributes", value);
			}
		}

		#region String Properties
		
		/// <summary>
		/// Builds the string view on first use and reuses it afterwards.
		/// </summary>
		public esStrings str
		{
	        get
			{
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				
				return esstrings;
			}
		}
		
		/// <summary>
		/// String view of an esSCategories. Getters turn null into an empty string, and setters
		/// turn null or empty into null. The integer properties go through Convert.ToInt32, which
		/// throws on text that is not a number.
		/// </summary>
		public sealed class esStrings
		{
		    #region Constructor
			public esStrings(esSCategories entity)
			{
				this.entity = entity;
			}
			#endregion
			#region AutoID
			
			public System.String AutoID
			{
				get
				{
					System.Nullable<System.Int32> data = entity.AutoID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				// For example, "12" stores 12, "" stores null, and "abc" throws.
				set
				{
					if(value == null || value.Length == 0)
						entity.AutoID = null;
					else
						entity.AutoID = Convert.ToInt32(value);
				}
			}
			#endregion
		
			#region Id
			
			public System.String Id
			{
				get
				{
					System.String data = entity.Id;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = Convert.ToString(value);
				}
			}
			#endregion
		
			#region ApplicableFunction
			
			public System.String ApplicableFunction
			{
				get
				{
					System.String data = entity.ApplicableFunction;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ApplicableFunction = null;
					else
						entity.ApplicableFunction = Convert.ToString(value);
				}
			}
			#endregion
		
			#region Category
			
			public System.String Category
			{
				get
				{
					System.String data = entity.Category;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Category = null;
					else
						entity.Category = Convert.ToString(value);
				}
			}
			#endregion
		
			#region ApplicableJobType
			
			public System.String ApplicableJobType
			{
				get
				{
					System.String data = entity.ApplicableJobType;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ApplicableJobType = null;
					else
						entity.ApplicableJobType = Convert.ToString(value);
				}
			}
			#endregion
		
			#region ApplicableTaskType
			
			public System.String ApplicableTaskType
			{
				get
				{
					System.String data = entity.ApplicableTaskType;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ApplicableTaskType = null;
					else
						entity.ApplicableTaskType = Convert.ToString(value);
				}
			}
			#endregion
		
			#region DisplaySequence
			
			public System.String DisplaySequence
			{
				get
				{
					System.Nullable<System.Int32> data = entity.DisplaySequence;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.DisplaySequence = null;
					else
						entity.DisplaySequence = Convert.ToInt32(value);
				}
			}
			#endregion
		
			#region CategoryAttributes
			
			public System.String CategoryAttributes
			{
				get
				{
					System.String data = entity.CategoryAttributes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.CategoryAttributes = null;
					else
						entity.CategoryAttributes = Convert.ToString(value);
				}
			}
			#endregion
			

			private esSCategories entity;
		}
		#endregion
	
		#region Query Logic
		/// <summary>
		/// Makes this entity's OnQueryLoaded the query's load handler and gives the query the
		/// entity's connection, so loading the query fills this object.
		/// </summary>
		protected void InitQuery(esSCategoriesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}


		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The entity is filled before the count check, so a two-row result is populated and
			// then throws.
			bool val = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esSCategories can only hold one record of data");
			}
		
			return val;
		}
		#endregion
	}
}
