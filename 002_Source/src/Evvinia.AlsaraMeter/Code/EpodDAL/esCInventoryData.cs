/*
 * Abstract base for one inventory data record held in a data row. Typed nullable properties read
 * and write columns named by CInventoryDataMetadata, and the esStrings wrapper exposes the same
 * values as strings. SetProperty routes name/value pairs through either view, falling back to raw
 * columns of the row's table. Loading by primary key goes through either the subclass's dynamic
 * query or a stored procedure. InitQuery wires any query so its results come back through
 * OnQueryLoaded, which rejects more than one row.
 */
using System;
using System.Collections;
using System.Data;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	abstract public class esCInventoryData : EntityBase
	{
		/// <summary>
		/// Returns null here, and the dynamic primary-key path dereferences the result. A subclass
		/// must therefore override it before that path is used.
		/// </summary>
		protected virtual esCInventoryDataQuery GetDynamicQuery() 
		{ 
			return null; 
		}
		#region Constructors
        public esCInventoryData()
		{
		}
		
		public esCInventoryData(DataRow row)
			: base(row)
		{
		}
        #endregion
        #region LoadBy... Methods

		#region LoadByPrimaryKey
		/// <summary>
		/// Chooses the path from the entity connection's SqlAccessType: DynamicSQL builds a query,
		/// and any other value calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Makes the same choice, but from the caller's access type instead of the connection's.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Filters the subclass query on Id and loads it; the result reaches this entity through
		/// OnQueryLoaded.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCInventoryDataQuery query = this.GetDynamicQuery();
			query.Where(query.Id == id);
			return query.Load();
		}
		
		/// <summary>
		/// Passes the key as parameter "ID" to the procedure named by es.spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			parms.Add("ID",id);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#endregion

        #region Properties


		/// <summary>
		/// Applies each key through SetProperty in the dictionary's enumeration order. A key that
		/// is not a string fails the foreach cast. An unknown name throws partway through, leaving
		/// the earlier values already set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Resolves the name against the metadata's property names first, then against raw columns
		/// of the row's table, and throws if neither matches. For example,
		/// SetProperty("InventoryTime", "") goes through str and stores null. SetProperty("Id", 5)
		/// matches no branch and changes nothing.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Creates a row first, so the Row.Table lookup below never sees a null row.
			if (this.Row == null)
				this.AddNew();
				
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
				// Null and string values go through the esStrings wrapper, which parses them, so
				// null always takes this branch. A name that has a column but no case here is
				// ignored.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{						
						case "Id": this.str.Id = (System.String)value; break;
						case "CTaskDataID": this.str.CTaskDataID = (System.String)value; break;
						case "InternalJobSetID": this.str.InternalJobSetID = (System.String)value; break;
						case "RecordCreateTime": this.str.RecordCreateTime = (System.String)value; break;
						case "PrimaryUser": this.str.PrimaryUser = (System.String)value; break;
						case "InventoryGPS": this.str.InventoryGPS = (System.String)value; break;
						case "InventoryTime": this.str.InventoryTime = (System.String)value; break;
						case "SignatureImageGroupID": this.str.SignatureImageGroupID = (System.String)value; break;
						case "PhotoImageGroupID": this.str.PhotoImageGroupID = (System.String)value; break;
						case "QuestionnaireID": this.str.QuestionnaireID = (System.String)value; break;
						case "EventID": this.str.EventID = (System.String)value; break;
					}
				}
				else
				{
					// A value of the property's own type is assigned directly, and a value of any
					// other type is dropped without an error. The string-typed InternalJobSetID
					// and PrimaryUser have no case here.
					switch (name)
					{						
						case "Id":
				
							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
							break;
						
						case "CTaskDataID":
				
							if (value == null || value is System.Guid)
								this.CTaskDataID = (System.Guid?)value;
							break;
						
						case "RecordCreateTime":
				
							if (value == null || value is System.DateTime)
								this.RecordCreateTime = (System.DateTime?)value;
							break;
						
						case "InventoryGPS":
				
							if (value == null || value is System.Guid)
								this.InventoryGPS = (System.Guid?)value;
							break;
						
						case "InventoryTime":
				
							if (value == null || value is System.DateTime)
								this.InventoryTime = (System.DateTime?)value;
							break;
						
						case "SignatureImageGroupID":
				
							if (value == null || value is System.Guid)
								this.SignatureImageGroupID = (System.Guid?)value;
							break;
						
						case "PhotoImageGroupID":
				
							if (value == null || value is System.Guid)
								this.PhotoImageGroupID = (System.Guid?)value;
							break;
						
						case "QuestionnaireID":
				
							if (value == null || value is System.Guid)
								this.QuestionnaireID = (System.Guid?)value;
							break;
						
						case "EventID":
				
							if (value == null || value is System.Guid)
								this.EventID = (System.Guid?)value;
							break;
					
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Reached for a column present in the row's table but not in the metadata; the
				// value is written without conversion.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		/// <summary>
		/// Each typed property reads and writes its column through the base typed accessors, keyed
		/// by the column name from CInventoryDataMetadata.
		/// </summary>
		virtual public System.Guid? Id
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.Id, value);
			}
		}
		
		virtual public System.Guid? CTaskDataID
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.CTaskDataID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.CTaskDataID, value);
			}
		}
		
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(CInventoryDataMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(CInventoryDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		virtual public System.DateTime? RecordCreateTime
		{
			get
			{
				return base.GetSystemDateTime(CInventoryDataMetadata.ColumnNames.RecordCreateTime);
			}
			
			set
			{
				base.SetSystemDateTime(CInventoryDataMetadata.ColumnNames.RecordCreateTime, value);
			}
		}
		
		virtual public System.String PrimaryUser
		{
			get
			{
				return base.GetSystemString(CInventoryDataMetadata.ColumnNames.PrimaryUser);
			}
			
			set
			{
				base.SetSystemString(CInventoryDataMetadata.ColumnNames.PrimaryUser, value);
			}
		}
		
		virtual public System.Guid? InventoryGPS
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.InventoryGPS);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.InventoryGPS, value);
			}
		}
		
		virtual public System.DateTime? InventoryTime
		{
			get
			{
				return base.GetSystemDateTime(CInventoryDataMetadata.ColumnNames.InventoryTime);
			}
			
			set
			{
				base.SetSystemDateTime(CInventoryDataMetadata.ColumnNames.InventoryTime, value);
			}
		}
		
		virtual public System.Guid? SignatureImageGroupID
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.SignatureImageGroupID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.SignatureImageGroupID, value);
			}
		}
		
		virtual public System.Guid? PhotoImageGroupID
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.PhotoImageGroupID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.PhotoImageGroupID, value);
			}
		}
		
		virtual public System.Guid? QuestionnaireID
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.QuestionnaireID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.QuestionnaireID, value);
			}
		}
		
		virtual public System.Guid? EventID
		{
			get
			{
				return base.GetSystemGuid(CInventoryDataMetadata.ColumnNames.EventID);
			}
			
			set
			{
				base.SetSystemGuid(CInventoryDataMetadata.ColumnNames.EventID, value);
			}
		}

        #endregion

		#region String Properties

		/// <summary>
		/// Created on first use and cached. The field is not serialized, so after deserialization
		/// the wrapper is rebuilt here on the next access.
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
		
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// String view of the entity. Getters turn null into an empty string and format other
		/// values with Convert.ToString. Setters turn null or empty into null and parse anything
		/// else, so a malformed Guid string throws FormatException from the Guid constructor.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCInventoryData entity)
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
					if(value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = new System.Guid(value);
				}
			}
			
			public System.String CTaskDataID
			{
				get
				{
					System.Guid? data = entity.CTaskDataID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.CTaskDataID = null;
					else
						entity.CTaskDataID = new System.Guid(value);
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
					if(value == null || value.Length == 0)
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = Convert.ToString(value);
				}
			}
			
			public System.String RecordCreateTime
			{
				get
				{
					System.DateTime? data = entity.RecordCreateTime;
					// Convert.ToString formats the date with the current culture, and the setter
					// parses it with Convert.ToDateTime under the same culture, so round trips
					// depend on that culture.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.RecordCreateTime = null;
					else
						entity.RecordCreateTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String PrimaryUser
			{
				get
				{
					System.String data = entity.PrimaryUser;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.PrimaryUser = null;
					else
						entity.PrimaryUser = Convert.ToString(value);
				}
			}
			
			public System.String InventoryGPS
			{
				get
				{
					System.Guid? data = entity.InventoryGPS;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InventoryGPS = null;
					else
						entity.InventoryGPS = new System.Guid(value);
				}
			}
			
			public System.String InventoryTime
			{
				get
				{
					System.DateTime? data = entity.InventoryTime;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InventoryTime = null;
					else
						entity.InventoryTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String SignatureImageGroupID
			{
				get
				{
					System.Guid? data = entity.SignatureImageGroupID;
					return data == null ? String.Empty : Convert.ToString(data);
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
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.PhotoImageGroupID = null;
					else
						entity.PhotoImageGroupID = new System.Guid(value);
				}
			}
			
			public System.String QuestionnaireID
			{
				get
				{
					System.Guid? data = entity.QuestionnaireID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.QuestionnaireID = null;
					else
						entity.QuestionnaireID = new System.Guid(value);
				}
			}
			
			public System.String EventID
			{
				get
				{
					System.Guid? data = entity.EventID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.EventID = null;
					else
						entity.EventID = new System.Guid(value);
				}
			}

			/// <summary>
			/// The entity that every property reads and writes through; set once by the
			/// constructor.
			/// </summary>
			private esCInventoryData entity;
        }

        #endregion

		#region Query Logic
		/// <summary>
		/// Routes the query's loaded table to OnQueryLoaded and gives the query this entity's
		/// connection. CInventoryData runs this on each query it stores.
		/// </summary>
		protected void InitQuery(esCInventoryDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		/// <summary>
		/// Populates the entity from the table first, then throws if it now holds more than one
		/// row, so the data is already loaded when the exception is raised. Otherwise returns
		/// whether any data was found.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool dataFound = this.PopulateEntity(table);

			if (this.RowCount > 1)
			{
                throw new Exception("esCInventoryData can only hold one record of data");
			}
			return dataFound;
		}

		#endregion
    }
}
