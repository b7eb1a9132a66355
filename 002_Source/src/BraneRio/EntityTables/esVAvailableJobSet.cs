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
	/// Encapsulates the 'V_AvailableJobSet' table
	/// </summary>

	[Serializable]
	public abstract class esVAvailableJobSet : EntityBase
	{
		#region Protected bock

		[NonSerialized]
		private esVAvailableJobSet.esStrings esstrings;
        protected virtual esVAvailableJobSetQuery GetDynamicQuery()
        {
            return null;
        }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the esVAvailableJobSet class.
		/// </summary>
		public esVAvailableJobSet()
		{

		}

		/// <summary>
		/// Initializes a new instance of the esVAvailableJobSet class.
		/// </summary>
		public esVAvailableJobSet(DataRow row)
			: base(row)
		{
		}

		#endregion

		#region LoadByPrimaryKey

		/// <summary>
		/// Loads an entity from the database through the Primary Key; the default query path will be used, meaning loading will attempt to load from Stored Procedures first.
		/// </summary>
		/// <param name="internalJobSetID">key for the record</param>
		/// <returns>Returns true on success, false on failure.</returns>
		public virtual bool LoadByPrimaryKey(System.String internalJobSetID)
		{
            if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL) 
            { 
                return LoadByPrimaryKeyDynamic(internalJobSetID); 
            }
            else
            {
				return LoadByPrimaryKeyStoredProcedure(internalJobSetID);
            }
		}

		/// <summary>
		/// Loads an entity from the database through the Primary Key; the default query path will be used, meaning loading will attempt to load from Stored Procedures first.
		/// </summary>
		/// <param name="sqlAccessType">Overrides the SqlAccessType at the query level, and allows you to denote Dynamic SQL or Stored Procedure access per query.</param>
		/// <param name="internalJobSetID">key for the record</param>
		/// <returns>Returns true on success, false on failure.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String internalJobSetID)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL) 
            { 
                return LoadByPrimaryKeyDynamic(internalJobSetID); 
            }
            else
            {
				return LoadByPrimaryKeyStoredProcedure(internalJobSetID);
            }
		}

		private bool LoadByPrimaryKeyDynamic(System.String internalJobSetID)
		{
            esVAvailableJobSetQuery query = this.GetDynamicQuery();
            query.Where(query.InternalJobSetID == internalJobSetID);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.String internalJobSetID)
		{
            esParameters parms = new esParameters();
			parms.Add("InternalJobSetID",internalJobSetID);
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
					    case "InternalJobSetID": 		    			this.str.InternalJobSetID = (string)value; break;
					    case "JobSetDate": 			    			this.str.JobSetDate = (string)value; break;
					    case "JobSetDuration": 			    		this.str.JobSetDuration = (string)value; break;
					    case "ScheduledUser": 			    		this.str.ScheduledUser = (string)value; break;
					    case "OperatingSiteID": 		    		this.str.OperatingSiteID = (string)value; break;
					    default: break;
				    }
				}
				else
				{
					switch (name)
					{
						case "JobSetDate":
						
							if (value == null || value is System.DateTime)
								this.JobSetDate = (System.DateTime?)value;
							break;
						case "JobSetDuration":
						
							if (value == null || value is System.Int32)
								this.JobSetDuration = (System.Int32?)value;
							break;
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
		
		public virtual System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(VAvailableJobSetMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(VAvailableJobSetMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		public virtual System.DateTime? JobSetDate
		{
			get
			{
				return base.GetSystemDateTime(VAvailableJobSetMetadata.ColumnNames.JobSetDate);
			}
			
			set
			{
				base.SetSystemDateTime(VAvailableJobSetMetadata.ColumnNames.JobSetDate, value);
			}
		}
		
		public virtual System.Int32? JobSetDuration
		{
			get
			{
				return base.GetSystemInt32(VAvailableJobSetMetadata.ColumnNames.JobSetDuration);
			}
			
			set
			{
				base.SetSystemInt32(VAvailableJobSetMetadata.ColumnNames.JobSetDuration, value);
			}
		}
		
		public virtual System.String ScheduledUser
		{
			get
			{
				return base.GetSystemString(VAvailableJobSetMetadata.ColumnNames.ScheduledUser);
			}
			
			set
			{
				base.SetSystemString(VAvailableJobSetMetadata.ColumnNames.ScheduledUser, value);
			}
		}
		
		public virtual System.String OperatingSiteID
		{
			get
			{
				return base.GetSystemString(VAvailableJobSetMetadata.ColumnNames.OperatingSiteID);
			}
			
			set
			{
				base.SetSystemString(VAvailableJobSetMetadata.ColumnNames.OperatingSiteID, value);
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
			public esStrings(esVAvailableJobSet entity)
			{
				this.entity = entity;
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
			
			public System.String JobSetDate
			{
				get
				{
					System.DateTime? data = entity.JobSetDate;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.JobSetDate = null;
					else 
						entity.JobSetDate = Convert.ToDateTime(value);
				}
			}				
			
			public System.String JobSetDuration
			{
				get
				{
					System.Int32? data = entity.JobSetDuration;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.JobSetDuration = null;
					else 
						entity.JobSetDuration = Convert.ToInt32(value);
				}
			}				
			
			public System.String ScheduledUser
			{
				get
				{
					System.String data = entity.ScheduledUser;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.ScheduledUser = null;
					else 
						entity.ScheduledUser = Convert.ToString(value);
				}
			}				
			
			public System.String OperatingSiteID
			{
				get
				{
					System.String data = entity.OperatingSiteID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.OperatingSiteID = null;
					else 
						entity.OperatingSiteID = Convert.ToString(value);
				}
			}			
			private esVAvailableJobSet entity;
		}
		#endregion	
		
		#region Query Logic
		
        protected void InitQuery(esVAvailableJobSetQuery query)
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
				throw new Exception("esVAvailableJobSet can only hold one record of data");
			}

			return val;
        }
        
		#endregion
		
	}
}
