/*
 * Base entity for one U_ItemData row. It offers typed column properties, an esStrings text view,
 * primary-key loading and loading by property name. Primary-key loading uses either a dynamic
 * query from GetDynamicQuery or a stored procedure. GetDynamicQuery returns null here and must be
 * overridden for the dynamic path to work. Queries set up by InitQuery call OnQueryLoaded, which
 * fills this entity and throws if more than one row came back.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{

	public abstract class esUItemData : EntityBase
	{

		public esUItemData()
		{
		}

		public esUItemData(DataRow row)
			: base(row)
		{
		}
		
		/// <summary>
		/// Any access type other than DynamicSQL, taken from the connection, goes to the stored
		/// procedure path.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String internalItemID)
		{			
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(internalItemID);
			else
				return LoadByPrimaryKeyStoredProcedure(internalItemID);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String internalItemID)
		{			
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(internalItemID);
			else
				return LoadByPrimaryKeyStoredProcedure(internalItemID);
		}

		private bool LoadByPrimaryKeyDynamic(System.String internalItemID)
		{
			esUItemDataQuery query = this.GetDynamicQuery();
			// Filters on the key column through the query's column item, then loads; the results
			// reach this entity through the OnQueryLoaded hook set by InitQuery.
			query.Where(query.InternalItemID == internalItemID);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.String internalItemID)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the stored procedure's parameter, and the procedure
			// name comes from es.spLoadByPrimaryKey.
			parms.Add("InternalItemID", internalItemID);
            return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#region IEditableObject Members

		public override void SetProperties(System.Collections.IDictionary values)
		{			
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		public override void SetProperty(string name, object value)
		{
			// Creates a row first, so the typed setters and the DataRow fallback below have a row
			// to write to.
			if (this.Row == null) this.AddNew();			
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
				// Null or text values go through str, which stores null for empty text and parses
				// the Guid column. For example, "" for InternalJobSetID stores null.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "InternalItemID": this.str.InternalItemID = (System.String)value; break;
						case "InternalJobSetID": this.str.InternalJobSetID = (System.String)value; break;
						case "CurrentCapturedRecordID": this.str.CurrentCapturedRecordID = (System.String)value; break;
						case "Updated": this.str.Updated = (System.String)value; break;
						default: break;
					}
				}
				else
				{
					// For a value that is not text, only a Guid or null for
					// CurrentCapturedRecordID is applied. Any other name or type leaves the row
					// unchanged, such as an int for InternalJobSetID.
					switch (name)
					{
						case "CurrentCapturedRecordID": 
						
							if (value == null || value is System.Guid)
								this.CurrentCapturedRecordID = (System.Guid?)value;
							break;						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A name with no column metadata that still exists as a DataTable column is
				// written raw. Any other name throws.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		#endregion
		
		
		/// <summary>
		/// Maps to U_ItemData.InternalItemID
		/// </summary>
		virtual public System.String InternalItemID
		{
			get
			{
				return base.GetSystemString(UItemDataMetadata.ColumnNames.InternalItemID);
			}
			
			set
			{
				base.SetSystemString(UItemDataMetadata.ColumnNames.InternalItemID, value);
			}
		}
		
		/// <summary>
		/// Maps to U_ItemData.InternalJobSetID
		/// </summary>
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(UItemDataMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(UItemDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		/// <summary>
		/// Maps to U_ItemData.CurrentCapturedRecordID
		/// </summary>
		virtual public System.Guid? CurrentCapturedRecordID
		{
			get
			{
				return base.GetSystemGuid(UItemDataMetadata.ColumnNames.CurrentCapturedRecordID);
			}
			
			set
			{
				base.SetSystemGuid(UItemDataMetadata.ColumnNames.CurrentCapturedRecordID, value);
			}
		}
		
		/// <summary>
		/// Maps to U_ItemData.Updated
		/// </summary>
		virtual public System.String Updated
		{
			get
			{
				return base.GetSystemString(UItemDataMetadata.ColumnNames.Updated);
			}
			
			set
			{
				base.SetSystemString(UItemDataMetadata.ColumnNames.Updated, value);
			}
		}

		/// <summary>
		/// Creates one esStrings on first use and caches it in a field marked non-serialized.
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
		/// Text view of the entity's columns: getters turn null into an empty string, and setters
		/// turn null or empty text into null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esUItemData entity)
			{
				this.entity = entity;
			}
			
		
			public System.String InternalItemID
			{
				get
				{
					System.String data = entity.InternalItemID;
					return data == null ? System.String.Empty : data;					
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.InternalItemID = null;
					else
						entity.InternalItemID = Convert.ToString(value);
				}
			}
		
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return data == null ? System.String.Empty : data;					
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = Convert.ToString(value);
				}
			}
		
			public System.String CurrentCapturedRecordID
			{
				get
				{
					System.Guid? data = entity.CurrentCapturedRecordID;
					// A set Guid is turned into text by Convert.ToString, which gives the
					// hyphenated 36-character form.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.CurrentCapturedRecordID = null;
					else
						entity.CurrentCapturedRecordID = new Guid(value);
				}
			}
		
			public System.String Updated
			{
				get
				{
					System.String data = entity.Updated;
					return data == null ? System.String.Empty : data;					
				}
				
				set
				{
					if (value == null || value.Length == 0)
						entity.Updated = null;
					else
						entity.Updated = Convert.ToString(value);
				}
			}
			

			private esUItemData entity;
		}

		#region Query Logic				
		protected void InitQuery(esUItemDataQuery query)
		{
			// The callback lets the query's result table fill this entity, and the copied
			// connection makes the query run on this entity's connection.
			query.OnLoadDelegate = OnQueryLoaded;  //esDynamicQuery.OnLoadDelegate
			query.es2.Connection = ((IEntity)this).Connection;
		}

        [System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The row count is checked after the table is loaded, so a query that matches two rows
			// throws even though PopulateEntity has already run.
			bool val = this.PopulateEntity(table);
			if(this.RowCount > 1)
				throw new Exception("esUItemData can only hold one record of data");
			return (val);
		}
		#endregion

		#region IMetadataProperties	

		/// <summary>
		/// The default returns null, so subclasses such as UItemData must override it before
		/// LoadByPrimaryKeyDynamic can run.
		/// </summary>
		protected virtual esUItemDataQuery GetDynamicQuery()
		{
			return null;
		}

		[NonSerialized] private esStrings esstrings;
		#endregion

	}
}
