using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'V_JobDataRingFence' table
	/// </summary>

	[Serializable]
	public abstract class esVJobDataRingFence : EntityBase
	{
		#region Protected bock

		[NonSerialized]
		private esVJobDataRingFence.esStrings esstrings;
        protected virtual esVJobDataRingFenceQuery GetDynamicQuery()
        {
            return null;
        }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the esVJobDataRingFence class.
		/// </summary>
		public esVJobDataRingFence()
		{

		}

		/// <summary>
		/// Initializes a new instance of the esVJobDataRingFence class.
		/// </summary>
		public esVJobDataRingFence(DataRow row)
			: base(row)
		{
		}

		#endregion

		#region LoadByPrimaryKey

		/// <summary>
		/// Loads an entity from the database through the Primary Key; the default query path will be used, meaning loading will attempt to load from Stored Procedures first.
		/// </summary>
		/// <param name="internalJobID">key for the record</param>
		/// <returns>Returns true on success, false on failure.</returns>
		public virtual bool LoadByPrimaryKey(System.String internalJobID)
		{
            if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL) 
            { 
                return LoadByPrimaryKeyDynamic(internalJobID); 
            }
            else
            {
				return LoadByPrimaryKeyStoredProcedure(internalJobID);
            }
		}

		/// <summary>
		/// Loads an entity from the database through the Primary Key; the default query path will be used, meaning loading will attempt to load from Stored Procedures first.
		/// </summary>
		/// <param name="sqlAccessType">Overrides the SqlAccessType at the query level, and allows you to denote Dynamic SQL or Stored Procedure access per query.</param>
		/// <param name="internalJobID">key for the record</param>
		/// <returns>Returns true on success, false on failure.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String internalJobID)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL) 
            { 
                return LoadByPrimaryKeyDynamic(internalJobID); 
            }
            else
            {
				return LoadByPrimaryKeyStoredProcedure(internalJobID);
            }
		}

		private bool LoadByPrimaryKeyDynamic(System.String internalJobID)
		{
            esVJobDataRingFenceQuery query = this.GetDynamicQuery();
            query.Where(query.InternalJobID == internalJobID);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.String internalJobID)
		{
            esParameters parms = new esParameters();
			parms.Add("InternalJobID",internalJobID);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#region SetProperties Methods

		/// <summary>
		/// Assigns property values using a property name, value collection.
		/// </summary>
		/// <param name="values"><see cref="System.Collections.IDictionary"/> collection of property values.</param>
		/// <remarks>Useful for assigning properties to an entity from a data-bound source.</remarks>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Assigns a property value.
		/// </summary>
		/// <param name="name">Property name as a string.</param>
		/// <param name="value">Value to assign to the property.</param>
		/// <remarks>Attempts to convert the passed value to the expected System Type.</remarks>
		public override void SetProperty(string name, object value)
		{
			if (this.Row == null) this.AddNew(); 
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
			    if (value == null || value is System.String)
			    {
			        // Use the strongly typed property
				    switch (name)
				    {
					    case "InternalJobID": 		    			this.str.InternalJobID = (string)value; break;
					    case "InternalJobSetID": 		    		this.str.InternalJobSetID = (string)value; break;
					    case "SiteAttributes": 		    			this.str.SiteAttributes = (string)value; break;
					    default: break;
				    }
				}
				else
				{
					switch (name)
					{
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
		
		#region 'Shortcuts' Properties
		
		public virtual System.String InternalJobID
		{
			get
			{
				return base.GetSystemString(VJobDataRingFenceMetadata.ColumnNames.InternalJobID);
			}
			
			set
			{
				base.SetSystemString(VJobDataRingFenceMetadata.ColumnNames.InternalJobID, value);
			}
		}
		
		public virtual System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(VJobDataRingFenceMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(VJobDataRingFenceMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		public virtual System.String SiteAttributes
		{
			get
			{
				return base.GetSystemString(VJobDataRingFenceMetadata.ColumnNames.SiteAttributes);
			}
			
			set
			{
				base.SetSystemString(VJobDataRingFenceMetadata.ColumnNames.SiteAttributes, value);
			}
		}
		
		#endregion

		#region String Properties
		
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
		
		[Serializable]
		public sealed class esStrings
		{
			public esStrings(esVJobDataRingFence entity)
			{
				this.entity = entity;
			}			
			
			public System.String InternalJobID
			{
				get
				{
					System.String data = entity.InternalJobID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.InternalJobID = null;
					else 
						entity.InternalJobID = Convert.ToString(value);
				}
			}				
			
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.InternalJobSetID = null;
					else 
						entity.InternalJobSetID = Convert.ToString(value);
				}
			}				
			
			public System.String SiteAttributes
			{
				get
				{
					System.String data = entity.SiteAttributes;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.SiteAttributes = null;
					else 
						entity.SiteAttributes = Convert.ToString(value);
				}
			}			
			private esVJobDataRingFence entity;
		}
		#endregion	
		
		#region Query Logic
		
        protected void InitQuery(esVJobDataRingFenceQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
        }
		
		[System.Diagnostics.DebuggerNonUserCode]
        protected bool OnQueryLoaded(DataTable table)
        {
			bool val = this.PopulateEntity(table);

			if (this.RowCount > 1)
			{
				throw new Exception("esVJobDataRingFence can only hold one record of data");
			}

			return val;
        }
        
		#endregion
		
	}
}
