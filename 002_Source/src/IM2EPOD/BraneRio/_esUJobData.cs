namespace BraneRio
{
	/// <summary>
	/// Abstract, so callers use a derived entity. A derived entity must override GetDynamicQuery
	/// for the dynamic-SQL load path to work.
	/// </summary>
	public abstract class esUJobData : EntityBase
	{
		/// <summary>
		/// Returns null here. LoadByPrimaryKeyDynamic dereferences the result at once, so a
		/// subclass has to override this to return a usable query, which is expected to be passed
		/// through InitQuery first.
		/// </summary>
		protected virtual esUJobDataQuery GetDynamicQuery()
		{
			return null;
		}
	
		public esUJobData()
		{
		}
	
		/// <summary>
		/// Wraps an existing DataRow through the base constructor instead of loading from the
		/// database.
		/// </summary>
		public esUJobData(System.Data.DataRow row) : base(row)
		{
		}
		
		#region LoadBy... Methods
		
		/// <summary>
		/// Chooses the load path from the connection's SqlAccessType. DynamicSQL builds a query,
		/// and every other access type falls to the stored procedure. Returns whether a record was
		/// found.
		/// </summary>
		public virtual bool LoadByPrimaryKey(string internalJobID)
		{
			if(base.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(internalJobID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalJobID);
			}
		}
		
		/// <summary>
		/// Same as the overload above, but the caller's sqlAccessType decides the path for this one
		/// call instead of the connection setting.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, string internalJobID)
		{
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
			{
				return LoadByPrimaryKeyDynamic(internalJobID);
			}
			else
			{
				return LoadByPrimaryKeyStoredProcedure(internalJobID);
			}
		}

		private bool LoadByPrimaryKeyDynamic(string internalJobID)
		{
			// The query comes from the overridable factory, so its connection and load callback
			// are whatever the subclass set up.
			esUJobDataQuery query = this.GetDynamicQuery();
			// Equality filter on the key column. Because the key is meant to be unique, at most
			// one row should come back; OnQueryLoaded throws if more do.
			query.Where(query.InternalJobID == internalJobID);
			return query.Load();
		}

		/// <summary>
		/// Sends the key as a single named parameter to the procedure named by
		/// es.spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(string internalJobID)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			// The parameter name "InternalJobID" has to match the stored procedure's parameter
			// name.
			parms.Add("InternalJobID",internalJobID);
			return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, base.es.spLoadByPrimaryKey, parms);
		}
		
		#endregion
		#region SetProperties

		/// <summary>
		/// Applies each entry by calling SetProperty, in the dictionary's enumeration order. Keys
		/// are cast to string by the foreach, so a non-string key throws InvalidCastException. An
		/// unknown name throws part-way through, and the values set before it stay applied.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Sets one value by property name. A known column receives a null or string value through
		/// the str wrapper, which parses text to the column type. A typed value goes to the typed
		/// property only when its runtime type matches exactly. A name with no metadata is written
		/// straight into the row if the table has that column, and otherwise an exception is
		/// thrown.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Creates a row on demand, so calling SetProperty on a freshly constructed entity
			// starts a new record instead of failing on a null Row.
			if (this.Row == null) this.AddNew();

			EntitySpaces.Interfaces.esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and text both take the string path. There, null and "" clear the column,
				// and other text is converted: for example, SetProperty("FinalJobSequence",
				// "12.5") calls str.FinalJobSequence, which stores 12.5m via Convert.ToDecimal
				// using the current culture.
				if (value == null || value is System.String)
				{
					// A name that exists in metadata but has no case here is ignored without
					// error.
					switch (name)
					{
						case "InternalJobID": this.str.InternalJobID = (string)value; break;						
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;						
						case "CurrentCapturedRecordID": this.str.CurrentCapturedRecordID = (string)value; break;						
						case "JobAcceptTime": this.str.JobAcceptTime = (string)value; break;						
						case "JobAcceptGPS": this.str.JobAcceptGPS = (string)value; break;						
						case "JobAcceptAnswer": this.str.JobAcceptAnswer = (string)value; break;						
						case "JobAcceptReason": this.str.JobAcceptReason = (string)value; break;						
						case "JobStarted": this.str.JobStarted = (string)value; break;						
						case "JobStartedTime": this.str.JobStartedTime = (string)value; break;						
						case "JobStartedGPS": this.str.JobStartedGPS = (string)value; break;						
						case "JobCompleted": this.str.JobCompleted = (string)value; break;						
						case "JobCompletedTime": this.str.JobCompletedTime = (string)value; break;						
						case "JobCompletedGPS": this.str.JobCompletedGPS = (string)value; break;						
						case "MergedIntoJobID": this.str.MergedIntoJobID = (string)value; break;						
						case "FinalJobSequence": this.str.FinalJobSequence = (string)value; break;						
						case "ResultSummary": this.str.ResultSummary = (string)value; break;						
						case "JobEnRouteTime": this.str.JobEnRouteTime = (string)value; break;						
						case "JobEnRouteGPS": this.str.JobEnRouteGPS = (string)value; break;						
						case "Updated": this.str.Updated = (string)value; break;						
						case "JobReceivedTime": this.str.JobReceivedTime = (string)value; break;						
						case "JobReceivedGPS": this.str.JobReceivedGPS = (string)value; break;												
					}
				}
				else
				{
					// Non-string values reach only the Guid, DateTime and Decimal columns listed
					// here. A non-string value for a string column such as InternalJobID hits the
					// default case and is dropped.
					switch (name)
					{
						case "CurrentCapturedRecordID": 
							if (value == null || value is System.Guid)
								this.CurrentCapturedRecordID = (System.Guid?)value;
							break;
						
						case "JobAcceptTime": 
							if (value == null || value is System.DateTime)
								this.JobAcceptTime = (System.DateTime?)value;
							break;
						
						case "JobAcceptGPS": 
							if (value == null || value is System.Guid)
								this.JobAcceptGPS = (System.Guid?)value;
							break;
						
						case "JobStartedTime": 
							if (value == null || value is System.DateTime)
								this.JobStartedTime = (System.DateTime?)value;
							break;
						
						case "JobStartedGPS": 
							if (value == null || value is System.Guid)
								this.JobStartedGPS = (System.Guid?)value;
							break;
						
						case "JobCompletedTime": 
							if (value == null || value is System.DateTime)
								this.JobCompletedTime = (System.DateTime?)value;
							break;
						
						case "JobCompletedGPS": 
							if (value == null || value is System.Guid)
								this.JobCompletedGPS = (System.Guid?)value;
							break;
						
						// The type test is exact: an int 5 is not a System.Decimal, so
						// SetProperty("FinalJobSequence", 5) leaves the column unchanged instead
						// of converting.
						case "FinalJobSequence": 
							if (value == null || value is System.Decimal)
								this.FinalJobSequence = (System.Decimal?)value;
							break;
						
						case "JobEnRouteTime": 
							if (value == null || value is System.DateTime)
								this.JobEnRouteTime = (System.DateTime?)value;
							break;
						
						case "JobEnRouteGPS": 
							if (value == null || value is System.Guid)
								this.JobEnRouteGPS = (System.Guid?)value;
							break;
						
						case "JobReceivedTime": 
							if (value == null || value is System.DateTime)
								this.JobReceivedTime = (System.DateTime?)value;
							break;
						
						case "JobReceivedGPS": 
							if (value == null || value is System.Guid)
								this.JobReceivedGPS = (System.Guid?)value;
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
				// Reached only when the name matches neither metadata nor a table column.
				throw new System.Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		#endregion

		/// <summary>
		/// Each typed property reads and writes the column of the same name through the base class
		/// helpers. A null value stands for a null column.
		/// </summary>
		public virtual string InternalJobID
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
		
		/// <summary>
		/// Nullable Guid column. Through str it is parsed with new Guid(text), so text that is not
		/// a valid GUID throws FormatException.
		/// </summary>
		public virtual System.Guid? CurrentCapturedRecordID
		{
			get
			{
				return base.GetSystemGuid("CurrentCapturedRecordID");
			}
			
			set
			{
				base.SetSystemGuid("CurrentCapturedRecordID", value);
			}
		}
		
		public virtual System.DateTime? JobAcceptTime
		{
			get
			{
				return base.GetSystemDateTime("JobAcceptTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobAcceptTime", value);
			}
		}
		
		public virtual System.Guid? JobAcceptGPS
		{
			get
			{
				return base.GetSystemGuid("JobAcceptGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobAcceptGPS", value);
			}
		}
		
		public virtual string JobAcceptAnswer
		{
			get
			{
				return base.GetSystemString("JobAcceptAnswer");
			}
			
			set
			{
				base.SetSystemString("JobAcceptAnswer", value);
			}
		}
		
		public virtual string JobAcceptReason
		{
			get
			{
				return base.GetSystemString("JobAcceptReason");
			}
			
			set
			{
				base.SetSystemString("JobAcceptReason", value);
			}
		}
		
		public virtual string JobStarted
		{
			get
			{
				return base.GetSystemString("JobStarted");
			}
			
			set
			{
				base.SetSystemString("JobStarted", value);
			}
		}
		
		public virtual System.DateTime? JobStartedTime
		{
			get
			{
				return base.GetSystemDateTime("JobStartedTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobStartedTime", value);
			}
		}
		
		public virtual System.Guid? JobStartedGPS
		{
			get
			{
				return base.GetSystemGuid("JobStartedGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobStartedGPS", value);
			}
		}
		
		public virtual string JobCompleted
		{
			get
			{
				return base.GetSystemString("JobCompleted");
			}
			
			set
			{
				base.SetSystemString("JobCompleted", value);
			}
		}
		
		public virtual System.DateTime? JobCompletedTime
		{
			get
			{
				return base.GetSystemDateTime("JobCompletedTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobCompletedTime", value);
			}
		}
		
		public virtual System.Guid? JobCompletedGPS
		{
			get
			{
				return base.GetSystemGuid("JobCompletedGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobCompletedGPS", value);
			}
		}
		
		public virtual string MergedIntoJobID
		{
			get
			{
				return base.GetSystemString("MergedIntoJobID");
			}
			
			set
			{
				base.SetSystemString("MergedIntoJobID", value);
			}
		}
		
		/// <summary>
		/// Decimal column. Through str it is parsed with Convert.ToDecimal, so the decimal
		/// separator follows the current culture.
		/// </summary>
		public virtual System.Decimal? FinalJobSequence
		{
			get
			{
				return base.GetSystemDecimal("FinalJobSequence");
			}
			
			set
			{
				base.SetSystemDecimal("FinalJobSequence", value);
			}
		}
		
		public virtual string ResultSummary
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
		
		public virtual System.DateTime? JobEnRouteTime
		{
			get
			{
				return base.GetSystemDateTime("JobEnRouteTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobEnRouteTime", value);
			}
		}
		
		public virtual System.Guid? JobEnRouteGPS
		{
			get
			{
				return base.GetSystemGuid("JobEnRouteGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobEnRouteGPS", value);
			}
		}
		
		public virtual string Updated
		{
			get
			{
				return base.GetSystemString("Updated");
			}
			
			set
			{
				base.SetSystemString("Updated", value);
			}
		}
		
		public virtual System.DateTime? JobReceivedTime
		{
			get
			{
				return base.GetSystemDateTime("JobReceivedTime");
			}
			
			set
			{
				base.SetSystemDateTime("JobReceivedTime", value);
			}
		}
		
		public virtual System.Guid? JobReceivedGPS
		{
			get
			{
				return base.GetSystemGuid("JobReceivedGPS");
			}
			
			set
			{
				base.SetSystemGuid("JobReceivedGPS", value);
			}
		}
		
		#region String Properties

		/// <summary>
		/// Use esUJobData.str to set/get properties as strings.
		/// </summary>
		public esUJobData.esStrings str
		{
			// Created lazily on first access and then reused for the entity's lifetime. Because
			// the field is not serialized, a deserialized entity rebuilds its wrapper here.
			get
			{
				if(esstrings == null)
				{
					esstrings = new esUJobData.esStrings(this);
				}
				return esstrings;
			}
		}
		
		#endregion		

		#region Query Logic		
		/// <summary>
		/// Points the query's load callback at this entity and gives it this entity's connection,
		/// so loading the query fills this object inside the same connection context.
		/// </summary>
		protected void InitQuery(esUJobDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntity)this).Connection;
		}		
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			// The row count is checked only after PopulateEntity has already filled the entity. A
			// multi-row result therefore throws with the data loaded, and the caller sees an
			// exception instead of a false return.
			bool dataFound = this.PopulateEntity(table);
			if (this.RowCount > 1)
			{
				throw new System.Exception("esUJobData can only hold one record of data");
			}
			
			return dataFound;
		}
		#endregion

		/// <summary>
		/// Excluded from serialization because the wrapper holds only a back reference to the
		/// entity and can be rebuilt by the str getter.
		/// </summary>
		[System.NonSerialized]
		private esUJobData.esStrings esstrings;
		
		/// <summary>
		/// A text view over one entity. Getters turn null into String.Empty, and setters turn null
		/// or "" into null. A null column therefore round-trips as "" and back to null, and an
		/// empty string can never be stored through this wrapper.
		/// </summary>
		public sealed class esStrings
		{
			/// <summary>
			/// The wrapper keeps the entity reference and has no state of its own, so reads always
			/// reflect the entity's current values.
			/// </summary>
			public esStrings(esUJobData entity)
			{
				this.entity = entity;
			}

			public System.String InternalJobID
			{
				get
				{
					System.String data = entity.InternalJobID;
					// For string columns, Convert.ToString returns the same text, so the getter
					// only replaces null with String.Empty.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InternalJobID = null;
					else
						entity.InternalJobID = System.Convert.ToString(value);
				}
			}

			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InternalJobSetID = null;
					else
						entity.InternalJobSetID = System.Convert.ToString(value);
				}
			}

			public System.String CurrentCapturedRecordID
			{
				get
				{
					System.Guid? data = entity.CurrentCapturedRecordID;
					// The Guid is formatted by its ToString, which gives the hyphenated
					// 32-hex-digit form that new Guid in the setter accepts back.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.CurrentCapturedRecordID = null;
					else
						entity.CurrentCapturedRecordID = new System.Guid(value);
				}
			}

			public System.String JobAcceptTime
			{
				get
				{
					System.DateTime? data = entity.JobAcceptTime;
					// The date is formatted with the current culture, and the setter parses with
					// Convert.ToDateTime under the same culture. Text written under one culture
					// may not parse under another.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Empty text clears the column. Any other unparseable text throws
					// FormatException from Convert.ToDateTime, and the column is left unchanged.
					if(value == null || value.Length == 0)
						entity.JobAcceptTime = null;
					else
						entity.JobAcceptTime = System.Convert.ToDateTime(value);
				}
			}

			public System.String JobAcceptGPS
			{
				get
				{
					System.Guid? data = entity.JobAcceptGPS;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobAcceptGPS = null;
					else
						entity.JobAcceptGPS = new System.Guid(value);
				}
			}

			public System.String JobAcceptAnswer
			{
				get
				{
					System.String data = entity.JobAcceptAnswer;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobAcceptAnswer = null;
					else
						entity.JobAcceptAnswer = System.Convert.ToString(value);
				}
			}

			public System.String JobAcceptReason
			{
				get
				{
					System.String data = entity.JobAcceptReason;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobAcceptReason = null;
					else
						entity.JobAcceptReason = System.Convert.ToString(value);
				}
			}

			public System.String JobStarted
			{
				get
				{
					System.String data = entity.JobStarted;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobStarted = null;
					else
						entity.JobStarted = System.Convert.ToString(value);
				}
			}

			public System.String JobStartedTime
			{
				get
				{
					System.DateTime? data = entity.JobStartedTime;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobStartedTime = null;
					else
						entity.JobStartedTime = System.Convert.ToDateTime(value);
				}
			}

			public System.String JobStartedGPS
			{
				get
				{
					System.Guid? data = entity.JobStartedGPS;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobStartedGPS = null;
					else
						entity.JobStartedGPS = new System.Guid(value);
				}
			}

			public System.String JobCompleted
			{
				get
				{
					System.String data = entity.JobCompleted;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobCompleted = null;
					else
						entity.JobCompleted = System.Convert.ToString(value);
				}
			}

			public System.String JobCompletedTime
			{
				get
				{
					System.DateTime? data = entity.JobCompletedTime;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobCompletedTime = null;
					else
						entity.JobCompletedTime = System.Convert.ToDateTime(value);
				}
			}

			public System.String JobCompletedGPS
			{
				get
				{
					System.Guid? data = entity.JobCompletedGPS;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobCompletedGPS = null;
					else
						entity.JobCompletedGPS = new System.Guid(value);
				}
			}

			public System.String MergedIntoJobID
			{
				get
				{
					System.String data = entity.MergedIntoJobID;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.MergedIntoJobID = null;
					else
						entity.MergedIntoJobID = System.Convert.ToString(value);
				}
			}

			public System.String FinalJobSequence
			{
				get
				{
					System.Decimal? data = entity.FinalJobSequence;
					// Formatted with the current culture. For example, 12.5 becomes "12.5" or
					// "12,5" depending on the culture's decimal separator, and the setter's
					// Convert.ToDecimal expects the same separator.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Empty text clears the column. Text that Convert.ToDecimal cannot parse
					// throws, and text too large for a decimal throws OverflowException.
					if(value == null || value.Length == 0)
						entity.FinalJobSequence = null;
					else
						entity.FinalJobSequence = System.Convert.ToDecimal(value);
				}
			}

			public System.String ResultSummary
			{
				get
				{
					System.String data = entity.ResultSummary;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.ResultSummary = null;
					else
						entity.ResultSummary = System.Convert.ToString(value);
				}
			}

			public System.String JobEnRouteTime
			{
				get
				{
					System.DateTime? data = entity.JobEnRouteTime;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobEnRouteTime = null;
					else
						entity.JobEnRouteTime = System.Convert.ToDateTime(value);
				}
			}

			public System.String JobEnRouteGPS
			{
				get
				{
					System.Guid? data = entity.JobEnRouteGPS;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobEnRouteGPS = null;
					else
						entity.JobEnRouteGPS = new System.Guid(value);
				}
			}

			public System.String Updated
			{
				get
				{
					// Updated is a string column, so any text is stored as given, with no date or
					// number parsing.
					System.String data = entity.Updated;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Updated = null;
					else
						entity.Updated = System.Convert.ToString(value);
				}
			}

			public System.String JobReceivedTime
			{
				get
				{
					System.DateTime? data = entity.JobReceivedTime;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobReceivedTime = null;
					else
						entity.JobReceivedTime = System.Convert.ToDateTime(value);
				}
			}

			public System.String JobReceivedGPS
			{
				get
				{
					System.Guid? data = entity.JobReceivedGPS;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.JobReceivedGPS = null;
					else
						entity.JobReceivedGPS = new System.Guid(value);
				}
			}
	
			/// <summary>
			/// Set once in the constructor. Every property of the wrapper reads and writes through
			/// this reference.
			/// </summary>
			private esUJobData entity;
		}
	}
}
