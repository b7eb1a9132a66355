/*
 * Maps one GPS fix record onto a single data row. Each column is exposed as a typed nullable
 * property, plus a parallel string view in esStrings. Loading by key goes either through a dynamic
 * query from a subclass or through a stored procedure, chosen by the connection's SQL access type
 * or by an explicit argument. Query results come back through OnQueryLoaded, which InitQuery wires
 * into the query, so any query a subclass hands out must first pass through InitQuery. SetProperty
 * and SetProperties take loosely typed input: strings go through the esStrings parsers and other
 * values through the typed setters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using BraneRio;using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Abstract base holding the column mapping; a concrete subclass must override GetDynamicQuery
	/// for dynamic loading to work.
	/// </summary>
	public abstract class esCGps : EntityBase
	{
		public esCGps()
		{
		}

        /// <summary>
        /// Binds the entity to an existing DataRow handed to the base instead of starting empty.
        /// </summary>
        public esCGps(System.Data.DataRow row)
			: base(row)
		{
		}

		#region Dynamic Query Related

		/// <summary>
		/// Returns null here, and LoadByPrimaryKeyDynamic calls Where on the result directly.
		/// Dynamic loading therefore needs an override that returns a query already passed through
		/// InitQuery.
		/// </summary>
		protected virtual esCGpsQuery GetDynamicQuery()
		{
			return null;
		}

		#endregion

		#region LoadByPrimaryKey

		/// <summary>
		/// Picks the load path from the entity's connection setting: DynamicSQL builds a WHERE on
		/// Id, and any other access type calls the stored procedure. The return value is whatever
		/// the chosen load returns.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
            {
                return LoadByPrimaryKeyDynamic(id);
            }
			else
			{
				return LoadByPrimaryKeyStoredProcedure(id);
			}
		}

		/// <summary>
		/// Same dispatch, but the caller's access type replaces the connection setting for this one
		/// call only.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
            {
                return LoadByPrimaryKeyDynamic(id);
            }
			else
			{
				return LoadByPrimaryKeyStoredProcedure(id);
			}
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCGpsQuery query = this.GetDynamicQuery();
            query.Where(query.Id == id);
			// Load on this query reaches OnQueryLoaded through the delegate set in InitQuery,
			// which is what fills this entity.
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter is named ID, matching the column name rather than the property name,
			// and the GUID is passed unconverted.
			parms.Add("ID", id);
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion

		#region SetProperties

		/// <summary>
		/// Applies each pair in the dictionary's key order. A key that is not a string fails the
		/// cast in the foreach, and an unknown name throws from SetProperty; either way, pairs
		/// applied earlier stay set.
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
			// Creates a row first, so setting a property on an empty entity has somewhere to
			// write.
			if(this.Row == null) this.AddNew();

			// Only names known to the metadata use the typed routing below; other names fall
			// through to raw column access.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and string values go through the str setters. Those turn null or empty into
				// null and otherwise parse, e.g. "12.5" for Latitude becomes 12.5m. A malformed
				// string throws from Convert or from the Guid constructor.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;							
						case "SerialNo": this.str.SerialNo = (string)value; break;							
						case "DeviceTime": this.str.DeviceTime = (string)value; break;							
						case "Latitude": this.str.Latitude = (string)value; break;							
						case "Longitude": this.str.Longitude = (string)value; break;							
						case "Speed": this.str.Speed = (string)value; break;							
						case "GPSTime": this.str.GPSTime = (string)value; break;							
						case "Heading": this.str.Heading = (string)value; break;							
						case "AboveSeaLevel": this.str.AboveSeaLevel = (string)value; break;							
						case "Pdop": this.str.Pdop = (string)value; break;							
						case "Vdop": this.str.Vdop = (string)value; break;							
						case "Hdop": this.str.Hdop = (string)value; break;							
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;							
						case "UserID": this.str.UserID = (string)value; break;							
						case "VehicleID": this.str.VehicleID = (string)value; break;							
						case "FixType": this.str.FixType = (string)value; break;							
						case "FixQuality": this.str.FixQuality = (string)value; break;							
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;							
						case "GPSInstallType": this.str.GPSInstallType = (string)value; break;							
					}
				}
				else
				{
					// Non-string values are stored only when their runtime type matches the column
					// type exactly. For example, an int for Latitude or a float for Heading fails
					// the type test and nothing is written. String-typed columns such as SerialNo
					// have no case here, so a non-string value for them is ignored.
					switch (name)
					{
						case "Id":
						
							if (value == null || value is System.Guid)							
								this.Id = (System.Guid?)value;
							break;
							
						case "DeviceTime":
						
							if (value == null || value is System.DateTime)							
								this.DeviceTime = (System.DateTime?)value;
							break;
							
						case "Latitude":
						
							if (value == null || value is System.Decimal)							
								this.Latitude = (System.Decimal?)value;
							break;
							
						case "Longitude":
						
							if (value == null || value is System.Decimal)							
								this.Longitude = (System.Decimal?)value;
							break;
							
						case "Speed":
						
							if (value == null || value is System.Decimal)							
								this.Speed = (System.Decimal?)value;
							break;
							
						case "GPSTime":
						
							if (value == null || value is System.DateTime)							
								this.GPSTime = (System.DateTime?)value;
							break;
							
						case "Heading":
						
							if (value == null || value is System.Double)							
								this.Heading = (System.Double?)value;
							break;
							
						case "AboveSeaLevel":
						
							if (value == null || value is System.Double)							
								this.AboveSeaLevel = (System.Double?)value;
							break;
							
						case "Pdop":
						
							if (value == null || value is System.Double)							
								this.Pdop = (System.Double?)value;
							break;
							
						case "Vdop":
						
							if (value == null || value is System.Double)							
								this.Vdop = (System.Double?)value;
							break;
							
						case "Hdop":
						
							if (value == null || value is System.Double)							
								this.Hdop = (System.Double?)value;
							break;
						default:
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
                // Neither the metadata nor the row's table knows the name.
                throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}


		#endregion	

		#region Properties

		/// <summary>
		/// Backed by the column ID, whose name differs from the property name; SetProperty and the
		/// stored procedure parameter use those same two spellings.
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
		
		public virtual string SerialNo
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
		
		public virtual System.DateTime? DeviceTime
		{
			get
			{
				return base.GetSystemDateTime("DeviceTime");
			}		
			
			set
			{
                base.SetSystemDateTime("DeviceTime", value);
			}
		}
		
		public virtual System.Decimal? Latitude
		{
			get
			{
				return base.GetSystemDecimal("Latitude");
			}		
			
			set
			{
                base.SetSystemDecimal("Latitude", value);
			}
		}
		
		public virtual System.Decimal? Longitude
		{
			get
			{
				return base.GetSystemDecimal("Longitude");
			}		
			
			set
			{
                base.SetSystemDecimal("Longitude", value);
			}
		}
		
		public virtual System.Decimal? Speed
		{
			get
			{
				return base.GetSystemDecimal("Speed");
			}		
			
			set
			{
                base.SetSystemDecimal("Speed", value);
			}
		}
		
		public virtual System.DateTime? GPSTime
		{
			get
			{
				return base.GetSystemDateTime("GPSTime");
			}		
			
			set
			{
                base.SetSystemDateTime("GPSTime", value);
			}
		}
		
		public virtual System.Double? Heading
		{
			get
			{
				return base.GetSystemDouble("Heading");
			}		
			
			set
			{
                base.SetSystemDouble("Heading", value);
			}
		}
		
		public virtual System.Double? AboveSeaLevel
		{
			get
			{
				return base.GetSystemDouble("AboveSeaLevel");
			}		
			
			set
			{
                base.SetSystemDouble("AboveSeaLevel", value);
			}
		}
		
		/// <summary>
		/// Backed by the upper-case column PDOP; Vdop and Hdop likewise read VDOP and HDOP.
		/// </summary>
		public virtual System.Double? Pdop
		{
			get
			{
				return base.GetSystemDouble("PDOP");
			}		
			
			set
			{
                base.SetSystemDouble("PDOP", value);
			}
		}
		
		public virtual System.Double? Vdop
		{
			get
			{
				return base.GetSystemDouble("VDOP");
			}		
			
			set
			{
                base.SetSystemDouble("VDOP", value);
			}
		}
		
		public virtual System.Double? Hdop
		{
			get
			{
				return base.GetSystemDouble("HDOP");
			}		
			
			set
			{
                base.SetSystemDouble("HDOP", value);
			}
		}
		
		public virtual string OperatingSiteID
		{
			get
			{
				return base.GetSystemString("OperatingSiteID");
			}		
			
			set
			{
                base.SetSystemString("OperatingSiteID", value);
			}
		}
		
		public virtual string UserID
		{
			get
			{
				return base.GetSystemString("UserID");
			}		
			
			set
			{
                base.SetSystemString("UserID", value);
			}
		}
		
		public virtual string VehicleID
		{
			get
			{
				return base.GetSystemString("VehicleID");
			}		
			
			set
			{
                base.SetSystemString("VehicleID", value);
			}
		}
		
		public virtual string FixType
		{
			get
			{
				return base.GetSystemString("FixType");
			}		
			
			set
			{
                base.SetSystemString("FixType", value);
			}
		}
		
		public virtual string FixQuality
		{
			get
			{
				return base.GetSystemString("FixQuality");
			}		
			
			set
			{
                base.SetSystemString("FixQuality", value);
			}
		}
		
		public virtual string InternalJobSetID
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
		
		public virtual string GPSInstallType
		{
			get
			{
				return base.GetSystemString("GPSInstallType");
			}		
			
			set
			{
                base.SetSystemString("GPSInstallType", value);
			}
		}
		
		#endregion

		#region String Properties

		/// <summary>
		/// Built on first access and then reused. It holds a reference back to this entity, so it
		/// reads and writes the live row values rather than a copy.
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
		/// Excluded from serialization; after deserialization the field is null and str rebuilds it
		/// on the next access.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// String view over the entity. Getters render null as an empty string and otherwise format
		/// through Convert.ToString under the current culture. Setters treat null or empty as null
		/// and otherwise parse with the matching Convert method, which is also culture-sensitive:
		/// "12,5" parses as a decimal under a culture whose decimal separator is a comma, but not
		/// under one that uses a point.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCGps entity)
			{
				this.entity = entity;
			}
			
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
                    if (data == null) return String.Empty;
                    // A boxed Guid formats as 32 hex digits in hyphenated groups, the same form
                    // the setter's Guid constructor reads back.
                    return Convert.ToString(data);
				}

				set
				{
					// An empty string clears the key. Any other text must be in a GUID format the
					// Guid constructor accepts, or it throws FormatException.
					if(value == null || value.Length == 0) 
						this.entity.Id = null;
					else
                        this.entity.Id = new System.Guid(value);
				}
			}
			
			public System.String SerialNo
			{
				get
				{
					string data = entity.SerialNo;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.SerialNo = null;
					else
                        this.entity.SerialNo = Convert.ToString(value);
				}
			}
			
			public System.String DeviceTime
			{
				get
				{
					System.DateTime? data = entity.DeviceTime;
                    if (data == null) return String.Empty;
                    // Convert.ToString on a DateTime uses the general culture format, which shows
                    // whole seconds only. Reading a time out through str and writing it back
                    // therefore drops any fractional seconds.
                    return Convert.ToString(data);
				}

				set
				{
					// Parsed with Convert.ToDateTime under the current culture, so a date string
					// written under one culture may be read with day and month swapped, or
					// rejected, under another.
					if(value == null || value.Length == 0) 
						this.entity.DeviceTime = null;
					else
                        this.entity.DeviceTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String Latitude
			{
				get
				{
					System.Decimal? data = entity.Latitude;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					// For example, "-33.8688" becomes -33.8688m; text that is not a number throws
					// FormatException, and the entity keeps its old value.
					if(value == null || value.Length == 0) 
						this.entity.Latitude = null;
					else
                        this.entity.Latitude = Convert.ToDecimal(value);
				}
			}
			
			public System.String Longitude
			{
				get
				{
					System.Decimal? data = entity.Longitude;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Longitude = null;
					else
                        this.entity.Longitude = Convert.ToDecimal(value);
				}
			}
			
			public System.String Speed
			{
				get
				{
					System.Decimal? data = entity.Speed;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Speed = null;
					else
                        this.entity.Speed = Convert.ToDecimal(value);
				}
			}
			
			public System.String GPSTime
			{
				get
				{
					System.DateTime? data = entity.GPSTime;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.GPSTime = null;
					else
                        this.entity.GPSTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String Heading
			{
				get
				{
					System.Double? data = entity.Heading;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Heading = null;
					else
                        this.entity.Heading = Convert.ToDouble(value);
				}
			}
			
			public System.String AboveSeaLevel
			{
				get
				{
					System.Double? data = entity.AboveSeaLevel;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.AboveSeaLevel = null;
					else
                        this.entity.AboveSeaLevel = Convert.ToDouble(value);
				}
			}
			
			public System.String Pdop
			{
				get
				{
					System.Double? data = entity.Pdop;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Pdop = null;
					else
                        this.entity.Pdop = Convert.ToDouble(value);
				}
			}
			
			public System.String Vdop
			{
				get
				{
					System.Double? data = entity.Vdop;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Vdop = null;
					else
                        this.entity.Vdop = Convert.ToDouble(value);
				}
			}
			
			public System.String Hdop
			{
				get
				{
					System.Double? data = entity.Hdop;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.Hdop = null;
					else
                        this.entity.Hdop = Convert.ToDouble(value);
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
						this.entity.OperatingSiteID = null;
					else
                        this.entity.OperatingSiteID = Convert.ToString(value);
				}
			}
			
			public System.String UserID
			{
				get
				{
					System.String data = entity.UserID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.UserID = null;
					else
                        this.entity.UserID = Convert.ToString(value);
				}
			}
			
			public System.String VehicleID
			{
				get
				{
					System.String data = entity.VehicleID;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.VehicleID = null;
					else
                        this.entity.VehicleID = Convert.ToString(value);
				}
			}
			
			public System.String FixType
			{
				get
				{
					System.String data = entity.FixType;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.FixType = null;
					else
                        this.entity.FixType = Convert.ToString(value);
				}
			}
			
			public System.String FixQuality
			{
				get
				{
					System.String data = entity.FixQuality;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.FixQuality = null;
					else
                        this.entity.FixQuality = Convert.ToString(value);
				}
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
						this.entity.InternalJobSetID = null;
					else
                        this.entity.InternalJobSetID = Convert.ToString(value);
				}
			}
			
			public System.String GPSInstallType
			{
				get
				{
					System.String data = entity.GPSInstallType;
                    if (data == null) return String.Empty;
                    return Convert.ToString(data);
				}

				set
				{
					if(value == null || value.Length == 0) 
						this.entity.GPSInstallType = null;
					else
                        this.entity.GPSInstallType = Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// Owner entity; every property here reads and writes through it.
			/// </summary>
			private esCGps entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Points the query's load callback at this entity and gives it this entity's connection,
		/// so a later Load on the query fills this entity. It must run before that Load.
		/// </summary>
		protected void InitQuery(esCGpsQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// Populates the entity from the whole result table before the row count is checked. A
			// multi-row result therefore throws after the data has already been copied in.
			bool retVal = this.PopulateEntity(table);
			if(this.RowCount > 1)
				throw new Exception("esCGps can only hold one record of data");
			return retVal;
		}
		#endregion
	}
}
