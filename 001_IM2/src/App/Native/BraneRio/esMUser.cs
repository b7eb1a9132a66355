/*
 * An abstract base for a single user row. Its typed properties read and write columns through
 * EntityBase by the names in MUserMetadata.ColumnNames, and the nested esStrings class gives a
 * string view of each one. Loading by the composite OperatingSiteID and UserID key goes either
 * through a dynamic query from GetDynamicQuery or through the stored procedure named by
 * es.spLoadByPrimaryKey. InitQuery binds queries to this entity, and its OnQueryLoaded callback
 * fills the entity and rejects more than one row. SetProperty and SetProperties assign values by
 * property name, routing text through esStrings.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMUser : EntityBase
	{
        /// <summary>
        /// Created on first use of str and excluded from serialization.
        /// </summary>
        [NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Returns null here, so the dynamic load path needs a subclass override, such as MUser's,
		/// that supplies a query.
		/// </summary>
		protected virtual esMUserQuery GetDynamicQuery()
		{
			return null;
		}

		#region"Standard"	
		public esMUser()
		{

		}		
		public esMUser(DataRow row)
			: base(row)
		{

		}
		#endregion
		
		#region LoadByPrimaryKey Methods

		/// <summary>
		/// Picks the path from the connection's SqlAccessType. DynamicSQL builds a query, and any
		/// other value calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String operatingSiteID, System.String userID)
		{
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return this.LoadByPrimaryKeyDynamic(operatingSiteID, userID);
			}
			else
			{
				return this.LoadByPrimaryKeyStoredProcedure(operatingSiteID, userID);
			}
		}

		/// <summary>
		/// Same as the other overload, but the caller chooses the access type instead of the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String operatingSiteID, System.String userID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(operatingSiteID, userID);
			else
				return this.LoadByPrimaryKeyStoredProcedure(operatingSiteID, userID);
		}

		private bool LoadByPrimaryKeyDynamic(System.String operatingSiteID, System.String userID)
		{
			esMUserQuery query = this.GetDynamicQuery();
			// Both key parts are required. The two conditions go together to Where on the cached
			// query, and Load fills this entity through OnQueryLoaded.
			query.Where(query.OperatingSiteID == operatingSiteID, query.UserID == userID);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String operatingSiteID, System.String userID)
		{
			esParameters parms = new esParameters();
			// The parameter names must match those of the stored procedure.
			parms.Add("OperatingSiteID", operatingSiteID);		parms.Add("UserID", userID);
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}

		#endregion
        
        /// <summary>
        /// The foreach casts every key to string, so a non-string key throws InvalidCastException.
        /// Values are applied in the dictionary's enumeration order.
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
			// Creates a row first, so a new entity can be filled by name before any load.
			if (this.Row == null) this.AddNew();
			
			// Lookup is by property name. Names that exist only as columns of the underlying
			// DataTable fall through to a raw row assignment, and any other name throws.
			EntitySpaces.Interfaces.esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and text go through esStrings, which turns an empty string into null and
				// parses LoggedOnDateTime text with Convert.ToDateTime. For example, "" for
				// UserName stores null.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;						
						case "UserID": this.str.UserID = (string)value; break;						
						case "Password": this.str.Password = (string)value; break;						
						case "UserName": this.str.UserName = (string)value; break;						
						case "FullManifest": this.str.FullManifest = (string)value; break;						
						case "AssignedHHTID": this.str.AssignedHHTID = (string)value; break;						
						case "UserAttributes": this.str.UserAttributes = (string)value; break;						
						case "LoggedOn": this.str.LoggedOn = (string)value; break;						
						case "LoggedOnUniqueName": this.str.LoggedOnUniqueName = (string)value; break;						
						case "LoggedOnDateTime": this.str.LoggedOnDateTime = (string)value; break;						
					}
				}
				else
				{
					// Only LoggedOnDateTime accepts a non-string value, and only a DateTime. Any
					// other typed value, for example an int for UserName, matches no case and
					// leaves the row unchanged.
					switch (name)
					{
						case "LoggedOnDateTime":
							if (value == null || value is System.DateTime)
								this.LoggedOnDateTime = (System.DateTime?)value;
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// No type conversion here; the DataRow indexer checks the value against the
				// column's type and throws ArgumentException when it cannot be stored.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}			
        }
        		
		///<summary>
		///Maps to EvviNia.dbo.M_User.OperatingSiteID
		/// </summary>
		virtual public System.String OperatingSiteID
		{
			// Every typed property here goes through an EntityBase helper keyed by the
			// MUserMetadata.ColumnNames constant for its column.
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.OperatingSiteID);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.OperatingSiteID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.UserID
		/// </summary>
		virtual public System.String UserID
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.UserID);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.UserID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.Password
		/// </summary>
		virtual public System.String Password
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.Password);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.Password, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.UserName
		/// </summary>
		virtual public System.String UserName
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.UserName);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.UserName, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.FullManifest
		/// </summary>
		virtual public System.String FullManifest
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.FullManifest);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.FullManifest, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.AssignedHHTID
		/// </summary>
		virtual public System.String AssignedHHTID
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.AssignedHHTID);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.AssignedHHTID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.UserAttributes
		/// </summary>
		virtual public System.String UserAttributes
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.UserAttributes);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.UserAttributes, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.LoggedOn
		/// </summary>
		virtual public System.String LoggedOn
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.LoggedOn);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.LoggedOn, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.LoggedOnUniqueName
		/// </summary>
		virtual public System.String LoggedOnUniqueName
		{
			get
			{
				return base.GetSystemString(MUserMetadata.ColumnNames.LoggedOnUniqueName);
			}
			
			set
			{
				base.SetSystemString(MUserMetadata.ColumnNames.LoggedOnUniqueName, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.M_User.LoggedOnDateTime
		/// </summary>
		virtual public System.DateTime? LoggedOnDateTime
		{
			// The nullable type lets the value be null, which esStrings shows as an empty string.
			get
			{
				return base.GetSystemDateTime(MUserMetadata.ColumnNames.LoggedOnDateTime);
			}
			
			set
			{
				base.SetSystemDateTime(MUserMetadata.ColumnNames.LoggedOnDateTime, value);
			}
		}
		
		public esStrings str
		{
			get
			{
				// One esStrings wrapper is created lazily and reused for the entity's lifetime.
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				return esstrings;
			}
		}
		
		protected void InitQuery(esMUserQuery query)
		{
			// Routing the query's load through OnQueryLoaded is what puts query results into this
			// entity. The query also uses this entity's connection.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// PopulateEntity runs before the row check, so when more than one row comes back, the
			// data is already in the entity when the exception is thrown.
			bool retVal = this.PopulateEntity(table);
			
			if(this.RowCount > 1)
			{
				throw new Exception("esMUser can only hold one record of data");
			}
			
			return retVal;
		}		
		
		/// <summary>
		/// A string view of each column. Getters map null to an empty string, and setters map null
		/// or empty input back to null before writing through the typed property.
		/// </summary>
		public sealed class esStrings
		{				
			public esStrings(esMUser entity)
			{
				this.entity = entity;
			}
			
			public System.String OperatingSiteID
			{
				get
				{
					System.String data = entity.OperatingSiteID;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// An empty string is passed on as null, the same as a null input.
					if(value == null || value.Length == 0) 
						entity.OperatingSiteID = null;
					else 
						entity.OperatingSiteID = System.Convert.ToString(value);
				}
			}
			
			public System.String UserID
			{
				get
				{
					System.String data = entity.UserID;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.UserID = null;
					else 
						entity.UserID = System.Convert.ToString(value);
				}
			}
			
			public System.String Password
			{
				get
				{
					System.String data = entity.Password;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Password = null;
					else 
						entity.Password = System.Convert.ToString(value);
				}
			}
			
			public System.String UserName
			{
				get
				{
					System.String data = entity.UserName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.UserName = null;
					else 
						entity.UserName = System.Convert.ToString(value);
				}
			}
			
			public System.String FullManifest
			{
				get
				{
					System.String data = entity.FullManifest;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.FullManifest = null;
					else 
						entity.FullManifest = System.Convert.ToString(value);
				}
			}
			
			public System.String AssignedHHTID
			{
				get
				{
					System.String data = entity.AssignedHHTID;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.AssignedHHTID = null;
					else 
						entity.AssignedHHTID = System.Convert.ToString(value);
				}
			}
			
			public System.String UserAttributes
			{
				get
				{
					System.String data = entity.UserAttributes;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.UserAttributes = null;
					else 
						entity.UserAttributes = System.Convert.ToString(value);
				}
			}
			
			public System.String LoggedOn
			{
				get
				{
					System.String data = entity.LoggedOn;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.LoggedOn = null;
					else 
						entity.LoggedOn = System.Convert.ToString(value);
				}
			}
			
			public System.String LoggedOnUniqueName
			{
				get
				{
					System.String data = entity.LoggedOnUniqueName;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.LoggedOnUniqueName = null;
					else 
						entity.LoggedOnUniqueName = System.Convert.ToString(value);
				}
			}
			
			public System.String LoggedOnDateTime
			{
				get
				{
					System.DateTime? data = entity.LoggedOnDateTime;
					// Convert.ToString formats the boxed DateTime with the current culture, so the
					// text depends on the machine's settings.
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Text is parsed by Convert.ToDateTime using the current culture. Text it
					// cannot parse, such as "abc", throws FormatException.
					if(value == null || value.Length == 0) 
						entity.LoggedOnDateTime = null;
					else 
						entity.LoggedOnDateTime = System.Convert.ToDateTime(value);
				}
			}
			

			/// <summary>
			/// Set once by the constructor; every property reads and writes through this entity.
			/// </summary>
			private esMUser entity;
		}
	}
}
