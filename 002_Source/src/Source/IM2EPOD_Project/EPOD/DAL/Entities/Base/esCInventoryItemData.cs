/*
 * Maps one row of an inventory item data table to typed nullable properties, loads a single row by
 * its Guid key, and lets values be set by property name. LoadByPrimaryKey picks dynamic SQL or a
 * stored procedure, from either the connection's access type or an explicit argument. The dynamic
 * path uses the query returned by an overriding GetDynamicQuery. InitQuery wires that query to
 * OnQueryLoaded so loaded rows flow back into this entity. The nested esStrings view, reached
 * through str and built on first use, reads and writes each column as text, and SetProperty relies
 * on it for null or string input.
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
	public abstract class esCInventoryItemData : EntityBase
	{
		/// <summary>
		/// Returns null here, and the dynamic-SQL load path calls Where on the result directly, so
		/// a derived class must override this for that path to work.
		/// </summary>
		protected virtual esCInventoryItemDataQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esCInventoryItemData() {}
		
		public esCInventoryItemData(DataRow row) : base(row) {}
		
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Chooses the load path from the access type set on the entity's connection and returns
		/// whatever the chosen path returns.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if (this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Lets the caller choose the access type instead of the connection setting; any value
		/// other than DynamicSQL goes to the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			// The overriding GetDynamicQuery hands back a query already passed through InitQuery,
			// so Load fills this entity through OnQueryLoaded.
			esCInventoryItemDataQuery query = this.GetDynamicQuery();
			query.Where(query.Id == id);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter uses the key column name "ID", the same name the Id property reads and
			// writes.
			parms.Add("ID",id);
			// The procedure name comes from the entity's es settings; the result is the base
			// Load's return value.
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion
		
		#region IDictionary
		
		/// <summary>
		/// Keys are applied one by one through SetProperty, so an unknown name throws after earlier
		/// keys have already been set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		public override void SetProperty(string name, object value)
		{
			// Adds a new row first when the entity holds none, so setting a value on a fresh
			// entity creates a record rather than writing to a missing Row.
			if (this.Row == null) this.AddNew();
			
			// Looks up by property name (for example "Id"), not by column name ("ID").
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and strings go through the str view, which parses text into the column's
				// type: "" for ExpectedQuantity becomes null, "12.5" becomes 12.5m, and a
				// malformed Guid string throws FormatException.
				if (value == null || value is string)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;							
						case "CInventoryDataID": this.str.CInventoryDataID = (string)value; break;							
						case "InternalItemID": this.str.InternalItemID = (string)value; break;							
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;							
						case "RecordCreateTime": this.str.RecordCreateTime = (string)value; break;							
						case "DataEntryMechanism": this.str.DataEntryMechanism = (string)value; break;							
						case "ItemAttributes": this.str.ItemAttributes = (string)value; break;							
						case "ItemID": this.str.ItemID = (string)value; break;							
						case "ItemIDMatchMode": this.str.ItemIDMatchMode = (string)value; break;							
						case "DisplayedItemID": this.str.DisplayedItemID = (string)value; break;							
						case "ExpectedQuantity": this.str.ExpectedQuantity = (string)value; break;							
						case "ItemType": this.str.ItemType = (string)value; break;							
					}
				}
				else
				{
					// Non-string values are assigned only for the four non-text columns, and only
					// when the runtime type name matches exactly. For example, an int 5 for
					// ExpectedQuantity matches no branch and is dropped without error, as is any
					// non-string value for a text column.
					switch (name)
					{
						case "Id":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
						
						case "CInventoryDataID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.CInventoryDataID = (System.Guid?)value;
							break;
						
						case "RecordCreateTime":
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.RecordCreateTime = (System.DateTime?)value;
							break;
						
						case "ExpectedQuantity": 
							
							if (value == null || value.GetType().ToString() == "System.Decimal")
								this.ExpectedQuantity = (System.Decimal?)value;
							break;
						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A name that is not a mapped property but is a column of the row's table is
				// written straight to the row, with no type conversion.
				this.Row[name] = value;
			}
			else
			{
				// Names that are neither mapped properties nor table columns throw.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}		
		}
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Reads and writes the column "ID" under the property name Id; the other properties use
		/// the same name for property and column.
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
		
		public virtual System.Guid? CInventoryDataID
		{
			get
			{
				return base.GetSystemGuid("CInventoryDataID");
			}
			
			set
			{
				base.SetSystemGuid("CInventoryDataID", value);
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
		
		public virtual System.String ItemID
		{
			get
			{
				return base.GetSystemString("ItemID");
			}
			
			set
			{
				base.SetSystemString("ItemID", value);
			}
		}
		
		public virtual System.String ItemIDMatchMode
		{
			get
			{
				return base.GetSystemString("ItemIDMatchMode");
			}
			
			set
			{
				base.SetSystemString("ItemIDMatchMode", value);
			}
		}
		
		public virtual System.String DisplayedItemID
		{
			get
			{
				return base.GetSystemString("DisplayedItemID");
			}
			
			set
			{
				base.SetSystemString("DisplayedItemID", value);
			}
		}
		
		public virtual System.Decimal? ExpectedQuantity
		{
			get
			{
				return base.GetSystemDecimal("ExpectedQuantity");
			}
			
			set
			{
				base.SetSystemDecimal("ExpectedQuantity", value);
			}
		}
		
		public virtual System.String ItemType
		{
			get
			{
				return base.GetSystemString("ItemType");
			}
			
			set
			{
				base.SetSystemString("ItemType", value);
			}
		}
		
		#endregion
		
		#region String Properties

		/// <summary>
		/// Built on first access and then reused, so every str call shares one wrapper bound to
		/// this entity.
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
		/// Left out of serialization; after deserialization the field is null, and str rebuilds it
		/// on the next access.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Getters return String.Empty for null and Convert.ToString of the value otherwise.
		/// Setters turn null or "" into null, so writing "" to a text column stores null, and both
		/// read back as "".
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCInventoryItemData entity)
			{
				this.entity = entity;
			}
		
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// Convert.ToString of a boxed Guid gives the hyphenated 36-character form,
					// which the setter's Guid constructor parses back.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// The Guid constructor throws FormatException for text that is not in a
					// recognised Guid format.
					entity.Id = value == null || value.Length == 0 ? null : (System.Guid?) new System.Guid(value);
				}
			}
			
			public System.String CInventoryDataID
			{
				get
				{
					System.Guid? data = entity.CInventoryDataID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.CInventoryDataID = value == null || value.Length == 0 ? null : (System.Guid?) new System.Guid(value);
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
			
			public System.String RecordCreateTime
			{
				get
				{
					System.DateTime? data = entity.RecordCreateTime;
					// Formatting uses the current culture, and so does Convert.ToDateTime in the
					// setter, so a text round trip only holds while the thread culture stays the
					// same.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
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
			
			public System.String ItemID
			{
				get
				{
					System.String data = entity.ItemID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.ItemID = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			
			public System.String ItemIDMatchMode
			{
				get
				{
					System.String data = entity.ItemIDMatchMode;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.ItemIDMatchMode = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			
			public System.String DisplayedItemID
			{
				get
				{
					System.String data = entity.DisplayedItemID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.DisplayedItemID = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			
			public System.String ExpectedQuantity
			{
				get
				{
					System.Decimal? data = entity.ExpectedQuantity;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToDecimal parses with the current culture; for example, "1,5" gives
					// 1.5 under a comma-decimal culture but a different value under an invariant
					// one.
					entity.ExpectedQuantity = value == null || value.Length == 0 ? null : (System.Decimal?) Convert.ToDecimal(value);
				}
			}
			
			public System.String ItemType
			{
				get
				{
					System.String data = entity.ItemType;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.ItemType = value == null || value.Length == 0 ? null : Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// Set once in the constructor; every read and write goes through this entity's typed
			/// properties.
			/// </summary>
			private esCInventoryItemData entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Must run on a query before it loads: it sends the result table to OnQueryLoaded and
		/// gives the query this entity's connection.
		/// </summary>
		protected void InitQuery(esCInventoryItemDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode()]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
		
			if(base.RowCount > 1)
			{
				throw new Exception("esCInventoryItemData can only hold one record of data");
			}
			
			return val;
		}
		#endregion
	}
}
