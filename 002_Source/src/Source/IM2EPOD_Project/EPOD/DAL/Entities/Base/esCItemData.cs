/*
 * Maps one row of an item data table to typed nullable properties, loads it by its Guid key, and
 * accepts values by property name. LoadByPrimaryKey uses dynamic SQL when the connection or the
 * caller asks for it, and a stored procedure otherwise. The dynamic path depends on a derived
 * class overriding GetDynamicQuery with a query that InitQuery has tied to OnQueryLoaded and to
 * this entity's connection. The str view converts every column to and from text, turning empty
 * text into null, and SetProperty uses it for null or string input.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCItemData : EntityBase
	{
		/// <summary>
		/// Returns null, which the dynamic load path dereferences at once, so derived classes
		/// override it to supply the query.
		/// </summary>
		protected virtual esCItemDataQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esCItemData() {}
		
		public esCItemData(DataRow row) : base(row) {}
		
		#region LoadByPrimaryKey
		
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			// The access type comes from the entity's current connection settings.
			if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid id)
		{
			// Any access type other than DynamicSQL falls through to the stored procedure.
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCItemDataQuery query = this.GetDynamicQuery();
			query.Where(query.Id == id);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter name "ID" matches the column that the Id property maps to.
			parms.Add("ID",id);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion
		
		#region IDictionary
		
		public override void SetProperties(IDictionary values)
		{
			// Stops at the first unknown name, with earlier keys already applied.
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		public override void SetProperty(string name, object value)
		{
			// Creates a row when none exists, so the writes below always have a target.
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Text input is parsed by the str setters; for example, "" for TaskCapturedID
				// stores null, and a malformed Guid string throws.
				if (value == null || value is string)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;							
						case "InternalItemID": this.str.InternalItemID = (string)value; break;							
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;							
						case "TaskCapturedID": this.str.TaskCapturedID = (string)value; break;							
						case "RecordCreateTime": this.str.RecordCreateTime = (string)value; break;							
						case "DataEntryMechanism": this.str.DataEntryMechanism = (string)value; break;							
						case "ItemAttributes": this.str.ItemAttributes = (string)value; break;							
					}
				}
				else
				{
					// Only Id, TaskCapturedID and RecordCreateTime accept typed values, and only
					// when the exact runtime type matches; anything else, including a non-string
					// value for a text column, is ignored without error.
					switch (name)
					{
						case "Id":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
						
						case "TaskCapturedID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.TaskCapturedID = (System.Guid?)value;
							break;
						
						case "RecordCreateTime": 
							
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.RecordCreateTime = (System.DateTime?)value;
							break;
						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Columns present in the table but not described by the metadata are written
				// without conversion.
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
		/// Stored under the column name "ID", unlike the other properties, whose column names equal
		/// the property names.
		/// </summary>
		public virtual System.Guid? Id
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
		
		public virtual System.Guid? TaskCapturedID
		{
			get
			{
				return base.GetSystemGuid("TaskCapturedID");
			}
			
			set
			{
				base.SetSystemGuid("TaskCapturedID", value);
			}
		}
		
		public virtual System.DateTime? RecordCreateTime
		{
			get
			{
				return base.GetSystemDateTime("RecordCreateTime");
			}
			
			set
			{
				base.SetSystemDateTime("RecordCreateTime", value);
			}
		}
		
		public virtual System.String DataEntryMechanism
		{
			get
			{
				return base.GetSystemString("DataEntryMechanism");
			}
			
			set
			{
				base.SetSystemString("DataEntryMechanism", value);
			}
		}
		
		public virtual System.String ItemAttributes
		{
			get
			{
				return base.GetSystemString("ItemAttributes");
			}
			
			set
			{
				base.SetSystemString("ItemAttributes", value);
			}
		}
		
		#endregion
		
		#region String Properties

		/// <summary>
		/// Built on first use and cached in esstrings.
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
		/// Not serialized; str recreates it after deserialization.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Getters turn null into String.Empty, and setters turn null or "" into null, so an empty
		/// text value and a missing one look the same through this view.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCItemData entity)
			{
				this.entity = entity;
			}
		
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.Id = value == null || value.Length == 0 ? null : (System.Guid?) new System.Guid(value);
				}
			}
			
			public System.String InternalItemID
			{
				get
				{
					System.String data = entity.InternalItemID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.InternalItemID = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.InternalJobSetID = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			
			public System.String TaskCapturedID
			{
				get
				{
					System.Guid? data = entity.TaskCapturedID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Accepts any format the Guid constructor parses and throws FormatException
					// otherwise.
					entity.TaskCapturedID = value == null || value.Length == 0 ? null : (System.Guid?) new System.Guid(value);
				}
			}
			
			public System.String RecordCreateTime
			{
				get
				{
					System.DateTime? data = entity.RecordCreateTime;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Parsing depends on the current culture, matching the culture-dependent text
					// the getter produces.
					entity.RecordCreateTime = value == null || value.Length == 0 ? null : (System.DateTime?) Convert.ToDateTime(value);
				}
			}
			
			public System.String DataEntryMechanism
			{
				get
				{
					System.String data = entity.DataEntryMechanism;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.DataEntryMechanism = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			
			public System.String ItemAttributes
			{
				get
				{
					System.String data = entity.ItemAttributes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.ItemAttributes = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			

			private esCItemData entity;
		}
		#endregion
		
		#region Query Logic
		protected void InitQuery(esCItemDataQuery query)
		{
			// Routes the loaded table back to this entity and shares its connection, so a query
			// must pass through here before Load.
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
		
			// Checked after PopulateEntity, so a query matching several rows fills the entity and
			// then throws.
			if(base.RowCount > 1)
			{
				throw new Exception("esCItemData can only hold one record of data");
			}
			
			return val;
		}
		#endregion
	}
}
