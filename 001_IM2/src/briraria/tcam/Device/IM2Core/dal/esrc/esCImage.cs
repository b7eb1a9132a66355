/*
 * Abstract base for the single-row CImage entity. It loads one record by Guid key, either through
 * a dynamic query or a stored procedure, and exposes each column as a typed property over the
 * current row. InitQuery wires a query so that its loaded table comes back through OnQueryLoaded,
 * which fills the entity and rejects more than one row. SetProperty sets a column by property name
 * from a loose value: strings go through the esStrings text view, and typed values go to the typed
 * properties.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;


using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCImage : EntityBase
	{
		/// <summary>
		/// Returns null here. The dynamic key load calls this method and needs a subclass override,
		/// such as CImage's, that builds and wires a query.
		/// </summary>
		protected virtual esCImageQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esCImage()
		{

		}

		public esCImage(DataRow row)
			: base(row)
		{

		}
		
		/// <summary>
		/// Chooses the load path from the connection's SqlAccessType: DynamicSQL builds a query,
		/// and any other value calls the stored procedure. The overload below lets the caller
		/// choose instead.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL) {
				return this.LoadByPrimaryKeyDynamic(id);
			}
			else {
				return this.LoadByPrimaryKeyStoredProcedure(id);
			}
		}
		
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL) {
				return this.LoadByPrimaryKeyDynamic(id);
			}
			else {
				return this.LoadByPrimaryKeyStoredProcedure(id);
			}
		}
		
		/// <summary>
		/// Filters on the Id column and loads. Rows reach this entity through the OnLoadDelegate
		/// set by InitQuery, and the result is whatever the query's Load reports.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCImageQuery query = this.GetDynamicQuery();
			query.Where(query.Id == id);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			parms.Add("ID",id);
			return this.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}


		/// <summary>
		/// Applies each key in turn through SetProperty, so an unknown key throws partway through
		/// and leaves the earlier keys already set.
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
			// Creates a row on first use, so a new entity can be filled purely by name.
			if (this.Row == null) this.AddNew();

			// The lookup is by property name, so pass Id, not the column name ID.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and string values go through the esStrings view, which parses text into the
				// column type. For example, "" clears Id to null and a Guid string sets it. Image
				// has no case here, so a null or string for Image leaves the row unchanged.
				if (value == null || value is string)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;							
						case "CreateDate": this.str.CreateDate = (string)value; break;							
						case "ImageGroupID": this.str.ImageGroupID = (string)value; break;							
						case "Format": this.str.Format = (string)value; break;							
						case "TextTag": this.str.TextTag = (string)value; break;							
						case "SiteID": this.str.SiteID = (string)value; break;							
						case "ImageGPS": this.str.ImageGPS = (string)value; break;							
						case "ImageAttributes": this.str.ImageAttributes = (string)value; break;
					}
				}
				else
				{
					// Other values are stored only when their runtime type matches the column,
					// such as a Guid for Id. An int for Id, or any non-string for Format, TextTag,
					// SiteID or ImageAttributes, falls through with no change.
					switch (name)
					{
						case "Id":
							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
							break;
						case "CreateDate":
							if (value == null || value is System.DateTime)
								this.CreateDate = (System.DateTime?)value;
							break;
						case "ImageGroupID":
							if (value == null || value is System.Guid)
								this.ImageGroupID = (System.Guid?)value;
							break;
						case "Image":
							if (value == null || value is System.Byte[])
								this.Image = (System.Byte[])value;
							break;
						case "ImageGPS":
							if (value == null || value is System.Guid)
								this.ImageGPS = (System.Guid?)value;
							break;
						default: break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A name outside the metadata is written straight into the row, without
				// conversion, when the row's table has a column of that name.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		public virtual System.Guid? Id
		{
			get
			{
				return base.GetSystemGuid(CImageMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemGuid(CImageMetadata.ColumnNames.Id, value);
			}
		}
		
		public virtual System.DateTime? CreateDate
		{
			get
			{
				return base.GetSystemDateTime(CImageMetadata.ColumnNames.CreateDate);
			}
			
			set
			{
				base.SetSystemDateTime(CImageMetadata.ColumnNames.CreateDate, value);
			}
		}
		
		public virtual System.Guid? ImageGroupID
		{
			get
			{
				return base.GetSystemGuid(CImageMetadata.ColumnNames.ImageGroupID);
			}
			
			set
			{
				base.SetSystemGuid(CImageMetadata.ColumnNames.ImageGroupID, value);
			}
		}
		
		public virtual System.String Format
		{
			get
			{
				return base.GetSystemString(CImageMetadata.ColumnNames.Format);
			}
			
			set
			{
				base.SetSystemString(CImageMetadata.ColumnNames.Format, value);
			}
		}
		
		public virtual System.Byte[] Image
		{
			get
			{
				return base.GetSystemByteArray(CImageMetadata.ColumnNames.Image);
			}
			
			set
			{
				base.SetSystemByteArray(CImageMetadata.ColumnNames.Image, value);
			}
		}
		
		public virtual System.String TextTag
		{
			get
			{
				return base.GetSystemString(CImageMetadata.ColumnNames.TextTag);
			}
			
			set
			{
				base.SetSystemString(CImageMetadata.ColumnNames.TextTag, value);
			}
		}
		
		public virtual System.String SiteID
		{
			get
			{
				return base.GetSystemString(CImageMetadata.ColumnNames.SiteID);
			}
			
			set
			{
				base.SetSystemString(CImageMetadata.ColumnNames.SiteID, value);
			}
		}
		
		public virtual System.Guid? ImageGPS
		{
			get
			{
				return base.GetSystemGuid(CImageMetadata.ColumnNames.ImageGPS);
			}
			
			set
			{
				base.SetSystemGuid(CImageMetadata.ColumnNames.ImageGPS, value);
			}
		}
		
		public virtual System.String ImageAttributes
		{
			get
			{
				return base.GetSystemString(CImageMetadata.ColumnNames.ImageAttributes);
			}
			
			set
			{
				base.SetSystemString(CImageMetadata.ColumnNames.ImageAttributes, value);
			}
		}

		/// <summary>
		/// Not serialized; the str property recreates the view on first access after
		/// deserialization.
		/// </summary>
		[System.NonSerialized]
		private esCImage.esStrings esstrings;
		
		/// <summary>
		/// Creates the text view once and reuses it. The view holds no values of its own, only a
		/// reference back to this entity.
		/// </summary>
		public esCImage.esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings = new esCImage.esStrings(this);
				}
				
				return esstrings;
			}
		}

		/// <summary>
		/// Must run on any query before it loads. It routes the loaded table to OnQueryLoaded and
		/// makes the query use this entity's connection.
		/// </summary>
		protected void InitQuery(esCImageQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
			// The table has already been applied when this check runs, so a load that matches two
			// rows fills the entity and then throws.
			if (this.RowCount > 1)
			{
				throw new Exception("esCImage can only hold one record of data");
			}
			return val;
		}

		/// <summary>
		/// Text view of the entity. Getters turn a null column into an empty string and anything
		/// else into Convert.ToString output. Setters turn empty input into null and parse other
		/// text into the column's type.
		/// </summary>
		public sealed class esStrings
		{		
			public esStrings(esCImage entity)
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
					// Null or empty input clears the column. Other text must be a valid Guid, or
					// new Guid throws FormatException before anything is stored.
					if(value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = new Guid(value);
				}
			}
			
	
			public System.String CreateDate
			{
				get
				{
					System.DateTime? data = entity.CreateDate;
					// Converts with the current culture, so the same date prints differently under
					// different regional settings.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Parsing also uses the current culture, so text written under one culture may
					// fail, or give another date, under another culture.
					if(value == null || value.Length == 0)
						entity.CreateDate = null;
					else
						entity.CreateDate = System.Convert.ToDateTime(value);
				}
			}
			
	
			public System.String ImageGroupID
			{
				get
				{
					System.Guid? data = entity.ImageGroupID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ImageGroupID = null;
					else
						entity.ImageGroupID = new Guid(value);
				}
			}
			
	
			public System.String Format
			{
				get
				{
					System.String data = entity.Format;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Only the empty string maps to null here. A null input stays null through
					// Convert.ToString, and other text is stored as given.
					if(System.String.Empty == value)
						entity.Format = null;
					else
						entity.Format = System.Convert.ToString(value);
				}
			}
			
	
			public System.String TextTag
			{
				get
				{
					System.String data = entity.TextTag;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(System.String.Empty == value)
						entity.TextTag = null;
					else
						entity.TextTag = System.Convert.ToString(value);
				}
			}
			
	
			public System.String SiteID
			{
				get
				{
					System.String data = entity.SiteID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(System.String.Empty == value)
						entity.SiteID = null;
					else
						entity.SiteID = System.Convert.ToString(value);
				}
			}
			
	
			public System.String ImageGPS
			{
				get
				{
					System.Guid? data = entity.ImageGPS;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ImageGPS = null;
					else
						entity.ImageGPS = new Guid(value);
				}
			}
			
	
			public System.String ImageAttributes
			{
				get
				{
					System.String data = entity.ImageAttributes;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(System.String.Empty == value)
						entity.ImageAttributes = null;
					else
						entity.ImageAttributes = System.Convert.ToString(value);
				}
			}
			

			private esCImage entity;
		}
	}
}
