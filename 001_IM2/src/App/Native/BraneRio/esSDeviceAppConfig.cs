/*
 * An abstract base for one device app configuration row keyed by an integer AutoID. Its typed
 * properties map columns through EntityBase by the SDeviceAppConfigMetadata.ColumnNames constants,
 * and the nested esStrings class offers text access that converts to and from the int columns.
 * LoadByPrimaryKey chooses between a dynamic query from GetDynamicQuery and the
 * es.spLoadByPrimaryKey stored procedure. A query bound by InitQuery hands its table to
 * OnQueryLoaded, which fills this entity and rejects more than one row. SetProperty dispatches by
 * property name and value type across string, int and byte array columns.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esSDeviceAppConfig : EntityBase
	{
        /// <summary>
        /// Built lazily by str and left out of serialization.
        /// </summary>
        [NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Returns null, so LoadByPrimaryKeyDynamic depends on a subclass such as SDeviceAppConfig
		/// overriding it.
		/// </summary>
		protected virtual esSDeviceAppConfigQuery GetDynamicQuery()
		{
			return null;
		}

		#region"Standard"	
		public esSDeviceAppConfig()
		{

		}		
		public esSDeviceAppConfig(DataRow row)
			: base(row)
		{

		}
		#endregion
		
		#region LoadByPrimaryKey Methods

		/// <summary>
		/// Uses the connection's SqlAccessType. DynamicSQL goes through the query object, and every
		/// other access type goes through the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Int32 autoID)
		{
			if (base.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return this.LoadByPrimaryKeyDynamic(autoID);
			}
			else
			{
				return this.LoadByPrimaryKeyStoredProcedure(autoID);
			}
		}

		/// <summary>
		/// Lets the caller pick the access type, bypassing the connection setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Int32 autoID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(autoID);
			else
				return this.LoadByPrimaryKeyStoredProcedure(autoID);
		}

		private bool LoadByPrimaryKeyDynamic(System.Int32 autoID)
		{
			esSDeviceAppConfigQuery query = this.GetDynamicQuery();
			// Filters the cached query on AutoID. Load passes the resulting table to
			// OnQueryLoaded, which fills this entity.
			query.Where(query.AutoID == autoID);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.Int32 autoID)
		{
			esParameters parms = new esParameters();
			// The parameter name must match the stored procedure's own parameter.
			parms.Add("AutoID", autoID);
			return base.Load(esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}

		#endregion
        
        /// <summary>
        /// Casts each key to string, so a non-string key throws InvalidCastException partway
        /// through, after earlier keys have already been applied.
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
			// Adds a new row when none exists, so properties can be set on a fresh entity.
			if (this.Row == null) this.AddNew();
			
			// A name found in the metadata is dispatched by value type below. A name found only
			// among the DataTable's columns is written raw, and any other name throws.
			EntitySpaces.Interfaces.esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and strings take the esStrings route, which also covers the int columns.
				// "42" for AutoID becomes 42 through Convert.ToInt32, "" becomes null, and
				// non-numeric text throws FormatException.
				if (value == null || value is string)
				{
					switch (name)
					{
						// Image has no case in this switch, so a string or null for Image changes
						// nothing.
						case "AutoID": this.str.AutoID = (string)value; break;						
						case "ConfigGroup": this.str.ConfigGroup = (string)value; break;						
						case "ConfigKey": this.str.ConfigKey = (string)value; break;						
						case "ConfigSubKey": this.str.ConfigSubKey = (string)value; break;						
						case "ConfigElement": this.str.ConfigElement = (string)value; break;						
						case "MinAppVer": this.str.MinAppVer = (string)value; break;						
						case "DeviceType": this.str.DeviceType = (string)value; break;						
						case "UserSiteID": this.str.UserSiteID = (string)value; break;						
						case "UserID": this.str.UserID = (string)value; break;						
						case "CustomerDeviceID": this.str.CustomerDeviceID = (string)value; break;						
						case "DeviceESN": this.str.DeviceESN = (string)value; break;						
						case "Value": this.str.Value = (string)value; break;						
						case "ImageFormat": this.str.ImageFormat = (string)value; break;						
					}
				}
				else if (value is int || value == null)
				{
					// Only boxed int values reach this switch, since null is taken by the first
					// branch. SetProperty("ConfigElement", 5) sets ConfigElement to 5, while an
					// int for a text column matches no case.
					switch (name)
					{
						case "AutoID": this.AutoID = (System.Int32?)value; break;							
						case "ConfigElement": this.ConfigElement = (System.Int32?)value; break;							
					}
				}
				else
				{
					// Every remaining value type lands here, and only a byte array for Image is
					// applied. A long for AutoID or a DateTime for any column leaves the row
					// unchanged.
					switch (name)
					{
						case "Image": 
							
								if (value == null || value is System.Byte[])
									this.Image = (System.Byte[])value;
								break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// The DataRow indexer checks the value against the column's DataType and throws
				// ArgumentException when it cannot be stored.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}			
        }
        		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.AutoID
		/// </summary>
		virtual public System.Int32? AutoID
		{
			// Like each typed property here, this goes through an EntityBase helper keyed by the
			// SDeviceAppConfigMetadata.ColumnNames constant for the column. Int columns use Int32?
			// so they can hold null.
			get
			{
				return base.GetSystemInt32(SDeviceAppConfigMetadata.ColumnNames.AutoID);
			}
			
			set
			{
				base.SetSystemInt32(SDeviceAppConfigMetadata.ColumnNames.AutoID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.ConfigGroup
		/// </summary>
		virtual public System.String ConfigGroup
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.ConfigGroup);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.ConfigGroup, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.ConfigKey
		/// </summary>
		virtual public System.String ConfigKey
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.ConfigKey);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.ConfigKey, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.ConfigSubKey
		/// </summary>
		virtual public System.String ConfigSubKey
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.ConfigSubKey);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.ConfigSubKey, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.ConfigElement
		/// </summary>
		virtual public System.Int32? ConfigElement
		{
			get
			{
				// An integer column, so esStrings converts its text and SetProperty accepts a
				// boxed int for it.
				return base.GetSystemInt32(SDeviceAppConfigMetadata.ColumnNames.ConfigElement);
			}
			
			set
			{
				base.SetSystemInt32(SDeviceAppConfigMetadata.ColumnNames.ConfigElement, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.MinAppVer
		/// </summary>
		virtual public System.String MinAppVer
		{
			get
			{
				// Raw text that SDeviceAppConfig.MinVersion parses into a Version. Changing it
				// after MinVersion has been read does not refresh that cached value.
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.MinAppVer);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.MinAppVer, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.DeviceType
		/// </summary>
		virtual public System.String DeviceType
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.DeviceType);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.DeviceType, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.UserSiteID
		/// </summary>
		virtual public System.String UserSiteID
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.UserSiteID);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.UserSiteID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.UserID
		/// </summary>
		virtual public System.String UserID
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.UserID);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.UserID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.CustomerDeviceID
		/// </summary>
		virtual public System.String CustomerDeviceID
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.CustomerDeviceID);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.CustomerDeviceID, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.DeviceESN
		/// </summary>
		virtual public System.String DeviceESN
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.DeviceESN);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.DeviceESN, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.Value
		/// </summary>
		virtual public System.String Value
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.Value);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.Value, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.Image
		/// </summary>
		virtual public System.Byte[] Image
		{
			// A byte array column with no esStrings counterpart, so it can only be set as a
			// Byte[], either through SetProperty or through this property.
			get
			{
				return base.GetSystemByteArray(SDeviceAppConfigMetadata.ColumnNames.Image);
			}
			
			set
			{
				base.SetSystemByteArray(SDeviceAppConfigMetadata.ColumnNames.Image, value);
			}
		}
		
		///<summary>
		///Maps to EvviNia.dbo.S_DeviceAppConfig.ImageFormat
		/// </summary>
		virtual public System.String ImageFormat
		{
			get
			{
				return base.GetSystemString(SDeviceAppConfigMetadata.ColumnNames.ImageFormat);
			}
			
			set
			{
				base.SetSystemString(SDeviceAppConfigMetadata.ColumnNames.ImageFormat, value);
			}
		}
		
		/// <summary>
		/// One wrapper per entity, created on first use.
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
		
		protected void InitQuery(esSDeviceAppConfigQuery query)
		{
			// Without this delegate the query's results would not reach this entity. The query
			// also shares this entity's connection.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// Rows are copied into the entity before the count check, so a multi-row result is
			// already loaded when the exception is raised.
			bool retVal = this.PopulateEntity(table);
			
			if(this.RowCount > 1)
			{
				throw new Exception("esSDeviceAppConfig can only hold one record of data");
			}
			
			return retVal;
		}		
		
		/// <summary>
		/// A text view over the typed properties. Reads turn null into an empty string, and writes
		/// turn null or empty text into null, converting for the int columns.
		/// </summary>
		public sealed class esStrings
		{				
			public esStrings(esSDeviceAppConfig entity)
			{
				this.entity = entity;
			}
			
			public System.String AutoID
			{
				get
				{
					System.Int32? data = entity.AutoID;
					// Convert.ToString on the boxed int gives its digits, e.g. 42 becomes "42".
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Empty text clears AutoID to null. Other text goes through Convert.ToInt32,
					// so "007" gives 7, "4.2" throws FormatException, and text beyond the Int32
					// range throws OverflowException.
					if(value == null || value.Length == 0) 
						entity.AutoID = null;
					else 
						entity.AutoID = System.Convert.ToInt32(value);
				}
			}
			
			public System.String ConfigGroup
			{
				get
				{
					System.String data = entity.ConfigGroup;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ConfigGroup = null;
					else 
						entity.ConfigGroup = System.Convert.ToString(value);
				}
			}
			
			public System.String ConfigKey
			{
				get
				{
					System.String data = entity.ConfigKey;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ConfigKey = null;
					else 
						entity.ConfigKey = System.Convert.ToString(value);
				}
			}
			
			public System.String ConfigSubKey
			{
				get
				{
					System.String data = entity.ConfigSubKey;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ConfigSubKey = null;
					else 
						entity.ConfigSubKey = System.Convert.ToString(value);
				}
			}
			
			public System.String ConfigElement
			{
				get
				{
					System.Int32? data = entity.ConfigElement;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Same int handling as AutoID: "" stores null, "3" stores 3, and non-numeric
					// text throws FormatException.
					if(value == null || value.Length == 0) 
						entity.ConfigElement = null;
					else 
						entity.ConfigElement = System.Convert.ToInt32(value);
				}
			}
			
			public System.String MinAppVer
			{
				get
				{
					System.String data = entity.MinAppVer;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Text is stored as given, with no check that it parses as a version;
					// MinVersion deals with parse failures when it is read.
					if(value == null || value.Length == 0) 
						entity.MinAppVer = null;
					else 
						entity.MinAppVer = System.Convert.ToString(value);
				}
			}
			
			public System.String DeviceType
			{
				get
				{
					System.String data = entity.DeviceType;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.DeviceType = null;
					else 
						entity.DeviceType = System.Convert.ToString(value);
				}
			}
			
			public System.String UserSiteID
			{
				get
				{
					System.String data = entity.UserSiteID;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.UserSiteID = null;
					else 
						entity.UserSiteID = System.Convert.ToString(value);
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
			
			public System.String CustomerDeviceID
			{
				get
				{
					System.String data = entity.CustomerDeviceID;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.CustomerDeviceID = null;
					else 
						entity.CustomerDeviceID = System.Convert.ToString(value);
				}
			}
			
			public System.String DeviceESN
			{
				get
				{
					System.String data = entity.DeviceESN;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.DeviceESN = null;
					else 
						entity.DeviceESN = System.Convert.ToString(value);
				}
			}
			
			public System.String Value
			{
				get
				{
					System.String data = entity.Value;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Value = null;
					else 
						entity.Value = System.Convert.ToString(value);
				}
			}
			
			public System.String ImageFormat
			{
				get
				{
					System.String data = entity.ImageFormat;
					return data == null ? string.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Empty text is stored as null, matching every other text column in this view.
					if(value == null || value.Length == 0) 
						entity.ImageFormat = null;
					else 
						entity.ImageFormat = System.Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// Set only by the constructor; all reads and writes go through this entity's typed
			/// properties.
			/// </summary>
			private esSDeviceAppConfig entity;
		}
	}
}
