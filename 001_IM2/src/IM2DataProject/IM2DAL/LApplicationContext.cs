/*
 * Base entity for one L_ApplicationContext row, with typed and string access to its three columns
 * and loading by primary key. LoadByPrimaryKey picks dynamic SQL or a stored procedure, and the
 * dynamic path takes its query from GetDynamicQuery. InitQuery routes the query's results to
 * OnQueryLoaded, which fills this entity and rejects more than one row. SetProperty passes known
 * string values through the esStrings wrapper, where empty text becomes null.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace BraneRio
{
	public abstract class esLApplicationContext : EntityBase
	{
		#region Query Logic	
		/// <summary>
		/// Returns null here; LoadByPrimaryKeyDynamic needs a subclass override that supplies a
		/// query, such as the one in LApplicationContext.
		/// </summary>
		protected virtual esLApplicationContextQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esLApplicationContext()
		{
		
		}
		
		public esLApplicationContext(DataRow row)
			: base(row)
		{
		
		}
		#endregion

        #region LoadBy...
        public virtual bool LoadByPrimaryKey(System.String system, System.String context)
        {
            // The connection's SqlAccessType decides the path when the caller does not choose one;
            // the next overload lets the caller choose.
            if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(system, context);
            else
                return LoadByPrimaryKeyStoredProcedure(system, context);
        }

        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String system, System.String context)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(system, context);
            else
                return LoadByPrimaryKeyStoredProcedure(system, context);
        }

        private bool LoadByPrimaryKeyDynamic(System.String system, System.String context)
        {
		    esLApplicationContextQuery query = this.GetDynamicQuery();
            // Both key columns must match, so only the row with this exact System and Context pair
            // is selected.
            query.Where
            (
                query.System == system, 
				query.Context == context
			);
            return query.Load();
        }
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String system, System.String context)
        {
			esParameters parms = new esParameters();
			// The names System and Context are the parameters passed to the stored procedure named
			// by es.spLoadByPrimaryKey.
			parms.Add("System",system);
			parms.Add("Context",context);
            return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }
        #endregion

        #region IDictionary<String, String> Members
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		public override void SetProperty(string name, object value)
		{
			// A property set on an empty entity first creates a new row so the value has somewhere
			// to be stored.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);	
			if (col != null)
			{			
				// Values that are neither null nor strings are ignored for metadata columns. For
				// example, SetProperty("Value", "") stores null through str.Value, while
				// SetProperty("Value", 5) changes nothing.
				if (value == null || value is string)
				{
					switch (name)
					{
		
						case "System": this.str.System = (string)value; break;
						case "Context": this.str.Context = (string)value; break;
						case "Value": this.str.Value = (string)value; break;
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		#region Properties
		public virtual string System
		{
			get
			{
				return base.GetSystemString(LApplicationContextMetadata.ColumnNames.System);
			}
			
			set
			{
				base.SetSystemString(LApplicationContextMetadata.ColumnNames.System, value);
			}
		}
		
		public virtual string Context
		{
			get
			{
				return base.GetSystemString(LApplicationContextMetadata.ColumnNames.Context);
			}
			
			set
			{
				base.SetSystemString(LApplicationContextMetadata.ColumnNames.Context, value);
			}
		}
		
		public virtual string Value
		{
			get
			{
				return base.GetSystemString(LApplicationContextMetadata.ColumnNames.Value);
			}
			
			set
			{
				base.SetSystemString(LApplicationContextMetadata.ColumnNames.Value, value);
			}
		}
		#endregion
		#region String Properties

        [NonSerialized]
        private esStrings esstrings;

        /// <summary>
        /// Created on first use and excluded from serialization.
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


		public sealed class esStrings
		{
			public esStrings(esLApplicationContext entity)
			{
				this.entity = entity;
			}
			
			
			public System.String System
			{
				get
				{
					System.String data = entity.System;
					// A null column reads as an empty string, so callers of str never see null.
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					// Null and empty text both store null, so writing "" through str and reading
					// it back gives "" while the column holds null.
					if (value == null || value.Length == 0) 
						entity.System = null;
					else
					{
						entity.System = Convert.ToString(value);
					}
				}
			}
			
			public System.String Context
			{
				get
				{
					System.String data = entity.Context;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.Context = null;
					else
					{
						entity.Context = Convert.ToString(value);
					}
				}
			}
			
			public System.String Value
			{
				get
				{
					System.String data = entity.Value;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.Value = null;
					else
					{
						entity.Value = Convert.ToString(value);
					}
				}
			}
			
			private esLApplicationContext entity;
		}
		#endregion
		#region Protected Metadata

		protected void InitQuery(esLApplicationContextQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// PopulateEntity runs first, so a result with two or more rows fills the entity and
			// then throws here.
			bool val = this.PopulateEntity(table);

            if (this.RowCount > 1)
            {
                throw new Exception("esLApplicationContext can only hold one record of data");
            }

            return val;
		}
		#endregion	
	}
}
