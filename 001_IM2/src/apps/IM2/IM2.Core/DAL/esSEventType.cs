/*
 * Maps the S_EventType table to an entity holding one row keyed by EventType, in which every
 * column is a string. LoadByPrimaryKey loads through either a dynamic query or a stored procedure.
 * The dynamic path relies on a subclass's GetDynamicQuery, and InitQuery hooks OnQueryLoaded to
 * fill the entity and reject more than one row. Properties address columns through
 * SEventTypeMetadata.ColumnNames constants. The nested esStrings view converts null to an empty
 * string on read and an empty string to null on write, and SetProperty relies on that conversion.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{	
	/// <summary>
	/// Encapsulates the 'S_EventType' table
	/// </summary>

	public abstract class esSEventType : EntityBase
	{
		/// <summary>
		/// Excluded from serialization; str recreates it when it is first needed.
		/// </summary>
		[NonSerialized]
		private esSEventType.esStrings esstrings;

		/// <summary>
		/// Returns null here, so the dynamic load path needs a subclass override that supplies an
		/// initialised query.
		/// </summary>
		protected virtual esSEventTypeQuery GetDynamicQuery()
		{
			return null;
		}

		public esSEventType()
		{ }
		
        public esSEventType(DataRow row) : base(row)
		{ }

		/// <summary>
		/// Chooses the path from the connection's SQL access type; the next overload takes the type
		/// from the caller.
		/// </summary>
		public virtual bool LoadByPrimaryKey(string eventType)
		{
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(eventType);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(eventType);
			}
		}
		
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, string eventType)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(eventType);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(eventType);
			}
		}

		private bool LoadByPrimaryKeyDynamic(string eventType)
		{
			// Filters on the EventType key with equality and returns the query's Load result.
			esSEventTypeQuery query = this.GetDynamicQuery();
			query.Where(query.EventType == eventType);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(string eventType)
		{
			// Passes one parameter named EventType to the procedure named by
			// es.spLoadByPrimaryKey.
			esParameters parms = new esParameters();
			parms.Add("EventType", eventType);
			return this.Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}

        /// <summary>
        /// Sets the properties.
        /// </summary>
        /// <param name="values">The values.</param>
		public override void SetProperties(IDictionary values)
		{
			// Stops at the first name SetProperty rejects, after the earlier names have already
			// been applied.
			foreach(string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public override void SetProperty(string name, object value)
        {
            // An entity with no row gets a new one before any value is written.
            if (this.Row == null) this.AddNew();

            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
            if (col != null)
            {
                // All mapped columns are strings, so only null or string values are handled, and
                // an empty string is stored as null through esStrings; a value of any other type
                // for a mapped property is not written.
                if (value == null || value is System.String)
                {                    
			        switch (name)
			        {
				        case "EventType": this.str.EventType = (string) value; break; 
				        case "RecordGPS": this.str.RecordGPS = (string) value; break; 
				        case "EventGroup": this.str.EventGroup = (string) value; break; 
				        case "Additional1": this.str.Additional1 = (string) value; break; 
				        case "Additional2": this.str.Additional2 = (string) value; break; 
				        case "TimeLog": this.str.TimeLog = (string) value; break; 
				        case "Attributes": this.str.Attributes = (string) value; break; 
			        }
                }
            }
            else if (this.Row.Table.Columns.Contains(name))
            {
                // Unmapped names that still exist as table columns are assigned directly.
                this.Row[name] = value;
            }
            else
            {
                // A name found neither in the metadata nor among the table's columns throws.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }
		
        /// <summary>
		/// Maps to S_EventType.EventType
		/// </summary>
		virtual public string EventType
		{
			get
			{
				// Column names come from metadata constants rather than string literals.
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.EventType);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.EventType, value);
			}
		}
		
		/// <summary>
		/// Maps to S_EventType.RecordGPS
		/// </summary>
		virtual public string RecordGPS
		{
			get
			{
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.RecordGPS);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.RecordGPS, value);
			}
		}
		
		/// <summary>
		/// Maps to S_EventType.EventGroup
		/// </summary>
		virtual public string EventGroup
		{
			get
			{
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.EventGroup);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.EventGroup, value);
			}
		}
		
		/// <summary>
		/// Maps to S_EventType.Additional1
		/// </summary>
		virtual public string Additional1
		{
			get
			{
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.Additional1);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.Additional1, value);
			}
		}
		
		/// <summary>
		/// Maps to S_EventType.Additional2
		/// </summary>
		virtual public string Additional2
		{
			get
			{
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.Additional2);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.Additional2, value);
			}
		}
		
		/// <summary>
		/// Maps to S_EventType.TimeLog
		/// </summary>
		virtual public string TimeLog
		{
			get
			{
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.TimeLog);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.TimeLog, value);
			}
		}
		
		/// <summary>
		/// Maps to S_EventType.Attributes
		/// </summary>
		virtual public string Attributes
		{
			get
			{
				return base.GetSystemString(SEventTypeMetadata.ColumnNames.Attributes);
			}
			
			set
			{
				base.SetSystemString(SEventTypeMetadata.ColumnNames.Attributes, value);
			}
		}

		/// <summary>
		/// Quick access to the string version of some data members
		/// by using const to sustain strong typeness we sacrifice some flexibilty
		/// as you must use a different property to set the System.String value
		/// </summary>
		public esSEventType.esStrings str
		{
			get
			{
				// Created lazily once and reused for this entity.
				if (esstrings == null)
				{
					esstrings = new esSEventType.esStrings(this);
				}
				return esstrings;
			}
		}
				
		/// <summary>
		/// When you set an esDynamicQuery OnLoadedDelegate it will be called when any
		/// esDynamicQuery object LoadXXX() or Query.Load() type method is called.  Use this
		/// call back method to default a parameter or filter a returned object.
		/// </summary>
		/// <param name="query">The query object.</param>
		protected void InitQuery(esSEventTypeQuery query)
		{
			// Sends loaded tables to OnQueryLoaded and copies this entity's connection onto the
			// query.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// A result with more than one row throws after population, which keeps the
			// single-record rule.
			bool performRowPopulation = base.PopulateEntity(table);

			if (this.RowCount > 1)
			{
				throw new Exception("esSEventType can only hold one record of data");
			}

			return performRowPopulation;
		}

		/// <summary>
		/// String view over the entity; it holds a reference, not a copy, so writes go straight to
		/// the entity's columns.
		/// </summary>
		public sealed class esStrings
		{		
			#region Private Methods
			private esSEventType entity;			
			public esStrings(esSEventType entity)
			{
				this.entity = entity;
			}
			#endregion
		
			
			#region string Properties
			
			public System.String EventType
			{
				get
				{
					System.String data = entity.EventType;
					// Null columns read as empty strings.
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					// Null and empty text both clear the column; for any other text,
					// Convert.ToString returns the same string.
					if (value == null || value.Length == 0) 
						entity.EventType = null;
					else
						entity.EventType = Convert.ToString(value);
				}
			}
			
			public System.String RecordGPS
			{
				get
				{
					System.String data = entity.RecordGPS;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.RecordGPS = null;
					else
						entity.RecordGPS = Convert.ToString(value);
				}
			}
			
			public System.String EventGroup
			{
				get
				{
					System.String data = entity.EventGroup;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.EventGroup = null;
					else
						entity.EventGroup = Convert.ToString(value);
				}
			}
			
			public System.String Additional1
			{
				get
				{
					System.String data = entity.Additional1;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.Additional1 = null;
					else
						entity.Additional1 = Convert.ToString(value);
				}
			}
			
			public System.String Additional2
			{
				get
				{
					System.String data = entity.Additional2;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.Additional2 = null;
					else
						entity.Additional2 = Convert.ToString(value);
				}
			}

            public System.String TimeLog
            {
                get
                {
                    // TimeLog is a text column, so unlike a date column no culture-dependent
                    // conversion happens here.
                    System.String data = entity.TimeLog;
                    return (data == null) ? String.Empty : data;
                }

                set
                {
                    if (value == null || value.Length == 0)
                        entity.TimeLog = null;
                    else
                        entity.TimeLog = Convert.ToString(value);
                }
            }

            public System.String Attributes
            {
                get
                {
                    System.String data = entity.Attributes;
                    return (data == null) ? String.Empty : data;
                }

                set
                {
                    // An empty Attributes value is stored as null, which AttributesXml in
                    // SEventType then treats as an empty document.
                    if (value == null || value.Length == 0)
                        entity.Attributes = null;
                    else
                        entity.Attributes = Convert.ToString(value);
                }
            }
			
			#endregion
		}
	}
}
