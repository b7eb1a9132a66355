/*
 * Defines an abstract EntitySpaces entity that holds one row of a messages table. Its typed
 * properties read and write that row through the base column accessors, keyed by MMessagesMetadata
 * column names. LoadByPrimaryKey picks between two paths based on the access type: a dynamic query
 * from GetDynamicQuery, or the stored procedure named by es.spLoadByPrimaryKey. A query wired up
 * by InitQuery passes its result table to OnQueryLoaded, which fills the entity and refuses more
 * than one row. The nested esStrings view shows every column as text and converts null and empty
 * values in both directions.
 */
using System;
using System.Collections;
using System.Data;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esMMessages : EntityBase
	{
		/// <summary>
		/// The base returns null, so a derived class must override this before dynamic loading can
		/// work. Otherwise the query dereference in LoadByPrimaryKeyDynamic throws a
		/// NullReferenceException.
		/// </summary>
		protected virtual esMMessagesQuery GetDynamicQuery()
		{
			return null;
		}

 		public esMMessages()
		{
		}

		/// <summary>
		/// Binds the entity to an existing DataRow through the base constructor instead of starting
		/// with no row.
		/// </summary>
		public esMMessages(DataRow row) : base(row)
		{
		}
			
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Chooses the load path from the connection's access type. DynamicSQL builds a filter on
		/// MessageID, and any other value calls the primary key stored procedure. Returns whatever
		/// the chosen load returns.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String messageID)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(messageID);
			else
				return LoadByPrimaryKeyStoredProcedure(messageID);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// using the provided SqlAccessType
		/// </summary>
		/// <param name="sqlAccessType">The sql access type.</param>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String messageID)
		{
			// Same dispatch as the other overload, except that the caller's access type replaces
			// the connection setting for this one call.
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(messageID);
			else
				return LoadByPrimaryKeyStoredProcedure(messageID);
		}

		/// <summary>
		/// Takes a query from GetDynamicQuery, filters it on MessageID equality and loads it. The
		/// rows reach this entity only if the query's OnLoadDelegate points here, which is what
		/// InitQuery sets up.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.String messageID)
		{
			esMMessagesQuery query = this.GetDynamicQuery();
			query.Where(query.MessageID == messageID);
			return query.Load();
		}

		/// <summary>
		/// Passes the key as a parameter named MessageID to the procedure in es.spLoadByPrimaryKey,
		/// so that name has to match the procedure's parameter.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.String messageID)
		{
			esParameters parms = new esParameters();
			parms.Add("MessageID", messageID);
			return base.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}		
		#endregion
		
		#region Properties


		/// <summary>
		/// Applies each dictionary entry through SetProperty in enumeration order. An unknown key
		/// throws partway through, and the entries already applied stay set.
		/// </summary>
		public override void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Checks in order: a metadata column matched by property name gets the typed handling
		/// below. Failing that, a raw column of that name in the row's table takes the value as-is.
		/// Failing both, it throws. A value that fits neither switch for a metadata column is
		/// dropped without error; for example, an int passed for MessageID changes nothing.
		/// </summary>
		public override void SetProperty(string name, object value)
		{
			// Use an instance property so we use the _columns collection,
			//  this way we catch any N/A columns
			if (this.Row == null) this.AddNew();
			
            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
            
			if (col != null)
			{
				// String or null input for a String-typed column goes through the esStrings view,
				// so an empty string is stored as null.
				if ((value == null || value is System.String) && 
						     Object.ReferenceEquals(col.Type, typeof(System.String)))
				{
                    switch (name)
                    {
	                    case "MessageID" : this.str.MessageID = (string)value; break;                 
	                    case "Sender" : this.str.Sender = (string)value; break;                 
	                    case "MessageDate" : this.str.MessageDate = (string)value; break;                 
	                    case "MessageTitle" : this.str.MessageTitle = (string)value; break;                 
	                    case "MessageText" : this.str.MessageText = (string)value; break;                 
	                    case "InternalJobSetID" : this.str.InternalJobSetID = (string)value; break;                 
	                    case "OperatingSiteID" : this.str.OperatingSiteID = (string)value; break;                 
	                    case "UserID" : this.str.UserID = (string)value; break;                 
	                    case "SerialNo" : this.str.SerialNo = (string)value; break;                 
	                    case "Deleted" : this.str.Deleted = (string)value; break;                 
	                    case "MessageAttributes" : this.str.MessageAttributes = (string)value; break;                 
	                    case "ReceiptRequired" : this.str.ReceiptRequired = (string)value; break;                 
	                    case "CreationDate" : this.str.CreationDate = (string)value; break;                 
                        default: break;
                    }
				}
				
				// Date columns accept only a DateTime or null, and null clears the date. Any other
				// value leaves the column unchanged.
				switch (name)
				{
                    case "MessageDate" :
					
						if (value == null || value is System.DateTime)
							this.MessageDate = (System.DateTime?)value;
							break;
                    case "CreationDate" :
					
						if (value == null || value is System.DateTime)
							this.CreationDate = (System.DateTime?)value;
							break;
					default:
						break;
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A column that exists in the row's table but not in the metadata is written
				// untyped, with no conversion.
				this.Row[name] = value;
			}
			else
			{
				// Reached only when the name matches neither a metadata property nor a table
				// column. The message includes the name.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}				
        }
		
		/// <summary>
		/// Each column property reads and writes the current row through the base typed accessors,
		/// keyed by the MMessagesMetadata column name.
		/// </summary>
		public virtual System.String MessageID
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.MessageID);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.MessageID, value);
			}
		}
		
		public virtual System.String Sender
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.Sender);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.Sender, value);
			}
		}
		
		/// <summary>
		/// Nullable, so the date can be cleared by assigning null, which SetProperty does when it
		/// receives null.
		/// </summary>
		public virtual System.DateTime? MessageDate
		{
			get
			{
				return base.GetSystemDateTime(MMessagesMetadata.ColumnNames.MessageDate);
			}
			
			set
			{
				base.SetSystemDateTime(MMessagesMetadata.ColumnNames.MessageDate, value);
			}
		}
		
		public virtual System.String MessageTitle
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.MessageTitle);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.MessageTitle, value);
			}
		}
		
		public virtual System.String MessageText
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.MessageText);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.MessageText, value);
			}
		}
		
		public virtual System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		public virtual System.String OperatingSiteID
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.OperatingSiteID);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.OperatingSiteID, value);
			}
		}
		
		public virtual System.String UserID
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.UserID);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.UserID, value);
			}
		}
		
		public virtual System.String SerialNo
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.SerialNo);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.SerialNo, value);
			}
		}
		
		public virtual System.String Deleted
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.Deleted);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.Deleted, value);
			}
		}
		
		public virtual System.String MessageAttributes
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.MessageAttributes);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.MessageAttributes, value);
			}
		}
		
		public virtual System.String ReceiptRequired
		{
			get
			{
				return base.GetSystemString(MMessagesMetadata.ColumnNames.ReceiptRequired);
			}
			
			set
			{
				base.SetSystemString(MMessagesMetadata.ColumnNames.ReceiptRequired, value);
			}
		}
		
		public virtual System.DateTime? CreationDate
		{
			get
			{
				return base.GetSystemDateTime(MMessagesMetadata.ColumnNames.CreationDate);
			}
			
			set
			{
				base.SetSystemDateTime(MMessagesMetadata.ColumnNames.CreationDate, value);
			}
		}
		
		/// <summary>
		/// Created on first use and reused after that. It keeps a reference back to this entity, so
		/// it reads and writes the current row.
		/// </summary>
		public esMMessages.esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings = new esMMessages.esStrings(this);
				}

				return esstrings;
			}		
		}

		/// <summary>
		/// Left out of serialization. After deserialization the field is null, and str creates it
		/// again on the next access.
		/// </summary>
		[NonSerialized]
		private esMMessages.esStrings esstrings;
		#endregion

        #region Query Logic
		/// <summary>
		/// Sets the query's load callback to OnQueryLoaded and gives it this entity's connection,
		/// so a later query.Load fills this entity. Call it before Load.
		/// </summary>
		protected void InitQuery(esMMessagesQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
        }

        /// <summary>
        /// Fills the entity from the table first and checks the count afterwards, so a result with
        /// two rows throws after both are already loaded. Otherwise it returns PopulateEntity's
        /// result.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected bool OnQueryLoaded(DataTable table)
        {
            bool val = this.PopulateEntity(table);

            // Is there supposed to be only ONE record
            if (this.RowCount > 1)
            {
                throw new Exception("esMMessages can only hold one record of data");
            }

            return val;
        }
        #endregion
		
    	#region String Property Getters/Setters
		/// <summary>
		/// Text view of every column. Getters turn null into String.Empty, and setters turn null or
		/// empty into null, so "" is stored as null and read back as "". Date columns go through
		/// Convert, which uses the current culture.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esMMessages entity)
			{
				this.entity = entity;
			}			
		
			public System.String MessageID
			{
				get
				{					
					System.String data = entity.MessageID;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.MessageID = null;
					else
						entity.MessageID = Convert.ToString(value);
				}
			}

			public System.String Sender
			{
				get
				{					
					System.String data = entity.Sender;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Sender = null;
					else
						entity.Sender = Convert.ToString(value);
				}
			}

			public System.String MessageDate
			{
				get
				{
					System.DateTime? data = entity.MessageDate;
					// Formats the boxed DateTime with Convert.ToString, using the current
					// culture's default date and time pattern.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				// Text that cannot be parsed makes Convert.ToDateTime throw a FormatException
				// before the assignment, so the stored date stays as it was.
				set
				{
					if(value == null || value.Length == 0) 
						entity.MessageDate = null;
					else
						entity.MessageDate = Convert.ToDateTime(value);
				}
			}

			public System.String MessageTitle
			{
				get
				{					
					System.String data = entity.MessageTitle;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.MessageTitle = null;
					else
						entity.MessageTitle = Convert.ToString(value);
				}
			}

			public System.String MessageText
			{
				get
				{					
					System.String data = entity.MessageText;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.MessageText = null;
					else
						entity.MessageText = Convert.ToString(value);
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
					if(value == null || value.Length == 0) 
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
					if(value == null || value.Length == 0) 
						entity.OperatingSiteID = null;
					else
						entity.OperatingSiteID = Convert.ToString(value);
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
					if(value == null || value.Length == 0) 
						entity.UserID = null;
					else
						entity.UserID = Convert.ToString(value);
				}
			}

			public System.String SerialNo
			{
				get
				{					
					System.String data = entity.SerialNo;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.SerialNo = null;
					else
						entity.SerialNo = Convert.ToString(value);
				}
			}
						
			public System.String Deleted
			{
				get
				{					
					System.String data = entity.Deleted;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.Deleted = null;
					else
						entity.Deleted = Convert.ToString(value);
				}
			}

			public System.String MessageAttributes
			{
				get
				{					
					System.String data = entity.MessageAttributes;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.MessageAttributes = null;
					else
						entity.MessageAttributes = Convert.ToString(value);
				}
			}

			public System.String ReceiptRequired
			{
				get
				{					
					System.String data = entity.ReceiptRequired;
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0) 
						entity.ReceiptRequired = null;
					else
						entity.ReceiptRequired = Convert.ToString(value);
				}
			}

			public System.String CreationDate
			{
				get
				{
					System.DateTime? data = entity.CreationDate;
					// Same formatting as MessageDate, applied to CreationDate.
					return data == null ? String.Empty : Convert.ToString(data);
				}
				
				// Same parsing as MessageDate: null or empty clears the date, and unparseable text
				// throws.
				set
				{
					if(value == null || value.Length == 0) 
						entity.CreationDate = null;
					else
						entity.CreationDate = Convert.ToDateTime(value);
				}
			}

			/// <summary>
			/// The entity this view reads and writes, set once in the constructor.
			/// </summary>
			private esMMessages entity;
		}
		#endregion
	}
}
