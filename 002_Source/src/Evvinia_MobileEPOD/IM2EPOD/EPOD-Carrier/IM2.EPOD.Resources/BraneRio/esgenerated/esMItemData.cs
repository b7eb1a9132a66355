using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMItemData : EntityBase
	{
		public esMItemData()
		{
		}

        /// <summary>
        /// Wraps a row the caller already holds instead of loading one.
        /// </summary>
        public esMItemData(System.Data.DataRow row)
			: base(row)
		{
		}

		#region Dynamic Query Related

		/// <summary>
		/// Derived classes must override this to return a wired query, as MItemData does; the
		/// dynamic key load calls Where on whatever this returns.
		/// </summary>
		protected virtual esMItemDataQuery GetDynamicQuery()
		{
			return null;
		}

		#endregion

		#region LoadByPrimaryKey

		public virtual bool LoadByPrimaryKey(System.String internalItemID)
		{
			// The access type comes from the entity's connection settings, and any value other
			// than DynamicSQL takes the stored-procedure path.
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
            {
                return LoadByPrimaryKeyDynamic(internalItemID);
            }
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalItemID);
			}
		}

		/// <summary>
		/// Lets the caller choose the load path instead of using the connection setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String internalItemID)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
            {
                return LoadByPrimaryKeyDynamic(internalItemID);
            }
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalItemID);
			}
		}

		private bool LoadByPrimaryKeyDynamic(System.String internalItemID)
		{
			esMItemDataQuery query = this.GetDynamicQuery();
            // Filters the query on the key column. The query's load delegate, set by InitQuery,
            // then copies the result into this entity.
            query.Where(query.InternalItemID == internalItemID);
			// Returns what the query load reports; OnQueryLoaded throws if more than one row comes
			// back.
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.String internalItemID)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the stored procedure's parameter; the procedure name
			// comes from es.spLoadByPrimaryKey.
			parms.Add("InternalItemID", internalItemID);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion

		#region SetProperties

		public override void SetProperties(IDictionary values)
		{
			// Each key is cast to a property name, so a key that is not a string throws
			// InvalidCastException at the foreach.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Setting a property on an entity that has no row first adds one, so SetProperty can
			// start a new record.
			if(this.Row == null) this.AddNew();

			// Names are matched against the metadata's property names. A name not found there can
			// still be a plain column of the row's table.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// null and text go through the string view. There, "" clears a column, and text
				// such as "12.5" is parsed into the typed ExpectedQuantity with the current
				// culture.
				if (value == null || value is string)
				{
					switch (name)
					{
						// A metadata name that no case below lists is ignored without error.
						case "InternalItemID": this.str.InternalItemID = (string)value; break;							
						case "InternalTaskID": this.str.InternalTaskID = (string)value; break;							
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;							
						case "ItemID": this.str.ItemID = (string)value; break;							
						case "ItemIDMatchMode": this.str.ItemIDMatchMode = (string)value; break;							
						case "PrimaryIdentifierType": this.str.PrimaryIdentifierType = (string)value; break;							
						// Parsed with Convert.ToDateTime, so unparsable text throws
						// FormatException.
						case "ItemCreationTime": this.str.ItemCreationTime = (string)value; break;							
						case "UserCreated": this.str.UserCreated = (string)value; break;							
						case "DisplayedItemID": this.str.DisplayedItemID = (string)value; break;							
						case "SecondaryItemID": this.str.SecondaryItemID = (string)value; break;							
						case "ItemType": this.str.ItemType = (string)value; break;							
						case "SignatureRequired": this.str.SignatureRequired = (string)value; break;							
						case "PhotoRequired": this.str.PhotoRequired = (string)value; break;							
						case "ItemAttributes": this.str.ItemAttributes = (string)value; break;							
						case "ExpectedQuantity": this.str.ExpectedQuantity = (string)value; break;							
						case "ItemLevelDataCapture": this.str.ItemLevelDataCapture = (string)value; break;							
						case "SecondaryIdentifierType": this.str.SecondaryIdentifierType = (string)value; break;							
						case "Deleted": this.str.Deleted = (string)value; break;							
					}
				}
				else
				{
					// Typed values are accepted only for the two non-string columns, and only when
					// the type matches exactly. An int for ExpectedQuantity, for instance, is
					// ignored without error.
					switch (name)
					{
						case "ItemCreationTime":
						
							if (value == null || value is System.DateTime)							
								this.ItemCreationTime = (System.DateTime?)value;
							break;
							
						case "ExpectedQuantity":
						
							if (value == null || value is System.Decimal)							
								this.ExpectedQuantity = (System.Decimal?)value;
							break;
							
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
                // Sets a column the table carries beyond the metadata, with no type handling.
                this.Row[name] = value;
			}
			else
			{
                // An unknown name throws instead of being dropped.
                throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}


		#endregion	

		#region Properties

		/// <summary>
		/// Each typed property below reads and writes the column of the same name through
		/// EntityBase's typed helpers. They are virtual, so a derived class can intercept a column,
		/// as MItemData does for ItemAttributes.
		/// </summary>
		public virtual string InternalItemID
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
		
		public virtual string InternalTaskID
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
		
		public virtual string InternalJobSetID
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
		
		public virtual string ItemID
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
		
		/// <summary>
		/// MItemData hides this with a new MatchMode property, but str and SetProperty still reach
		/// this string version, because they call it through the base type.
		/// </summary>
		public virtual string ItemIDMatchMode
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
		
		public virtual string PrimaryIdentifierType
		{
			get
			{
				return base.GetSystemString("PrimaryIdentifierType");
			}		
			
			set
			{
                base.SetSystemString("PrimaryIdentifierType", value);
			}
		}
		
		/// <summary>
		/// Nullable, so a database NULL reads as null rather than as a default date.
		/// </summary>
		public virtual System.DateTime? ItemCreationTime
		{
			get
			{
				return base.GetSystemDateTime("ItemCreationTime");
			}		
			
			set
			{
                base.SetSystemDateTime("ItemCreationTime", value);
			}
		}
		
		public virtual string UserCreated
		{
			get
			{
				return base.GetSystemString("UserCreated");
			}		
			
			set
			{
                base.SetSystemString("UserCreated", value);
			}
		}
		
		public virtual string DisplayedItemID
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
		
		public virtual string SecondaryItemID
		{
			get
			{
				return base.GetSystemString("SecondaryItemID");
			}		
			
			set
			{
                base.SetSystemString("SecondaryItemID", value);
			}
		}
		
		public virtual string ItemType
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
		
		public virtual string SignatureRequired
		{
			get
			{
				return base.GetSystemString("SignatureRequired");
			}		
			
			set
			{
                base.SetSystemString("SignatureRequired", value);
			}
		}
		
		public virtual string PhotoRequired
		{
			get
			{
				return base.GetSystemString("PhotoRequired");
			}		
			
			set
			{
                base.SetSystemString("PhotoRequired", value);
			}
		}
		
		/// <summary>
		/// MItemData overrides this to drop its cached attribute parser. Writes through str and
		/// SetProperty land on that override because the property is virtual.
		/// </summary>
		public virtual string ItemAttributes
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
		
		/// <summary>
		/// Nullable; MItemData's DecimalExpectedQuantity falls back to this value when the
		/// attribute text gives none.
		/// </summary>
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
		
		public virtual string ItemLevelDataCapture
		{
			get
			{
				return base.GetSystemString("ItemLevelDataCapture");
			}		
			
			set
			{
                base.SetSystemString("ItemLevelDataCapture", value);
			}
		}
		
		public virtual string SecondaryIdentifierType
		{
			get
			{
				return base.GetSystemString("SecondaryIdentifierType");
			}		
			
			set
			{
                base.SetSystemString("SecondaryIdentifierType", value);
			}
		}
		
		public virtual string Deleted
		{
			get
			{
				return base.GetSystemString("Deleted");
			}		
			
			set
			{
                base.SetSystemString("Deleted", value);
			}
		}
		
		#endregion

		#region String Properties

		/// <summary>
		/// The string view is created on first use and kept for the entity's lifetime.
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
		/// Excluded from serialisation. After deserialisation the field is null, and str rebuilds
		/// it on demand.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Every property here keeps one rule: a null column reads as String.Empty, and null or
		/// empty text writes a null column, so no empty string reaches the row through this view.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esMItemData entity)
			{
				this.entity = entity;
			}
			
			public System.String InternalItemID
			{
				get
				{
					string data = entity.InternalItemID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.InternalItemID = null;
					else
                        this.entity.InternalItemID = Convert.ToString(value);
				}
			}
			
			public System.String InternalTaskID
			{
				get
				{
					string data = entity.InternalTaskID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.InternalTaskID = null;
					else
                        this.entity.InternalTaskID = Convert.ToString(value);
				}
			}
			
			public System.String InternalJobSetID
			{
				get
				{
					string data = entity.InternalJobSetID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.InternalJobSetID = null;
					else
                        this.entity.InternalJobSetID = Convert.ToString(value);
				}
			}
			
			public System.String ItemID
			{
				get
				{
					string data = entity.ItemID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.ItemID = null;
					else
                        this.entity.ItemID = Convert.ToString(value);
				}
			}
			
			public System.String ItemIDMatchMode
			{
				get
				{
					string data = entity.ItemIDMatchMode;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.ItemIDMatchMode = null;
					else
                        this.entity.ItemIDMatchMode = Convert.ToString(value);
				}
			}
			
			public System.String PrimaryIdentifierType
			{
				get
				{
					string data = entity.PrimaryIdentifierType;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.PrimaryIdentifierType = null;
					else
                        this.entity.PrimaryIdentifierType = Convert.ToString(value);
				}
			}
			
			public System.String ItemCreationTime
			{
				get
				{
					System.DateTime? data = entity.ItemCreationTime;
                    if (data == null) return String.Empty;
                    // Formats the date with Convert.ToString, which uses the current culture.
                    return Convert.ToString(data);
				}

				set
				{
					// If Convert.ToDateTime throws FormatException, no assignment happens, and the
					// column keeps its previous value.
					if(value == null || value.Length == 0) 
						this.entity.ItemCreationTime = null;
					else
                        this.entity.ItemCreationTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String UserCreated
			{
				get
				{
					string data = entity.UserCreated;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.UserCreated = null;
					else
                        this.entity.UserCreated = Convert.ToString(value);
				}
			}
			
			public System.String DisplayedItemID
			{
				get
				{
					string data = entity.DisplayedItemID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.DisplayedItemID = null;
					else
                        this.entity.DisplayedItemID = Convert.ToString(value);
				}
			}
			
			public System.String SecondaryItemID
			{
				get
				{
					string data = entity.SecondaryItemID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.SecondaryItemID = null;
					else
                        this.entity.SecondaryItemID = Convert.ToString(value);
				}
			}
			
			public System.String ItemType
			{
				get
				{
					string data = entity.ItemType;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.ItemType = null;
					else
                        this.entity.ItemType = Convert.ToString(value);
				}
			}
			
			public System.String SignatureRequired
			{
				get
				{
					string data = entity.SignatureRequired;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.SignatureRequired = null;
					else
                        this.entity.SignatureRequired = Convert.ToString(value);
				}
			}
			
			public System.String PhotoRequired
			{
				get
				{
					string data = entity.PhotoRequired;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.PhotoRequired = null;
					else
                        this.entity.PhotoRequired = Convert.ToString(value);
				}
			}
			
			public System.String ItemAttributes
			{
				get
				{
					string data = entity.ItemAttributes;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.ItemAttributes = null;
					else
                        this.entity.ItemAttributes = Convert.ToString(value);
				}
			}
			
			public System.String ExpectedQuantity
			{
				get
				{
					System.Decimal? data = entity.ExpectedQuantity;
                    if (data == null) return String.Empty;
                    // Reads and writes use the current culture's decimal separator, so "12,5"
                    // parses as 12.5 only where a comma is that separator.
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.ExpectedQuantity = null;
					else
                        this.entity.ExpectedQuantity = Convert.ToDecimal(value);
				}
			}
			
			public System.String ItemLevelDataCapture
			{
				get
				{
					string data = entity.ItemLevelDataCapture;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.ItemLevelDataCapture = null;
					else
                        this.entity.ItemLevelDataCapture = Convert.ToString(value);
				}
			}
			
			public System.String SecondaryIdentifierType
			{
				get
				{
					string data = entity.SecondaryIdentifierType;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.SecondaryIdentifierType = null;
					else
                        this.entity.SecondaryIdentifierType = Convert.ToString(value);
				}
			}
			
			public System.String Deleted
			{
				get
				{
					string data = entity.Deleted;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Deleted = null;
					else
                        this.entity.Deleted = Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// The entity this view reads and writes, set once by the constructor.
			/// </summary>
			private esMItemData entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Must run before a query loads. It points the query's load callback at this entity and
		/// gives the query this entity's connection.
		/// </summary>
		protected void InitQuery(esMItemDataQuery query)
		{
			// Without this delegate, the loaded table would not be copied into this entity.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// PopulateEntity copies the table first, and the row count is checked afterwards, so a
			// multi-row result throws after the copy has already been made.
			bool retVal = this.PopulateEntity(table);
			// An entity holds one record, so a key load that matches several rows is an error
			// rather than a case of keeping the first row.
			if(this.RowCount > 1)
				throw new Exception("esMItemData can only hold one record of data");
			return retVal;
		}
		#endregion
	}
}
