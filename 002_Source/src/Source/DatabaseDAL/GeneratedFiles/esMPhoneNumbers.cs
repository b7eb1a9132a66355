 /*
  * Abstract EntitySpaces entity base that holds one phone number record keyed by an int. It
  * exposes the columns as typed nullable properties plus a nested string view of them. Loading by
  * primary key runs either a dynamic query from GetDynamicQuery or a stored procedure, chosen by
  * access type. The dynamic path depends on InitQuery setting OnQueryLoaded as the load callback,
  * which fills the entity and refuses more than one row. SetProperty and SetProperties assign
  * columns by name from loosely typed input, converting text through the str wrappers into int or
  * bool.
  */
 using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	
	 
	public abstract class esMPhoneNumbers : EntityBase
	{		
		
		#region Query Logic
					
		/// <summary>
		/// Returns null here. LoadByPrimaryKeyDynamic uses the result without a check, so an
		/// override must supply the query for the dynamic path to work.
		/// </summary>
		protected virtual esMPhoneNumbersQuery GetDynamicQuery()
		{
			return null;
		}
				
		public esMPhoneNumbers()
		{
	
		}
	
		public esMPhoneNumbers(DataRow row)
			: base(row)
		{
	
		}
		
		
		public virtual bool LoadByPrimaryKey(
			
			System.Int32 phoneNumberID
)
		{
			// DynamicSQL on the connection selects the query path; every other access type uses
			// the stored procedure. The second overload makes the same choice from a
			// caller-supplied access type instead.
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)				
				return LoadByPrimaryKeyDynamic( phoneNumberID);
			else
				return LoadByPrimaryKeyStoredProcedure( phoneNumberID);
		}               
		
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, 
			
			System.Int32 phoneNumberID
)
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(phoneNumberID);
			else
				return LoadByPrimaryKeyStoredProcedure(phoneNumberID);
		}
		
		private bool LoadByPrimaryKeyDynamic(
		
		System.Int32 phoneNumberID
)
		{	
			esMPhoneNumbersQuery query = this.GetDynamicQuery();
			query.Where(query.PhoneNumberID == phoneNumberID);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(
		
		System.Int32 phoneNumberID
)
		{
			esParameters parms = new esParameters();
			
				// The parameter name PhoneNumberID must match the stored procedure named by
				// es.spLoadByPrimaryKey.
				parms.Add("PhoneNumberID",phoneNumberID);
			
			
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region IHierarchicalObject Members

		#endregion

		#region Properties
	
		#region SetProperties Method
	
		public override void SetProperties(IDictionary values)
		{
			// Assigns the keys in enumeration order through SetProperty. The first unknown name
			// throws, and earlier assignments stay in place.
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		#endregion
		
		#region SetProperty Method
		
		/// <summary>
		/// Null and string values go through the str wrappers. Otherwise only PhoneNumberID with an
		/// exact Int32 and EmergencyNumber with an exact Boolean are assigned; any other value is
		/// dropped without error. Names that are not mapped properties but are columns of the row
		/// are written raw, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Creates a row on demand, so a new entity can accept values directly.
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				if (value == null || value.GetType().ToString() == "System.String")
				{
				
					// Use the strong type property
					switch (name)
					{	
							
						// Example: "42" becomes 42 through Convert.ToInt32 and an empty string
						// stores null, while "4.2" or a number outside the Int32 range throws.
						case "PhoneNumberID": this.str.PhoneNumberID = (string)value; break;							
						case "PhoneNumber": this.str.PhoneNumber = (string)value; break;
						case "Description": this.str.Description = (string)value; break;														
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;														
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;														
						case "InternalJobID": this.str.InternalJobID = (string)value; break;														
						case "UserID": this.str.UserID = (string)value; break;														
						// Convert.ToBoolean accepts "true" or "false" in any letter case; text
						// such as "1" or "yes" throws FormatException.
						case "EmergencyNumber": this.str.EmergencyNumber = (string)value; break;																												
						case "PhoneNumberAttributes": this.str.PhoneNumberAttributes = (string)value; break;														
					}
				}
				else
				{
					// Only the int and bool columns have cases here. The string columns fall to
					// default, so a non-string value for them is ignored.
					switch (name)
					{
						
						case "PhoneNumberID": 
							// The type check is exact, so a long or short 42 fails it and the
							// break leaves PhoneNumberID unchanged.
							if (value == null || value.GetType().ToString() == "System.Int32")
								this.PhoneNumberID = (Int32?)value;
								break;
						
						case "EmergencyNumber": 
							if (value == null || value.GetType().ToString() == "System.Boolean")
								this.EmergencyNumber = (Boolean?)value;
								break;
						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// This raw write skips the typed setters, so the DataTable column type alone
				// decides what is accepted.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}			
		}
		#endregion		
		
		
		
		///<summary>
		/// Maps to MPhoneNumbers.PhoneNumberID
		///</summary>
		virtual public System.Int32? PhoneNumberID
		{
			get
			{
				// Each typed property reads and writes its column by the literal name given to
				// EntityBase's typed accessor, so that name must match the table's column.
				return base.GetSystemInt32("PhoneNumberID");
			}
			
			set
			{
				base.SetSystemInt32("PhoneNumberID", value);
			}
		}
		
		///<summary>
		/// Maps to MPhoneNumbers.PhoneNumber
		///</summary>
		virtual public System.String PhoneNumber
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
		
		///<summary>
		/// Maps to MPhoneNumbers.Description
		///</summary>
		virtual public System.String Description
		{
			get
			{
				return base.GetSystemString("Description");
			}
			
			set
			{
				base.SetSystemString("Description", value);
			}
		}
		
		///<summary>
		/// Maps to MPhoneNumbers.InternalJobSetID
		///</summary>
		virtual public System.String InternalJobSetID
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
		
		///<summary>
		/// Maps to MPhoneNumbers.OperatingSiteID
		///</summary>
		virtual public System.String OperatingSiteID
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
		
		///<summary>
		/// Maps to MPhoneNumbers.InternalJobID
		///</summary>
		virtual public System.String InternalJobID
		{
			get
			{
				return base.GetSystemString("InternalJobID");
			}
			
			set
			{
				base.SetSystemString("InternalJobID", value);
			}
		}
		
		///<summary>
		/// Maps to MPhoneNumbers.UserID
		///</summary>
		virtual public System.String UserID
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
		
		///<summary>
		/// Maps to MPhoneNumbers.EmergencyNumber
		///</summary>
		virtual public System.Boolean? EmergencyNumber
		{
			get
			{
				return base.GetSystemBoolean("EmergencyNumber");
			}
			
			set
			{
				base.SetSystemBoolean("EmergencyNumber", value);
			}
		}
		
		///<summary>
		/// Maps to MPhoneNumbers.PhoneNumberAttributes
		///</summary>
		virtual public System.String PhoneNumberAttributes
		{
			get
			{
				return base.GetSystemString("PhoneNumberAttributes");
			}
			
			set
			{
				base.SetSystemString("PhoneNumberAttributes", value);
			}
		}		

		#endregion
		
		#region String Properties

		public esStrings str
		{
			get
			{
				// Built on first use and reused afterwards. Because the field is NonSerialized, it
				// is recreated after deserialization.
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
		/// A string view over the same entity. Getters return the empty string for null; setters
		/// store null for null or empty text and otherwise convert it to the column type.
		/// </summary>
		public sealed class esStrings
		{						
			private esMPhoneNumbers entity;
			
			public esStrings(esMPhoneNumbers entity)
			{
				this.entity = entity;
			}

			public System.String PhoneNumberID
			{
				get
				{
					System.Int32? data = entity.PhoneNumberID;
					// Convert.ToString formats the int under the current culture, and
					// Convert.ToInt32 in the setter parses it back the same way.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.PhoneNumberID = null;
					else
						entity.PhoneNumberID = Convert.ToInt32(value);
				}
			}
							
			public System.String PhoneNumber
			{
				get
				{
					System.String data = entity.PhoneNumber;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.PhoneNumber = null;
					else
						entity.PhoneNumber = Convert.ToString(value);
				}
			}
							
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.Description = null;
					else
						entity.Description = Convert.ToString(value);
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
					if (value == null || value.Length == 0) 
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
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.OperatingSiteID = null;
					else
						entity.OperatingSiteID = Convert.ToString(value);
				}
			}
							
			public System.String InternalJobID
			{
				get
				{
					System.String data = entity.InternalJobID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.InternalJobID = null;
					else
						entity.InternalJobID = Convert.ToString(value);
				}
			}
							
			public System.String UserID
			{
				get
				{
					System.String data = entity.UserID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.UserID = null;
					else
						entity.UserID = Convert.ToString(value);
				}
			}
							
			public System.String EmergencyNumber
			{
				get
				{
					System.Boolean? data = entity.EmergencyNumber;
					// A Boolean formats as "True" or "False", which the setter's Convert.ToBoolean
					// reads back unchanged.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.EmergencyNumber = null;
					else
						entity.EmergencyNumber = Convert.ToBoolean(value);
				}
			}
							
			public System.String PhoneNumberAttributes
			{
				get
				{
					System.String data = entity.PhoneNumberAttributes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.PhoneNumberAttributes = null;
					else
						entity.PhoneNumberAttributes = Convert.ToString(value);
				}
			}
		}
		#endregion
	
		#region IEsProviderMetadata Members
	
		
	
		#endregion
	
		protected void InitQuery(esMPhoneNumbersQuery query)
		{
			// Sets OnQueryLoaded as the query's load callback and shares this entity's connection,
			// so a dynamic load fills this entity with the same settings.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The row count check follows PopulateEntity, because RowCount reflects only what that
			// call loaded.
			bool val = this.PopulateEntity(table);
				
			// Zero or one row returns the populate result; two or more rows throw.
			if (this.RowCount > 1)
			{
				throw new Exception("esMPhoneNumbers can only hold one record of data");
			}
			
			return val;
		}
	}
}
