/*
 * An abstract EntitySpaces entity that holds a single job record: identifiers, a sequence number,
 * time-window dates, an address, site details and a set of text flags. Loading by key goes either
 * through a dynamic query or through a stored procedure, depending on the connection's access type
 * or on an explicit argument. The dynamic path needs a derived class to supply the query from
 * GetDynamicQuery and to wire it through InitQuery, so that the loaded table reaches
 * OnQueryLoaded, which fills the entity and rejects any result with more than one row. Typed
 * properties read and write the underlying row column by column, and the lazily created esStrings
 * wrapper exposes the same columns as text. SetProperty dispatches by name: null or string values
 * go through that text wrapper, and already-typed values go to the typed properties.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// The base holds at most one row at a time, which OnQueryLoaded enforces, and it is abstract
	/// because the query used for dynamic loading has to come from a derived class.
	/// </summary>
	abstract public class esMJobData : EntityBase
	{
		#region Virtual and Static methods
		
			
		/// <summary>
		/// The dynamic-SQL load path calls Where on whatever this returns. Because the base version
		/// returns null, LoadByPrimaryKeyDynamic can only run when a derived class overrides this
		/// to supply a query for this entity.
		/// </summary>
		protected virtual esMJobDataQuery GetDynamicQuery()
		{ 
			return null;
		}
		
		/// <summary>
		/// Creates an entity with no row. SetProperty adds one on demand through AddNew, so a fresh
		/// instance can be filled by name without loading first.
		/// </summary>
		public esMJobData() {}
		
		/// <summary>
		/// Wraps a row that already exists, for example one taken from a collection's table, so
		/// that the properties read and write that same DataRow.
		/// </summary>
		public esMJobData(DataRow row) : base(row) {}
		
		///
		/// Loads a single row from the database via Stored Procedure or Dynamic SQL based 
		/// on this.es.ConnectionName's esSqlAccessType.
		///
		/// <param>InternalJobID</param>
		/// <returns>Returns true on success, false on failure</returns>
		virtual public bool LoadByPrimaryKey(System.String internalJobID)
		{
			// The choice comes from the entity's own connection settings. Any access type other
			// than DynamicSQL, including ones not listed here, falls through to the
			// stored-procedure path.
			if(es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(internalJobID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalJobID);
			}
		}
			
		///
		/// Loads a single row from the database via Stored Procedure or Dynamic SQL based 
		/// on the sqlAccessType.
		///
		/// <param>sqlAccessType</param>
		/// <param>InternalJobID</param>
		/// <returns>Returns true on success, false on failure</returns>
		virtual public bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String internalJobID)
		{
			// Here the caller's argument decides the load path, whatever the connection is
			// configured to use.
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(internalJobID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalJobID);
			}
		}
			
		///
		/// Loads a single row from the database via Dynamic SQL
		///
		/// <param>InternalJobID</param>
		/// <returns>Returns true on success, false on failure</returns>
		private bool LoadByPrimaryKeyDynamic(System.String internalJobID)
		{
			// The query is taken from the overridable factory each time, so the filter below is
			// applied to whatever instance the derived class returns.
			esMJobDataQuery query = this.GetDynamicQuery();
			// The key is compared by equality only, so the result has one row or none when
			// InternalJobID is unique in the table.
			query.Where(query.InternalJobID == internalJobID);
			// When the query was prepared through InitQuery, the loaded table is handed to
			// OnQueryLoaded. That fills this entity and throws if more than one row comes back, so
			// the returned flag reports whether a row was found.
			return query.Load();
		}
		
		///
		/// Loads a single row from the database via a Stored Procedure
		///
		/// <param>InternalJobID</param>
		/// <returns>Returns true on success, false on failure</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.String internalJobID)
		{
			// The parameter name has to match the stored procedure's parameter name exactly,
			// because the value is bound by that name.
			esParameters parms = new esParameters();
			parms.Add("InternalJobID",internalJobID);

			// The procedure name comes from the entity's es settings rather than being written
			// here, and the base Load both runs the procedure and populates this entity from the
			// result.
			return Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		/// <summary>
		/// Entries are applied one by one through SetProperty. If any key names an unknown
		/// property, an exception is thrown partway through and the entries already applied stay
		/// set. Because the loop variable is typed string, any non-string key causes an
		/// InvalidCastException.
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
			// A new row is added before any lookup, so even a call that ends in the "not found"
			// exception leaves the entity holding a fresh row.
			if(this.Row == null) this.AddNew();
			
			// Names known to the column metadata go through the typed handling below. Names
			// present only in the DataTable are written raw, and all other names throw.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and text values are routed through the esStrings wrapper, which parses them
				// into the column's type. For example, JobSequence given "12.5" becomes the
				// decimal 12.5, an empty string becomes null, and a metadata name that is not
				// listed in the switch is silently ignored.
				if(value == null || value is System.String)
				{
					switch (name)
					{
						case "InternalJobID": this.str.InternalJobID = (string)value; break;
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;
						case "DisplayedJobID": this.str.DisplayedJobID = (string)value; break;
						case "JobSequence": this.str.JobSequence = (string)value; break;
						case "JobType": this.str.JobType = (string)value; break;
						case "CompanyID": this.str.CompanyID = (string)value; break;
						case "JobActive": this.str.JobActive = (string)value; break;
						case "JobWindowStart": this.str.JobWindowStart = (string)value; break;
						case "JobWindowEnd": this.str.JobWindowEnd = (string)value; break;
						case "JobScheduledETA": this.str.JobScheduledETA = (string)value; break;
						case "JobAcceptRequired": this.str.JobAcceptRequired = (string)value; break;
						case "JobCreationTime": this.str.JobCreationTime = (string)value; break;
						case "JobLastServerUpdate": this.str.JobLastServerUpdate = (string)value; break;
						case "Addressee": this.str.Addressee = (string)value; break;
						case "Organisation": this.str.Organisation = (string)value; break;
						case "FlatNo": this.str.FlatNo = (string)value; break;
						case "BuildingNameNo": this.str.BuildingNameNo = (string)value; break;
						case "StreetAddress": this.str.StreetAddress = (string)value; break;
						case "District": this.str.District = (string)value; break;
						case "Town": this.str.Town = (string)value; break;
						case "County": this.str.County = (string)value; break;
						case "Region": this.str.Region = (string)value; break;
						case "Country": this.str.Country = (string)value; break;
						case "Postcode": this.str.Postcode = (string)value; break;
						case "SiteID": this.str.SiteID = (string)value; break;
						case "FilterGroupValue": this.str.FilterGroupValue = (string)value; break;
						case "SiteAttributes": this.str.SiteAttributes = (string)value; break;
						case "SiteType": this.str.SiteType = (string)value; break;
						case "SiteSignatories": this.str.SiteSignatories = (string)value; break;
						case "SignatureRequired": this.str.SignatureRequired = (string)value; break;
						case "PhotoRequired": this.str.PhotoRequired = (string)value; break;
						case "Mergeable": this.str.Mergeable = (string)value; break;
						case "JobAttributes": this.str.JobAttributes = (string)value; break;
						case "Account": this.str.Account = (string)value; break;
						case "SubAccount": this.str.SubAccount = (string)value; break;
					}
				}
				else
				{
					// Values that are not strings are accepted only when they are already of the
					// exact column type. For example, an int 5 given for JobSequence is not a
					// boxed Decimal, so it matches no branch and is skipped without error. A
					// non-string value for any string column reaches the default case and is
					// dropped in the same way.
					switch (name)
					{
						case "JobSequence":
						
							if (value == null || value is System.Decimal)
								this.JobSequence = (System.Decimal?)value;
							break;
						
						case "JobWindowStart":
						
							if (value == null || value is System.DateTime)
								this.JobWindowStart = (System.DateTime?)value;
							break;
						
						case "JobWindowEnd":
						
							if (value == null || value is System.DateTime)
								this.JobWindowEnd = (System.DateTime?)value;
							break;
						
						case "JobScheduledETA":
						
							if (value == null || value is System.DateTime)
								this.JobScheduledETA = (System.DateTime?)value;
							break;
						
						case "JobCreationTime":
						
							if (value == null || value is System.DateTime)
								this.JobCreationTime = (System.DateTime?)value;
							break;
						
						case "JobLastServerUpdate":
						
							if (value == null || value is System.DateTime)
								this.JobLastServerUpdate = (System.DateTime?)value;
							break;
					
						default:
							break;
					}
				}
			}
			else if(this.Row.Table.Columns.Contains(name))
			{
				// The column exists in the row's table but has no metadata, for example an extra
				// column brought back by a custom query. The value is stored as given, with no
				// conversion.
				this.Row[name] = value;
			}
			else
			{
				// The exception carries the requested name so the caller can see which key failed.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		
		#region Properties
	
		/// <summary>
		/// Each typed property reads and writes its column by the literal name passed to the base
		/// helper. That name must match the column name, the SetProperty case label and the
		/// esStrings member, or the property will address a different column.
		/// </summary>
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
		
		virtual public System.String DisplayedJobID
		{
			get
			{
				return base.GetSystemString("DisplayedJobID");
			}
			
			set
			{
				base.SetSystemString("DisplayedJobID", value);
			}
		}
		
		/// <summary>
		/// Nullable, so a database NULL reads back as null rather than zero. SetProperty and
		/// esStrings both assign null here for empty input.
		/// </summary>
		virtual public System.Decimal? JobSequence
		{
			get
			{
				return base.GetSystemDecimal("JobSequence");
			}
			
			set
			{
				base.SetSystemDecimal("JobSequence", value);
			}
		}
		
		virtual public System.String JobType
		{
			get
			{
				return base.GetSystemString("JobType");
			}
			
			set
			{
				base.SetSystemString("JobType", value);
			}
		}
		
		virtual public System.String CompanyID
		{
			get
			{
				return base.GetSystemString("CompanyID");
			}
			
			set
			{
				base.SetSystemString("CompanyID", value);
			}
		}
		
		virtual public System.String JobActive
		{
			get
			{
				return base.GetSystemString("JobActive");
			}
			
			set
			{
				base.SetSystemString("JobActive", value);
			}
		}
		
		/// <summary>
		/// Nullable DateTime. Setting it from text goes through esStrings, which parses with
		/// Convert.ToDateTime.
		/// </summary>
		virtual public System.DateTime? JobWindowStart
		{
			get
			{
				return base.GetSystemDateTime("JobWindowStart");
			}
			
			set
			{
				base.SetSystemDateTime("JobWindowStart", value);
			}
		}
		
		virtual public System.DateTime? JobWindowEnd
		{
			get
			{
				return base.GetSystemDateTime("JobWindowEnd");
			}
			
			set
			{
				base.SetSystemDateTime("JobWindowEnd", value);
			}
		}
		
		virtual public System.DateTime? JobScheduledETA
		{
			get
			{
				return base.GetSystemDateTime("JobScheduledETA");
			}
			
			set
			{
				base.SetSystemDateTime("JobScheduledETA", value);
			}
		}
		
		virtual public System.String JobAcceptRequired
		{
			get
			{
				return base.GetSystemString("JobAcceptRequired");
			}
			
			set
			{
				base.SetSystemString("JobAcceptRequired", value);
			}
		}
		
		virtual public System.DateTime? JobCreationTime
		{
			get
			{
				return base.GetSystemDateTime("JobCreationTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobCreationTime", value);
			}
		}
		
		virtual public System.DateTime? JobLastServerUpdate
		{
			get
			{
				return base.GetSystemDateTime("JobLastServerUpdate");
			}
			
			set
			{
				base.SetSystemDateTime("JobLastServerUpdate", value);
			}
		}
		
		virtual public System.String Addressee
		{
			get
			{
				return base.GetSystemString("Addressee");
			}
			
			set
			{
				base.SetSystemString("Addressee", value);
			}
		}
		
		virtual public System.String Organisation
		{
			get
			{
				return base.GetSystemString("Organisation");
			}
			
			set
			{
				base.SetSystemString("Organisation", value);
			}
		}
		
		virtual public System.String FlatNo
		{
			get
			{
				return base.GetSystemString("FlatNo");
			}
			
			set
			{
				base.SetSystemString("FlatNo", value);
			}
		}
		
		virtual public System.String BuildingNameNo
		{
			get
			{
				return base.GetSystemString("BuildingNameNo");
			}
			
			set
			{
				base.SetSystemString("BuildingNameNo", value);
			}
		}
		
		virtual public System.String StreetAddress
		{
			get
			{
				return base.GetSystemString("StreetAddress");
			}
			
			set
			{
				base.SetSystemString("StreetAddress", value);
			}
		}
		
		virtual public System.String District
		{
			get
			{
				return base.GetSystemString("District");
			}
			
			set
			{
				base.SetSystemString("District", value);
			}
		}
		
		virtual public System.String Town
		{
			get
			{
				return base.GetSystemString("Town");
			}
			
			set
			{
				base.SetSystemString("Town", value);
			}
		}
		
		virtual public System.String County
		{
			get
			{
				return base.GetSystemString("County");
			}
			
			set
			{
				base.SetSystemString("County", value);
			}
		}
		
		virtual public System.String Region
		{
			get
			{
				return base.GetSystemString("Region");
			}
			
			set
			{
				base.SetSystemString("Region", value);
			}
		}
		
		virtual public System.String Country
		{
			get
			{
				return base.GetSystemString("Country");
			}
			
			set
			{
				base.SetSystemString("Country", value);
			}
		}
		
		virtual public System.String Postcode
		{
			get
			{
				return base.GetSystemString("Postcode");
			}
			
			set
			{
				base.SetSystemString("Postcode", value);
			}
		}
		
		virtual public System.String SiteID
		{
			get
			{
				return base.GetSystemString("SiteID");
			}
			
			set
			{
				base.SetSystemString("SiteID", value);
			}
		}
		
		virtual public System.String FilterGroupValue
		{
			get
			{
				return base.GetSystemString("FilterGroupValue");
			}
			
			set
			{
				base.SetSystemString("FilterGroupValue", value);
			}
		}
		
		virtual public System.String SiteAttributes
		{
			get
			{
				return base.GetSystemString("SiteAttributes");
			}
			
			set
			{
				base.SetSystemString("SiteAttributes", value);
			}
		}
		
		virtual public System.String SiteType
		{
			get
			{
				return base.GetSystemString("SiteType");
			}
			
			set
			{
				base.SetSystemString("SiteType", value);
			}
		}
		
		virtual public System.String SiteSignatories
		{
			get
			{
				return base.GetSystemString("SiteSignatories");
			}
			
			set
			{
				base.SetSystemString("SiteSignatories", value);
			}
		}
		
		virtual public System.String SignatureRequired
		{
			get
			{
				return base.GetSystemString("SignatureRequired");
			}
			
			set
			{
				base.SetSystemString("SignatureRequired", value);
			}
		}
		
		virtual public System.String PhotoRequired
		{
			get
			{
				return base.GetSystemString("PhotoRequired");
			}
			
			set
			{
				base.SetSystemString("PhotoRequired", value);
			}
		}
		
		virtual public System.String Mergeable
		{
			get
			{
				return base.GetSystemString("Mergeable");
			}
			
			set
			{
				base.SetSystemString("Mergeable", value);
			}
		}
		
		virtual public System.String JobAttributes
		{
			get
			{
				return base.GetSystemString("JobAttributes");
			}
			
			set
			{
				base.SetSystemString("JobAttributes", value);
			}
		}
		
		virtual public System.String Account
		{
			get
			{
				return base.GetSystemString("Account");
			}
			
			set
			{
				base.SetSystemString("Account", value);
			}
		}
		
		virtual public System.String SubAccount
		{
			get
			{
				return base.GetSystemString("SubAccount");
			}
			
			set
			{
				base.SetSystemString("SubAccount", value);
			}
		}
		
		#endregion

		#region String Properties

		/// <summary>
		/// The wrapper is created on first access and then cached, so every later call returns the
		/// same instance, and that instance reads this entity's current values.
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
		/// Leaving the wrapper out of serialization is harmless, because after deserialization the
		/// field is null and the str getter rebuilds the wrapper on first use.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// Gives a text view of every column. Reads turn null into an empty string, and writes turn
		/// empty input back into null, so a value cleared in a text field round-trips to a database
		/// NULL.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esMJobData entity)
			{
				this.entity = entity;
			}
			
			/// <summary>
			/// For string columns, the setter clears the value only when it is exactly
			/// String.Empty. A null value passes through Convert.ToString and still ends up null,
			/// while whitespace such as " " is stored as is.
			/// </summary>
			public System.String InternalJobID
			{
				get
				{
					System.String data = entity.InternalJobID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.InternalJobID = null;
			
					else
						entity.InternalJobID = Convert.ToString(value);
				}
			}
			
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.InternalJobSetID = null;
			
					else
						entity.InternalJobSetID = Convert.ToString(value);
				}
			}
			
			public System.String DisplayedJobID
			{
				get
				{
					System.String data = entity.DisplayedJobID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.DisplayedJobID = null;
			
					else
						entity.DisplayedJobID = Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// The getter formats the decimal with the current culture and keeps its scale, so
			/// 3.50m reads back as "3.50" under a culture whose separator is a full stop. The
			/// setter treats null or zero-length text as no value and otherwise parses with
			/// Convert.ToDecimal, so text such as "abc" raises a FormatException instead of
			/// clearing the column.
			/// </summary>
			public System.String JobSequence
			{
				get
				{
					System.Decimal? data = entity.JobSequence;
					return (data == null) ? String.Empty : (data.Value.ToString());
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobSequence = null;
			
					else
						entity.JobSequence = Convert.ToDecimal(value);
				}
			}
			
			public System.String JobType
			{
				get
				{
					System.String data = entity.JobType;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.JobType = null;
			
					else
						entity.JobType = Convert.ToString(value);
				}
			}
			
			public System.String CompanyID
			{
				get
				{
					System.String data = entity.CompanyID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.CompanyID = null;
			
					else
						entity.CompanyID = Convert.ToString(value);
				}
			}
			
			public System.String JobActive
			{
				get
				{
					System.String data = entity.JobActive;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.JobActive = null;
			
					else
						entity.JobActive = Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// The date is boxed and formatted with Convert.ToString under the current culture, and
			/// the setter parses it back with Convert.ToDateTime under the same culture. The round
			/// trip therefore holds only while the culture is unchanged. Text such as " " is not
			/// zero-length, so it reaches the parser and throws.
			/// </summary>
			public System.String JobWindowStart
			{
				get
				{
					System.DateTime? data = entity.JobWindowStart;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobWindowStart = (DateTime?)null;
			
					else
						entity.JobWindowStart = Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Same date handling as JobWindowStart: empty or null text clears the column, and any
			/// other text must parse under the current culture or a FormatException is thrown.
			/// </summary>
			public System.String JobWindowEnd
			{
				get
				{
					System.DateTime? data = entity.JobWindowEnd;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobWindowEnd = (DateTime?)null;
			
					else
						entity.JobWindowEnd = Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Follows the same rules as the other date members. The explicit (DateTime?)null cast
			/// only makes the assigned type match the nullable property.
			/// </summary>
			public System.String JobScheduledETA
			{
				get
				{
					System.DateTime? data = entity.JobScheduledETA;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobScheduledETA = (DateTime?)null;
			
					else
						entity.JobScheduledETA = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobAcceptRequired
			{
				get
				{
					System.String data = entity.JobAcceptRequired;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.JobAcceptRequired = null;
			
					else
						entity.JobAcceptRequired = Convert.ToString(value);
				}
			}
			
			/// <summary>
			/// Same text-to-date conversion as the other date members, so the display format
			/// depends on the culture of the thread reading it.
			/// </summary>
			public System.String JobCreationTime
			{
				get
				{
					System.DateTime? data = entity.JobCreationTime;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobCreationTime = (DateTime?)null;
			
					else
						entity.JobCreationTime = Convert.ToDateTime(value);
				}
			}
			
			/// <summary>
			/// Last of the date members. A write here replaces the stored value even when the
			/// parsed time is earlier than the one already held.
			/// </summary>
			public System.String JobLastServerUpdate
			{
				get
				{
					System.DateTime? data = entity.JobLastServerUpdate;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobLastServerUpdate = (DateTime?)null;
			
					else
						entity.JobLastServerUpdate = Convert.ToDateTime(value);
				}
			}
			
			public System.String Addressee
			{
				get
				{
					System.String data = entity.Addressee;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Addressee = null;
			
					else
						entity.Addressee = Convert.ToString(value);
				}
			}
			
			public System.String Organisation
			{
				get
				{
					System.String data = entity.Organisation;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Organisation = null;
			
					else
						entity.Organisation = Convert.ToString(value);
				}
			}
			
			public System.String FlatNo
			{
				get
				{
					System.String data = entity.FlatNo;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.FlatNo = null;
			
					else
						entity.FlatNo = Convert.ToString(value);
				}
			}
			
			public System.String BuildingNameNo
			{
				get
				{
					System.String data = entity.BuildingNameNo;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.BuildingNameNo = null;
			
					else
						entity.BuildingNameNo = Convert.ToString(value);
				}
			}
			
			public System.String StreetAddress
			{
				get
				{
					System.String data = entity.StreetAddress;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.StreetAddress = null;
			
					else
						entity.StreetAddress = Convert.ToString(value);
				}
			}
			
			public System.String District
			{
				get
				{
					System.String data = entity.District;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.District = null;
			
					else
						entity.District = Convert.ToString(value);
				}
			}
			
			public System.String Town
			{
				get
				{
					System.String data = entity.Town;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Town = null;
			
					else
						entity.Town = Convert.ToString(value);
				}
			}
			
			public System.String County
			{
				get
				{
					System.String data = entity.County;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.County = null;
			
					else
						entity.County = Convert.ToString(value);
				}
			}
			
			public System.String Region
			{
				get
				{
					System.String data = entity.Region;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Region = null;
			
					else
						entity.Region = Convert.ToString(value);
				}
			}
			
			public System.String Country
			{
				get
				{
					System.String data = entity.Country;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Country = null;
			
					else
						entity.Country = Convert.ToString(value);
				}
			}
			
			public System.String Postcode
			{
				get
				{
					System.String data = entity.Postcode;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Postcode = null;
			
					else
						entity.Postcode = Convert.ToString(value);
				}
			}
			
			public System.String SiteID
			{
				get
				{
					System.String data = entity.SiteID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.SiteID = null;
			
					else
						entity.SiteID = Convert.ToString(value);
				}
			}
			
			public System.String FilterGroupValue
			{
				get
				{
					System.String data = entity.FilterGroupValue;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.FilterGroupValue = null;
			
					else
						entity.FilterGroupValue = Convert.ToString(value);
				}
			}
			
			public System.String SiteAttributes
			{
				get
				{
					System.String data = entity.SiteAttributes;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.SiteAttributes = null;
			
					else
						entity.SiteAttributes = Convert.ToString(value);
				}
			}
			
			public System.String SiteType
			{
				get
				{
					System.String data = entity.SiteType;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.SiteType = null;
			
					else
						entity.SiteType = Convert.ToString(value);
				}
			}
			
			public System.String SiteSignatories
			{
				get
				{
					System.String data = entity.SiteSignatories;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.SiteSignatories = null;
			
					else
						entity.SiteSignatories = Convert.ToString(value);
				}
			}
			
			public System.String SignatureRequired
			{
				get
				{
					System.String data = entity.SignatureRequired;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.SignatureRequired = null;
			
					else
						entity.SignatureRequired = Convert.ToString(value);
				}
			}
			
			public System.String PhotoRequired
			{
				get
				{
					System.String data = entity.PhotoRequired;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.PhotoRequired = null;
			
					else
						entity.PhotoRequired = Convert.ToString(value);
				}
			}
			
			public System.String Mergeable
			{
				get
				{
					System.String data = entity.Mergeable;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Mergeable = null;
			
					else
						entity.Mergeable = Convert.ToString(value);
				}
			}
			
			public System.String JobAttributes
			{
				get
				{
					System.String data = entity.JobAttributes;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.JobAttributes = null;
			
					else
						entity.JobAttributes = Convert.ToString(value);
				}
			}
			
			public System.String Account
			{
				get
				{
					System.String data = entity.Account;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.Account = null;
			
					else
						entity.Account = Convert.ToString(value);
				}
			}
			
			public System.String SubAccount
			{
				get
				{
					System.String data = entity.SubAccount;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(String.Empty == value)
						entity.SubAccount = null;
			
					else
						entity.SubAccount = Convert.ToString(value);
				}
			}
		
			/// <summary>
			/// Set once by the constructor. Every read and write in this wrapper goes straight to
			/// this entity's properties, so the wrapper holds no values of its own.
			/// </summary>
			private esMJobData entity;
		}
		#endregion
		
		#region Utility Functions

		/// <summary>
		/// Must be applied to a query before it loads. It points the query's load callback at this
		/// entity, so results fill this object, and it shares the entity's connection, so the query
		/// runs against the same database settings.
		/// </summary>
		protected void InitQuery(esMJobDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
			
		/// <summary>
		/// Marked so that the debugger steps over this callback instead of stopping inside it.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{	
			// The table is copied into the entity first. The row-count check below therefore runs
			// on the already populated data, and the result of PopulateEntity is kept to return
			// afterwards.
			bool val = this.PopulateEntity(table);
			
			// An entity holds at most one record. For example, two rows sharing the same
			// InternalJobID make the load throw instead of quietly keeping one of them, and an
			// empty table passes this check and returns whatever PopulateEntity reported.
			if(this.RowCount > 1)
			{
				throw new Exception("esMJobData can only hold one record of data");
			}
			return val;
		}
			
		#endregion
	}
}
