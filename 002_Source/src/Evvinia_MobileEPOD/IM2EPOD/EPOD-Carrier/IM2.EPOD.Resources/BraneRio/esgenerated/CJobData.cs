/*
 * Maps one data row's columns to typed nullable job properties and loads a single record by its
 * Guid key. The load runs through a dynamic query or a stored procedure, chosen by the access
 * type. Values can be written through typed properties, through the string-based esStrings wrapper
 * reached by str, or by name through SetProperty. SetProperty routes string or null values to
 * esStrings and other values to the typed properties. Loading depends on InitQuery, which attaches
 * OnQueryLoaded as the callback that fills the entity and rejects results of more than one row.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;


namespace BraneRio
{
	public abstract class esCJobData : EntityBase
	{
		/// <summary>
		/// Returns null here, but LoadByPrimaryKeyDynamic calls members on the result. The dynamic
		/// load path therefore needs a subclass that overrides this to return a query, as CJobData
		/// does.
		/// </summary>
		protected virtual esCJobDataQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esCJobData()
		
		{
		
		}
		
		/// <summary>
		/// Builds the entity over an existing DataRow instead of creating a new one.
		/// </summary>
		public esCJobData(DataRow row)			: base(row)
		
		{
		
		}
		
		/// <summary>
		/// Picks the load path from the connection's configured access type. DynamicSQL builds a
		/// Where on the Id column; any other value calls the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Same choice as the overload above, but the caller supplies the access type instead of
		/// reading it from the connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			// With the base class's null default, the Where call below throws a
			// NullReferenceException.
			esCJobDataQuery query = this.GetDynamicQuery();
			// Filters on the key column so at most one row should match; OnQueryLoaded throws if
			// more than one does.
			query.Where(query.Id == id);
			return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The key is passed under the parameter name ID to the procedure named by
			// es.spLoadByPrimaryKey.
			parms.Add("ID",id);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		
		public override void SetProperties(System.Collections.IDictionary values)
		{
			// The foreach casts each key to string, so a dictionary with a non-string key throws
			// InvalidCastException. Otherwise each key costs one SetProperty call, in the
			// dictionary's enumeration order.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		/// <summary>
		/// Sets one value by property name, trying metadata-known properties first, then raw table
		/// columns, and throwing if neither matches.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Creates a row when the entity has none, so setting a property on a new entity works
			// without an explicit AddNew first.
			if (this.Row == null) this.AddNew();

			// Looks up by property name, not column name, so Id matches here although its column
			// is ID.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
				// Null and string values go through esStrings, which turns null or empty text into
				// a null column and parses text for Guid and DateTime columns. For example, name
				// JobDriverETA with an empty string clears that column.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						// A non-empty string that is not a valid Guid makes the Guid constructor
						// in esStrings throw FormatException.
						case "Id": this.str.Id = (string)value; break;
						case "InternalJobID": this.str.InternalJobID = (string)value; break;
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;
						case "RecordCreateTime": this.str.RecordCreateTime = (string)value; break;
						case "PrimaryUser": this.str.PrimaryUser = (string)value; break;
						case "OtherUsers": this.str.OtherUsers = (string)value; break;
						case "JobCapturedData": this.str.JobCapturedData = (string)value; break;
						case "JobDriverETA": this.str.JobDriverETA = (string)value; break;
						case "JobDriverETATime": this.str.JobDriverETATime = (string)value; break;
						case "JobDriverETAReason": this.str.JobDriverETAReason = (string)value; break;
						case "JobDriverETAGPS": this.str.JobDriverETAGPS = (string)value; break;
						case "JobViewTime": this.str.JobViewTime = (string)value; break;
						case "JobViewGPS": this.str.JobViewGPS = (string)value; break;
						case "JobArrivalTime": this.str.JobArrivalTime = (string)value; break;
						case "JobArrivalGPS": this.str.JobArrivalGPS = (string)value; break;
						case "JobAccessTime": this.str.JobAccessTime = (string)value; break;
						case "JobAccessGPS": this.str.JobAccessGPS = (string)value; break;
						case "JobStatus": this.str.JobStatus = (string)value; break;
						case "JobStatusTime": this.str.JobStatusTime = (string)value; break;
						case "JobStatusGPS": this.str.JobStatusGPS = (string)value; break;
						case "SignatureImageGroupID": this.str.SignatureImageGroupID = (string)value; break;
						case "PhotoImageGroupID": this.str.PhotoImageGroupID = (string)value; break;
						case "Context": this.str.Context = (string)value; break;
						case "QuestionnaireID": this.str.QuestionnaireID = (string)value; break;
					}
				}
				else
				{
					// A typed value is assigned only when its runtime type matches the column. A
					// mismatched type, such as an int for Id, falls through without error. So does
					// any non-string value for a text column such as JobStatus, which has no case
					// here.
					switch (name)
					{
						case "Id":
							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
							break;
						case "RecordCreateTime":
							if (value == null || value is System.DateTime)
								this.RecordCreateTime = (System.DateTime?)value;
							break;
						case "JobDriverETA":
							if (value == null || value is System.DateTime)
								this.JobDriverETA = (System.DateTime?)value;
							break;
						case "JobDriverETATime":
							if (value == null || value is System.DateTime)
								this.JobDriverETATime = (System.DateTime?)value;
							break;
						case "JobDriverETAGPS":
							if (value == null || value is System.Guid)
								this.JobDriverETAGPS = (System.Guid?)value;
							break;
						case "JobViewTime":
							if (value == null || value is System.DateTime)
								this.JobViewTime = (System.DateTime?)value;
							break;
						case "JobViewGPS":
							if (value == null || value is System.Guid)
								this.JobViewGPS = (System.Guid?)value;
							break;
						case "JobArrivalTime":
							if (value == null || value is System.DateTime)
								this.JobArrivalTime = (System.DateTime?)value;
							break;
						case "JobArrivalGPS":
							if (value == null || value is System.Guid)
								this.JobArrivalGPS = (System.Guid?)value;
							break;
						case "JobAccessTime":
							if (value == null || value is System.DateTime)
								this.JobAccessTime = (System.DateTime?)value;
							break;
						case "JobAccessGPS":
							if (value == null || value is System.Guid)
								this.JobAccessGPS = (System.Guid?)value;
							break;
						case "JobStatusTime":
							if (value == null || value is System.DateTime)
								this.JobStatusTime = (System.DateTime?)value;
							break;
						case "JobStatusGPS":
							if (value == null || value is System.Guid)
								this.JobStatusGPS = (System.Guid?)value;
							break;
						case "SignatureImageGroupID":
							if (value == null || value is System.Guid)
								this.SignatureImageGroupID = (System.Guid?)value;
							break;
						case "PhotoImageGroupID":
							if (value == null || value is System.Guid)
								this.PhotoImageGroupID = (System.Guid?)value;
							break;
						case "QuestionnaireID":
							if (value == null || value is System.Guid)
								this.QuestionnaireID = (System.Guid?)value;
							break;
						default:
							break;
					}
				}
			}			
			else if(this.Row.Table.Columns.Contains(name))
		    {
                // A name with no property metadata but present as a column in the row's table is
                // written straight to the row, with no type check or conversion.
                this.Row[name] = value;
            }
			else
			{
				// Neither metadata nor a table column matched, so the name is rejected; the
				// message includes the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Maps to CJobData.ID
		/// </summary>
		virtual public System.Guid? Id
		{
			get
			{
				// The property is named Id but the column read and written is ID.
				return base.GetSystemGuid("ID");
			}
			
			set
			{
				base.SetSystemGuid("ID", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.InternalJobID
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
		
		/// <summary>
		/// Maps to CJobData.InternalJobSetID
		/// </summary>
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
		
		/// <summary>
		/// Maps to CJobData.RecordCreateTime
		/// </summary>
		virtual public System.DateTime? RecordCreateTime
		{
			get
			{
				return base.GetSystemDateTime("RecordCreateTime");
			}
			
			set
			{
				base.SetSystemDateTime("RecordCreateTime", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.PrimaryUser
		/// </summary>
		virtual public System.String PrimaryUser
		{
			get
			{
				return base.GetSystemString("PrimaryUser");
			}
			
			set
			{
				base.SetSystemString("PrimaryUser", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.OtherUsers
		/// </summary>
		virtual public System.String OtherUsers
		{
			get
			{
				return base.GetSystemString("OtherUsers");
			}
			
			set
			{
				base.SetSystemString("OtherUsers", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobCapturedData
		/// </summary>
		virtual public System.String JobCapturedData
		{
			get
			{
				return base.GetSystemString("JobCapturedData");
			}
			
			set
			{
				base.SetSystemString("JobCapturedData", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobDriverETA
		/// </summary>
		virtual public System.DateTime? JobDriverETA
		{
			get
			{
				return base.GetSystemDateTime("JobDriverETA");
			}
			
			set
			{
				base.SetSystemDateTime("JobDriverETA", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobDriverETATime
		/// </summary>
		virtual public System.DateTime? JobDriverETATime
		{
			get
			{
				return base.GetSystemDateTime("JobDriverETATime");
			}
			
			set
			{
				base.SetSystemDateTime("JobDriverETATime", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobDriverETAReason
		/// </summary>
		virtual public System.String JobDriverETAReason
		{
			get
			{
				return base.GetSystemString("JobDriverETAReason");
			}
			
			set
			{
				base.SetSystemString("JobDriverETAReason", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobDriverETAGPS
		/// </summary>
		virtual public System.Guid? JobDriverETAGPS
		{
			get
			{
				return base.GetSystemGuid("JobDriverETAGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobDriverETAGPS", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobViewTime
		/// </summary>
		virtual public System.DateTime? JobViewTime
		{
			get
			{
				return base.GetSystemDateTime("JobViewTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobViewTime", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobViewGPS
		/// </summary>
		virtual public System.Guid? JobViewGPS
		{
			get
			{
				return base.GetSystemGuid("JobViewGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobViewGPS", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobArrivalTime
		/// </summary>
		virtual public System.DateTime? JobArrivalTime
		{
			get
			{
				return base.GetSystemDateTime("JobArrivalTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobArrivalTime", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobArrivalGPS
		/// </summary>
		virtual public System.Guid? JobArrivalGPS
		{
			get
			{
				return base.GetSystemGuid("JobArrivalGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobArrivalGPS", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobAccessTime
		/// </summary>
		virtual public System.DateTime? JobAccessTime
		{
			get
			{
				return base.GetSystemDateTime("JobAccessTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobAccessTime", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobAccessGPS
		/// </summary>
		virtual public System.Guid? JobAccessGPS
		{
			get
			{
				return base.GetSystemGuid("JobAccessGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobAccessGPS", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobStatus
		/// </summary>
		virtual public System.String JobStatus
		{
			// JobStatus is one of the four columns the WorthRemembering check in CJobData tests
			// for null.
			get
			{
				return base.GetSystemString("JobStatus");
			}
			
			set
			{
				base.SetSystemString("JobStatus", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobStatusTime
		/// </summary>
		virtual public System.DateTime? JobStatusTime
		{
			get
			{
				return base.GetSystemDateTime("JobStatusTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobStatusTime", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.JobStatusGPS
		/// </summary>
		virtual public System.Guid? JobStatusGPS
		{
			get
			{
				return base.GetSystemGuid("JobStatusGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobStatusGPS", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.SignatureImageGroupID
		/// </summary>
		virtual public System.Guid? SignatureImageGroupID
		{
			get
			{
				return base.GetSystemGuid("SignatureImageGroupID");
			}
			
			set
			{
				base.SetSystemGuid("SignatureImageGroupID", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.PhotoImageGroupID
		/// </summary>
		virtual public System.Guid? PhotoImageGroupID
		{
			get
			{
				return base.GetSystemGuid("PhotoImageGroupID");
			}
			
			set
			{
				base.SetSystemGuid("PhotoImageGroupID", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.Context
		/// </summary>
		virtual public System.String Context
		{
			get
			{
				return base.GetSystemString("Context");
			}
			
			set
			{
				base.SetSystemString("Context", value);
			}
		}
		
		/// <summary>
		/// Maps to CJobData.QuestionnaireID
		/// </summary>
		virtual public System.Guid? QuestionnaireID
		{
			get
			{
				return base.GetSystemGuid("QuestionnaireID");
			}
			
			set
			{
				base.SetSystemGuid("QuestionnaireID", value);
			}
		}

		/// <summary>
		/// Created on first access and then reused, so every call returns the same wrapper bound to
		/// this entity.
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
		/// Excluded from serialization. After deserialization the field is null, and str builds a
		/// new wrapper on its next access.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;
		
		/// <summary>
		/// Presents every column as a string. Getters return an empty string for null, and setters
		/// store null for null or empty input, otherwise converting the text to the column's type.
		/// Round trip: setting Id to an empty string stores null, and reading it back gives an
		/// empty string, not null.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esCJobData entity)
			{
				this.entity = entity;
			}
			
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// Convert.ToString of a Guid gives the standard hyphenated form, which the
					// Guid constructor in the setter accepts back.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// A non-empty value must parse as a Guid. Text such as abc makes the Guid
					// constructor throw FormatException before anything is assigned, so Id keeps
					// its old value.
					if(value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = new System.Guid(value);
				}
			}
			
			public System.String InternalJobID
			{
				get
				{
					System.String data = entity.InternalJobID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Text columns pass through unchanged apart from the null and empty mapping,
					// so whitespace-only text is stored as given.
					if(value == null || value.Length == 0)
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
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = Convert.ToString(value);
				}
			}
			
			public System.String RecordCreateTime
			{
				get
				{
					System.DateTime? data = entity.RecordCreateTime;
					// The date is turned into text with the current culture, so the output depends
					// on the thread's culture settings.
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Convert.ToDateTime parses with the current culture. Text written under one
					// culture may throw FormatException under another, or be read with day and
					// month swapped.
					if(value == null || value.Length == 0)
						entity.RecordCreateTime = null;
					else
						entity.RecordCreateTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String PrimaryUser
			{
				get
				{
					System.String data = entity.PrimaryUser;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.PrimaryUser = null;
					else
						entity.PrimaryUser = Convert.ToString(value);
				}
			}
			
			public System.String OtherUsers
			{
				get
				{
					System.String data = entity.OtherUsers;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.OtherUsers = null;
					else
						entity.OtherUsers = Convert.ToString(value);
				}
			}
			
			public System.String JobCapturedData
			{
				get
				{
					System.String data = entity.JobCapturedData;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobCapturedData = null;
					else
						entity.JobCapturedData = Convert.ToString(value);
				}
			}
			
			public System.String JobDriverETA
			{
				get
				{
					System.DateTime? data = entity.JobDriverETA;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobDriverETA = null;
					else
						entity.JobDriverETA = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobDriverETATime
			{
				get
				{
					System.DateTime? data = entity.JobDriverETATime;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobDriverETATime = null;
					else
						entity.JobDriverETATime = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobDriverETAReason
			{
				get
				{
					System.String data = entity.JobDriverETAReason;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobDriverETAReason = null;
					else
						entity.JobDriverETAReason = Convert.ToString(value);
				}
			}
			
			public System.String JobDriverETAGPS
			{
				get
				{
					System.Guid? data = entity.JobDriverETAGPS;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobDriverETAGPS = null;
					else
						entity.JobDriverETAGPS = new System.Guid(value);
				}
			}
			
			public System.String JobViewTime
			{
				get
				{
					System.DateTime? data = entity.JobViewTime;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobViewTime = null;
					else
						entity.JobViewTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobViewGPS
			{
				get
				{
					System.Guid? data = entity.JobViewGPS;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobViewGPS = null;
					else
						entity.JobViewGPS = new System.Guid(value);
				}
			}
			
			public System.String JobArrivalTime
			{
				get
				{
					System.DateTime? data = entity.JobArrivalTime;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobArrivalTime = null;
					else
						entity.JobArrivalTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobArrivalGPS
			{
				get
				{
					System.Guid? data = entity.JobArrivalGPS;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobArrivalGPS = null;
					else
						entity.JobArrivalGPS = new System.Guid(value);
				}
			}
			
			public System.String JobAccessTime
			{
				get
				{
					System.DateTime? data = entity.JobAccessTime;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobAccessTime = null;
					else
						entity.JobAccessTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobAccessGPS
			{
				get
				{
					System.Guid? data = entity.JobAccessGPS;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobAccessGPS = null;
					else
						entity.JobAccessGPS = new System.Guid(value);
				}
			}
			
			public System.String JobStatus
			{
				get
				{
					System.String data = entity.JobStatus;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobStatus = null;
					else
						entity.JobStatus = Convert.ToString(value);
				}
			}
			
			public System.String JobStatusTime
			{
				get
				{
					System.DateTime? data = entity.JobStatusTime;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobStatusTime = null;
					else
						entity.JobStatusTime = Convert.ToDateTime(value);
				}
			}
			
			public System.String JobStatusGPS
			{
				get
				{
					System.Guid? data = entity.JobStatusGPS;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobStatusGPS = null;
					else
						entity.JobStatusGPS = new System.Guid(value);
				}
			}
			
			public System.String SignatureImageGroupID
			{
				get
				{
					System.Guid? data = entity.SignatureImageGroupID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.SignatureImageGroupID = null;
					else
						entity.SignatureImageGroupID = new System.Guid(value);
				}
			}
			
			public System.String PhotoImageGroupID
			{
				get
				{
					System.Guid? data = entity.PhotoImageGroupID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.PhotoImageGroupID = null;
					else
						entity.PhotoImageGroupID = new System.Guid(value);
				}
			}
			
			public System.String Context
			{
				get
				{
					System.String data = entity.Context;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Context = null;
					else
						entity.Context = Convert.ToString(value);
				}
			}
			
			public System.String QuestionnaireID
			{
				get
				{
					System.Guid? data = entity.QuestionnaireID;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.QuestionnaireID = null;
					else
						entity.QuestionnaireID = new System.Guid(value);
				}
			}
			

			/// <summary>
			/// Reads and writes go straight to this entity's typed properties; the wrapper keeps no
			/// copy of any value.
			/// </summary>
			private esCJobData entity;
		}
		#region Query Logic
		/// <summary>
		/// Must run before a query loads. It sets OnQueryLoaded as the load callback and gives the
		/// query this entity's connection, so the result fills this entity and uses the same
		/// connection settings.
		/// </summary>
		protected void InitQuery(esCJobDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}

		/// <summary>
		/// Marked so the debugger steps over this callback when Just My Code is enabled.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The loaded table is handed to PopulateEntity before the row-count check, so the
			// check sees the count after population.
			bool val = this.PopulateEntity(table);

			// An entity holds a single record. A query matching two rows, such as a filter broader
			// than the key, ends in an exception instead of keeping one row.
			if(this.RowCount > 1)
			{
				throw new Exception("esCJobData can only hold one record of data");
			}
			// Returns PopulateEntity's result as the callback's answer to the query.
			return val;
		}
		#endregion	
	}
}
