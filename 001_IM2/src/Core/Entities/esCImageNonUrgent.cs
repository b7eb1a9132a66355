/*
 * Abstract single-row entity for CImageNonUrgent, built on EntitySpaces' EntityBase. Typed
 * nullable properties read and write the current row through base accessors keyed by
 * CImageNonUrgentMetadata column names. The nested esStrings wraps the same properties as strings
 * and converts both ways. LoadByPrimaryKey picks either a dynamic query or the load stored
 * procedure, depending on access type. The dynamic path needs GetDynamicQuery to return a query
 * wired through InitQuery, so that loading it fills this entity via OnQueryLoaded. SetProperty
 * routes loosely typed values by type to the string or typed properties, falling back to raw row
 * columns.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esCImageNonUrgent : EntityBase
	{
		/// <summary>
		/// Returns null here, and LoadByPrimaryKeyDynamic uses the result without a check, so
		/// dynamic loading needs an override that returns a query.
		/// </summary>
		protected virtual esCImageNonUrgentQuery GetDynamicQuery()
		{
			return null;
		}
		#region Constructors
		public esCImageNonUrgent()
		{
			
		}

		public esCImageNonUrgent(DataRow row)
			: base(row)
		{
			
		}	
		#endregion
			
		#region LoadByPrimaryKey
		
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			// The access type comes from this entity's connection; any value other than DynamicSQL
			// goes to the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(id);
			else
				return this.LoadByPrimaryKeyStoredProcedure(id);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(id);
			else
				return this.LoadByPrimaryKeyStoredProcedure(id);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCImageNonUrgentQuery query = this.GetDynamicQuery();
			// query.Id == id builds a filter expression; Load then runs it, and its boolean is
			// returned as is.
			query.Where(query.Id == id);
			return query.Load();
		}
				
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter name matches the database column "ID", and the procedure name comes
			// from es.spLoadByPrimaryKey.
			parms.Add("ID",id);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region ISerializable Members
		
		public override void SetProperties(IDictionary values)
		{
			// Keys are applied in enumeration order. If one throws, the keys already applied stay
			// set and the rest are skipped.
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
	
		public override void SetProperty(string name, object value)
		{
			// With no row yet, AddNew creates one so the writes below have a target.
			if (this.Row == null)
				this.AddNew();
	
			// Lookup is by property name. A name absent from the metadata but present as a row
			// column is written raw, and any other name throws.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
	
			if (col != null)
			{
				#region String
				
				// Null and string values go through esStrings, which parses them:
				// SetProperty("Id", "") clears Id, while a Guid string is parsed by new Guid.
				// Image has no case here, so a null or string Image is ignored.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "Id" : this.str.Id = (string)value; break; 
						case "CreateDate" : this.str.CreateDate = (string)value; break; 
						case "ImageGroupID" : this.str.ImageGroupID = (string)value; break; 
						case "Format" : this.str.Format = (string)value; break; 
						case "TextTag" : this.str.TextTag = (string)value; break; 
						case "SiteID" : this.str.SiteID = (string)value; break; 
						case "ImageGPS" : this.str.ImageGPS = (string)value; break; 
						case "ImageAttributes" : this.str.ImageAttributes = (string)value; break; 
					}
				}
				else
				#endregion
				{
					// Other values are assigned only when they match the property's CLR type. For
					// example, SetProperty("CreateDate", 5) matches no check and changes nothing.
					switch (name)
					{					
						#region Guid and DateTime

						case "Id":

							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
							break;
						case "CreateDate":

							if (value == null || value is System.DateTime)
								this.CreateDate = (System.DateTime?)value;
							break;
						
						#endregion
						
						#region Guid

						case "ImageGroupID":

							if (value == null || value is System.Guid)
								this.ImageGroupID = (System.Guid?)value;
							break;
						
						#endregion
						
						#region ByteArray

						case "Image":

							if (value == null || value is System.Byte[])
								this.Image = (byte[])value;
							break;
						
						#endregion
						
						#region Guid
						
						case "ImageGPS":
						
							if (value == null || value is System.Guid)
								this.ImageGPS = (System.Guid?)value;
							break;
						
						#endregion
						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Writes the value unconverted into a DataTable column that the metadata does not
				// describe.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		#endregion
		
		#region Properties
		
		public virtual System.Guid? Id
		{
			get
			{
				// Each property reads or writes the current row through EntityBase's typed
				// accessors, keyed by the CImageNonUrgentMetadata column name.
				return base.GetSystemGuid(CImageNonUrgentMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemGuid(CImageNonUrgentMetadata.ColumnNames.Id, value);
			}
		}
		
		public virtual System.DateTime? CreateDate
		{
			get
			{
				return base.GetSystemDateTime(CImageNonUrgentMetadata.ColumnNames.CreateDate);
			}
			
			set
			{
				base.SetSystemDateTime(CImageNonUrgentMetadata.ColumnNames.CreateDate, value);
			}
		}
		
		public virtual System.Guid? ImageGroupID
		{
			get
			{
				return base.GetSystemGuid(CImageNonUrgentMetadata.ColumnNames.ImageGroupID);
			}
			
			set
			{
				base.SetSystemGuid(CImageNonUrgentMetadata.ColumnNames.ImageGroupID, value);
			}
		}
		
		public virtual string Format
		{
			get
			{
				return base.GetSystemString(CImageNonUrgentMetadata.ColumnNames.Format);
			}
			
			set
			{
				base.SetSystemString(CImageNonUrgentMetadata.ColumnNames.Format, value);
			}
		}
		
		/// <summary>
		/// Image is the one column with no esStrings counterpart.
		/// </summary>
		public virtual byte[] Image
		{
			get
			{
				return base.GetSystemByteArray(CImageNonUrgentMetadata.ColumnNames.Image);
			}
			
			set
			{
				base.SetSystemByteArray(CImageNonUrgentMetadata.ColumnNames.Image, value);
			}
		}
		
		public virtual string TextTag
		{
			get
			{
				return base.GetSystemString(CImageNonUrgentMetadata.ColumnNames.TextTag);
			}
			
			set
			{
				base.SetSystemString(CImageNonUrgentMetadata.ColumnNames.TextTag, value);
			}
		}
		
		public virtual string SiteID
		{
			get
			{
				return base.GetSystemString(CImageNonUrgentMetadata.ColumnNames.SiteID);
			}
			
			set
			{
				base.SetSystemString(CImageNonUrgentMetadata.ColumnNames.SiteID, value);
			}
		}
		
		public virtual System.Guid? ImageGPS
		{
			get
			{
				return base.GetSystemGuid(CImageNonUrgentMetadata.ColumnNames.ImageGPS);
			}
			
			set
			{
				base.SetSystemGuid(CImageNonUrgentMetadata.ColumnNames.ImageGPS, value);
			}
		}
		
		public virtual string ImageAttributes
		{
			get
			{
				return base.GetSystemString(CImageNonUrgentMetadata.ColumnNames.ImageAttributes);
			}
			
			set
			{
				base.SetSystemString(CImageNonUrgentMetadata.ColumnNames.ImageAttributes, value);
			}
		}
		
		public esStrings str
		{
			get
			{
				// Created on first use and cached. The backing field is not serialized, so after
				// deserialization it is null and gets recreated here.
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				return esstrings;
			}
		}
		
		#endregion
		
		#region esStrings
	
		/// <summary>
		/// Getters turn null into an empty string, and setters turn null or empty into null, so an
		/// empty string round-trips as null.
		/// </summary>
		public sealed class esStrings
		{		
			public esStrings(esCImageNonUrgent entity)
			{
				this.entity = entity;
			}
			
				
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// A Guid prints in its default hyphenated form, which new Guid in the setter
					// parses back.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// For non-empty text, new Guid throws FormatException when the text is not a
					// valid Guid.
					if(string.IsNullOrEmpty(value))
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
					// Convert.ToString and Convert.ToDateTime use the current culture, so a date
					// written out under one culture may not parse back under another.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.CreateDate = null;
					else
						entity.CreateDate = Convert.ToDateTime(value);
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
					if(string.IsNullOrEmpty(value))
						entity.ImageGroupID = null;
					else
						entity.ImageGroupID = new System.Guid(value);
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
					if(string.IsNullOrEmpty(value))
						entity.Format = null;
					else
						entity.Format = Convert.ToString(value);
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
					if(string.IsNullOrEmpty(value))
						entity.TextTag = null;
					else
						entity.TextTag = Convert.ToString(value);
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
					if(string.IsNullOrEmpty(value))
						entity.SiteID = null;
					else
						entity.SiteID = Convert.ToString(value);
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
					if(string.IsNullOrEmpty(value))
						entity.ImageGPS = null;
					else
						entity.ImageGPS = new System.Guid(value);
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
					if(string.IsNullOrEmpty(value))
						entity.ImageAttributes = null;
					else
						entity.ImageAttributes = Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// The entity whose properties this wrapper reads and writes.
			/// </summary>
			private esCImageNonUrgent entity;
		}
		#endregion
	
		#region Query Logic
		protected void InitQuery(esCImageNonUrgentQuery query)
		{
			// Routes the query's loaded DataTable into this entity and shares this entity's
			// connection with the query.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
	
			// The table is populated before this check, so a multi-row result still throws after
			// the entity has been filled.
			if (this.RowCount > 1)
			{
				throw new Exception("esCImageNonUrgent can only hold one record of data");
			}
	
			return val;
		}
		#endregion
		
		[NonSerialized]
		private esStrings esstrings = null;
	}
}
