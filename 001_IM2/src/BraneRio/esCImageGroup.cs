/*
 * Represents one record of the CImageGroup data as an EntitySpaces entity with typed properties
 * over the ID, CreateDate, Type, SyncNow and GroupAttributes columns. Loading by primary key goes
 * one of two ways: through a dynamic query that a subclass supplies via GetDynamicQuery, or
 * through the stored procedure named by es.spLoadByPrimaryKey. InitQuery points a query's load
 * callback at OnQueryLoaded, which fills the entity and rejects more than one row. SetProperty
 * sends strings and nulls through the nested esStrings converter and sends Guid and DateTime
 * values to the typed properties. Names without metadata go straight to the row's DataTable
 * column.
 */
namespace BraneRio
{
	using System;
	using System.Collections;
	using System.Data;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public abstract class esCImageGroup : EntityBase
	{
		/// <summary>
		/// Created on first use by the str getter. Because it is NonSerialized, it is null again
		/// after deserialization and is rebuilt on the next access.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// LoadByPrimaryKeyDynamic calls Where on the returned query without a null check, so the
		/// dynamic-SQL path needs a subclass override that returns a real query.
		/// </summary>
		protected virtual esCImageGroupQuery GetDynamicQuery()
		{
			return null;
		}

		public esCImageGroup()
		{

		}

		public esCImageGroup(DataRow row)
			: base(row)
		{

		}

		/// <summary>
		/// Picks the load path from the entity's own connection: DynamicSQL builds a query, and
		/// every other access type runs the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(id);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(id);
			}
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(id);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(id);
			}
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCImageGroupQuery query = this.GetDynamicQuery();
			// Filters on the Id column equal to the key and passes Load's bool result back
			// unchanged.
			query.Where(query.Id == id);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter is named "ID", the column name, not the property name Id.
			parms.Add("ID", id);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region Properties


		/// <summary>
		/// Applies the keys in enumeration order through SetProperty, so an unknown key throws
		/// partway and leaves the earlier keys already written.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Adds a row first when none exists, so setting a value on a fresh entity starts a new
			// record.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Nulls and strings are parsed by esStrings. For example, SetProperty("Id", "")
				// sets Id to null, while malformed Guid text throws from the Guid constructor.
				if (value == null || value.GetType().ToString() == "System.String")
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;
						case "CreateDate": this.str.CreateDate = (string)value; break;
						case "Type": this.str.Type = (string)value; break;
						case "SyncNow": this.str.SyncNow = (string)value; break;
						case "GroupAttributes": this.str.GroupAttributes = (string)value; break;
					}
				}
				else
				{
					// Only Id and CreateDate accept non-string values, and only of exact type Guid
					// or DateTime. Any other case, such as an int passed for Type, matches nothing
					// and leaves the column unchanged.
					switch (name)
					{
						case "Id": if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
						case "CreateDate": if (value == null || value.GetType().ToString() == "System.DateTime")
								this.CreateDate = (System.DateTime?)value;
							break;
					}
				}
			}
			else
			{
				// Names with no metadata can still be written when the row's DataTable has a
				// column of that name; the value is stored as given.
				if (this.Row.Table.Columns.Contains(name))
				{
					this.Row[name] = value;
				}
				else
				{
					throw new Exception("SetProperty Error: '" + name + "' not found");
				}
			}
		}

		/// <summary>
		/// Maps to CImageGroup.ID
		/// </summary>
		virtual public System.Guid? Id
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

		/// <summary>
		/// Maps to CImageGroup.CreateDate
		/// </summary>
		virtual public System.DateTime? CreateDate
		{
			get
			{
				return base.GetSystemDateTime("CreateDate");
			}

			set
			{
				base.SetSystemDateTime("CreateDate", value);
			}
		}

		/// <summary>
		/// Maps to CImageGroup.Type
		/// </summary>
		virtual public System.String Type
		{
			get
			{
				return base.GetSystemString("Type");
			}

			set
			{
				base.SetSystemString("Type", value);
			}
		}

		/// <summary>
		/// Maps to CImageGroup.SyncNow
		/// </summary>
		virtual public System.String SyncNow
		{
			get
			{
				return base.GetSystemString("SyncNow");
			}

			set
			{
				base.SetSystemString("SyncNow", value);
			}
		}

		/// <summary>
		/// Maps to CImageGroup.GroupAttributes
		/// </summary>
		virtual public System.String GroupAttributes
		{
			get
			{
				return base.GetSystemString("GroupAttributes");
			}

			set
			{
				base.SetSystemString("GroupAttributes", value);
			}
		}
		#endregion

		#region String Properties

		/// <summary>
		/// Used to get/set string values of a esCImageGroup entity. This property provides 
		/// an alternate means of getting/setting values when strong type
		/// values or .NET types cannot be used. All values are represented
		/// as strings and follow the formatting conventions for SQL Server.
		/// When setting a value, a string can be used. If the string is
		/// in a format incompatible with the native type of the value, then
		/// you must set the value directly instead of using this property.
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

		#endregion

		protected void InitQuery(esCImageGroupQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			query.es2.Connection = ((IEntity)this).Connection;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The entity is filled before the row count is checked, so when more than one row
			// arrives it already holds them at the moment the exception is thrown.
			bool val = this.PopulateEntity(table);
			if (this.RowCount > 1)
			{
				throw new Exception("esCImageGroup can only hold one record of data");
			}

			return val;
		}

		/// <summary>
		/// Gives a string view over the parent entity. Getters turn null into an empty string, and
		/// setters turn null or empty text into null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCImageGroup entity)
			{
				this.entity = entity;
			}

			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = new System.Guid(value);
				}
			}

			public System.String CreateDate
			{
				get
				{
					System.DateTime? data = entity.CreateDate;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					// Convert.ToDateTime parses with the current culture and throws
					// FormatException for text it cannot read.
					if (value == null || value.Length == 0)
						entity.CreateDate = null;
					else
						entity.CreateDate = Convert.ToDateTime(value);
				}
			}

			public System.String Type
			{
				get
				{
					System.String data = entity.Type;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					// Because empty text becomes null, this view cannot store an empty string in a
					// string column.
					if (value == null || value.Length == 0)
						entity.Type = null;
					else
						entity.Type = Convert.ToString(value);
				}
			}

			public System.String SyncNow
			{
				get
				{
					System.String data = entity.SyncNow;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.SyncNow = null;
					else
						entity.SyncNow = Convert.ToString(value);
				}
			}

			public System.String GroupAttributes
			{
				get
				{
					System.String data = entity.GroupAttributes;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}

				set
				{
					if (value == null || value.Length == 0)
						entity.GroupAttributes = null;
					else
						entity.GroupAttributes = Convert.ToString(value);
				}
			}

			private esCImageGroup entity;
		}
	}
}
