/*
 * Holds one job type record as an EntitySpaces entity and exposes its four string columns as typed
 * properties. The nested esStrings wrapper presents the same columns as text that is never null.
 * Loading by key picks either dynamic SQL or a stored procedure, and a query wired by InitQuery
 * reports its rows back through OnQueryLoaded into this entity. Named values set through
 * SetProperty reach known columns through that same wrapper.
 */
using System;
using System.Data;

using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esSJobType : EntityBase
	{
		/// <summary>
		/// The base returns null, so LoadByPrimaryKeyDynamic works only when a subclass such as
		/// SJobType overrides this.
		/// </summary>
		protected virtual esSJobTypeQuery GetDynamicQuery()
		{
			return null;
		}

		public esSJobType()
		{
			
		}

		public esSJobType(System.Data.DataRow row) : base(row)
		{
			
		}
		
		/// <summary>
		/// Chooses the load path from the connection's SqlAccessType: DynamicSQL builds a Where
		/// query, and any other value calls the stored procedure named by es.spLoadByPrimaryKey.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String jobTypeID)
		{
			if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(jobTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(jobTypeID);
		}
		
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String jobTypeID)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(jobTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(jobTypeID);
		}

		private bool LoadByPrimaryKeyDynamic(System.String jobTypeID)
		{
            esSJobTypeQuery query = GetDynamicQuery();
            // Filters on the key column; Load runs the query, and its OnLoadDelegate fills this
            // entity.
            query.Where(query.JobTypeID == jobTypeID);
            return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String jobTypeID)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			parms.Add("JobTypeID", jobTypeID);
			return Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				SetProperty(propertyName, values[propertyName]);
			}
		}
			
		public override void SetProperty(string name, object value)
		{            
            // A fresh entity has no row yet, so one is added before any column is written.
            if (this.Row == null) this.AddNew();

			EntitySpaces.Interfaces.esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			// Known property names take the typed path. A name missing from the metadata but
			// present in the row's table is written raw, and any other name throws.
			if (col != null)
			{				
				// Only null or string values are applied to known columns, and a value of another
				// type is ignored. Strings pass through the str wrapper, so "" is stored as null.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "JobTypeID": this.str.JobTypeID = (string)value; break;						
						case "JobTypeCategory": this.str.JobTypeCategory = (string)value; break;						
						case "ClassName": this.str.ClassName = (string)value; break;						
						case "JobTypeAttributes": this.str.JobTypeAttributes = (string)value; break;						
						default: break;
					}				
				}				
			}
			else if (Row.Table.Columns.Contains(name))
			{
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		public virtual System.String JobTypeID
		{
			get
			{
				return base.GetSystemString(SJobTypeMetadata.ColumnNames.JobTypeID);
			}
			
			set
			{
				base.SetSystemString(SJobTypeMetadata.ColumnNames.JobTypeID, value);
			}
		}
		
		public virtual System.String JobTypeCategory
		{
			get
			{
				return base.GetSystemString(SJobTypeMetadata.ColumnNames.JobTypeCategory);
			}
			
			set
			{
				base.SetSystemString(SJobTypeMetadata.ColumnNames.JobTypeCategory, value);
			}
		}
		
		public virtual System.String ClassName
		{
			get
			{
				return base.GetSystemString(SJobTypeMetadata.ColumnNames.ClassName);
			}
			
			set
			{
				base.SetSystemString(SJobTypeMetadata.ColumnNames.ClassName, value);
			}
		}
		
		public virtual System.String JobTypeAttributes
		{
			get
			{
				return base.GetSystemString(SJobTypeMetadata.ColumnNames.JobTypeAttributes);
			}
			
			set
			{
				base.SetSystemString(SJobTypeMetadata.ColumnNames.JobTypeAttributes, value);
			}
		}
		
		[System.NonSerialized]
		private esSJobType.esStrings esstrings;

		public esSJobType.esStrings str
		{
			get
			{
                // Created on first use and then reused; the field is not serialized, so a
                // deserialized entity builds a new wrapper here.
                if (esstrings == null)
                {
                    esstrings = new esSJobType.esStrings(this);
                }
                
                return esstrings;
			}
		}
		
        protected void InitQuery(esSJobTypeQuery query)
        {
            query.OnLoadDelegate = OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
        }
        
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected bool OnQueryLoaded(DataTable table)
        {
            // PopulateEntity fills the row from the table. A result with more than one row throws,
            // because this entity holds a single record.
            bool val = this.PopulateEntity(table);

            if (this.RowCount > 1)
            {
                throw new System.Exception("esSJobType can only hold one record of data");
            }

            return val;
        }
		
		/// <summary>
		/// Reading a null column gives "", and writing null or "" stores null. For example,
		/// str.ClassName = "" clears the column, and str.ClassName then reads "".
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esSJobType entity)
			{
				this.entity = entity;
			}
			
			
			public System.String JobTypeID
			{
				get
				{
					System.String data = entity.JobTypeID;
					if (data == null)
					{
						return string.Empty;
					}
					return System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.JobTypeID = null;
					}
					else
					{
						entity.JobTypeID = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String JobTypeCategory
			{
				get
				{
					System.String data = entity.JobTypeCategory;
					if (data == null)
					{
						return string.Empty;
					}
					return System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.JobTypeCategory = null;
					}
					else
					{
						entity.JobTypeCategory = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String ClassName
			{
				get
				{
					System.String data = entity.ClassName;
					if (data == null)
					{
						return string.Empty;
					}
					return System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.ClassName = null;
					}
					else
					{
						entity.ClassName = System.Convert.ToString(value);
					}
				}
			}
			
			public System.String JobTypeAttributes
			{
				get
				{
					System.String data = entity.JobTypeAttributes;
					if (data == null)
					{
						return string.Empty;
					}
					return System.Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.JobTypeAttributes = null;
					}
					else
					{
						entity.JobTypeAttributes = System.Convert.ToString(value);
					}
				}
			}
			
			private esSJobType entity;
		}
	}
}
