/*
 * Typed base entity for one row of dbo.S_ScheduledProcesses, built on EntitySpaces' EntityBase.
 * Loading by ScheduleName goes either through a dynamic query, which a subclass supplies through
 * GetDynamicQuery, or through the stored procedure named by spLoadByPrimaryKey. Values reach the
 * row in three ways: through the typed properties, through SetProperty and SetProperties by name,
 * or through the esStrings view returned by str, which converts between text and the typed
 * columns. InitQuery routes a query's loaded table to OnQueryLoaded, which fills this entity and
 * rejects results with more than one row.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    abstract public class esSScheduledProcesses : EntityBase
    {
        /// <summary>
        /// Returns null here. LoadByPrimaryKeyDynamic uses the result directly, so the dynamic path
        /// depends on an override such as the lazily built query in SScheduledProcesses.
        /// </summary>
        virtual protected esSScheduledProcessesQuery GetDynamicQuery()
        {
            return null;
        }

        public esSScheduledProcesses()
        {
        }
		
        public esSScheduledProcesses(DataRow row) : base(row)
        {
        }
		
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Chooses the access path from the entity's own connection. Any access type other than
		/// DynamicSQL uses the stored procedure. The return value is whatever the load reports as
		/// data found.
		/// </summary>
		public virtual bool LoadByPrimaryKey(string  scheduleName)
        {
            if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(scheduleName);
            else
                return LoadByPrimaryKeyStoredProcedure(scheduleName);
        }
        
        /// <summary>
        /// Makes the same choice, but uses the caller's access type instead of the connection's
        /// setting.
        /// </summary>
        public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, string  scheduleName)
        {
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
                return LoadByPrimaryKeyDynamic(scheduleName);
            else
                return LoadByPrimaryKeyStoredProcedure(scheduleName);
        }
        
        /// <summary>
        /// Builds on the query from GetDynamicQuery, which in SScheduledProcesses stays cached on
        /// the entity until QueryReset is called.
        /// </summary>
        private bool LoadByPrimaryKeyDynamic(string  scheduleName)
        {
            esSScheduledProcessesQuery query = this.GetDynamicQuery();
            query.Where(query.ScheduleName == scheduleName);
            return query.Load();
        }
        
        /// <summary>
        /// Passes the key to the stored procedure as its single parameter, named ScheduleName.
        /// </summary>
        private bool LoadByPrimaryKeyStoredProcedure(string  scheduleName)
        {
            esParameters parms = new esParameters();
            parms.Add("ScheduleName",scheduleName);
            return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }
		#endregion

        #region Properties
    
        /// <summary>
        /// Applies each dictionary entry through SetProperty in enumeration order. An unknown name
        /// throws partway through, and any values applied before it stay set.
        /// </summary>
        public override void SetProperties(IDictionary values)
        {
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }
        
        /// <summary>
        /// Creates a row first when the entity has none. Names known to the metadata are routed by
        /// the type of the value. A null or string value goes through the str converters, so text
        /// such as "7" for ScheduleHour becomes 7, and an empty string becomes null. Typed values
        /// are accepted only for ScheduleOrdinal (Int32), ScheduleHour (Int32) and LastRun
        /// (DateTime); anything else, such as a long for ScheduleHour, is dropped without error. A
        /// name missing from the metadata but present as a DataTable column is written straight
        /// into the row. Any other name throws.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            if (this.Row == null) this.AddNew();
            
            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
            if (col != null)
            {
				if (value == null || value is System.String)
				{
					switch (name)
					{ 
                        case "ScheduleName": this.str.ScheduleName = (string)value; break;
                        case "ScheduleProcess": this.str.ScheduleProcess = (string)value; break;
                        case "ScheduleType": this.str.ScheduleType = (string)value; break;
                        case "ScheduleOrdinal": this.str.ScheduleOrdinal = (string)value; break;
                        case "ScheduleHour": this.str.ScheduleHour = (string)value; break;
                        case "ProcessAttributes": this.str.ProcessAttributes = (string)value; break;
                        case "LastRun": this.str.LastRun = (string)value; break;
						default: break;
					}
				}
				else
				{
					switch (name)
					{
						case "ScheduleOrdinal":
						
							if (value == null || value is System.Int32)
								this.ScheduleOrdinal = (System.Int32?)value;
							break;
						case "ScheduleHour":
						
							if (value == null || value is System.Int32)
								this.ScheduleHour = (System.Int32?)value;
							break;
						case "LastRun":
						
							if (value == null || value is System.DateTime)
								this.LastRun = (System.DateTime?)value;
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
        
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.ScheduleName
		/// </summary>
		virtual public string ScheduleName
		{
			get
			{
				return base.GetSystemString(SScheduledProcessesMetadata.ColumnNames.ScheduleName);
			}
			
			set
			{
				base.SetSystemString(SScheduledProcessesMetadata.ColumnNames.ScheduleName, value);
			}
		}
		
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.ScheduleProcess
		/// </summary>
		virtual public string ScheduleProcess
		{
			get
			{
				return base.GetSystemString(SScheduledProcessesMetadata.ColumnNames.ScheduleProcess);
			}
			
			set
			{
				base.SetSystemString(SScheduledProcessesMetadata.ColumnNames.ScheduleProcess, value);
			}
		}
		
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.ScheduleType
		/// </summary>
		virtual public string ScheduleType
		{
			get
			{
				// SScheduledProcesses lower-cases this value and matches "daily" and "monthly".
				// Every other value, including unrecognised text, is scheduled as weekly.
				return base.GetSystemString(SScheduledProcessesMetadata.ColumnNames.ScheduleType);
			}
			
			set
			{
				base.SetSystemString(SScheduledProcessesMetadata.ColumnNames.ScheduleType, value);
			}
		}
		
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.ScheduleOrdinal
		/// </summary>
		virtual public System.Int32? ScheduleOrdinal
		{
			get
			{
				// The meaning depends on ScheduleType in SScheduledProcesses. For daily, 5 selects
				// weekdays only; for monthly, it is a day offset from the 1st; for weekly, it is a
				// weekday number from 0 to 6.
				return base.GetSystemInt32(SScheduledProcessesMetadata.ColumnNames.ScheduleOrdinal);
			}
			
			set
			{
				base.SetSystemInt32(SScheduledProcessesMetadata.ColumnNames.ScheduleOrdinal, value);
			}
		}
		
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.ScheduleHour
		/// </summary>
		virtual public System.Int32? ScheduleHour
		{
			get
			{
				// Number of hours added to midnight of the computed run date when
				// SScheduledProcesses sets NextRunTime.
				return base.GetSystemInt32(SScheduledProcessesMetadata.ColumnNames.ScheduleHour);
			}
			
			set
			{
				base.SetSystemInt32(SScheduledProcessesMetadata.ColumnNames.ScheduleHour, value);
			}
		}
		
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.ProcessAttributes
		/// </summary>
		virtual public string ProcessAttributes
		{
			get
			{
				return base.GetSystemString(SScheduledProcessesMetadata.ColumnNames.ProcessAttributes);
			}
			
			set
			{
				base.SetSystemString(SScheduledProcessesMetadata.ColumnNames.ProcessAttributes, value);
			}
		}
		
		/// <summary>
		/// Maps to dbo.S_ScheduledProcesses.LastRun
		/// </summary>
		virtual public System.DateTime? LastRun
		{
			get
			{
				// SScheduledProcesses.SetLastRunTime writes this value and then recomputes
				// NextRunTime. Assigning LastRun directly does not recompute NextRunTime.
				return base.GetSystemDateTime(SScheduledProcessesMetadata.ColumnNames.LastRun);
			}
			
			set
			{
				base.SetSystemDateTime(SScheduledProcessesMetadata.ColumnNames.LastRun, value);
			}
		}
		
		
		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Creates the esStrings view on first use and keeps it for the life of the entity. The
		/// backing field is excluded from serialization.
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
		
        [NonSerialized]
        private esStrings esstrings;
        
		/// <summary>
		/// Text view over the typed properties. Getters return an empty string for null and
		/// otherwise format with Convert.ToString. Setters store null for null or empty text and
		/// otherwise parse with Convert, so non-numeric text for ScheduleOrdinal or ScheduleHour
		/// throws a FormatException.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esSScheduledProcesses entity)
			{
				this.entity = entity;
			}
			
	
			public System.String ScheduleName
			{
				get
				{
					
					System.String data = entity.ScheduleName;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ScheduleName = null;
					else
						entity.ScheduleName = System.Convert.ToString(value);
				}
			}
			
	
			public System.String ScheduleProcess
			{
				get
				{
					
					System.String data = entity.ScheduleProcess;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ScheduleProcess = null;
					else
						entity.ScheduleProcess = System.Convert.ToString(value);
				}
			}
			
	
			public System.String ScheduleType
			{
				get
				{
					
					System.String data = entity.ScheduleType;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ScheduleType = null;
					else
						entity.ScheduleType = System.Convert.ToString(value);
				}
			}
			
	
			public System.String ScheduleOrdinal
			{
				get
				{
					
					System.Int32? data = entity.ScheduleOrdinal;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ScheduleOrdinal = null;
					else
						entity.ScheduleOrdinal = System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String ScheduleHour
			{
				get
				{
					
					System.Int32? data = entity.ScheduleHour;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ScheduleHour = null;
					else
						entity.ScheduleHour = System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String ProcessAttributes
			{
				get
				{
					
					System.String data = entity.ProcessAttributes;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ProcessAttributes = null;
					else
						entity.ProcessAttributes = System.Convert.ToString(value);
				}
			}
			
	
			public System.String LastRun
			{
				// Formatting here and parsing in the setter both use the current culture. A date
				// written under one culture's day and month order can therefore parse to a
				// different date, or fail to parse, under another culture.
				get
				{
					
					System.DateTime? data = entity.LastRun;					
					if (data == null)
						return ""; 
					return System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.LastRun = null;
					else
						entity.LastRun = System.Convert.ToDateTime(value);
				}
			}
			

			private esSScheduledProcesses entity;
		}
		#endregion
		
        #region Query Logic
        /// <summary>
        /// Hooks a query to this entity so that its loaded table reaches OnQueryLoaded and it runs
        /// on the entity's connection. Every query used to load the entity passes through here
        /// first.
        /// </summary>
        protected void InitQuery(esSScheduledProcessesQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
        }
		
		/// <summary>
		/// Fills the entity from the loaded table and returns whether data was found. A table with
		/// more than one row throws after population, because the entity holds only a single
		/// record.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool dataFound = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esSScheduledProcesses can only hold one record of data");
			}			

			return dataFound;
		}
        #endregion
    }
}
