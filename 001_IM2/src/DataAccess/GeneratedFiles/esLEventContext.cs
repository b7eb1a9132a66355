/*
 * Maps one row of the L_EventContext table, keyed by EventType together with EventContext, onto an
 * entity with typed properties and a parallel string view. A load goes one of two ways. It can run
 * the query returned by a derived class's GetDynamicQuery, with InitQuery routing the loaded table
 * into OnQueryLoaded. Or it can call the load-by-primary-key stored procedure with named
 * parameters. SetProperty and SetProperties take loosely typed values and pass strings through the
 * esStrings wrapper, which stores empty text as null and parses Guid text. The wrapper is created
 * lazily and shared for the entity's lifetime.
 */
using System;
using System.Data;
using System.Collections;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'L_EventContext' table
	/// </summary>
	[Serializable]
	public abstract class esLEventContext : EntityBase
	{
		/// <summary>
		/// Not serialized, so after deserialization it is null and the str getter rebuilds it on
		/// first use.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		#region Dynamic Query Getter

		/// <summary>
		/// The base returns null, and LoadByPrimaryKeyDynamic calls Where on the result at once, so
		/// the dynamic path works only when a derived class overrides this to return a query.
		/// </summary>
		protected virtual esLEventContextQuery GetDynamicQuery()
		{
			return null;
		}

		#endregion
		public esLEventContext() { }
		public esLEventContext(DataRow row) : base(row) { }
		#region LoadByPrimaryKey

		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <param name="eventType">PK: EventType.</param>
		/// <param name="eventContext">PK: EventContext.</param>
		/// <returns>Returns true upon success, false otherwise.</returns>
		public virtual bool LoadByPrimaryKey(System.String eventType, System.String eventContext)
		{
			// The path comes from the access type on the entity's connection; every value other
			// than DynamicSQL takes the stored procedure path.
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(eventType, eventContext);
			else
				return LoadByPrimaryKeyStoredProcedure(eventType, eventContext);
		}

		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <remarks>
		/// Loads a single row of via the primary key using a specified query type.
		/// </remarks>
		/// <param name="sqlAccessType">SqlAccessType.StoredProcedure or SqlAccessType.DynamicSQL</param>
		/// <param name="eventType">PK: EventType.</param>
		/// <param name="eventContext">PK: EventContext.</param>
		/// <returns>Returns true upon success, false otherwise.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String eventType, System.String eventContext)
		{
			// Same dispatch, but the caller's access type replaces the connection setting for this
			// one call.
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(eventType, eventContext);
			else
				return LoadByPrimaryKeyStoredProcedure(eventType, eventContext);
		}

		private bool LoadByPrimaryKeyDynamic(System.String eventType, System.String eventContext)
		{
			esLEventContextQuery query = this.GetDynamicQuery();
			// Both key columns go into one Where call, so a row matches only when EventType and
			// EventContext both match.
			query.Where(query.EventType == eventType, query.EventContext == eventContext);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.String eventType, System.String eventContext)
		{
			// These names are passed as the procedure's parameter names; the procedure itself is
			// named by es.spLoadByPrimaryKey.
			esParameters parms = new esParameters();
			parms.Add("EventType", eventType);
			parms.Add("EventContext", eventContext);
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		#region Set and Get Properties
		public override void SetProperties(IDictionary values)
		{
			// Applies each entry through SetProperty in turn, so an unknown key throws part-way
			// and leaves the earlier entries already written.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Adds a new row on the first write, so properties can be set on an entity that was
			// never loaded.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
				// Null and string values for a known column go through the string view. For
				// example, "" for EventStart becomes null, and malformed Guid text throws
				// FormatException from the Guid constructor.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "EventType": this.str.EventType = (string)value; break;
						case "EventContext": this.str.EventContext = (string)value; break;
						case "EventStart": this.str.EventStart = (string)value; break;
						case "EventEnd": this.str.EventEnd = (string)value; break;
					}
				}
				else
				{
					// Non-string values are applied only when they are Guid values for EventStart
					// or EventEnd; any other combination, such as an int for EventType, is ignored
					// without error.
					switch (name)
					{
						case "EventStart":
							if (value == null || value is System.Guid)
								this.EventStart = (System.Guid?)value;
							break;
						case "EventEnd":
							if (value == null || value is System.Guid)
								this.EventEnd = (System.Guid?)value;
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A column present in the row's DataTable but missing from metadata is written
				// raw, with no type conversion.
				this.Row[name] = value;
			}
			else
			{
				// A name found neither in metadata nor in the table is rejected, and the message
				// includes the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}		
		/// <summary>
		/// Maps to L_EventContext.EventType
		/// </summary>
		virtual public System.String EventType
		{
			get
			{
				return base.GetSystemString(LEventContextMetadata.ColumnNames.EventType);
			}
			
			set
			{
				base.SetSystemString(LEventContextMetadata.ColumnNames.EventType, value);
			}
		}
		
		/// <summary>
		/// Maps to L_EventContext.EventContext
		/// </summary>
		virtual public System.String EventContext
		{
			get
			{
				return base.GetSystemString(LEventContextMetadata.ColumnNames.EventContext);
			}
			
			set
			{
				base.SetSystemString(LEventContextMetadata.ColumnNames.EventContext, value);
			}
		}
		
		/// <summary>
		/// Maps to L_EventContext.EventStart
		/// </summary>
		virtual public System.Guid? EventStart
		{
			get
			{
				return base.GetSystemGuid(LEventContextMetadata.ColumnNames.EventStart);
			}
			
			set
			{
				base.SetSystemGuid(LEventContextMetadata.ColumnNames.EventStart, value);
			}
		}
		
		/// <summary>
		/// Maps to L_EventContext.EventEnd
		/// </summary>
		virtual public System.Guid? EventEnd
		{
			get
			{
				return base.GetSystemGuid(LEventContextMetadata.ColumnNames.EventEnd);
			}
			
			set
			{
				base.SetSystemGuid(LEventContextMetadata.ColumnNames.EventEnd, value);
			}
		}
		#endregion
		
		#region String Properties
		
		public esStrings str
		{
			get
			{
				// Created on first access and then reused, so every caller shares one wrapper
				// bound to this entity.
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				return esstrings;
			}
		}
		#endregion
		protected void InitQuery(esLEventContextQuery query)
		{
			// Sends the query's result table to this entity's OnQueryLoaded and runs the query on
			// the entity's own connection.
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		/// <summary>
		/// The debugger treats this callback as non-user code and steps over it.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool retVal = base.PopulateEntity(table);
			
			// Checked after PopulateEntity, so a result with two or more rows has already filled
			// the entity when this throws.
			if(this.RowCount > 1)
			{
				throw new Exception("esLEventContext can only hold one record of data");
			}
			
			return retVal;
		}

		#region esStrings
		
		/// <summary>
		/// Exposes the entity's properties as strings.
		/// </summary>
		public sealed class esStrings
		{
			private esLEventContext entity;
			/// <summary>
			/// Back-reference to the wrapped entity; each property here reads or writes the
			/// entity's typed property.
			/// </summary>
			public esStrings(esLEventContext entity)
			{ 
				this.entity = entity; 
			}
			
			public System.String EventType
			{
				get
				{
					System.String data = entity.EventType;
					// Null reads back as empty text, so the string view never returns null.
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					// Null and "" both clear the column, so the two are interchangeable on write.
					if(value == null || value.Length == 0) 
						entity.EventType = null;
					else
						entity.EventType = System.Convert.ToString(value);
				}
			}
			public System.String EventContext
			{
				get
				{
					System.String data = entity.EventContext;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.EventContext = null;
					else
						entity.EventContext = System.Convert.ToString(value);
				}
			}
			public System.String EventStart
			{
				get
				{
					System.Guid? data = entity.EventStart;
					// A set Guid is rendered by Convert.ToString in the default hyphenated
					// 32-digit form; null gives empty text.
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					// Non-empty text is parsed by the Guid constructor, which throws
					// FormatException on malformed input before anything is assigned.
					if(value == null || value.Length == 0) 
						entity.EventStart = null;
					else
						entity.EventStart = new System.Guid(value);
				}
			}
			public System.String EventEnd
			{
				get
				{
					System.Guid? data = entity.EventEnd;
					return (data == null) ? string.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0) 
						entity.EventEnd = null;
					else
						entity.EventEnd = new System.Guid(value);
				}
			}
		}
		#endregion
	}
}
