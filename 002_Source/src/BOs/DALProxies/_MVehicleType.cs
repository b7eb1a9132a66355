/*
 * Defines the base entity for one M_VehicleType record, loaded by primary key through either a
 * dynamic query or a stored procedure, chosen by the connection's SQL access type or by the
 * caller. Each typed property reads and writes its column through GetSystemString/SetSystemString
 * using the names in MVehicleTypeMetadata.ColumnNames. The nested esStrings view, reached through
 * str, converts null to an empty string on read and an empty string back to null on write.
 * SetProperty uses that view for names found in the metadata. OnQueryLoaded makes sure a query
 * fills the entity with at most one row.
 */
using System;
using System.Collections;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esMVehicleType : EntityBase
	{
		/// <summary>
		/// Returns null here, so a subclass must override it for LoadByPrimaryKeyDynamic to work;
		/// without an override, that method fails when it calls Where on null.
		/// </summary>
		virtual protected esMVehicleTypeQuery GetDynamicQuery()
		{
			return null;
		}

		public esMVehicleType()
		{

		}

		public esMVehicleType(DataRow row)
			: base(row)
		{

		}

		/// <summary>
		/// Picks the load path from the connection's configured access type; the overload below
		/// lets the caller force one path.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String vehicleTypeID)
		{
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(vehicleTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(vehicleTypeID);
		}

		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String vehicleTypeID)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(vehicleTypeID);
			else
				return LoadByPrimaryKeyStoredProcedure(vehicleTypeID);
		}

		private bool LoadByPrimaryKeyDynamic(System.String vehicleTypeID)
		{
			// The query returned by the override is expected to be hooked to this entity, so that
			// Load fills this entity through OnQueryLoaded.
			esMVehicleTypeQuery query = this.GetDynamicQuery();
			// Filters on the single primary-key column; because the key is unique, at most one row
			// should match.
			query.Where(query.VehicleTypeID == vehicleTypeID);
			return query.Load();
		}
		private bool LoadByPrimaryKeyStoredProcedure(System.String vehicleTypeID)
		{
			// The parameter name must match the one the stored procedure named in
			// es.spLoadByPrimaryKey declares.
			esParameters parms = new esParameters();
			parms.Add("VehicleTypeID",vehicleTypeID);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		/// <summary>
		/// Sets the values of a bunch of properties from a Hashtable. For example:
		/// <para>entity.SetProperties(( new Hashtable() { { "CategoryID", 15 }, { "CategoryName", "Beverages" } } );</para>
		/// This would set <b>Category.CategoryID</b> and <b>Category.CategoryName</b>.
		/// </summary>
		/// <param name="values">List of esProperty with property names from Meta</param>
		public override void SetProperties(IDictionary values)
		{
			// Each key goes through SetProperty, so an unknown name throws partway through and
			// leaves the earlier keys already set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Sets the value for a property.
		/// </summary>
		/// <param name="name">The name of the property to set.</param>
		/// <param name="value">The value to set.</param>
		public override void SetProperty(string name, object value)
		{
			// Creates a row on first use, so the row lookups below never see a null Row.
			if (this.Row == null) this.AddNew();

			// Looks up the name as a property name in the metadata, not as a raw column name.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Only null or string values are routed through the str view; for a metadata
				// column, any other value type matches neither branch and the entity is left
				// unchanged.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						// Going through str turns an empty string into null, e.g.
						// SetProperty("HasFridge", "") ends with HasFridge == null.
						case "VehicleTypeID": this.str.VehicleTypeID = (string)value; break;
						case "VehicleClassID": this.str.VehicleClassID = (string)value; break;
						case "FuelTypes": this.str.FuelTypes = (string)value; break;
						case "RequiresVehicleChecks": this.str.RequiresVehicleChecks = (string)value; break;
						case "HasFridge": this.str.HasFridge = (string)value; break;
						case "OdometerUnit": this.str.OdometerUnit = (string)value; break;
						case "Behaviour": this.str.Behaviour = (string)value; break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// Names that are not in the metadata but are extra columns of the underlying table
				// (for example, from a query that selects additional columns) are written straight
				// into the row.
				this.Row[name] = value;
			}
			else
			{
				// Reached when the name is neither a metadata property nor a column of the current
				// table.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Maps to M_VehicleType.VehicleTypeID
		/// </summary>
		virtual public System.String VehicleTypeID
		{
			get
			{
				// Reads through the shared ColumnNames constant, so renaming a column requires
				// changing only the metadata class.
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.VehicleTypeID);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.VehicleTypeID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_VehicleType.VehicleClassID
		/// </summary>
		virtual public System.String VehicleClassID
		{
			get
			{
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.VehicleClassID);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.VehicleClassID, value);
			}
		}
		
		/// <summary>
		/// Maps to M_VehicleType.FuelTypes
		/// </summary>
		virtual public System.String FuelTypes
		{
			get
			{
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.FuelTypes);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.FuelTypes, value);
			}
		}
		
		/// <summary>
		/// Maps to M_VehicleType.RequiresVehicleChecks
		/// </summary>
		virtual public System.String RequiresVehicleChecks
		{
			get
			{
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.RequiresVehicleChecks);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.RequiresVehicleChecks, value);
			}
		}
		
		/// <summary>
		/// Maps to M_VehicleType.HasFridge
		/// </summary>
		virtual public System.String HasFridge
		{
			get
			{
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.HasFridge);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.HasFridge, value);
			}
		}
		
		/// <summary>
		/// Maps to M_VehicleType.OdometerUnit
		/// </summary>
		virtual public System.String OdometerUnit
		{
			get
			{
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.OdometerUnit);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.OdometerUnit, value);
			}
		}
		
		/// <summary>
		/// Maps to M_VehicleType.Behaviour
		/// </summary>
		virtual public System.String Behaviour
		{
			get
			{
				return this.GetSystemString(MVehicleTypeMetadata.ColumnNames.Behaviour);
			}
			
			set
			{
				this.SetSystemString(MVehicleTypeMetadata.ColumnNames.Behaviour, value);
			}
		}

		/// <summary>
		/// Kept out of serialization; the str getter rebuilds it on first access after
		/// deserialization because the field is then null.
		/// </summary>
		[NonSerialized]
		private esMVehicleType.esStrings esstrings;

		/// <summary>
		/// Creates the string view lazily, once per entity, and reuses it afterwards.
		/// </summary>
		public esMVehicleType.esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings = new esMVehicleType.esStrings(this);
				}

				return esstrings;
			}
		}
		
		/// <summary>
		/// Used internally by the entity.
		/// </summary>
		protected void InitQuery(esMVehicleTypeQuery query)
		{
			// Sends the loaded table back to this entity and runs the query on the entity's own
			// connection.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}

		#region OnQueryLoaded Method
		[System.Diagnostics.DebuggerNonUserCode()]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The entity is populated before the row check, so a multi-row result still throws
			// after filling the entity.
			bool retVal = this.PopulateEntity(table);
			if (this.RowCount > 1)
			{
				throw new Exception("esMVehicleType can only hold one record of data");
			}

			return retVal;
		}
		#endregion		

		#region String Properties

		/// <summary>
		/// Gives a string-only view of every column, for binding and for SetProperty.
		/// </summary>
		public sealed class esStrings 
		{
			public esStrings(esMVehicleType entity)
			{
				this.entity = entity;
			}
			
			public System.String VehicleTypeID
			{
				get
				{
					System.String data = entity.VehicleTypeID;
					// A null column value is shown as String.Empty, so callers of str never get
					// null.
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					// Null and the empty string both store null in the column, so "" never reaches
					// the database through this view.
					if(value == null || value.Length == 0)
						entity.VehicleTypeID = null;
					else
						entity.VehicleTypeID = Convert.ToString(value);
				}
			}
			
			public System.String VehicleClassID
			{
				get
				{
					System.String data = entity.VehicleClassID;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.VehicleClassID = null;
					else
						entity.VehicleClassID = Convert.ToString(value);
				}
			}
			
			public System.String FuelTypes
			{
				get
				{
					System.String data = entity.FuelTypes;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.FuelTypes = null;
					else
						entity.FuelTypes = Convert.ToString(value);
				}
			}
			
			public System.String RequiresVehicleChecks
			{
				get
				{
					System.String data = entity.RequiresVehicleChecks;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.RequiresVehicleChecks = null;
					else
						entity.RequiresVehicleChecks = Convert.ToString(value);
				}
			}
			
			public System.String HasFridge
			{
				get
				{
					System.String data = entity.HasFridge;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.HasFridge = null;
					else
						entity.HasFridge = Convert.ToString(value);
				}
			}
			
			public System.String OdometerUnit
			{
				get
				{
					System.String data = entity.OdometerUnit;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.OdometerUnit = null;
					else
						entity.OdometerUnit = Convert.ToString(value);
				}
			}
			
			public System.String Behaviour
			{
				get
				{
					System.String data = entity.Behaviour;
					if (data == null) return String.Empty;
					return Convert.ToString(data);
				}
				set
				{
					if(value == null || value.Length == 0)
						entity.Behaviour = null;
					else
						entity.Behaviour = Convert.ToString(value);
				}
			}			

			private esMVehicleType entity;
		}
		#endregion
	}
}
