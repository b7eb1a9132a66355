/*
 * Base EntitySpaces entity for a single individual-item record. Typed properties map to row
 * columns, a nested string view converts each column to and from text, and SetProperty routes
 * name/value pairs to one or the other. Loading by primary key runs either through a dynamic query
 * supplied by a subclass's GetDynamicQuery or through the stored procedure for that key. InitQuery
 * wires a query so its results are poured into this entity through OnQueryLoaded, which allows at
 * most one row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCIndividualItem : EntityBase
	{
		/// <summary>
		/// Returns null here. Dynamic-SQL loading needs a subclass override that returns a query
		/// wired with InitQuery, as CIndividualItem supplies.
		/// </summary>
		protected virtual esCIndividualItemQuery GetDynamicQuery()
		{
			return null;
		}

		public esCIndividualItem() {}
		/// <summary>
		/// Builds the entity over an existing DataRow rather than starting without a row.
		/// </summary>
		public esCIndividualItem(DataRow row) : base(row) {}
		
		#region LoadByPrimaryKey

		/// <summary>
		/// Chooses the load path from the connection's configured access type and returns whatever
		/// that path reports as loaded.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Same as the overload above, except the caller picks the access type instead of the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCIndividualItemQuery query = this.GetDynamicQuery();
			// Filters on the ID column. The query's load delegate, set in InitQuery, populates
			// this entity and rejects a result with more than one row.
			query.Where(query.Id == id);
			return query.Load();
		}
	
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			parms.Add("ID", id);
			// The key travels as a parameter named ID to the stored procedure the entity names for
			// primary-key loads.
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#region SetProperties

		/// <summary>
		/// Applies each key in enumeration order through SetProperty, so an unknown name throws
		/// partway through and leaves the earlier values already set.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		public override void SetProperty(string name, object value)
		{
			// A fresh entity has no row yet. AddNew creates one so that the setters and the raw
			// Row write below have somewhere to store values.
			if(this.Row == null) this.AddNew();

            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

            if (col != null)
            {
				// Null and string values go through the str view, which parses text into the
				// column's type. For example, null or "" on RecordedAt clears it, and text for a
				// Guid column must parse as a Guid or the Guid constructor throws.
				if(value == null || value.GetType().ToString() == "System.String")
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id":				str.Id = (string)value; break;
						case "InternalJobSetID":				str.InternalJobSetID = (string)value; break;
						case "ActualItemID":				str.ActualItemID = (string)value; break;
						case "SecondaryItemID":				str.SecondaryItemID = (string)value; break;
						case "IndividualItemAttributes":				str.IndividualItemAttributes = (string)value; break;
						case "ItemStatusQuantityID":				str.ItemStatusQuantityID = (string)value; break;
						case "SignatureImageGroupID":				str.SignatureImageGroupID = (string)value; break;
						case "PhotoImageGroupID":				str.PhotoImageGroupID = (string)value; break;
						case "RecordedAt":				str.RecordedAt = (string)value; break;
						case "QuestionnaireID":				str.QuestionnaireID = (string)value; break;
					}
				}
				else
				{	
					// Non-string values are applied only when their runtime type name exactly
					// matches the column type. An int for RecordedAt, or any non-string value for
					// a string column, falls through with no change and no error.
					switch (name)
					{
						case "Id":				
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
						
						case "ItemStatusQuantityID":				
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.ItemStatusQuantityID = (System.Guid?)value;
							break;
						
						case "SignatureImageGroupID":				
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.SignatureImageGroupID = (System.Guid?)value;
							break;
						
						case "PhotoImageGroupID":				
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.PhotoImageGroupID = (System.Guid?)value;
							break;
						
						case "RecordedAt":				
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.RecordedAt = (System.DateTime?)value;
							break;
						
						case "QuestionnaireID":				
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.QuestionnaireID = (System.Guid?)value;
							break;
						
						default:
							break;
					}
				}			
            }
            else if (this.Row.Table.Columns.Contains(name))
            {
                // Columns present in the row's table but absent from the metadata are written
                // directly, without type conversion.
                this.Row[name] = value;
            }
            else
            {
                // A name that is neither a metadata property nor a table column is rejected.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
		}
		
		/// <summary>
		/// Each typed property reads and writes one row column through the base class's typed
		/// accessors; null means the column holds no value.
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
		
		public virtual System.String ActualItemID
		{
			get
			{
				return base.GetSystemString("ActualItemID");
			}
			
			set
			{
				base.SetSystemString("ActualItemID", value);
			}
		}
		
		public virtual System.String SecondaryItemID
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
		
		public virtual System.String IndividualItemAttributes
		{
			get
			{
				return base.GetSystemString("IndividualItemAttributes");
			}
			
			set
			{
				base.SetSystemString("IndividualItemAttributes", value);
			}
		}
		
		public virtual System.Guid? ItemStatusQuantityID
		{
			get
			{
				return base.GetSystemGuid("ItemStatusQuantityID");
			}
			
			set
			{
				base.SetSystemGuid("ItemStatusQuantityID", value);
			}
		}
		
		public virtual System.Guid? SignatureImageGroupID
		{
			get
			{
				return base.GetSystemGuid("SignatureImageGroupID");
			}
			
			set
			{
				base.SetSystemGuid("SignatureImageGroupID", value);
			}
		}
		
		public virtual System.Guid? PhotoImageGroupID
		{
			get
			{
				return base.GetSystemGuid("PhotoImageGroupID");
			}
			
			set
			{
				base.SetSystemGuid("PhotoImageGroupID", value);
			}
		}
		
		public virtual System.DateTime? RecordedAt
		{
			get
			{
				return base.GetSystemDateTime("RecordedAt");
			}
			
			set
			{
				base.SetSystemDateTime("RecordedAt", value);
			}
		}
		
		public virtual System.Guid? QuestionnaireID
		{
			get
			{
				return base.GetSystemGuid("QuestionnaireID");
			}
			
			set
			{
				base.SetSystemGuid("QuestionnaireID", value);
			}
		}
		
		#endregion
		
		#region String Properties

		/// <summary>
		/// Created on first use and cached. The cache field is not serialized, so after
		/// deserialization it is rebuilt on the next access.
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
		/// Text view of the entity. Each getter returns an empty string for a null column. Each
		/// setter treats null or empty text as null and otherwise converts the text to the column's
		/// type.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCIndividualItem entity)
			{
				this.entity = entity;
			}
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// The Guid comes out in Convert.ToString's default Guid format, which the
					// setter's Guid constructor accepts back.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Id = null;
					else
						entity.Id = new System.Guid(value);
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
					if(value == null || value.Length == 0) 
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = Convert.ToString(value);
				}
			}
				
			public System.String ActualItemID
			{
				get
				{
					System.String data = entity.ActualItemID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ActualItemID = null;
					else
						entity.ActualItemID = Convert.ToString(value);
				}
			}
				
			public System.String SecondaryItemID
			{
				get
				{
					System.String data = entity.SecondaryItemID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.SecondaryItemID = null;
					else
						entity.SecondaryItemID = Convert.ToString(value);
				}
			}
				
			public System.String IndividualItemAttributes
			{
				get
				{
					System.String data = entity.IndividualItemAttributes;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.IndividualItemAttributes = null;
					else
						entity.IndividualItemAttributes = Convert.ToString(value);
				}
			}
				
			public System.String ItemStatusQuantityID
			{
				get
				{
					System.Guid? data = entity.ItemStatusQuantityID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ItemStatusQuantityID = null;
					else
						entity.ItemStatusQuantityID = new System.Guid(value);
				}
			}
				
			public System.String SignatureImageGroupID
			{
				get
				{
					System.Guid? data = entity.SignatureImageGroupID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.SignatureImageGroupID = null;
					else
						entity.SignatureImageGroupID = new System.Guid(value);
				}
			}
				
			public System.String PhotoImageGroupID
			{
				get
				{
					System.Guid? data = entity.PhotoImageGroupID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.PhotoImageGroupID = null;
					else
						entity.PhotoImageGroupID = new System.Guid(value);
				}
			}
				
			public System.String RecordedAt
			{
				get
				{
					System.DateTime? data = entity.RecordedAt;
					// Convert.ToString and Convert.ToDateTime use the current culture, so a date
					// written as text under one culture may parse differently, or throw, under
					// another.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.RecordedAt = null;
					else
						entity.RecordedAt = Convert.ToDateTime(value);
				}
			}
				
			public System.String QuestionnaireID
			{
				get
				{
					System.Guid? data = entity.QuestionnaireID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.QuestionnaireID = null;
					else
						entity.QuestionnaireID = new System.Guid(value);
				}
			}
			

			private esCIndividualItem entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Must run before a query is loaded. It routes the query's results into this entity and
		/// makes the query use the entity's connection.
		/// </summary>
		protected void InitQuery(esCIndividualItemQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// Rows are copied into the entity first and counted afterwards, so a query matching
			// several rows throws after the entity has already been populated.
			bool val = this.PopulateEntity(table);

			if (this.RowCount > 1)
			{
				throw new Exception("esCIndividualItem can only hold one record of data");
			}
			
			return val;
		}
				
		#endregion
				
		#region Properties
		
		[NonSerialized]
		private esStrings esstrings = null;
		#endregion		
		
	}
}
