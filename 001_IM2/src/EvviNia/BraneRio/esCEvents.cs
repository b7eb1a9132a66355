/*
 * A base entity for one event record keyed by a Guid. Typed properties read and write row columns
 * through the EntityBase getters and setters. The nested esStrings wrapper exposes the same
 * columns as text, mapping empty text to null and parsing Guid and DateTime values. SetProperty
 * routes by name: strings and null go through that wrapper, Guid and DateTime values go to the
 * typed properties, names not in the metadata but present in the row table are written raw, and
 * anything else throws. Loading by key uses either a dynamic query on Id or a stored procedure,
 * and query results come back through OnQueryLoaded, which allows at most one row.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCEvents : EntityBase
	{	
		/// <summary>
		/// LoadByPrimaryKeyDynamic dereferences this result, so a derived class must return a real
		/// query for dynamic loading to work; CEvents does.
		/// </summary>
		protected virtual esCEventsQuery GetDynamicQuery()
		{
			return null;
		}

		public esCEvents()
		{

		}
	
		public esCEvents(System.Data.DataRow row) : base(row) { }	
		
		#region LoadByPrimaryKey
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
	    	// Any access type other than DynamicSQL takes the stored procedure path.
	    	if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		/// <summary>
		/// Lets the caller pick the load path regardless of the connection's own setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid id)
		{
	    	if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
		    // In CEvents this is the cached query, already wired by InitQuery, so its Load result
		    // flows into OnQueryLoaded.
		    esCEventsQuery query = this.GetDynamicQuery();
		    query.Where(query.Id == id);
		    return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter name matches the "ID" column that the Id property reads.
			parms.Add("ID",id);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
				
		#region SetProperties
		/// <summary>
		/// Keys are applied one at a time; if a name is unknown, the exception leaves the values
		/// already applied in place.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach(string propertyName in values.Keys)
			{
			   this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Creates a row when the entity is empty, so every later write has a target.
			if (this.Row == null) this.AddNew();
		
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			
			if (col != null)
			{
				// Null and text go through the str wrapper, which converts them. For example,
				// SetProperty("EventTime", "") stores null, while a Id value that is not in a Guid
				// format makes the Guid constructor throw FormatException.
				if (value == null || value is string)
				{
					switch(name)
					{
						case "Id": this.str.Id = (string)value; break;						
						case "SerialNo": this.str.SerialNo = (string)value; break;						
						case "EventType": this.str.EventType = (string)value; break;						
						case "EventTime": this.str.EventTime = (string)value; break;						
						case "EventGPS": this.str.EventGPS = (string)value; break;						
						case "EventPointType": this.str.EventPointType = (string)value; break;						
						case "RelatedStartEvent": this.str.RelatedStartEvent = (string)value; break;						
						case "PrimaryUserID": this.str.PrimaryUserID = (string)value; break;						
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;						
						case "InternalJobID": this.str.InternalJobID = (string)value; break;						
						case "InternalTaskID": this.str.InternalTaskID = (string)value; break;						
						case "InternalItemID": this.str.InternalItemID = (string)value; break;						
						case "EventText": this.str.EventText = (string)value; break;						
						case "Additional1": this.str.Additional1 = (string)value; break;						
						case "Additional2": this.str.Additional2 = (string)value; break;						
						case "RecordedAt": this.str.RecordedAt = (string)value; break;						
						case "QuestionnaireID": this.str.QuestionnaireID = (string)value; break;						
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;						
						case "Context": this.str.Context = (string)value; break;						
						case "Attributes": this.str.Attributes = (string)value; break;						
					}
				}
				else
				{
					// Only Guid and DateTime columns accept non-string values here. A value of
					// another type, or any non-string value for a text column such as SerialNo,
					// matches no assignment and leaves the row unchanged.
					switch (name)
					{
						case "Id":
							if(value == null || value is System.Guid)
								this.Id = (System.Nullable<System.Guid>)value;
							break;
						case "EventTime":
							if(value == null || value is System.DateTime)
								this.EventTime = (System.Nullable<System.DateTime>)value;
							break;
						case "EventGPS":
							if(value == null || value is System.Guid)
								this.EventGPS = (System.Nullable<System.Guid>)value;
							break;
						case "RelatedStartEvent":
							if(value == null || value is System.Guid)
								this.RelatedStartEvent = (System.Nullable<System.Guid>)value;
							break;
						case "RecordedAt":
							if(value == null || value is System.DateTime)
								this.RecordedAt = (System.Nullable<System.DateTime>)value;
							break;
						case "QuestionnaireID":
							if(value == null || value is System.Guid)
								this.QuestionnaireID = (System.Nullable<System.Guid>)value;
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
	
		/// <summary>
		/// The property name Id maps to the column "ID"; the other properties use their own names
		/// as column names.
		/// </summary>
		public virtual System.Nullable<System.Guid> Id
		{
			get
			{
				return base.GetSystemGuid("ID");
			}
			
			set
			{
				base.SetSystemGuid("ID", value);
			}
		}
		
		public virtual System.String SerialNo
		{
			get
			{
				return base.GetSystemString("SerialNo");
			}
			
			set
			{
				base.SetSystemString("SerialNo", value);
			}
		}
		
		public virtual System.String EventType
		{
			get
			{
				return base.GetSystemString("EventType");
			}
			
			set
			{
				base.SetSystemString("EventType", value);
			}
		}
		
		public virtual System.Nullable<System.DateTime> EventTime
		{
			get
			{
				return base.GetSystemDateTime("EventTime");
			}
			
			set
			{
				base.SetSystemDateTime("EventTime", value);
			}
		}
		
		public virtual System.Nullable<System.Guid> EventGPS
		{
			get
			{
				return base.GetSystemGuid("EventGPS");
			}
			
			set
			{
				base.SetSystemGuid("EventGPS", value);
			}
		}
		
		public virtual System.String EventPointType
		{
			get
			{
				return base.GetSystemString("EventPointType");
			}
			
			set
			{
				base.SetSystemString("EventPointType", value);
			}
		}
		
		public virtual System.Nullable<System.Guid> RelatedStartEvent
		{
			get
			{
				return base.GetSystemGuid("RelatedStartEvent");
			}
			
			set
			{
				base.SetSystemGuid("RelatedStartEvent", value);
			}
		}
		
		public virtual System.String PrimaryUserID
		{
			get
			{
				return base.GetSystemString("PrimaryUserID");
			}
			
			set
			{
				base.SetSystemString("PrimaryUserID", value);
			}
		}
		
		public virtual System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString("InternalJobSetID");
			}
			
			set
			{
				base.SetSystemString("InternalJobSetID", value);
			}
		}
		
		public virtual System.String InternalJobID
		{
			get
			{
				return base.GetSystemString("InternalJobID");
			}
			
			set
			{
				base.SetSystemString("InternalJobID", value);
			}
		}
		
		public virtual System.String InternalTaskID
		{
			get
			{
				return base.GetSystemString("InternalTaskID");
			}
			
			set
			{
				base.SetSystemString("InternalTaskID", value);
			}
		}
		
		public virtual System.String InternalItemID
		{
			get
			{
				return base.GetSystemString("InternalItemID");
			}
			
			set
			{
				base.SetSystemString("InternalItemID", value);
			}
		}
		
		public virtual System.String EventText
		{
			get
			{
				return base.GetSystemString("EventText");
			}
			
			set
			{
				base.SetSystemString("EventText", value);
			}
		}
		
		public virtual System.String Additional1
		{
			get
			{
				return base.GetSystemString("Additional1");
			}
			
			set
			{
				base.SetSystemString("Additional1", value);
			}
		}
		
		public virtual System.String Additional2
		{
			get
			{
				return base.GetSystemString("Additional2");
			}
			
			set
			{
				base.SetSystemString("Additional2", value);
			}
		}
		
		public virtual System.Nullable<System.DateTime> RecordedAt
		{
			get
			{
				return base.GetSystemDateTime("RecordedAt");
			}
			
			set
			{
				base.SetSystemDateTime("RecordedAt", value);
			}
		}
		
		public virtual System.Nullable<System.Guid> QuestionnaireID
		{
			get
			{
				return base.GetSystemGuid("QuestionnaireID");
			}
			
			set
			{
				base.SetSystemGuid("QuestionnaireID", value);
			}
		}
		
		public virtual System.String OperatingSiteID
		{
			get
			{
				return base.GetSystemString("OperatingSiteID");
			}
			
			set
			{
				base.SetSystemString("OperatingSiteID", value);
			}
		}
		
		public virtual System.String Context
		{
			get
			{
				return base.GetSystemString("Context");
			}
			
			set
			{
				base.SetSystemString("Context", value);
			}
		}
		
		public virtual System.String Attributes
		{
			get
			{
				return base.GetSystemString("Attributes");
			}
			
			set
			{
				base.SetSystemString("Attributes", value);
			}
		}
		#endregion
		
		#region String Properties

		/// <summary>
		/// Created on first access, one per entity, and reused afterwards. Because the backing
		/// field is NonSerialized, a deserialized entity starts without it and builds a new one on
		/// first access.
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
		private esStrings esstrings = null;

		/// <summary>
		/// The getters turn null into String.Empty, and the setters turn both null and String.Empty
		/// back into null, so text read from here can be written back without changing the stored
		/// value.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCEvents entity)
			{
				this.entity = entity;
			}
			

			public System.String Id
			{
				get
				{
					System.Nullable<System.Guid> data = entity.Id;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// new Guid(value) throws FormatException when the text is not in a recognised
					// Guid format; whitespace is not treated as empty.
					entity.Id = (value == null || value == String.Empty) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String SerialNo
			{
				get
				{
					System.String data = entity.SerialNo;
					// For text columns, Convert.ToString returns the same string, so only the
					// null-to-empty mapping has an effect.
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.SerialNo = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String EventType
			{
				get
				{
					System.String data = entity.EventType;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.EventType = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String EventTime
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.EventTime;
					// The boxed DateTime is formatted with the current culture, and the setter
					// parses with Convert.ToDateTime under the current culture, so text written
					// back under a different culture may parse differently or fail.
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToDateTime throws FormatException for text it cannot parse.
					entity.EventTime = (value == null || value == String.Empty) ? (System.Nullable<System.DateTime>)null : Convert.ToDateTime(value);
				}
			}
			
			public System.String EventGPS
			{
				get
				{
					System.Nullable<System.Guid> data = entity.EventGPS;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.EventGPS = (value == null || value == String.Empty) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String EventPointType
			{
				get
				{
					System.String data = entity.EventPointType;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.EventPointType = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String RelatedStartEvent
			{
				get
				{
					System.Nullable<System.Guid> data = entity.RelatedStartEvent;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.RelatedStartEvent = (value == null || value == String.Empty) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String PrimaryUserID
			{
				get
				{
					System.String data = entity.PrimaryUserID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.PrimaryUserID = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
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
					entity.InternalJobSetID = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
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
					entity.InternalJobID = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String InternalTaskID
			{
				get
				{
					System.String data = entity.InternalTaskID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.InternalTaskID = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String InternalItemID
			{
				get
				{
					System.String data = entity.InternalItemID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.InternalItemID = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String EventText
			{
				get
				{
					System.String data = entity.EventText;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.EventText = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String Additional1
			{
				get
				{
					System.String data = entity.Additional1;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Additional1 = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String Additional2
			{
				get
				{
					System.String data = entity.Additional2;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Additional2 = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String RecordedAt
			{
				get
				{
					System.Nullable<System.DateTime> data = entity.RecordedAt;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.RecordedAt = (value == null || value == String.Empty) ? (System.Nullable<System.DateTime>)null : Convert.ToDateTime(value);
				}
			}
			
			public System.String QuestionnaireID
			{
				get
				{
					System.Nullable<System.Guid> data = entity.QuestionnaireID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.QuestionnaireID = (value == null || value == String.Empty) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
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
					entity.OperatingSiteID = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String Context
			{
				get
				{
					System.String data = entity.Context;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Context = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			
			public System.String Attributes
			{
				get
				{
					System.String data = entity.Attributes;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Attributes = (value == null || value == String.Empty) ? (System.String)null : Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// The back reference that all the wrapper properties read from and write to.
			/// </summary>
			private esCEvents entity;
		}
		#endregion
	
		#region Query Logic
		/// <summary>
		/// Must run before any query built for this entity is loaded. It routes the loaded table
		/// back into this entity and makes the query use the entity's own connection.
		/// </summary>
		protected void InitQuery(esCEventsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The table is loaded into the entity before the row count is checked, so a query
			// matching two rows fills the entity and then throws. Callers therefore need filters,
			// such as the key filter, that match at most one record.
			bool retVal = this.PopulateEntity(table);
		
			if (this.RowCount > 1)
			{
				throw new Exception("esCEvents can only hold one record of data");
			}
		
			return retVal;
		}
		#endregion
	}
}
