/*
 * Base entity for one row of the vehicle table. It loads by primary key through either a dynamic
 * query or a parameterized text command, depending on the connection's access mode. Data can be
 * set in three ways: typed properties, string properties via str, or name/value pairs via
 * SetProperty. The string layer converts empty text to null and back. Query loading goes through
 * InitQuery, which routes results to OnQueryLoaded, so this entity rejects any result with more
 * than one row.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'M_Vehicle' table
	/// </summary>

    [Serializable]
	abstract public class esMVehicle : EntityBase
	{
        /// <summary>
        /// Created lazily by str and excluded from serialization; after deserialization it is
        /// rebuilt on the next access.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings;

        /// <summary>
        /// Returns null here; a derived type must override it, or LoadByPrimaryKeyDynamic fails
        /// when it uses the query.
        /// </summary>
        virtual protected esMVehicleQuery GetDynamicQuery()
        {
            return null;
        }
		
		#region Load
		
        public esMVehicle()
		{
		}

        public esMVehicle(DataRow row)
            : base(row)
		{
		}

		/// <summary>
		/// Chooses the load path from the connection's SqlAccessType: DynamicSQL builds a Where
		/// query, and any other value uses the stored load command.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String vehicleID)
        {
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(vehicleID);
			else
				return LoadByPrimaryKeyStoredProcedure(vehicleID);
        }
		
		/// <summary>
		/// Same as above, but the caller picks the access mode instead of the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String vehicleID) 
		{
            if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(vehicleID);
			else
				return LoadByPrimaryKeyStoredProcedure(vehicleID);
		}
		
		/// <summary>
		/// Adds the key condition to whatever query GetDynamicQuery returns. The result arrives
		/// through OnQueryLoaded, and the method returns true when a row was found.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.String vehicleID)
		{
            esMVehicleQuery query = this.GetDynamicQuery();
            query.Where(query.VehicleID == vehicleID);
            return query.Load();
		}
		
		/// <summary>
		/// Sends spLoadByPrimaryKey as a text command, with the key passed as the "VehicleID"
		/// parameter.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.String vehicleID)
		{
			esParameters parms = new esParameters();
			parms.Add("VehicleID", vehicleID);
			
			return Load(esQueryType.Text, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
		
		#region IDictionary Collection Routines

        /// <summary>
        /// Applies each key through SetProperty; keys are cast to string, so a non-string key
        /// throws InvalidCastException.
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
            // Ensures a row exists, so that setting a value on a new entity starts a new record.
            if (this.Row == null) this.AddNew();

            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

            if (col != null)
            {
                // Null and string values go through the str converters. For example, "42" for
                // LastOdometer is stored as the Int32 42, and "" for any column is stored as null.
                if (value == null || value.GetType().ToString() == "System.String")
                {
                    // Use the strongly typed property
                    switch (name)
                    {
						case "VehicleID": this.str.VehicleID = (string)value; break;							
						case "VehicleTypeID": this.str.VehicleTypeID = (string)value; break;							
						case "VehicleName": this.str.VehicleName = (string)value; break;							
						case "Active": this.str.Active = (string)value; break;							
						case "LastOdometer": this.str.LastOdometer = (string)value; break;							
						case "LastVehicleCheck": this.str.LastVehicleCheck = (string)value; break;							
						case "LastVehicleCheckStatus": this.str.LastVehicleCheckStatus = (string)value; break;							
						case "LastDefectSheetNumber": this.str.LastDefectSheetNumber = (string)value; break;							
						case "LastFueledDate": this.str.LastFueledDate = (string)value; break;							
						case "CurrentCapturedQuestionnaireID": this.str.CurrentCapturedQuestionnaireID = (string)value; break;							
						case "CapturedFuelQuestionnaireID": this.str.CapturedFuelQuestionnaireID = (string)value; break;							
                    }
                }
                else
                {
                    // Non-string values are assigned only when their runtime type matches the
                    // column exactly. For example, a long passed for LastOdometer, or any
                    // non-string passed for a string column, is silently ignored.
                    switch (name)
                    {
						case "LastOdometer":
						
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.LastOdometer = (System.Int32?)value;
							break;
						case "LastVehicleCheck":
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.LastVehicleCheck = (System.DateTime?)value;
							break;
						case "LastFueledDate":
						
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.LastFueledDate = (System.DateTime?)value;
							break;
						case "CurrentCapturedQuestionnaireID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.CurrentCapturedQuestionnaireID = (System.Guid?)value;
							break;
						case "CapturedFuelQuestionnaireID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.CapturedFuelQuestionnaireID = (System.Guid?)value;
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
                throw new Exception("SetProperty Error: '" + name + "' not found");
            }
        }
        #endregion

        #region Properties

		/// <summary>
		/// Typed accessors read and write the current row by column name through the EntityBase
		/// helpers; the nullable types model columns that may hold null.
		/// </summary>
		public virtual System.String VehicleID
		{
			get
			{
				return base.GetSystemString(MVehicleMetadata.ColumnNames.VehicleID);
			}
			
			set
			{
				base.SetSystemString(MVehicleMetadata.ColumnNames.VehicleID, value);
			}
		}
		
		public virtual System.String VehicleTypeID
		{
			get
			{
				return base.GetSystemString(MVehicleMetadata.ColumnNames.VehicleTypeID);
			}
			
			set
			{
				base.SetSystemString(MVehicleMetadata.ColumnNames.VehicleTypeID, value);
			}
		}
		
		public virtual System.String VehicleName
		{
			get
			{
				return base.GetSystemString(MVehicleMetadata.ColumnNames.VehicleName);
			}
			
			set
			{
				base.SetSystemString(MVehicleMetadata.ColumnNames.VehicleName, value);
			}
		}
		
		public virtual System.String Active
		{
			get
			{
				return base.GetSystemString(MVehicleMetadata.ColumnNames.Active);
			}
			
			set
			{
				base.SetSystemString(MVehicleMetadata.ColumnNames.Active, value);
			}
		}
		
		public virtual System.Int32? LastOdometer
		{
			get
			{
				return base.GetSystemInt32(MVehicleMetadata.ColumnNames.LastOdometer);
			}
			
			set
			{
				base.SetSystemInt32(MVehicleMetadata.ColumnNames.LastOdometer, value);
			}
		}
		
		public virtual System.DateTime? LastVehicleCheck
		{
			get
			{
				return base.GetSystemDateTime(MVehicleMetadata.ColumnNames.LastVehicleCheck);
			}
			
			set
			{
				base.SetSystemDateTime(MVehicleMetadata.ColumnNames.LastVehicleCheck, value);
			}
		}
		
		public virtual System.String LastVehicleCheckStatus
		{
			get
			{
				return base.GetSystemString(MVehicleMetadata.ColumnNames.LastVehicleCheckStatus);
			}
			
			set
			{
				base.SetSystemString(MVehicleMetadata.ColumnNames.LastVehicleCheckStatus, value);
			}
		}
		
		public virtual System.String LastDefectSheetNumber
		{
			get
			{
				return base.GetSystemString(MVehicleMetadata.ColumnNames.LastDefectSheetNumber);
			}
			
			set
			{
				base.SetSystemString(MVehicleMetadata.ColumnNames.LastDefectSheetNumber, value);
			}
		}
		
		public virtual System.DateTime? LastFueledDate
		{
			get
			{
				return base.GetSystemDateTime(MVehicleMetadata.ColumnNames.LastFueledDate);
			}
			
			set
			{
				base.SetSystemDateTime(MVehicleMetadata.ColumnNames.LastFueledDate, value);
			}
		}
		
		public virtual System.Guid? CurrentCapturedQuestionnaireID
		{
			get
			{
				return base.GetSystemGuid(MVehicleMetadata.ColumnNames.CurrentCapturedQuestionnaireID);
			}
			
			set
			{
				base.SetSystemGuid(MVehicleMetadata.ColumnNames.CurrentCapturedQuestionnaireID, value);
			}
		}
		
		public virtual System.Guid? CapturedFuelQuestionnaireID
		{
			get
			{
				return base.GetSystemGuid(MVehicleMetadata.ColumnNames.CapturedFuelQuestionnaireID);
			}
			
			set
			{
				base.SetSystemGuid(MVehicleMetadata.ColumnNames.CapturedFuelQuestionnaireID, value);
			}
		}
		
		
		#endregion

		#region String Properties

        /// <summary>
        /// Hidden from designers through BrowsableAttribute(false); it returns one shared converter
        /// object per entity.
        /// </summary>
        [BrowsableAttribute(false)]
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
		/// String view of the entity. Getters turn null into "" and setters turn null or "" into
		/// null, so "" means no value in both directions.
		/// </summary>
		[Serializable]
		public sealed class esStrings
		{
			public esStrings(esMVehicle entity)
			{
				this.entity = entity;
			}
			
	        public System.String VehicleID
	        {
				get
				{
					System.String data = entity.VehicleID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.VehicleID = (value == null || value == String.Empty) ? null : value.ToString();
				}
			}
			
	        public System.String VehicleTypeID
	        {
				get
				{
					System.String data = entity.VehicleTypeID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.VehicleTypeID = (value == null || value == String.Empty) ? null : value.ToString();
				}
			}
			
	        public System.String VehicleName
	        {
				get
				{
					System.String data = entity.VehicleName;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.VehicleName = (value == null || value == String.Empty) ? null : value.ToString();
				}
			}
			
	        public System.String Active
	        {
				get
				{
					System.String data = entity.Active;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.Active = (value == null || value == String.Empty) ? null : value.ToString();
				}
			}
			
	        public System.String LastOdometer
	        {
				get
				{
					System.Int32? data = entity.LastOdometer;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// Convert.ToInt32 throws FormatException for non-numeric text, for example
					// "abc", and OverflowException for values beyond the Int32 range.
					entity.LastOdometer = (value == null || value == String.Empty) ? null : (System.Int32?)Convert.ToInt32(value);
				}
			}
			
	        public System.String LastVehicleCheck
	        {
				get
				{
					System.DateTime? data = entity.LastVehicleCheck;
					// The DateTime? is formatted with its default ToString, which uses the current
					// culture; values written back through Convert.ToDateTime are parsed with that
					// same culture.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.LastVehicleCheck = (value == null || value == String.Empty) ? null : (System.DateTime?)Convert.ToDateTime(value);
				}
			}
			
	        public System.String LastVehicleCheckStatus
	        {
				get
				{
					System.String data = entity.LastVehicleCheckStatus;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.LastVehicleCheckStatus = (value == null || value == String.Empty) ? null : value.ToString();
				}
			}
			
	        public System.String LastDefectSheetNumber
	        {
				get
				{
					System.String data = entity.LastDefectSheetNumber;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.LastDefectSheetNumber = (value == null || value == String.Empty) ? null : value.ToString();
				}
			}
			
	        public System.String LastFueledDate
	        {
				get
				{
					System.DateTime? data = entity.LastFueledDate;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.LastFueledDate = (value == null || value == String.Empty) ? null : (System.DateTime?)Convert.ToDateTime(value);
				}
			}
			
	        public System.String CurrentCapturedQuestionnaireID
	        {
				get
				{
					System.Guid? data = entity.CurrentCapturedQuestionnaireID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// new Guid(string) throws FormatException when the text is not a valid GUID.
					entity.CurrentCapturedQuestionnaireID = (value == null || value == String.Empty) ? null : (System.Guid?)(new Guid(value));
				}
			}
			
	        public System.String CapturedFuelQuestionnaireID
	        {
				get
				{
					System.Guid? data = entity.CapturedFuelQuestionnaireID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.CapturedFuelQuestionnaireID = (value == null || value == String.Empty) ? null : (System.Guid?)(new Guid(value));
				}
			}
			

			private esMVehicle entity;
		}
		#endregion
	
		#region Query Logic

        /// <summary>
        /// Must be called before a query loads, so that its results reach OnQueryLoaded and it runs
        /// on this entity's connection.
        /// </summary>
        protected void InitQuery(esMVehicleQuery query)
        {
            query.OnLoadDelegate = OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
        }
		
		/// <summary>
		/// Fills the entity first, then checks the row count; a multi-row result therefore throws
		/// after the entity has already been populated.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool dataFound = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esMVehicle can only hold one record of data");
			}
			
			return dataFound;
		}
		#endregion		
	}
}
