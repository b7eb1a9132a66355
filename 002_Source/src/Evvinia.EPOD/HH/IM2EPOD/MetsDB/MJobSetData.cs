/*
 * Maps one M_JobSetData row to typed properties that read and write columns through the
 * EntitySpaces base getters and setters, and offers a nested esStrings view of the same columns as
 * text. Loading by primary key goes one of two ways, chosen by the connection's SQL access type or
 * by an explicit argument: a dynamic query from the overridable GetDynamicQuery, or a stored
 * procedure. InitQuery points a query's load callback at OnQueryLoaded, which fills this entity
 * from the result table and rejects more than one row. SetProperty sends string values through
 * esStrings for conversion and typed values to the typed properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Concrete subclasses such as MJobSetData supply the query and metadata that the members here
	/// rely on.
	/// </summary>
	abstract public class esMJobSetData : EntityBase
	{
		/// <summary>
		/// The string view is built on first use of str. NonSerialized keeps it out of serialized
		/// state, so after deserialization it is null and str rebuilds it.
		/// </summary>
		[ NonSerialized ] 
		private esStrings esstrings; 

		/// <summary>
		/// Returns null at this level, and LoadByPrimaryKeyDynamic uses the result directly. The
		/// dynamic path therefore depends on an override such as MJobSetData's, which creates,
		/// wires and caches an MJobSetDataQuery.
		/// </summary>
		protected virtual  esMJobSetDataQuery GetDynamicQuery()
		{
			return null;
		}

		public esMJobSetData()
		{
		}
		
		/// <summary>
		/// Wraps an existing DataRow; the collection's CreateEntityForCollection builds entities
		/// from loaded rows this way.
		/// </summary>
		public esMJobSetData(System.Data.DataRow row)
		    : base(row)
		{
		}
		
		
		/// <summary>
		///  Loads an entity from the database through its Primary Key
		/// </summary>
  		/// <param name="internalJobSetID"></param>
		/// <returns>true if succeeded, false otherwise</returns>
    	public virtual bool LoadByPrimaryKey(System.String internalJobSetID)	
		{
			// DynamicSql builds a WHERE query on the key; any other access type calls the
			// load-by-key stored procedure instead.
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSql)
			{
				return LoadByPrimaryKeyDynamic(internalJobSetID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalJobSetID);
			}
		}
		
		/// <summary>
		///  Loads an entity from the database through its Primary Key
		/// </summary>
		/// <param name="sqlAccessType"></param>
  		/// <param name="internalJobSetID"></param>
		/// <returns>Successful or not</returns>
    	public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String internalJobSetID)	
		{
			// Same choice as the overload above, but the caller's argument decides rather than the
			// connection setting.
			if(sqlAccessType == esSqlAccessType.DynamicSql)
			{
				return LoadByPrimaryKeyDynamic(internalJobSetID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalJobSetID);
			}
		}
		
		private bool LoadByPrimaryKeyDynamic(System.String internalJobSetID)
		{
        	esMJobSetDataQuery query = this.GetDynamicQuery();
			// Load runs the query; InitQuery has pointed its load callback at OnQueryLoaded, which
			// fills this entity from the result.
			query.Where(query.InternalJobSetID == internalJobSetID);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String internalJobSetID)
		{
			esParameters parms = new esParameters();
			// The parameter name is passed as given, so it has to match the name the stored
			// procedure expects.
			parms.Add("InternalJobSetID",internalJobSetID);
			return base.Load(esQueryType.SPNoCleanup, this.es.spLoadByPrimaryKey, parms);
		}		

		#region Set Properties

		public override void SetProperties(System.Collections.IDictionary values)
		{
			// Keys are applied one at a time, so an unknown key throws partway through and leaves
			// the earlier keys already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}	 
		}

		public override void SetProperty(string name, object value)
		{
			// Creates a row first, so a fresh entity can take values before it has been loaded or
			// added.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null or string values go through the esStrings view, which converts the text to
				// the column type. For example, "90" for JobSetDuration becomes 90, and "" becomes
				// null.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "InternalJobSetID": this.str.InternalJobSetID = (System.String)value; break;							
						case "OperatingSiteID": this.str.OperatingSiteID = (System.String)value; break;							
						case "CustomerJobSetID": this.str.CustomerJobSetID = (System.String)value; break;							
						case "JobSetDate": this.str.JobSetDate = (System.String)value; break;							
						case "JobSetDuration": this.str.JobSetDuration = (System.String)value; break;							
						case "DisplayedJobSetID": this.str.DisplayedJobSetID = (System.String)value; break;							
						case "ScheduledUser": this.str.ScheduledUser = (System.String)value; break;							
						case "ScheduledVehicle": this.str.ScheduledVehicle = (System.String)value; break;							
						case "ScheduledTrailer": this.str.ScheduledTrailer = (System.String)value; break;							
						case "JobSetAttributes": this.str.JobSetAttributes = (System.String)value; break;							
						// A name found in the metadata but not listed here is ignored.
						default: break;
					}
				}
				else
				{
					// Non-string values are accepted only for JobSetDate as a DateTime and
					// JobSetDuration as an Int32. Any other type or column, such as an int for
					// OperatingSiteID, is dropped without error.
					switch (name)
					{
						case "JobSetDate":
						
							if (value == null || value is System.DateTime)
								this.JobSetDate = (System.DateTime?)value;
							break;
						
						case "JobSetDuration":
						
							if (value == null || value is System.Int32)
								this.JobSetDuration = (System.Int32?)value;
							break;
						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// The name is not a mapped property but is a column in the row's table, so the
				// value is written straight into the row.
				this.Row[name] = value;
			}
			else
			{
				// Unknown names throw rather than being ignored.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion


			
		/// <summary>
		/// Maps to M_JobSetData.InternalJobSetID
		/// </summary>
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.OperatingSiteID
		/// </summary>
		virtual public System.String OperatingSiteID
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.OperatingSiteID);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.OperatingSiteID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.CustomerJobSetID
		/// </summary>
		virtual public System.String CustomerJobSetID
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.CustomerJobSetID);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.CustomerJobSetID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.JobSetDate
		/// </summary>
		virtual public System.DateTime? JobSetDate
		{
			get
			{
				return base.GetSystemDateTime(MJobSetDataMetadata.ColumnNames.JobSetDate);
			}
			
			set
			{
				base.SetSystemDateTime(MJobSetDataMetadata.ColumnNames.JobSetDate, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.JobSetDuration
		/// </summary>
		virtual public System.Int32? JobSetDuration
		{
			get
			{
				return base.GetSystemInt32(MJobSetDataMetadata.ColumnNames.JobSetDuration);
			}
			
			set
			{
				base.SetSystemInt32(MJobSetDataMetadata.ColumnNames.JobSetDuration, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.DisplayedJobSetID
		/// </summary>
		virtual public System.String DisplayedJobSetID
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.DisplayedJobSetID);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.DisplayedJobSetID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.ScheduledUser
		/// </summary>
		virtual public System.String ScheduledUser
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.ScheduledUser);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.ScheduledUser, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.ScheduledVehicle
		/// </summary>
		virtual public System.String ScheduledVehicle
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.ScheduledVehicle);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.ScheduledVehicle, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.ScheduledTrailer
		/// </summary>
		virtual public System.String ScheduledTrailer
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.ScheduledTrailer);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.ScheduledTrailer, value);
			}
		}
		
		/// <summary>
		/// Maps to M_JobSetData.JobSetAttributes
		/// </summary>
		virtual public System.String JobSetAttributes
		{
			get
			{
				return base.GetSystemString(MJobSetDataMetadata.ColumnNames.JobSetAttributes);
			}
			
			set
			{
				base.SetSystemString(MJobSetDataMetadata.ColumnNames.JobSetAttributes, value);
			}
		}
		
		/// <summary>
		/// Gets a esStrings object that has the same properties as this object, but the 
		/// proeprties return Strings rather than their native type. Useful for databinding
		/// and importing from text.
		/// </summary>
		public esStrings str
		{
			get
			{
				// Built once per entity and reused. It holds no values of its own, only a
				// reference back to this entity, so it always reflects the current column values.
				if(esstrings == null)
				{
					esstrings = new esStrings(this);
				}
				
				return esstrings;
			}
		}

		/// <summary>
		/// Intializes this esMJobSetDataQuery object.
		/// </summary>
		/// <param name="query">A esMJobSetDataQuery object to use in this entity.</param>
		protected void InitQuery(esMJobSetDataQuery query)
		{
			// Pointing the callback at OnQueryLoaded means loading this query fills this entity
			// rather than only returning a table.
			query.OnLoadDelegate = this.OnQueryLoaded;
			// The query uses this entity's connection settings, including the access type that
			// LoadByPrimaryKey checks.
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool dataFound = this.PopulateEntity(table);

			// The check runs after populating: a key lookup that matches two rows loads them and
			// then throws, so the entity does not stand for one row out of several.
			if (this.RowCount > 1)
			{
				throw new Exception("esMJobSetData can only hold one record of data");
			}
			
			return dataFound;
		}
		#region String Properties

		/// <summary>
		/// Text view for binding and imports. Each getter returns String.Empty for null, and each
		/// setter stores null for null or empty text, so a null column round-trips as "" and back
		/// to null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esMJobSetData entity)
			{
				this.entity = entity;
			}
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = Convert.ToString(value);
				}				
			}
			
			public System.String OperatingSiteID
			{
				get
				{
					System.String data = entity.OperatingSiteID;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.OperatingSiteID = null;
					else
						entity.OperatingSiteID = Convert.ToString(value);
				}				
			}
			
			public System.String CustomerJobSetID
			{
				get
				{
					System.String data = entity.CustomerJobSetID;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.CustomerJobSetID = null;
					else
						entity.CustomerJobSetID = Convert.ToString(value);
				}				
			}
			
			public System.String JobSetDate
			{
				get
				{
					System.DateTime? data = entity.JobSetDate;
					if (data == null) return String.Empty;
					// Convert.ToString formats the date with the current culture, so the text
					// depends on the device's culture settings.
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.JobSetDate = null;
					else
						entity.JobSetDate = Convert.ToDateTime(value);
				}				
			}
			
			public System.String JobSetDuration
			{
				get
				{
					System.Int32? data = entity.JobSetDuration;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.JobSetDuration = null;
					else
						entity.JobSetDuration = Convert.ToInt32(value);
				}				
			}
			
			public System.String DisplayedJobSetID
			{
				get
				{
					System.String data = entity.DisplayedJobSetID;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.DisplayedJobSetID = null;
					else
						entity.DisplayedJobSetID = Convert.ToString(value);
				}				
			}
			
			public System.String ScheduledUser
			{
				get
				{
					System.String data = entity.ScheduledUser;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.ScheduledUser = null;
					else
						entity.ScheduledUser = Convert.ToString(value);
				}				
			}
			
			public System.String ScheduledVehicle
			{
				get
				{
					System.String data = entity.ScheduledVehicle;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.ScheduledVehicle = null;
					else
						entity.ScheduledVehicle = Convert.ToString(value);
				}				
			}
			
			public System.String ScheduledTrailer
			{
				get
				{
					System.String data = entity.ScheduledTrailer;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.ScheduledTrailer = null;
					else
						entity.ScheduledTrailer = Convert.ToString(value);
				}				
			}
			
			public System.String JobSetAttributes
			{
				get
				{
					System.String data = entity.JobSetAttributes;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{				
					if(value == null || value.Length == 0) 
						entity.JobSetAttributes = null;
					else
						entity.JobSetAttributes = Convert.ToString(value);
				}				
			}
			
			/// <summary>
			/// Set once in the constructor; every property reads and writes the entity through this
			/// reference.
			/// </summary>
			private esMJobSetData entity;
		}
		#endregion
	}
}
