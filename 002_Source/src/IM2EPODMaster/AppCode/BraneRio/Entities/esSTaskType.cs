/*
 * Abstract base for the task-type entity, which holds at most one row of data. It provides typed
 * properties for eight columns, read and written through the base class's string accessors. A
 * nested esStrings view maps null to empty text on reads and empty text to null on writes.
 * Primary-key loading runs either as a dynamic query or as a stored procedure. The dynamic path
 * depends on a subclass overriding GetDynamicQuery, since the base version returns null. InitQuery
 * binds queries, and its callback fills the entity and rejects results with more than one row.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public abstract class esSTaskType : EntityBase
	{
		protected virtual esSTaskTypeQuery GetDynamicQuery()
		{
			return null;
		}

		public esSTaskType()
		{
		}

		public esSTaskType(DataRow row) : base(row)
		{
		} 

		/// <summary>
		/// Chooses the load path from the connection's SqlAccessType setting. The overload below
		/// lets the caller force the path instead.
		/// </summary>
		public virtual bool LoadByPrimaryKey(string taskTypeID)
		{
			if(base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(taskTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(taskTypeID);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, string taskTypeID)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(taskTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(taskTypeID);
		}

		/// <summary>
		/// Adds a key filter to whatever query GetDynamicQuery returns. The base method returns
		/// null, so this path works only when a subclass supplies a bound query.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(string taskTypeID)
		{
			esSTaskTypeQuery query = this.GetDynamicQuery();
			query.Where(query.TaskTypeID == taskTypeID);
			return query.Load();
		}

		/// <summary>
		/// Passes the key as a parameter named TaskTypeID to the procedure named by
		/// es.spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(string taskTypeID)
		{
			esParameters parms = new esParameters();
			parms.Add("TaskTypeID", taskTypeID);
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}

		#region IEntitySettings Members
		
		/// <summary>
		/// Applies each dictionary entry in turn through SetProperty. Keys are cast to string by
		/// the foreach, so a non-string key throws InvalidCastException.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach(string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Creates a row with AddNew if the entity has none. For a known property, only null or
		/// string values are applied, and they go through str, so "" is stored as null. For
		/// example, SetProperty("Direction", "") stores null, while SetProperty("Direction", 5)
		/// changes nothing. Other names are written raw when the row's table has such a column;
		/// otherwise the method throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			if(this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "TaskTypeID": this.str.TaskTypeID = (string)value; break;							
						case "TaskTypeCategory": this.str.TaskTypeCategory = (string)value; break;							
						case "ClassName": this.str.ClassName = (string)value; break;							
						case "ImpliesJobStarted": this.str.ImpliesJobStarted = (string)value; break;							
						case "AutoStartTaskOnArrival": this.str.AutoStartTaskOnArrival = (string)value; break;							
						case "TaskTypeAttributes": this.str.TaskTypeAttributes = (string)value; break;							
						case "TaskLabelAttributes": this.str.TaskLabelAttributes = (string)value; break;							
						case "Direction": this.str.Direction = (string)value; break;
					}
				}
			}
			else if(this.Row.Table.Columns.Contains(name))
			{
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		#endregion


		
		public virtual System.String TaskTypeID
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.TaskTypeID);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.TaskTypeID, value);
			}
		}
		
		public virtual System.String TaskTypeCategory
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.TaskTypeCategory);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.TaskTypeCategory, value);
			}
		}
		
		public virtual System.String ClassName
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.ClassName);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.ClassName, value);
			}
		}
		
		public virtual System.String ImpliesJobStarted
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.ImpliesJobStarted);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.ImpliesJobStarted, value);
			}
		}
		
		public virtual System.String AutoStartTaskOnArrival
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.AutoStartTaskOnArrival);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.AutoStartTaskOnArrival, value);
			}
		}
		
		public virtual System.String TaskTypeAttributes
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.TaskTypeAttributes);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.TaskTypeAttributes, value);
			}
		}
		
		public virtual System.String TaskLabelAttributes
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.TaskLabelAttributes);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.TaskLabelAttributes, value);
			}
		}
		
		public virtual System.String Direction
		{
			get
			{
				return this.GetSystemString(STaskTypeMetadata.ColumnNames.Direction);
			}
			
			set
			{
				this.SetSystemString(STaskTypeMetadata.ColumnNames.Direction, value);
			}
		}
		
		
		#region esStrings
		/// <summary>
		/// Created on first use and kept for the entity's lifetime; one view per entity.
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
		/// String view over the entity's columns. Reads turn null into String.Empty, and writes
		/// turn null or "" into null, so callers never handle null on either side.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esSTaskType entity)
			{
				this.entity = entity;
			}
			
			
			public System.String TaskTypeID
			{
				get
				{
					System.String data = entity.TaskTypeID;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					// Convert.ToString returns a non-empty string unchanged; the conversion only
					// matters for the null and empty mapping around it.
					entity.TaskTypeID = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String TaskTypeCategory
			{
				get
				{
					System.String data = entity.TaskTypeCategory;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.TaskTypeCategory = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String ClassName
			{
				get
				{
					System.String data = entity.ClassName;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.ClassName = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String ImpliesJobStarted
			{
				get
				{
					System.String data = entity.ImpliesJobStarted;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.ImpliesJobStarted = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String AutoStartTaskOnArrival
			{
				get
				{
					System.String data = entity.AutoStartTaskOnArrival;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.AutoStartTaskOnArrival = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String TaskTypeAttributes
			{
				get
				{
					System.String data = entity.TaskTypeAttributes;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.TaskTypeAttributes = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String TaskLabelAttributes
			{
				get
				{
					System.String data = entity.TaskLabelAttributes;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.TaskLabelAttributes = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			
			public System.String Direction
			{
				get
				{
					System.String data = entity.Direction;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.Direction = (value == null || value.Length == 0) ? null : Convert.ToString(value);
				}
			}
			

			private esSTaskType entity;
		}
		#endregion

		#region Query Logic
		/// <summary>
		/// Points the query's load callback at this entity and makes it use the entity's
		/// connection. A query must pass through here before Load so that results reach this
		/// object.
		/// </summary>
		protected void InitQuery(esSTaskTypeQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);

			if(this.RowCount > 1)
			{
				throw new Exception("esSTaskType can only hold one record of data");
			}
	
			return val;
		}
		#endregion

		/// <summary>
		/// Excluded from serialization; the str accessor rebuilds it on demand.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;		
	}
}
