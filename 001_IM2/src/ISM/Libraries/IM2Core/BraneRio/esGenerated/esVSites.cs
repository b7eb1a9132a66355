/*
 * Wraps one row of VSites data as an entity on the EntitySpaces base. LoadByPrimaryKey fills it
 * either through a dynamic query or through a stored procedure, chosen by the connection's access
 * type or by the caller. Each column is read and written by a typed property that passes the
 * column name from VSitesMetadata to the base class's getters and setters. The nested esStrings
 * class, reached through str, shows the same columns as strings: null reads as an empty string,
 * and an empty string is written as null. SetProperty routes name and value pairs through str, or
 * straight into the row for unmapped columns, and OnQueryLoaded refuses results with more than one
 * row.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Abstract, so only a subclass can be created, and every column property is virtual so a
	/// subclass can override it.
	/// </summary>
	abstract public class esVSites : EntityBase
	{
		/// <summary>
		/// Cache for the string view that str builds on first use; being NonSerialized, a
		/// deserialized entity starts with null here and builds a new view on its next access.
		/// </summary>
		[System.NonSerialized]
		private esVSites.esStrings esstrings = null;
		
		/// <summary>
		/// Returns null here, and LoadByPrimaryKeyDynamic calls Where on the result, so the dynamic
		/// loading path needs an override that returns a query.
		/// </summary>
		virtual protected esVSitesQuery GetDynamicQuery()
		{
			return null;
		}
		
		/// <summary>
		/// Creates an entity with no row; SetProperty adds one on its first call.
		/// </summary>
		public esVSites()
		{
		}
		
		/// <summary>
		/// Binds the entity to an existing DataRow through the base constructor, so the properties
		/// read and write that row.
		/// </summary>
		public esVSites(DataRow row) : base(row)
		{
		}
		
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="siteID">PK value(s) that relate to the row you want to load.
		/// This should be the name/names of your primary key column(s) as it
		/// exists in your database.</param>
		/// <returns><see cref="bool"/></returns>
		virtual public bool LoadByPrimaryKey(System.String siteID)
		{
			// Follows the access type set on the entity's connection: DynamicSQL builds the query
			// in code, and any other value uses the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(siteID);
			else
				return this.LoadByPrimaryKeyStoredProcedure(siteID);
		}
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="sqlAccessType">The <see cref="esSqlAccessType"/> used to access this object</param>
		/// <param name="siteID">PK value(s) that relate to the row you want to load.
		/// This should be the name/names of your primary key column(s) as it
		/// exists in your database.</param>
		/// <returns><see cref="bool"/></returns>
		virtual public bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String siteID)
		{
			// Makes the same choice as the overload above, but the caller's access type replaces
			// the connection's setting.
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(siteID);
			else
				return this.LoadByPrimaryKeyStoredProcedure(siteID);
		}
		
		/// <summary>
		/// Loads an entity by primary key
		/// using a DynamicQuery
		/// </summary>
		/// <param name="siteID">PK value(s) that relate to the row you want to load.</param>
		/// <returns><see cref="bool"/></returns>
		private bool LoadByPrimaryKeyDynamic(System.String siteID)
		{
			// Gets the query from the overridable GetDynamicQuery hook.
			esVSitesQuery query = this.GetDynamicQuery();
			// Filters on the SiteID column being equal to the given key.
			query.Where(query.SiteID == siteID);
			// Passes back the result of Load; the rows reach this entity through the query's load
			// callback, which InitQuery points at OnQueryLoaded.
			return query.Load();
		}

		/// <summary>
		/// Loads an entity by primary key
		/// using a Stored Procedure for all access to the database
		/// </summary>
		/// <param name="siteID">PK value(s) that relate to the row you want to load.</param>
		/// <returns><see cref="bool"/></returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.String siteID)
		{
			esParameters parms = new esParameters();
			// The parameter name SiteID has to match the name the stored procedure expects.
			parms.Add("SiteID",siteID);
			
			// Runs the procedure named by es.spLoadByPrimaryKey through the base Load, with the
			// key as its only parameter.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}			

		public override void SetProperties(System.Collections.IDictionary values)
		{
			// Applies the keys in the dictionary's enumeration order; an unknown name makes
			// SetProperty throw, which stops the loop and leaves the values of earlier keys in
			// place.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName,values[propertyName]);
			}	
		}

		public override void SetProperty(string name, object value)
		{
			// Makes sure a row exists before writing, so a new entity can be filled from a
			// dictionary without calling AddNew first.
			if (this.Row == null) this.AddNew();

			// Looks the name up among the metadata's property names; a name that only matches a
			// column of the underlying table is handled further down.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and strings go through the str view, so its conversion rules apply; for
				// example an empty string for Town is stored as null.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						// Every column here is a string, so each case hands the value on to the
						// esStrings property of the same name.
						case "SiteID": this.str.SiteID = (string) value; break; 							case "SiteTypeID": this.str.SiteTypeID = (string) value; break; 							case "SiteName": this.str.SiteName = (string) value; break; 							case "FlatNo": this.str.FlatNo = (string) value; break; 							case "BuildingNameNo": this.str.BuildingNameNo = (string) value; break; 							case "StreetAddress": this.str.StreetAddress = (string) value; break; 							case "District": this.str.District = (string) value; break; 							case "Town": this.str.Town = (string) value; break; 							case "County": this.str.County = (string) value; break; 							case "Country": this.str.Country = (string) value; break; 							case "Postcode": this.str.Postcode = (string) value; break; 							case "SiteAttributes": this.str.SiteAttributes = (string) value; break; 							case "Region": this.str.Region = (string) value; break; 							case "Area": this.str.Area = (string) value; break; 					}
				}
				else
				{
					switch (name)
					{
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A column that is in the DataTable but not in the metadata takes the raw value
				// with no conversion.
				this.Row[name] = value;
			}
			else
			{
				// A name known to neither the metadata nor the table is rejected with an exception
				// that names it.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
	
		/// <summary>
		/// Maps to VSites.SiteID
		/// </summary>
		virtual public System.String SiteID
		{
			get
			{
				// Reads through the base class by the column name held in VSitesMetadata; each
				// property below follows the same pattern for its own column.
				return this.GetSystemString(VSitesMetadata.ColumnNames.SiteID);
			}
			
			set
			{
				// Writes through the base class by the same column name, so the value goes into
				// the current row.
				this.SetSystemString(VSitesMetadata.ColumnNames.SiteID, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.SiteTypeID
		/// </summary>
		virtual public System.String SiteTypeID
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.SiteTypeID);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.SiteTypeID, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.SiteName
		/// </summary>
		virtual public System.String SiteName
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.SiteName);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.SiteName, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.FlatNo
		/// </summary>
		virtual public System.String FlatNo
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.FlatNo);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.FlatNo, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.BuildingNameNo
		/// </summary>
		virtual public System.String BuildingNameNo
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.BuildingNameNo);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.BuildingNameNo, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.StreetAddress
		/// </summary>
		virtual public System.String StreetAddress
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.StreetAddress);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.StreetAddress, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.District
		/// </summary>
		virtual public System.String District
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.District);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.District, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.Town
		/// </summary>
		virtual public System.String Town
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.Town);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.Town, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.County
		/// </summary>
		virtual public System.String County
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.County);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.County, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.Country
		/// </summary>
		virtual public System.String Country
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.Country);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.Country, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.Postcode
		/// </summary>
		virtual public System.String Postcode
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.Postcode);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.Postcode, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.SiteAttributes
		/// </summary>
		virtual public System.String SiteAttributes
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.SiteAttributes);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.SiteAttributes, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.Region
		/// </summary>
		virtual public System.String Region
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.Region);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.Region, value);
			}
		}
		
		/// <summary>
		/// Maps to VSites.Area
		/// </summary>
		virtual public System.String Area
		{
			get
			{
				return this.GetSystemString(VSitesMetadata.ColumnNames.Area);
			}
			
			set
			{
				this.SetSystemString(VSitesMetadata.ColumnNames.Area, value);
			}
		}
		#endregion

		#region String Properties

		public esStrings str
		{
			get
			{
				// Builds the string view on first access and reuses it after that, so every call
				// to str returns the same object for this entity.
				if (this.esstrings == null)
				{
					this.esstrings = new esStrings(this);
				}

				return this.esstrings;
			}
		}
		
		#region esStrings
		
		/// <summary>
		/// String view over an esVSites: each getter reads the entity's typed property and maps
		/// null to an empty string, and each setter maps null or an empty string back to null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esVSites entity)
			{
				this.entity = entity;
			}
			/// <summary>
			/// The entity whose properties this view reads and writes, set once by the constructor.
			/// </summary>
			private esVSites entity;
			
			public System.String SiteID
			{
				get
				{
					System.String data = entity.SiteID;
					// A missing value reads as an empty string, so callers of str never get null;
					// for example a row with no SiteID gives "".
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					// Null and "" both store null, so a blank value clears the column instead of
					// saving an empty string; any other text is stored unchanged.
					entity.SiteID = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String SiteTypeID
			{
				get
				{
					System.String data = entity.SiteTypeID;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.SiteTypeID = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String SiteName
			{
				get
				{
					System.String data = entity.SiteName;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.SiteName = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String FlatNo
			{
				get
				{
					System.String data = entity.FlatNo;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.FlatNo = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String BuildingNameNo
			{
				get
				{
					System.String data = entity.BuildingNameNo;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.BuildingNameNo = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String StreetAddress
			{
				get
				{
					System.String data = entity.StreetAddress;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.StreetAddress = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String District
			{
				get
				{
					System.String data = entity.District;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.District = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String Town
			{
				get
				{
					System.String data = entity.Town;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.Town = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String County
			{
				get
				{
					System.String data = entity.County;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.County = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String Country
			{
				get
				{
					System.String data = entity.Country;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.Country = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String Postcode
			{
				get
				{
					System.String data = entity.Postcode;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.Postcode = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String SiteAttributes
			{
				get
				{
					System.String data = entity.SiteAttributes;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.SiteAttributes = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String Region
			{
				get
				{
					System.String data = entity.Region;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.Region = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String Area
			{
				get
				{
					System.String data = entity.Area;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					// Like every other setter here, "" for Area is stored as null, and that null
					// reads back as "" through this view.
					entity.Area = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		}
		
		#endregion
		
		#endregion

		#region Query Logic

		protected void InitQuery(esVSitesQuery query)
		{
			// Sends the query's loaded rows to OnQueryLoaded so that they fill this entity;
			// InitQuery has to run before the query's Load for that to happen.
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			// Gives the query the entity's own connection, so both use the same database settings.
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// Copies the loaded table into the entity first, then checks the row count.
			bool retVal = this.PopulateEntity(table);
			
			// The entity holds a single record, so a result of two or more rows throws after
			// PopulateEntity has already run; zero or one row passes.
			if (this.RowCount > 1)
			{
				throw new Exception("esVSites can only hold one record of data");
			}
				
			// Returns what PopulateEntity reported about filling the entity.
			return retVal;
		}
		#endregion
	}
}
