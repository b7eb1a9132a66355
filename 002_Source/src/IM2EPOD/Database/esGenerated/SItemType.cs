/*
 * Maps one row of the item type table, with columns ItemTypeID, Uom and ItemTypeAttributes, to an
 * EntitySpaces entity. Loading by primary key chooses between a dynamic query and a stored
 * procedure. SetProperty writes columns by name, and the esStrings view converts between null and
 * empty strings. A query load passes through OnQueryLoaded, which rejects a result of more than
 * one row.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio {

	public abstract class esSItemType : EntityBase {

		[NonSerialized] private esSItemType.esStrings esstrings;

		/// <summary>
		/// Returns null in this class; LoadByPrimaryKeyDynamic calls Where on the result, so
		/// DynamicSQL loading needs a derived class that overrides this.
		/// </summary>
		protected virtual esSItemTypeQuery GetDynamicQuery() { 
			return null; 
		}

		public esSItemType() {

		}

		public esSItemType(DataRow row) : base(row) {

		}

		#region LoadByPrimaryKey
		/// <summary>
		/// With the connection set to DynamicSQL, filters on ItemTypeID equal to the key; otherwise
		/// it runs the stored procedure named by es.spLoadByPrimaryKey with parameter ItemTypeID.
		/// </summary>
		public virtual bool LoadByPrimaryKey(String itemTypeID) {
			if (es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(itemTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(itemTypeID);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, String itemTypeID) {
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(itemTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(itemTypeID);
		}

		private bool LoadByPrimaryKeyDynamic(String itemTypeID) {
			esSItemTypeQuery query = this.GetDynamicQuery();
			query.Where(query.ItemTypeID == itemTypeID);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(String itemTypeID) {
			esParameters parms = new esParameters();
			parms.Add("ItemTypeID", itemTypeID);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region SetProperty - Generic Way To Set Properties By String
		override public void SetProperties(IDictionary values) {
			foreach (string propertyName in values.Keys) {
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Adds a row if none exists. A metadata property accepts only null or a string, so
		/// SetProperty("Uom", "") stores null and SetProperty("Uom", 3) does nothing. A name that
		/// is only a column of the underlying table takes any value raw, and an unknown name
		/// throws.
		/// </summary>
		override public void SetProperty(string name, object value) {
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null) {
				if (value == null || value.GetType().ToString() == "System.String") {
					// Use the strong type property
					switch (name) {
						case "ItemTypeID": this.str.ItemTypeID = (string)value; break;
						case "Uom": this.str.Uom = (string)value; break;
						case "ItemTypeAttributes": this.str.ItemTypeAttributes = (string)value; break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name)) {
				this.Row[name] = value;
			}
			else {
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		public virtual String ItemTypeID {
			get {
				return base.GetSystemString(SItemTypeMetadata.ColumnNames.ItemTypeID);
			}
			
			set {
				base.SetSystemString(SItemTypeMetadata.ColumnNames.ItemTypeID, value);
			}
		}
		
		public virtual String Uom {
			get {
				// The property is named Uom but the column constant is UOM; SetProperty matches on
				// the property name Uom.
				return base.GetSystemString(SItemTypeMetadata.ColumnNames.UOM);
			}
			
			set {
				base.SetSystemString(SItemTypeMetadata.ColumnNames.UOM, value);
			}
		}
		
		public virtual String ItemTypeAttributes {
			get {
				return base.GetSystemString(SItemTypeMetadata.ColumnNames.ItemTypeAttributes);
			}
			
			set {
				base.SetSystemString(SItemTypeMetadata.ColumnNames.ItemTypeAttributes, value);
			}
		}

		/// <summary>
		/// Built on first access; the field is NonSerialized, so it is recreated after
		/// deserialization.
		/// </summary>
		public esSItemType.esStrings str {
			get {
				if (esstrings == null) {
					esstrings = new esSItemType.esStrings(this);
				}
				return esstrings;
			}
		}
		
		#region String Properties
		
		/// <summary>
		/// Getters turn null into an empty string and setters turn null or an empty string into
		/// null, so callers never see null through this view.
		/// </summary>
		public sealed class esStrings {
			private esSItemType entity;
			public esStrings(esSItemType entity) {
				this.entity = entity;
			}
			
			public String ItemTypeID {
				get {
					System.String data = entity.ItemTypeID;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.ItemTypeID = null;
					else
						entity.ItemTypeID = System.Convert.ToString(value);
				}
			}
			
			public String Uom {
				get {
					System.String data = entity.Uom;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.Uom = null;
					else
						entity.Uom = System.Convert.ToString(value);
				}
			}
			
			public String ItemTypeAttributes {
				get {
					System.String data = entity.ItemTypeAttributes;
					if (data == null)
						return String.Empty;
					else
						return System.Convert.ToString(data);
				}
				set {
					if (value == null || value.Length == 0)
						entity.ItemTypeAttributes = null;
					else
						entity.ItemTypeAttributes = System.Convert.ToString(value);
				}
			}
		}
		#endregion		
		
		#region Query Logic
		/// <summary>
		/// Must run on a query before it loads, so its results reach OnQueryLoaded and it uses this
		/// entity's connection.
		/// </summary>
		protected void InitQuery(esSItemTypeQuery query) {
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCodeAttribute]
		protected bool OnQueryLoaded(DataTable table) {
            bool val = this.PopulateEntity(table);

            if (this.RowCount > 1) {
                throw new Exception("esSItemType can only hold one record of data");
            }

			return val;
		}
		#endregion
		
		
	}
}
