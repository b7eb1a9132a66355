/*
 * Maps the C_HHT table to an entity that holds one row, keyed by SerialNo. LoadByPrimaryKey picks
 * either a dynamic query or a stored procedure according to the SQL access type. The dynamic path
 * needs a subclass to supply the query through GetDynamicQuery, and InitQuery makes OnQueryLoaded
 * populate the entity and reject more than one row. Typed properties read and write columns by
 * name, while the nested esStrings class gives a string view of each one, turning null into an
 * empty string on read and an empty string into null on write. SetProperty and SetProperties route
 * name and value pairs through that string view.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{	
	/// <summary>
	/// Encapsulates the 'C_HHT' table
	/// </summary>

	public abstract class esCHht : EntityBase
	{
		/// <summary>
		/// The string view is left out of serialization and rebuilt on demand by str.
		/// </summary>
		[NonSerialized]
		private esCHht.esStrings esstrings;

		/// <summary>
		/// This base returns null, so LoadByPrimaryKeyDynamic only works when a subclass overrides
		/// it with a query set up through InitQuery.
		/// </summary>
		protected virtual esCHhtQuery GetDynamicQuery()
		{
			return null;
		}

		public esCHht()
		{ }
		
        /// <summary>
        /// Builds the entity on an existing DataRow instead of loading it by key.
        /// </summary>
        public esCHht(DataRow row) : base(row)
		{ }

		/// <summary>
		/// Uses the access type from the entity's connection; the overload below lets the caller
		/// choose instead.
		/// </summary>
		public virtual bool LoadByPrimaryKey(string serialNo)
		{
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(serialNo);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(serialNo);
			}
		}
		
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, string serialNo)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(serialNo);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(serialNo);
			}
		}

		private bool LoadByPrimaryKeyDynamic(string serialNo)
		{
			// Adds an equality filter on SerialNo to the query and returns the result of its Load.
			esCHhtQuery query = this.GetDynamicQuery();
			query.Where(query.SerialNo == serialNo);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(string serialNo)
		{
			// Calls the stored procedure named by es.spLoadByPrimaryKey with a single SerialNo
			// parameter.
			esParameters parms = new esParameters();
			parms.Add("SerialNo", serialNo);
			return this.Load(esQueryType.StoredProcedure, es.spLoadByPrimaryKey, parms);
		}

        /// <summary>
        /// Sets the properties.
        /// </summary>
        /// <param name="values">The values.</param>
		public override void SetProperties(IDictionary values)
		{
			// Keys are cast to string, and a name SetProperty cannot resolve throws and stops the
			// loop, leaving the values set before it in place.
			foreach(string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public override void SetProperty(string name, object value)
        {
            // Creates a row first, so setting a property on an empty entity starts a new record.
            if (this.Row == null) this.AddNew();

            // Names are property names: the switch below uses "Imei" although the column that
            // property writes is IMEI.
            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
            if (col != null)
            {
                // Null and string values go through the esStrings setters, so "" is stored as
                // null, and a string for LastUserChange is parsed with Convert.ToDateTime, which
                // throws on text it cannot read.
                if (value == null || value is System.String)
                {                    
			        switch (name)
			        {
				        case "SerialNo": this.str.SerialNo = (string) value; break; 
				        case "CustomerHHTID": this.str.CustomerHHTID = (string) value; break; 
				        case "HHTType": this.str.HHTType = (string) value; break; 
				        case "Imei": this.str.Imei = (string) value; break; 
				        case "PhoneNumber": this.str.PhoneNumber = (string) value; break; 
				        case "LoggedOnUserID": this.str.LoggedOnUserID = (string) value; break; 
				        case "LastUserChange": this.str.LastUserChange = (string) value; break; 
				        case "LastOperatingSite": this.str.LastOperatingSite = (string) value; break; 
				        case "AppVersion": this.str.AppVersion = (string) value; break; 
				        case "FirmwareVersion": this.str.FirmwareVersion = (string) value; break; 
				        case "PackageVersion": this.str.PackageVersion = (string) value; break; 
				        case "SystemImageVersion": this.str.SystemImageVersion = (string) value; break; 
				        case "MacAddress": this.str.MacAddress = (string) value; break; 
				        case "BluetoothDeviceAddress": this.str.BluetoothDeviceAddress = (string) value; break; 
				        case "DeviceAttributes": this.str.DeviceAttributes = (string) value; break; 
			        }
                }
                else
                {                    
			        // Only LastUserChange takes a non-string value, and only a DateTime; any other
			        // typed value, or a typed value for another column, leaves the row unchanged.
			        switch (name)
			        {
                        case "LastUserChange":

                            if (value == null || value is System.DateTime)
                            {                                
                                this.LastUserChange = (System.DateTime?)value;             
                            }
                            break;
			        }                    
                }
            }
            else if (this.Row.Table.Columns.Contains(name))
            {
                this.Row[name] = value;
            }
            else
            {
                // Any other name is an error rather than being ignored.
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }
		
        /// <summary>
		/// Maps to C_HHT.SerialNo
		/// </summary>
		virtual public string SerialNo
		{
			get
			{
				return base.GetSystemString("SerialNo");
			}
			
			set
			{
				base.SetSystemString("SerialNo", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.CustomerHHTID
		/// </summary>
		virtual public string CustomerHHTID
		{
			get
			{
				return base.GetSystemString("CustomerHHTID");
			}
			
			set
			{
				base.SetSystemString("CustomerHHTID", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.HHTType
		/// </summary>
		virtual public string HHTType
		{
			get
			{
				return base.GetSystemString("HHTType");
			}
			
			set
			{
				base.SetSystemString("HHTType", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.IMEI
		/// </summary>
		virtual public string Imei
		{
			get
			{
				// The column name is IMEI, while the property and its esStrings member are named
				// Imei.
				return base.GetSystemString("IMEI");
			}
			
			set
			{
				base.SetSystemString("IMEI", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.PhoneNumber
		/// </summary>
		virtual public string PhoneNumber
		{
			get
			{
				return base.GetSystemString("PhoneNumber");
			}
			
			set
			{
				base.SetSystemString("PhoneNumber", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.LoggedOnUserID
		/// </summary>
		virtual public string LoggedOnUserID
		{
			get
			{
				return base.GetSystemString("LoggedOnUserID");
			}
			
			set
			{
				base.SetSystemString("LoggedOnUserID", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.LastUserChange
		/// </summary>
		virtual public System.DateTime? LastUserChange
		{
			get
			{
				// The only non-string column, read as a nullable DateTime.
				return base.GetSystemDateTime("LastUserChange");
			}
			
			set
			{
				base.SetSystemDateTime("LastUserChange", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.LastOperatingSite
		/// </summary>
		virtual public string LastOperatingSite
		{
			get
			{
				return base.GetSystemString("LastOperatingSite");
			}
			
			set
			{
				base.SetSystemString("LastOperatingSite", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.AppVersion
		/// </summary>
		virtual public string AppVersion
		{
			get
			{
				return base.GetSystemString("AppVersion");
			}
			
			set
			{
				base.SetSystemString("AppVersion", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.FirmwareVersion
		/// </summary>
		virtual public string FirmwareVersion
		{
			get
			{
				return base.GetSystemString("FirmwareVersion");
			}
			
			set
			{
				base.SetSystemString("FirmwareVersion", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.PackageVersion
		/// </summary>
		virtual public string PackageVersion
		{
			get
			{
				return base.GetSystemString("PackageVersion");
			}
			
			set
			{
				base.SetSystemString("PackageVersion", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.SystemImageVersion
		/// </summary>
		virtual public string SystemImageVersion
		{
			get
			{
				return base.GetSystemString("SystemImageVersion");
			}
			
			set
			{
				base.SetSystemString("SystemImageVersion", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.MacAddress
		/// </summary>
		virtual public string MacAddress
		{
			get
			{
				return base.GetSystemString("MacAddress");
			}
			
			set
			{
				base.SetSystemString("MacAddress", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.BluetoothDeviceAddress
		/// </summary>
		virtual public string BluetoothDeviceAddress
		{
			get
			{
				return base.GetSystemString("BluetoothDeviceAddress");
			}
			
			set
			{
				base.SetSystemString("BluetoothDeviceAddress", value);
			}
		}
		
		/// <summary>
		/// Maps to C_HHT.DeviceAttributes
		/// </summary>
		virtual public string DeviceAttributes
		{
			get
			{
				return base.GetSystemString("DeviceAttributes");
			}
			
			set
			{
				base.SetSystemString("DeviceAttributes", value);
			}
		}

		/// <summary>
		/// Quick access to the string version of some data members
		/// by using const to sustain strong typeness we sacrifice some flexibilty
		/// as you must use a different property to set the System.String value
		/// </summary>
		public esCHht.esStrings str
		{
			// Created on first access and kept, so every call returns the same view bound to this
			// entity.
			get
			{
				if (esstrings == null)
				{
					esstrings = new esCHht.esStrings(this);
				}
				return esstrings;
			}
		}
				
		/// <summary>
		/// When you set an esDynamicQuery OnLoadedDelegate it will be called when any
		/// esDynamicQuery object LoadXXX() or Query.Load() type method is called.  Use this
		/// call back method to default a parameter or filter a returned object.
		/// </summary>
		/// <param name="query">The query object.</param>
		protected void InitQuery(esCHhtQuery query)
		{
			// Routes query results into OnQueryLoaded and gives the query the entity's connection,
			// so a query built elsewhere still loads into this object.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// Populates first, then checks the count; a query returning two rows throws after
			// PopulateEntity has already run.
			bool performRowPopulation = base.PopulateEntity(table);

			if (this.RowCount > 1)
			{
				throw new Exception("esCHht can only hold one record of data");
			}

			return performRowPopulation;
		}

		/// <summary>
		/// Holds a reference to the entity rather than a copy, so reads and writes go straight to
		/// the entity's columns.
		/// </summary>
		public sealed class esStrings
		{		
			#region Private Methods
			private esCHht entity;			
			public esStrings(esCHht entity)
			{
				this.entity = entity;
			}
			#endregion
		
			
			#region string Properties
			
			public System.String SerialNo
			{
				get
				{
					System.String data = entity.SerialNo;
					// Null reads back as an empty string, so through this view a null column looks
					// the same as an empty one.
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					// Null and "" both store null, so an empty string never reaches the column
					// through this view.
					if (value == null || value.Length == 0) 
						entity.SerialNo = null;
					else
						entity.SerialNo = Convert.ToString(value);
				}
			}
			
			public System.String CustomerHHTID
			{
				get
				{
					System.String data = entity.CustomerHHTID;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.CustomerHHTID = null;
					else
						entity.CustomerHHTID = Convert.ToString(value);
				}
			}
			
			public System.String HHTType
			{
				get
				{
					System.String data = entity.HHTType;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.HHTType = null;
					else
						entity.HHTType = Convert.ToString(value);
				}
			}
			
			public System.String Imei
			{
				get
				{
					System.String data = entity.Imei;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.Imei = null;
					else
						entity.Imei = Convert.ToString(value);
				}
			}
			
			public System.String PhoneNumber
			{
				get
				{
					System.String data = entity.PhoneNumber;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.PhoneNumber = null;
					else
						entity.PhoneNumber = Convert.ToString(value);
				}
			}
			
			public System.String LoggedOnUserID
			{
				get
				{
					System.String data = entity.LoggedOnUserID;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.LoggedOnUserID = null;
					else
						entity.LoggedOnUserID = Convert.ToString(value);
				}
			}
			
			public System.String LastUserChange
			{
				get
				{
					System.DateTime? data = entity.LastUserChange;
					// Formats the date with Convert.ToString, which uses the current culture; a
					// null date gives an empty string.
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
			
				set
				{
					// Parses with Convert.ToDateTime in the current culture; null or empty text
					// clears the column, and unparseable text throws FormatException.
					if (value == null || value.Length == 0) 
						entity.LastUserChange = null;
					else
						entity.LastUserChange = Convert.ToDateTime(value);
				}
			}
			
			public System.String LastOperatingSite
			{
				get
				{
					System.String data = entity.LastOperatingSite;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.LastOperatingSite = null;
					else
						entity.LastOperatingSite = Convert.ToString(value);
				}
			}
			
			public System.String AppVersion
			{
				get
				{
					System.String data = entity.AppVersion;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.AppVersion = null;
					else
						entity.AppVersion = Convert.ToString(value);
				}
			}
			
			public System.String FirmwareVersion
			{
				get
				{
					System.String data = entity.FirmwareVersion;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.FirmwareVersion = null;
					else
						entity.FirmwareVersion = Convert.ToString(value);
				}
			}
			
			public System.String PackageVersion
			{
				get
				{
					System.String data = entity.PackageVersion;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.PackageVersion = null;
					else
						entity.PackageVersion = Convert.ToString(value);
				}
			}
			
			public System.String SystemImageVersion
			{
				get
				{
					System.String data = entity.SystemImageVersion;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.SystemImageVersion = null;
					else
						entity.SystemImageVersion = Convert.ToString(value);
				}
			}
			
			public System.String MacAddress
			{
				get
				{
					System.String data = entity.MacAddress;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.MacAddress = null;
					else
						entity.MacAddress = Convert.ToString(value);
				}
			}
			
			public System.String BluetoothDeviceAddress
			{
				get
				{
					System.String data = entity.BluetoothDeviceAddress;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.BluetoothDeviceAddress = null;
					else
						entity.BluetoothDeviceAddress = Convert.ToString(value);
				}
			}
			
			public System.String DeviceAttributes
			{
				get
				{
					System.String data = entity.DeviceAttributes;
					return (data == null) ? String.Empty : data;
				}
			
				set
				{
					if (value == null || value.Length == 0) 
						entity.DeviceAttributes = null;
					else
						entity.DeviceAttributes = Convert.ToString(value);
				}
			}
			
			#endregion
		
		}
	}
}
