/*
 * Abstract base entity for one row of inventory item status quantity data, with typed nullable
 * properties that read and write the underlying row by column name. Loading by primary key goes
 * either through a dynamic query from GetDynamicQuery, filtered on Id, or through a stored
 * procedure, depending on the access type. Dynamic queries are wired by InitQuery so that
 * OnQueryLoaded fills this entity and rejects results with more than one row. SetProperty routes
 * untyped values either through the str string view, which parses text, or straight to the typed
 * properties. The str view is created lazily and kept per entity.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlServerCe ;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCInventoryItemStatusQuantity : EntityBase
	{
		/// <summary>
		/// The base returns null, so the dynamic load path needs a subclass override that returns a
		/// hooked query, as CInventoryItemStatusQuantity provides.
		/// </summary>
		virtual protected esCInventoryItemStatusQuantityQuery GetDynamicQuery()
		{
			return null;
		}

		public esCInventoryItemStatusQuantity()
		{
	
		}
	
		public esCInventoryItemStatusQuantity(DataRow row) : base(row)
		{
	
		}
	
	
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			// Chooses the load path from the connection's access type: dynamic SQL builds a Where
			// on Id, and any other type runs the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id); 
			else			
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Makes the same choice, but the caller supplies the access type instead of the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{	
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id); 
			else			
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCInventoryItemStatusQuantityQuery query = this.GetDynamicQuery();	
			// Because the query was hooked by InitQuery, Load fills this entity through
			// OnQueryLoaded and returns whether a row was found.
			query.Where(query.Id == id);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			
			// The parameter is named after the column ID and passed to the procedure named by
			// es.spLoadByPrimaryKey.
			parms.Add("ID", id);		
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		public override void SetProperties(IDictionary values)
		{				
			// foreach casts each key to string, so a non-string key throws InvalidCastException;
			// values are applied in the dictionary's enumeration order.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{			
			// A row is added first so that a new entity can take values before any load.
			if (this.Row == null)
				this.AddNew();
				
			esColumnMetadata colmeta = this.Meta.Columns.FindByPropertyName(name);
			if (colmeta != null)
			{
				// Null and string values go through str, which parses text into the column type;
				// for example, "12" for StatusQuantity becomes 12 via Convert.ToInt32, and null
				// clears the column.
				if (value == null || value.GetType().ToString() == "System.String")
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id":					this.str.Id = (string)value; break;
						case "CInventoryItemDataID":					this.str.CInventoryItemDataID = (string)value; break;
						case "InternalJobSetID":					this.str.InternalJobSetID = (string)value; break;
						case "ItemStatus":					this.str.ItemStatus = (string)value; break;
						case "StatusQuantity":					this.str.StatusQuantity = (string)value; break;
						case "ItemStatusQuantityAttributes":					this.str.ItemStatusQuantityAttributes = (string)value; break;
						case "SignatureImageGroupID":					this.str.SignatureImageGroupID = (string)value; break;
						case "PhotoImageGroupID":					this.str.PhotoImageGroupID = (string)value; break;
						case "QuestionnaireID":					this.str.QuestionnaireID = (string)value; break;
					case "EnteredLineID":					this.str.EnteredLineID = (string)value; break;
						case "RecordedAt":					this.str.RecordedAt = (string)value; break;
					}
				}
				else
				{
					// A typed value is set only when its runtime type name matches exactly, so an
					// Int64 12 for StatusQuantity fails the System.Int32 check and is silently
					// ignored. Properties with no case here, such as ItemStatus, also ignore
					// non-string values.
					switch (name)
					{
						
						case "Id":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
						
						case "CInventoryItemDataID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.CInventoryItemDataID = (System.Guid?)value;
							break;
						
						case "StatusQuantity":
						
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.StatusQuantity = (System.Int32?)value;
							break;
						
						case "SignatureImageGroupID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.SignatureImageGroupID = (System.Guid?)value;
							break;
						
						case "PhotoImageGroupID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.PhotoImageGroupID = (System.Guid?)value;
							break;
						
						case "QuestionnaireID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.QuestionnaireID = (System.Guid?)value;
							break;
						
						case "EnteredLineID":
						
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.EnteredLineID = (System.Int32?)value;
							break;
						
						case "RecordedAt":
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.RecordedAt = (System.DateTime?)value;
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
		/// Maps to CInventoryItemStatusQuantity.ID
		/// </summary>
		virtual public System.Guid? Id
		{
			get
			{
				// Each property reads and writes the row through base accessors keyed by the
				// column-name constant, not by the property name.
				return base.GetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.Id, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.CInventoryItemDataID
		/// </summary>
		virtual public System.Guid? CInventoryItemDataID
		{
			get
			{
				return base.GetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.CInventoryItemDataID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.CInventoryItemDataID, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.InternalJobSetID
		/// </summary>
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(CInventoryItemStatusQuantityMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(CInventoryItemStatusQuantityMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.ItemStatus
		/// </summary>
		virtual public System.String ItemStatus
		{
			get
			{
				return base.GetSystemString(CInventoryItemStatusQuantityMetadata.ColumnNames.ItemStatus);
			}
			
			set
			{
				base.SetSystemString(CInventoryItemStatusQuantityMetadata.ColumnNames.ItemStatus, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.StatusQuantity
		/// </summary>
		virtual public System.Int32? StatusQuantity
		{
			get
			{
				return base.GetSystemInt32(CInventoryItemStatusQuantityMetadata.ColumnNames.StatusQuantity);
			}
			
			set
			{
				base.SetSystemInt32(CInventoryItemStatusQuantityMetadata.ColumnNames.StatusQuantity, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.ItemStatusQuantityAttributes
		/// </summary>
		virtual public System.String ItemStatusQuantityAttributes
		{
			get
			{
				return base.GetSystemString(CInventoryItemStatusQuantityMetadata.ColumnNames.ItemStatusQuantityAttributes);
			}
			
			set
			{
				base.SetSystemString(CInventoryItemStatusQuantityMetadata.ColumnNames.ItemStatusQuantityAttributes, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.SignatureImageGroupID
		/// </summary>
		virtual public System.Guid? SignatureImageGroupID
		{
			get
			{
				return base.GetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.SignatureImageGroupID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.SignatureImageGroupID, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.PhotoImageGroupID
		/// </summary>
		virtual public System.Guid? PhotoImageGroupID
		{
			get
			{
				return base.GetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.PhotoImageGroupID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.PhotoImageGroupID, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.QuestionnaireID
		/// </summary>
		virtual public System.Guid? QuestionnaireID
		{
			get
			{
				return base.GetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.QuestionnaireID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryItemStatusQuantityMetadata.ColumnNames.QuestionnaireID, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.EnteredLineID
		/// </summary>
		virtual public System.Int32? EnteredLineID
		{
			get
			{
				return base.GetSystemInt32(CInventoryItemStatusQuantityMetadata.ColumnNames.EnteredLineID);
			}
			
			set
			{
				base.SetSystemInt32(CInventoryItemStatusQuantityMetadata.ColumnNames.EnteredLineID, value);
			}
		}
		
		/// <summary>
		/// Maps to CInventoryItemStatusQuantity.RecordedAt
		/// </summary>
		virtual public System.DateTime? RecordedAt
		{
			get
			{
				return base.GetSystemDateTime(CInventoryItemStatusQuantityMetadata.ColumnNames.RecordedAt);
			}
			
			set
			{
				base.SetSystemDateTime(CInventoryItemStatusQuantityMetadata.ColumnNames.RecordedAt, value);
			}
		}
		
		/// <summary>
		/// Excluded from serialization; the str getter rebuilds the wrapper lazily on its next
		/// access.
		/// </summary>
		[System.NonSerialized]
		private esCInventoryItemStatusQuantity.esStrings esstrings;
		
		public esCInventoryItemStatusQuantity.esStrings str
		{
			get
			{
				// Built on first access and then reused; it holds a reference back to this entity.
				if (esstrings == null)
				{
					esstrings = new esCInventoryItemStatusQuantity.esStrings(this);
				}
				
				return esstrings;
			}
		}

		/// <summary>
		/// String view of the entity: getters return String.Empty for null, and setters treat null
		/// or an empty string as null and otherwise parse the text into the column's type.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCInventoryItemStatusQuantity entity)
			{
				this.entity = entity;
			}
			
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// Convert.ToString formats the GUID in hyphenated form, which new Guid accepts
					// back in the setter.
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// new Guid(value) throws FormatException for text that is not a valid GUID.
					entity.Id = (value == null || value.Length == 0) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String CInventoryItemDataID
			{
				get
				{
					System.Guid? data = entity.CInventoryItemDataID;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.CInventoryItemDataID = (value == null || value.Length == 0) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.InternalJobSetID = (value == null || value.Length == 0) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String ItemStatus
			{
				get
				{
					System.String data = entity.ItemStatus;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.ItemStatus = (value == null || value.Length == 0) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String StatusQuantity
			{
				get
				{
					System.Int32? data = entity.StatusQuantity;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToInt32 throws FormatException for non-numeric text and
					// OverflowException outside the Int32 range, e.g. for "3000000000".
					entity.StatusQuantity = (value == null || value.Length == 0) ? (System.Int32?)null : new System.Int32?(System.Convert.ToInt32(value));
				}
			}
			
			public System.String ItemStatusQuantityAttributes
			{
				get
				{
					System.String data = entity.ItemStatusQuantityAttributes;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.ItemStatusQuantityAttributes = (value == null || value.Length == 0) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
			public System.String SignatureImageGroupID
			{
				get
				{
					System.Guid? data = entity.SignatureImageGroupID;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.SignatureImageGroupID = (value == null || value.Length == 0) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String PhotoImageGroupID
			{
				get
				{
					System.Guid? data = entity.PhotoImageGroupID;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.PhotoImageGroupID = (value == null || value.Length == 0) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String QuestionnaireID
			{
				get
				{
					System.Guid? data = entity.QuestionnaireID;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.QuestionnaireID = (value == null || value.Length == 0) ? (System.Guid?)null : new System.Guid(value);
				}
			}
			
			public System.String EnteredLineID
			{
				get
				{
					System.Int32? data = entity.EnteredLineID;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.EnteredLineID = (value == null || value.Length == 0) ? (System.Int32?)null : new System.Int32?(System.Convert.ToInt32(value));
				}
			}
			
			public System.String RecordedAt
			{
				get
				{
					System.DateTime? data = entity.RecordedAt;
					// Convert.ToString here and Convert.ToDateTime in the setter both use the
					// current culture, so a round trip through this property depends on the
					// device's date format.
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.RecordedAt = (value == null || value.Length == 0) ? (System.DateTime?)null : new System.DateTime?(System.Convert.ToDateTime(value));
				}
			}
			
			private esCInventoryItemStatusQuantity entity;
		}
		
	
		#region Query Logic
		protected void InitQuery(esCInventoryItemStatusQuantityQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// Shares the entity's connection and sets the callback that fills this entity when the
			// query loads.
			query.es2.Connection = ((IEntity)this).Connection;
		}
	
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The populate result becomes the load result, but more than one row throws, so a
			// dynamic query must narrow to a single record, as the primary-key Where does.
			bool dataFound = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esCInventoryItemStatusQuantity can only hold one record of data");
			}
			
			return dataFound;
		}
		#endregion
		
	}
}
