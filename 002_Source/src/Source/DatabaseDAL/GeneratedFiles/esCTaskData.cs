 /*
  * Abstract EntitySpaces entity base that holds one task record keyed by a Guid. It exposes each
  * column as a typed nullable property and also offers a nested string view of the same values. A
  * load by primary key runs either a dynamic query from GetDynamicQuery or a stored procedure,
  * depending on the access type. The dynamic path depends on InitQuery having set OnQueryLoaded as
  * the query's load callback; that callback fills the entity and rejects more than one row.
  * SetProperty and SetProperties assign columns by property name from loosely typed values, and
  * they route text through the str wrappers so it is parsed into Guid or DateTime.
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
	
	 
	/// <summary>
	/// Keeps no column values in fields of its own; every typed property reads and writes the row
	/// held by EntityBase, and the only extra state is the lazily created string view.
	/// </summary>
	public abstract class esCTaskData : EntityBase
	{		
		
		#region Query Logic
					
		/// <summary>
		/// Returns null at this level. LoadByPrimaryKeyDynamic calls Where and Load on the result
		/// without a check, so the dynamic load works only when an override returns a query.
		/// </summary>
		protected virtual esCTaskDataQuery GetDynamicQuery()
		{
			return null;
		}
				
		public esCTaskData()
		{
	
		}
	
		/// <summary>
		/// Wraps an existing DataRow through the base constructor, so the entity reads and writes
		/// that row rather than a new one.
		/// </summary>
		public esCTaskData(DataRow row)
			: base(row)
		{
	
		}
		
		
		/// <summary>
		/// Chooses the load path from the entity's connection: DynamicSQL builds a filtered query,
		/// and any other access type calls the stored procedure. It returns whatever the chosen
		/// path reports.
		/// </summary>
		public virtual bool LoadByPrimaryKey(
			
			System.Guid id
)
		{
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)				
				return LoadByPrimaryKeyDynamic( id);
			else
				return LoadByPrimaryKeyStoredProcedure( id);					
		}               
		
		/// <summary>
		/// Makes the same choice as the other overload but takes the access type from the caller,
		/// so the connection's setting is ignored for this call.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, 
			
			System.Guid id
)
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		private bool LoadByPrimaryKeyDynamic(
		
		System.Guid id
)
		{	
			// The query comes from the overridable factory; InitQuery is what links it back to
			// this entity's OnQueryLoaded and connection.
			esCTaskDataQuery query = this.GetDynamicQuery();
			query.Where(query.Id == id);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(
		
		System.Guid id
)
		{
			esParameters parms = new esParameters();
			
				// The parameter is named ID to match the stored procedure, whose name comes from
				// es.spLoadByPrimaryKey.
				parms.Add("ID",id);
			
			
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region IHierarchicalObject Members

		#endregion

		#region Properties
	
		#region SetProperties Method
	
		/// <summary>
		/// Applies the keys in the dictionary's enumeration order, each through SetProperty. The
		/// first name that is not found throws and leaves the earlier assignments in place.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		#endregion
		
		#region SetProperty Method
		
		/// <summary>
		/// Assigns one value by property name. Null and string values go through the str wrappers,
		/// which convert text to the column type. Other values are assigned only when their runtime
		/// type exactly matches the property's Guid or DateTime type; otherwise they are skipped
		/// without error. A name that is not a mapped property but is a column of the row's table
		/// is written raw, and any other name throws.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Creates a row first, so a new entity can take values without a separate AddNew call.
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null also takes this branch, so (string)null reaches the wrapper and the column
				// is stored as null.
				if (value == null || value.GetType().ToString() == "System.String")
				{
				
					// Use the strong type property
					switch (name)
					{	
							
						// Example: a well-formed Guid string is parsed by new Guid in the wrapper
						// and an empty string stores null, while malformed text throws
						// FormatException out of SetProperty.
						case "Id": this.str.Id = (string)value; break;							
						case "InternalTaskID": this.str.InternalTaskID = (string)value; break;														
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;														
						case "JobCapturedID": this.str.JobCapturedID = (string)value; break;							
						// DateTime text is parsed by Convert.ToDateTime under the current thread
						// culture, so which formats are accepted depends on that culture.
						case "RecordCreateTime": this.str.RecordCreateTime = (string)value; break;							
						case "TaskActualStart": this.str.TaskActualStart = (string)value; break;							
						case "TaskActualEnd": this.str.TaskActualEnd = (string)value; break;							
						case "TaskStatus": this.str.TaskStatus = (string)value; break;														
						case "TaskAttributes": this.str.TaskAttributes = (string)value; break;														
						case "SignatureImageGroupID": this.str.SignatureImageGroupID = (string)value; break;							
						case "PhotoImageGroupID": this.str.PhotoImageGroupID = (string)value; break;							
						case "ResultSummary": this.str.ResultSummary = (string)value; break;														
						case "TaskStatusTime": this.str.TaskStatusTime = (string)value; break;							
						case "TaskStatusGPS": this.str.TaskStatusGPS = (string)value; break;							
						case "TaskActualStartGPS": this.str.TaskActualStartGPS = (string)value; break;							
						case "TaskActualEndGPS": this.str.TaskActualEndGPS = (string)value; break;							
						case "QuestionnaireID": this.str.QuestionnaireID = (string)value; break;						
					}
				}
				else
				{
					// Only the Guid and DateTime properties have cases here. String properties
					// such as InternalTaskID fall to default, so a non-string value for them is
					// ignored.
					switch (name)
					{
						
						case "Id": 
							// The type check compares full type names exactly. For example, an int
							// passed for Id fails the check, and the break then leaves the column
							// unchanged. Value cannot be null in this branch, because null took
							// the string branch.
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.Id = (Guid?)value;
								break;
						
						case "JobCapturedID": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.JobCapturedID = (Guid?)value;
								break;
						
						case "RecordCreateTime": 
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.RecordCreateTime = (DateTime?)value;
								break;
						
						case "TaskActualStart": 
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.TaskActualStart = (DateTime?)value;
								break;
						
						case "TaskActualEnd": 
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.TaskActualEnd = (DateTime?)value;
								break;
						
						case "SignatureImageGroupID": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.SignatureImageGroupID = (Guid?)value;
								break;
						
						case "PhotoImageGroupID": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.PhotoImageGroupID = (Guid?)value;
								break;
						
						case "TaskStatusTime": 
							if (value == null || value.GetType().ToString() == "System.DateTime")
								this.TaskStatusTime = (DateTime?)value;
								break;
						
						case "TaskStatusGPS": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.TaskStatusGPS = (Guid?)value;
								break;
						
						case "TaskActualStartGPS": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.TaskActualStartGPS = (Guid?)value;
								break;
						
						case "TaskActualEndGPS": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.TaskActualEndGPS = (Guid?)value;
								break;
						
						case "QuestionnaireID": 
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.QuestionnaireID = (Guid?)value;
								break;
						
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// This raw assignment bypasses the typed setters and every conversion, so the
				// DataTable column's own type decides what is accepted.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}			
		}
		#endregion		
		
		
		
		///<summary>
		/// Maps to CTaskData.ID
		///</summary>
		virtual public System.Guid? Id
		{
			get
			{
				// Each typed property in this region reads and writes its column by the literal
				// name passed to EntityBase's typed accessor, so that string must match the
				// table's column name exactly.
				return base.GetSystemGuid("ID");
			}
			
			set
			{
				base.SetSystemGuid("ID", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.InternalTaskID
		///</summary>
		virtual public System.String InternalTaskID
		{
			get
			{
				return base.GetSystemString("InternalTaskID");
			}
			
			set
			{
				base.SetSystemString("InternalTaskID", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.InternalJobSetID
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
		/// Maps to CTaskData.JobCapturedID
		///</summary>
		virtual public System.Guid? JobCapturedID
		{
			get
			{
				return base.GetSystemGuid("JobCapturedID");
			}
			
			set
			{
				base.SetSystemGuid("JobCapturedID", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.RecordCreateTime
		///</summary>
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
		
		///<summary>
		/// Maps to CTaskData.TaskActualStart
		///</summary>
		virtual public System.DateTime? TaskActualStart
		{
			get
			{
				return base.GetSystemDateTime("TaskActualStart");
			}
			
			set
			{
				base.SetSystemDateTime("TaskActualStart", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskActualEnd
		///</summary>
		virtual public System.DateTime? TaskActualEnd
		{
			get
			{
				return base.GetSystemDateTime("TaskActualEnd");
			}
			
			set
			{
				base.SetSystemDateTime("TaskActualEnd", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskStatus
		///</summary>
		virtual public System.String TaskStatus
		{
			get
			{
				return base.GetSystemString("TaskStatus");
			}
			
			set
			{
				base.SetSystemString("TaskStatus", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskAttributes
		///</summary>
		virtual public System.String TaskAttributes
		{
			get
			{
				return base.GetSystemString("TaskAttributes");
			}
			
			set
			{
				base.SetSystemString("TaskAttributes", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.SignatureImageGroupID
		///</summary>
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
		
		///<summary>
		/// Maps to CTaskData.PhotoImageGroupID
		///</summary>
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
		
		///<summary>
		/// Maps to CTaskData.ResultSummary
		///</summary>
		virtual public System.String ResultSummary
		{
			get
			{
				return base.GetSystemString("ResultSummary");
			}
			
			set
			{
				base.SetSystemString("ResultSummary", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskStatusTime
		///</summary>
		virtual public System.DateTime? TaskStatusTime
		{
			get
			{
				return base.GetSystemDateTime("TaskStatusTime");
			}
			
			set
			{
				base.SetSystemDateTime("TaskStatusTime", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskStatusGPS
		///</summary>
		virtual public System.Guid? TaskStatusGPS
		{
			get
			{
				return base.GetSystemGuid("TaskStatusGPS");
			}
			
			set
			{
				base.SetSystemGuid("TaskStatusGPS", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskActualStartGPS
		///</summary>
		virtual public System.Guid? TaskActualStartGPS
		{
			get
			{
				return base.GetSystemGuid("TaskActualStartGPS");
			}
			
			set
			{
				base.SetSystemGuid("TaskActualStartGPS", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.TaskActualEndGPS
		///</summary>
		virtual public System.Guid? TaskActualEndGPS
		{
			get
			{
				return base.GetSystemGuid("TaskActualEndGPS");
			}
			
			set
			{
				base.SetSystemGuid("TaskActualEndGPS", value);
			}
		}
		
		///<summary>
		/// Maps to CTaskData.QuestionnaireID
		///</summary>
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

		#endregion
		
		#region String Properties

		public esStrings str
		{
			get
			{
				// Creates the string view on first use and then reuses it. The field is
				// NonSerialized, so after deserialization it is null and is rebuilt here on the
				// next access.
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
		/// A string view over the same entity with no storage of its own. Getters format the typed
		/// value and return the empty string for null; setters store null for null or empty text
		/// and otherwise parse it into the column type. Round trip: a null column reads as the
		/// empty string, and writing that back stores null again.
		/// </summary>
		public sealed class esStrings
		{						
			private esCTaskData entity;
			
			public esStrings(esCTaskData entity)
			{
				this.entity = entity;
			}

			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// Convert.ToString on a Guid gives its hyphenated form, which new Guid in the
					// setter accepts, so reading a value and writing it back reproduces the same
					// Guid.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.Id = null;
					else
						entity.Id = new Guid(value);
				}
			}
							
			public System.String InternalTaskID
			{
				get
				{
					System.String data = entity.InternalTaskID;
					// For string columns the conversion leaves the text unchanged, so only the
					// null-to-empty mapping has any effect.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					// Empty text becomes null rather than an empty string, so the column can never
					// be set to an empty string through this view.
					if (value == null || value.Length == 0) 
						entity.InternalTaskID = null;
					else
						entity.InternalTaskID = Convert.ToString(value);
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
							
			public System.String JobCapturedID
			{
				get
				{
					System.Guid? data = entity.JobCapturedID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.JobCapturedID = null;
					else
						entity.JobCapturedID = new Guid(value);
				}
			}
							
			public System.String RecordCreateTime
			{
				get
				{
					System.DateTime? data = entity.RecordCreateTime;
					// Formatting here and parsing in the setter both use the current culture. Text
					// written under one culture may fail to parse, or parse differently, under
					// another.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.RecordCreateTime = null;
					else
						entity.RecordCreateTime = Convert.ToDateTime(value);
				}
			}
							
			public System.String TaskActualStart
			{
				get
				{
					System.DateTime? data = entity.TaskActualStart;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskActualStart = null;
					else
						entity.TaskActualStart = Convert.ToDateTime(value);
				}
			}
							
			public System.String TaskActualEnd
			{
				get
				{
					System.DateTime? data = entity.TaskActualEnd;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskActualEnd = null;
					else
						entity.TaskActualEnd = Convert.ToDateTime(value);
				}
			}
							
			public System.String TaskStatus
			{
				get
				{
					System.String data = entity.TaskStatus;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskStatus = null;
					else
						entity.TaskStatus = Convert.ToString(value);
				}
			}
							
			public System.String TaskAttributes
			{
				get
				{
					System.String data = entity.TaskAttributes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskAttributes = null;
					else
						entity.TaskAttributes = Convert.ToString(value);
				}
			}
							
			public System.String SignatureImageGroupID
			{
				get
				{
					System.Guid? data = entity.SignatureImageGroupID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.SignatureImageGroupID = null;
					else
						entity.SignatureImageGroupID = new Guid(value);
				}
			}
							
			public System.String PhotoImageGroupID
			{
				get
				{
					System.Guid? data = entity.PhotoImageGroupID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.PhotoImageGroupID = null;
					else
						entity.PhotoImageGroupID = new Guid(value);
				}
			}
							
			public System.String ResultSummary
			{
				get
				{
					System.String data = entity.ResultSummary;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.ResultSummary = null;
					else
						entity.ResultSummary = Convert.ToString(value);
				}
			}
							
			public System.String TaskStatusTime
			{
				get
				{
					System.DateTime? data = entity.TaskStatusTime;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskStatusTime = null;
					else
						entity.TaskStatusTime = Convert.ToDateTime(value);
				}
			}
							
			public System.String TaskStatusGPS
			{
				get
				{
					System.Guid? data = entity.TaskStatusGPS;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskStatusGPS = null;
					else
						entity.TaskStatusGPS = new Guid(value);
				}
			}
							
			public System.String TaskActualStartGPS
			{
				get
				{
					System.Guid? data = entity.TaskActualStartGPS;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskActualStartGPS = null;
					else
						entity.TaskActualStartGPS = new Guid(value);
				}
			}
							
			public System.String TaskActualEndGPS
			{
				get
				{
					System.Guid? data = entity.TaskActualEndGPS;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.TaskActualEndGPS = null;
					else
						entity.TaskActualEndGPS = new Guid(value);
				}
			}
							
			public System.String QuestionnaireID
			{
				get
				{
					System.Guid? data = entity.QuestionnaireID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if (value == null || value.Length == 0) 
						entity.QuestionnaireID = null;
					else
						entity.QuestionnaireID = new Guid(value);
				}
			}
		}
		#endregion
	
		#region IEsProviderMetadata Members
	
		
	
		#endregion
	
		protected void InitQuery(esCTaskDataQuery query)
		{
			// Makes OnQueryLoaded the query's load callback and gives the query this entity's
			// connection, so a dynamic load fills this entity using the same database settings.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// The row count check comes after PopulateEntity, because RowCount reflects only the
			// rows that call has just loaded.
			bool val = this.PopulateEntity(table);
				
			// Enforces the single-record rule: zero or one row passes and returns the populate
			// result, while two or more rows throw.
			if (this.RowCount > 1)
			{
				throw new Exception("esCTaskData can only hold one record of data");
			}
			
			return val;
		}
	}
}
