/*
 * Base entity for one job-set record. Typed properties read and write the entity's current DataRow
 * through the EntityBase getters and setters, keyed by CJobSetDataMetadata column names. The
 * nested esStrings class gives a string view of the same fields, and SetProperty routes by-name
 * assignments through either that view or the typed properties. Loading by primary key goes
 * through dynamic SQL or a stored procedure, and InitQuery plugs OnQueryLoaded into a query so its
 * results populate this entity, which refuses more than one row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Schema;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Diagnostics;

namespace BraneRio
{	
	abstract public class esCJobSetData : EntityBase
	{
		/// <summary>
		/// The field is excluded from serialization; the str getter recreates the wrapper on
		/// demand, so a deserialized entity still has one.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Returns null here; a subclass must override it, as CJobSetData does, before
		/// LoadByPrimaryKeyDynamic can run.
		/// </summary>
		protected virtual esCJobSetDataQuery GetDynamicQuery()
		{
			return null;
		}

		public esCJobSetData()
		{

		}
	
		public esCJobSetData(DataRow row)
			: base(row)
		{
	
		}		
		
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads a single row of via the primary key
		/// </summary>
		/// <param name="id">System.Guid</param>
		/// <returns>bool - true on success, false on failure</returns>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			// The connection's access type decides the path, and any value other than DynamicSQL
			// goes to the stored procedure.
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);		
		}		
		
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid id)
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCJobSetDataQuery query = this.GetDynamicQuery();			
			// The condition is added to the query returned by GetDynamicQuery, and Load hands the
			// rows to OnQueryLoaded through the delegate set by InitQuery.
			query.Where(query.Id == id);			
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter is named after the ID column, and the procedure name comes from the
			// entity's es settings.
			parms.Add("ID", id);		
			return Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region SetProperties / SetProperty
		public override void SetProperties(IDictionary values)
		{
			// Each key is applied in turn through SetProperty, so an unknown name throws partway
			// through and leaves the earlier keys already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// If the entity has no row yet, a new one is added first, so SetProperty on a fresh
			// entity creates a record.
			if (this.Row == null) this.AddNew();
			
			// The lookup uses the property name, so the key must be passed as Id, not ID.
			esColumnMetadata col = this.es.Meta.Columns.FindByPropertyName(name);
			
			if (col != null)
			{
				// Null and string values go through the esStrings converters; for example,
				// SetProperty("UserAssignmentDate", "") stores null, and a malformed Id string
				// throws from the Guid constructor.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "Id" : this.str.Id = (string)value; break;
						case "InternalJobSetID" : this.str.InternalJobSetID = (string)value; break;
						case "SerialNo" : this.str.SerialNo = (string)value; break;
						case "PrimaryUser" : this.str.PrimaryUser = (string)value; break;
						case "UserAssignmentDate" : this.str.UserAssignmentDate = (string)value; break;
						case "OtherUsers" : this.str.OtherUsers = (string)value; break;
						case "VehicleID" : this.str.VehicleID = (string)value; break;
						case "TrailerID" : this.str.TrailerID = (string)value; break;
						case "Status" : this.str.Status = (string)value; break;
					}
				}
				else
				{
					// Non-string values are accepted only for Id as a Guid and for
					// UserAssignmentDate as a DateTime, matched by exact runtime type name; any
					// other case, such as an int for SerialNo, falls through and changes nothing.
					switch (name)
					{
						case "Id":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (System.Guid?)value;
							break;
							
						case "UserAssignmentDate":
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.UserAssignmentDate = (System.DateTime?)value;
							break;
					
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Names absent from the metadata but present in the row's table, such as extra
				// columns a query added, are written straight into the row without conversion.
				this.Row[name] = value;
			}
			else
			{
				// Any other name is rejected with an exception that includes the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion			

		#region Properties			
			
		/// <summary>
		/// Maps to CJobSetData.ID
		/// </summary>
		virtual public System.Guid? Id
		{
			get
			{
				// The getter reads the column named ID from the metadata, while callers refer to
				// this property as Id.
				return base.GetSystemGuid(CJobSetDataMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemGuid(CJobSetDataMetadata.ColumnNames.Id, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.InternalJobSetID
		/// </summary>
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.SerialNo
		/// </summary>
		virtual public System.String SerialNo
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.SerialNo);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.SerialNo, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.PrimaryUser
		/// </summary>
		virtual public System.String PrimaryUser
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.PrimaryUser);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.PrimaryUser, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.UserAssignmentDate
		/// </summary>
		virtual public System.DateTime? UserAssignmentDate
		{
			get
			{
				return base.GetSystemDateTime(CJobSetDataMetadata.ColumnNames.UserAssignmentDate);
			}
			
			set
			{
				base.SetSystemDateTime(CJobSetDataMetadata.ColumnNames.UserAssignmentDate, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.OtherUsers
		/// </summary>
		virtual public System.String OtherUsers
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.OtherUsers);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.OtherUsers, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.VehicleID
		/// </summary>
		virtual public System.String VehicleID
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.VehicleID);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.VehicleID, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.TrailerID
		/// </summary>
		virtual public System.String TrailerID
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.TrailerID);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.TrailerID, value);
			}
		}			
			
		/// <summary>
		/// Maps to CJobSetData.Status
		/// </summary>
		virtual public System.String Status
		{
			get
			{
				return base.GetSystemString(CJobSetDataMetadata.ColumnNames.Status);
			}
			
			set
			{
				base.SetSystemString(CJobSetDataMetadata.ColumnNames.Status, value);
			}
		}			
		#endregion

		#region String Properties
				
		public esStrings str
		{
			get
			{
				// The wrapper is created lazily and holds a back-reference to this entity, so its
				// values always reflect the current row.
				if (esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				return esstrings;
			}
		}
		
		sealed public class esStrings
		{
			public esStrings(esCJobSetData entity)
			{
				this.entity = entity;
			}
			
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// A null Guid reads as an empty string rather than null, so callers of the
					// string view never receive null.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					// A null or empty string clears the value; anything else must parse as a Guid
					// or the constructor throws.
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
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = System.Convert.ToString(value);
				}
			}
				
			public System.String SerialNo
			{
				get
				{
					System.String data = entity.SerialNo;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.SerialNo = null;
					else
						entity.SerialNo = System.Convert.ToString(value);
				}
			}
				
			public System.String PrimaryUser
			{
				get
				{
					System.String data = entity.PrimaryUser;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.PrimaryUser = null;
					else
						entity.PrimaryUser = System.Convert.ToString(value);
				}
			}
				
			public System.String UserAssignmentDate
			{
				get
				{
					System.DateTime? data = entity.UserAssignmentDate;
					// Null becomes an empty string; otherwise Convert formats the DateTime under
					// the current culture, and the setter parses it back with Convert.ToDateTime
					// under that same culture.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.UserAssignmentDate = null;
					else
						entity.UserAssignmentDate = System.Convert.ToDateTime(value);
				}
			}
				
			public System.String OtherUsers
			{
				get
				{
					System.String data = entity.OtherUsers;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.OtherUsers = null;
					else
						entity.OtherUsers = System.Convert.ToString(value);
				}
			}
				
			public System.String VehicleID
			{
				get
				{
					System.String data = entity.VehicleID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.VehicleID = null;
					else
						entity.VehicleID = System.Convert.ToString(value);
				}
			}
				
			public System.String TrailerID
			{
				get
				{
					System.String data = entity.TrailerID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.TrailerID = null;
					else
						entity.TrailerID = System.Convert.ToString(value);
				}
			}
				
			public System.String Status
			{
				get
				{
					System.String data = entity.Status;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.Status = null;
					else
						entity.Status = System.Convert.ToString(value);
				}
			}
			private esCJobSetData entity;
		}
		#endregion
	

		#region HelperDelegates
		protected void InitQuery(esCJobSetDataQuery query)
		{
			// Loaded rows come back through OnQueryLoaded, which is how query results reach this
			// entity.
			query.OnLoadDelegate = OnQueryLoaded;
			// The query runs on the entity's own connection, so a load uses whatever connection is
			// set on this entity.
			query.es2.Connection = ((IEntity)this).Connection;
		}			
		
		[DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The entity is populated before the count check, so a query matching two rows fills
			// the entity and then throws.
			bool dataFound = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esCJobSetData can only hold one record of data");
			}			
			
			return dataFound;
		}
		#endregion
	}
}
