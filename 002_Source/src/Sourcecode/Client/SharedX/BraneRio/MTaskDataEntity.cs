/*
 * Abstract base for a single MTaskData record, with typed properties for fifteen columns and
 * loading keyed on InternalTaskID. The typed properties read and write the underlying row through
 * base-class helpers keyed by column-name constants. The nested esStrings view, reached through
 * str, exposes the same columns as text and converts values in both directions. SetProperty routes
 * name-value pairs to one view or the other by the value's runtime type. Loading goes through a
 * query prepared by InitQuery, whose callback fills this entity and rejects results with more than
 * one row.
 */
namespace BraneRio
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using Evvinia;
	using Evvinia.CEApp;
	using Evvinia.Resources;

	/// <summary>
	/// Super class of the MTaskData entity.
	/// </summary>

	public abstract class esMTaskData : EntityBase
	{
		#region Base Methods

		/// <summary>
		/// Returns null here, and LoadByPrimaryKeyDynamic calls Where on the result directly, so
		/// the dynamic path relies on a derived class such as MTaskData overriding this method.
		/// </summary>
		virtual protected esMTaskDataQuery GetDynamicQuery()
		{
			return null;
		}

		public esMTaskData()
		{
		}

		public esMTaskData(DataRow row) : base(row)
		{
		}

		/// <summary>
		/// Uses the connection's SqlAccessType to pick the path: DynamicSQL builds a query, and any
		/// other value calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(string internalTaskID)
		{
			return (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL) ?
				this.LoadByPrimaryKeyDynamic(internalTaskID) : this.LoadByPrimaryKeyStoredProcedure(internalTaskID);
		}

		/// <summary>
		/// Makes the same choice, but the caller supplies the access type instead of it being read
		/// from the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, string internalTaskID)
		{
			return (sqlAccessType == esSqlAccessType.DynamicSQL) ?
				this.LoadByPrimaryKeyDynamic(internalTaskID) : this.LoadByPrimaryKeyStoredProcedure(internalTaskID);
		}

		/// <summary>
		/// Adds an InternalTaskID filter to the query from GetDynamicQuery and loads it. The
		/// OnLoadDelegate set in InitQuery then fills this entity. In MTaskData that query object
		/// is cached, so the condition is added to the cached query.
		/// </summary>
		bool LoadByPrimaryKeyDynamic(string internalTaskID)
		{
			esMTaskDataQuery query = this.GetDynamicQuery();
			query.Where(query.InternalTaskID == internalTaskID);
			return query.Load();
		}

		/// <summary>
		/// Passes the key as the InternalTaskID parameter to the procedure named by
		/// es.spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(string internalTaskID)
		{
			esParameters parms = new esParameters();
			parms.Add("InternalTaskID", internalTaskID);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		/// <summary>
		/// Applies each entry through SetProperty, so each key follows the same routing and error
		/// rules. A key that is not a string makes the foreach cast throw InvalidCastException.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string key in values.Keys)
			{
				this.SetProperty(key, values[key]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Creates a row when none exists, so setting a property on a new, empty entity starts
			// a new record.
			if (this.Row == null)
				this.AddNew();

			// Matches the name against column metadata by property name. A name with no metadata
			// falls through to the raw row columns below and otherwise throws.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and string values go through the esStrings setters, which convert text to
				// the column type. For example, "5" for TaskDisplayOrder is stored as 5, while
				// null or "" stores null.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "InternalTaskID": this.str.InternalTaskID = (System.String)value; break;
						case "InternalJobSetID": this.str.InternalJobSetID = (System.String)value; break;
						case "InternalJobID": this.str.InternalJobID = (System.String)value; break;
						case "DisplayedTaskID": this.str.DisplayedTaskID = (System.String)value; break;
						case "TaskDisplayOrder": this.str.TaskDisplayOrder = (System.String)value; break;
						case "TaskType": this.str.TaskType = (System.String)value; break;
						case "TaskSubType": this.str.TaskSubType = (System.String)value; break;
						case "OnceOnlyTask": this.str.OnceOnlyTask = (System.String)value; break;
						case "TaskCreationTime": this.str.TaskCreationTime = (System.String)value; break;
						case "UserCreated": this.str.UserCreated = (System.String)value; break;
						case "TaskLastServerUpdate": this.str.TaskLastServerUpdate = (System.String)value; break;
						case "TaskPreRequisites": this.str.TaskPreRequisites = (System.String)value; break;
						case "SignatureRequired": this.str.SignatureRequired = (System.String)value; break;
						case "PhotoRequired": this.str.PhotoRequired = (System.String)value; break;
						case "TaskAttributes": this.str.TaskAttributes = (System.String)value; break;
					}
				}
				else
				{
					// Non-string values are applied only to the three non-string columns, and only
					// when the runtime type matches exactly. A long passed for TaskDisplayOrder,
					// or a non-string value for a string column, changes nothing and raises no
					// error.
					switch (name)
					{
						case "TaskDisplayOrder":

							if (value == null || value is System.Int32)
								this.TaskDisplayOrder = (System.Int32?)value;
							break;

						case "TaskCreationTime":

							if (value == null || value is System.DateTime)
								this.TaskCreationTime = (System.DateTime?)value;
							break;

						case "TaskLastServerUpdate":

							if (value == null || value is System.DateTime)
								this.TaskLastServerUpdate = (System.DateTime?)value;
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
				throw new System.Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		// Access strings
		public esStrings str
		{
			// Creates the string view on first use and reuses it afterwards.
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
		/// NonSerialized keeps the cached view out of serialization, and the str getter rebuilds it
		/// when it is null.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Points the query's load callback at OnQueryLoaded and gives it this entity's connection.
		/// A query must pass through here before Load, or its results never reach this entity.
		/// </summary>
		protected void InitQuery(esMTaskDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// Populates from the table first and only then checks the count. A query matching two
			// or more rows therefore throws instead of returning.
			bool val = this.PopulateEntity(table);

			if (this.RowCount > 1)
			{
				throw new System.Exception("esMTaskData can only hold one record of data");
			}

			return val;
		}

		/// <summary>
		/// String Property Accesors for esMTaskData
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// Text view over one entity. Each getter returns "" for a null column, and each setter
			/// stores null for null or "" input and otherwise converts the text to the column's
			/// type.
			/// </summary>
			public esStrings(esMTaskData entity)
			{
				this.entity = entity;
			}
			/// <summary>
			/// For string columns, Convert.ToString changes nothing. What matters is mapping null
			/// to "" on read and "" to null on write, so an empty string is never stored through
			/// this view.
			/// </summary>
			public System.String InternalTaskID
			{
				get
				{
					System.String data = entity.InternalTaskID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.InternalTaskID = null;
					}
					else
					{
						entity.InternalTaskID = Convert.ToString(value);
					}
				}
			}
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.InternalJobSetID = null;
					}
					else
					{
						entity.InternalJobSetID = Convert.ToString(value);
					}
				}
			}
			public System.String InternalJobID
			{
				get
				{
					System.String data = entity.InternalJobID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.InternalJobID = null;
					}
					else
					{
						entity.InternalJobID = Convert.ToString(value);
					}
				}
			}
			public System.String DisplayedTaskID
			{
				get
				{
					System.String data = entity.DisplayedTaskID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.DisplayedTaskID = null;
					}
					else
					{
						entity.DisplayedTaskID = Convert.ToString(value);
					}
				}
			}
			public System.String TaskDisplayOrder
			{
				get
				{
					// Formats the number with the current culture, so 42 reads as "42".
					System.Int32? data = entity.TaskDisplayOrder;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskDisplayOrder = null;
					}
					else
					{
						// Convert.ToInt32 parses with the current culture. Text such as "abc"
						// throws FormatException, and a value outside the Int32 range throws
						// OverflowException.
						entity.TaskDisplayOrder = Convert.ToInt32(value);
					}
				}
			}
			public System.String TaskType
			{
				get
				{
					System.String data = entity.TaskType;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskType = null;
					}
					else
					{
						entity.TaskType = Convert.ToString(value);
					}
				}
			}
			public System.String TaskSubType
			{
				get
				{
					System.String data = entity.TaskSubType;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskSubType = null;
					}
					else
					{
						entity.TaskSubType = Convert.ToString(value);
					}
				}
			}
			public System.String OnceOnlyTask
			{
				get
				{
					System.String data = entity.OnceOnlyTask;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.OnceOnlyTask = null;
					}
					else
					{
						entity.OnceOnlyTask = Convert.ToString(value);
					}
				}
			}
			public System.String TaskCreationTime
			{
				get
				{
					// Convert.ToString formats the DateTime with the current culture's default
					// pattern, which leaves out fractional seconds. A value read and written back
					// through this view therefore loses its milliseconds.
					System.DateTime? data = entity.TaskCreationTime;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskCreationTime = null;
					}
					else
					{
						// Convert.ToDateTime parses with the current culture, so text written
						// under one culture may fail or be read differently under another.
						// Unparseable text throws FormatException.
						entity.TaskCreationTime = Convert.ToDateTime(value);
					}
				}
			}
			public System.String UserCreated
			{
				get
				{
					System.String data = entity.UserCreated;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.UserCreated = null;
					}
					else
					{
						entity.UserCreated = Convert.ToString(value);
					}
				}
			}
			public System.String TaskLastServerUpdate
			{
				get
				{
					// Formatted and parsed exactly like TaskCreationTime, with the same culture
					// and precision behavior.
					System.DateTime? data = entity.TaskLastServerUpdate;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskLastServerUpdate = null;
					}
					else
					{
						entity.TaskLastServerUpdate = Convert.ToDateTime(value);
					}
				}
			}
			public System.String TaskPreRequisites
			{
				get
				{
					System.String data = entity.TaskPreRequisites;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskPreRequisites = null;
					}
					else
					{
						entity.TaskPreRequisites = Convert.ToString(value);
					}
				}
			}
			public System.String SignatureRequired
			{
				get
				{
					System.String data = entity.SignatureRequired;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.SignatureRequired = null;
					}
					else
					{
						entity.SignatureRequired = Convert.ToString(value);
					}
				}
			}
			public System.String PhotoRequired
			{
				get
				{
					System.String data = entity.PhotoRequired;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.PhotoRequired = null;
					}
					else
					{
						entity.PhotoRequired = Convert.ToString(value);
					}
				}
			}
			public System.String TaskAttributes
			{
				get
				{
					System.String data = entity.TaskAttributes;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				set
				{
					if (value == null || value.Length == 0)
					{
						entity.TaskAttributes = null;
					}
					else
					{
						entity.TaskAttributes = Convert.ToString(value);
					}
				}
			}

			/// <summary>
			/// The entity this view reads and writes, set once by the constructor.
			/// </summary>
			private esMTaskData entity;
		}
		#endregion

		#region Data Properties

		/// <summary>
		/// Each data property reads and writes its column through base-class typed accessors, keyed
		/// by the column-name constants in MTaskDataMetadata.
		/// </summary>
		public virtual System.String InternalTaskID
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.InternalTaskID);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.InternalTaskID, value);
			}
		}

		public virtual System.String InternalJobSetID
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.InternalJobSetID);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}

		public virtual System.String InternalJobID
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.InternalJobID);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.InternalJobID, value);
			}
		}

		public virtual System.String DisplayedTaskID
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.DisplayedTaskID);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.DisplayedTaskID, value);
			}
		}

		/// <summary>
		/// Typed as int? to match GetSystemInt32 and SetSystemInt32, and SetProperty accepts only
		/// an exact Int32 for it.
		/// </summary>
		public virtual System.Int32? TaskDisplayOrder
		{
			get
			{
				return this.GetSystemInt32(MTaskDataMetadata.ColumnNames.TaskDisplayOrder);
			}
			set
			{
				this.SetSystemInt32(MTaskDataMetadata.ColumnNames.TaskDisplayOrder, value);
			}
		}

		public virtual System.String TaskType
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.TaskType);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.TaskType, value);
			}
		}

		public virtual System.String TaskSubType
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.TaskSubType);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.TaskSubType, value);
			}
		}

		public virtual System.String OnceOnlyTask
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.OnceOnlyTask);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.OnceOnlyTask, value);
			}
		}

		/// <summary>
		/// Typed as DateTime?, and SetProperty accepts only a DateTime for it, or a string routed
		/// through esStrings.
		/// </summary>
		public virtual System.DateTime? TaskCreationTime
		{
			get
			{
				return this.GetSystemDateTime(MTaskDataMetadata.ColumnNames.TaskCreationTime);
			}
			set
			{
				this.SetSystemDateTime(MTaskDataMetadata.ColumnNames.TaskCreationTime, value);
			}
		}

		public virtual System.String UserCreated
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.UserCreated);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.UserCreated, value);
			}
		}

		public virtual System.DateTime? TaskLastServerUpdate
		{
			get
			{
				return this.GetSystemDateTime(MTaskDataMetadata.ColumnNames.TaskLastServerUpdate);
			}
			set
			{
				this.SetSystemDateTime(MTaskDataMetadata.ColumnNames.TaskLastServerUpdate, value);
			}
		}

		public virtual System.String TaskPreRequisites
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.TaskPreRequisites);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.TaskPreRequisites, value);
			}
		}

		public virtual System.String SignatureRequired
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.SignatureRequired);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.SignatureRequired, value);
			}
		}

		public virtual System.String PhotoRequired
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.PhotoRequired);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.PhotoRequired, value);
			}
		}

		/// <summary>
		/// Every column needs an entry in both SetProperty switches and an esStrings property.
		/// Without them, SetProperty with a string value finds the metadata but silently sets
		/// nothing.
		/// </summary>
		public virtual System.String TaskAttributes
		{
			get
			{
				return this.GetSystemString(MTaskDataMetadata.ColumnNames.TaskAttributes);
			}
			set
			{
				this.SetSystemString(MTaskDataMetadata.ColumnNames.TaskAttributes, value);
			}
		}

		#endregion

	}
}
