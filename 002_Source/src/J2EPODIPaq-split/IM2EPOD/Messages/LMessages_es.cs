/*
 * Typed entity over one row of the Messages table, with twelve columns. Typed properties read and
 * write the row through the base class's accessors by column name. The nested esStrings view
 * exposes each column as text and converts it back, treating null or empty text as null.
 * SetProperty routes named values to one of the two views. A primary-key load uses either a
 * dynamic query or a stored procedure; its table reaches OnQueryLoaded, which refuses more than
 * one row.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esLMessages : EntityBase
	{
		/// <summary>
		/// Returns null at this level. LoadByPrimaryKeyDynamic uses the result directly, so the
		/// dynamic path depends on an override that returns a real query.
		/// </summary>
		virtual protected esLMessagesQuery GetDynamicQuery()
		{
			return null;
		}

        public esLMessages()
		{	
		}
	
		/// <summary>
		/// Wraps an existing DataRow instead of starting with none; without a row, SetProperty adds
		/// one on demand.
		/// </summary>
		public esLMessages(DataRow row)
			: base(row)
		{	
		}
	
		// Load by Primary Key(s)
		public virtual bool LoadByPrimaryKey(System.String messageID)
		{
			// The load path comes from the connection's SqlAccessType. DynamicSQL builds a filter
			// on MessageID; any other value calls the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(messageID);
			else
				return LoadByPrimaryKeyStoredProcedure(messageID);
		}
	
		// Load by Primary Key(s)
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String messageID)
		{
			// Makes the same choice, but the caller picks the access type instead of the
			// connection.
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(messageID);
			else
				return LoadByPrimaryKeyStoredProcedure(messageID);
		}
	
		// Load by Primary Key(s) - using DynamicQuery
		private bool LoadByPrimaryKeyDynamic(System.String messageID)
		{
			// Filters on MessageID equality and loads. When the query was hooked up through
			// InitQuery, the loaded table goes to OnQueryLoaded, which fills this entity or throws
			// if more than one row matched.
			esLMessagesQuery query = this.GetDynamicQuery();
			query.Where(query.MessageID == messageID);
			return query.Load();
		}

		// Load by Primary Key(s) - using StoredProcedures
		private bool LoadByPrimaryKeyStoredProcedure(System.String messageID)
		{
			esParameters parms = new esParameters();
			// The parameter name MessageID is passed as given. The procedure name comes from
			// es.spLoadByPrimaryKey.
			parms.Add("MessageID",messageID);
	
	
            return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

        public override void SetProperties(IDictionary values)
        {
            // Keys are applied in the dictionary's enumeration order. The first name that cannot
            // be placed throws, and assignments made before it stay in place.
            foreach (string propertyName in values.Keys)
            {
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

		public override void SetProperty(string name, object value)
		{
            // An entity with no row gets one first, so setting a property on a fresh entity starts
            // a new record instead of failing.
            if (this.Row == null) this.AddNew();

            // The lookup is by property name; a null result means the name is not a mapped
            // property.
            esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Strings and null go through the esStrings view, which parses text into the
				// column's type. For example, "" for MessageDate becomes null, and "true" for
				// MessageRead becomes true. A mapped name missing from the switch is ignored.
				if (value == null || value is string)
				{
					switch (name)
					{
						case "MessageID": this.str.MessageID = (string)value; break;
						case "Sender": this.str.Sender = (string)value; break;
						case "MessageDate": this.str.MessageDate = (string)value; break;
						case "MessageTitle": this.str.MessageTitle = (string)value; break;
						case "MessageText": this.str.MessageText = (string)value; break;
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;
						case "OperatingSiteID": this.str.OperatingSiteID = (string)value; break;
						case "UserID": this.str.UserID = (string)value; break;
						case "Deleted": this.str.Deleted = (string)value; break;
						case "MessageRead": this.str.MessageRead = (string)value; break;
						case "ReceiptRequired": this.str.ReceiptRequired = (string)value; break;
						case "CreationDate": this.str.CreationDate = (string)value; break;
					}
				}
				else
				{
					// Typed values are accepted only for the three non-string columns, and only
					// when the runtime type matches. A DateTime for MessageDate is stored, but an
					// int for MessageRead, or any non-string for Sender, is dropped without error.
					switch (name)
					{
						case "MessageDate":
							if (value == null || value is System.DateTime)
								this.MessageDate = (System.DateTime?)value;
							break;

						case "MessageRead":
							if (value == null || value is System.Boolean)
								this.MessageRead = (System.Boolean?)value;
							break;

						case "CreationDate":
							if (value == null || value is System.DateTime)
								this.CreationDate = (System.DateTime?)value;
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
			    // A name unknown to the metadata but present in the row's table is written as
			    // given, with no conversion.
			    this.Row[name] = value;
			}
			else
			{
                // Any other name stops the call here; earlier changes to the row are kept.
                throw new Exception("SetProperty Error: '" + name + "' not found");
			}

		}
	
		/// <summary>
		/// Maps to Messages.MessageID
		/// </summary>
		virtual public System.String MessageID
		{
			// This key column is the one LoadByPrimaryKey filters on. Like every property here, it
			// goes straight to the current row through a base accessor by column name.
			get
			{
				return base.GetSystemString("MessageID");
			}
			
			set
			{
				base.SetSystemString("MessageID", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.Sender
		/// </summary>
		virtual public System.String Sender
		{
			get
			{
				return base.GetSystemString("Sender");
			}
			
			set
			{
				base.SetSystemString("Sender", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.MessageDate
		/// </summary>
		virtual public System.DateTime? MessageDate
		{
			get
			{
				return base.GetSystemDateTime("MessageDate");
			}
			
			set
			{
				base.SetSystemDateTime("MessageDate", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.MessageTitle
		/// </summary>
		virtual public System.String MessageTitle
		{
			get
			{
				return base.GetSystemString("MessageTitle");
			}
			
			set
			{
				base.SetSystemString("MessageTitle", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.MessageText
		/// </summary>
		virtual public System.String MessageText
		{
			get
			{
				return base.GetSystemString("MessageText");
			}
			
			set
			{
				base.SetSystemString("MessageText", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.InternalJobSetID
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
		/// Maps to Messages.OperatingSiteID
		/// </summary>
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
		
		/// <summary>
		/// Maps to Messages.UserID
		/// </summary>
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
		
		/// <summary>
		/// Maps to Messages.Deleted
		/// </summary>
		virtual public System.String Deleted
		{
			// Held as text rather than Boolean, so esStrings passes it through without conversion.
			get
			{
				return base.GetSystemString("Deleted");
			}
			
			set
			{
				base.SetSystemString("Deleted", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.MessageRead
		/// </summary>
		virtual public System.Boolean? MessageRead
		{
			// Nullable, so a row can hold no value at all. CopyFromMMessage always sets it to
			// false.
			get
			{
				return base.GetSystemBoolean("MessageRead");
			}
			
			set
			{
				base.SetSystemBoolean("MessageRead", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.ReceiptRequired
		/// </summary>
		virtual public System.String ReceiptRequired
		{
			get
			{
				return base.GetSystemString("ReceiptRequired");
			}
			
			set
			{
				base.SetSystemString("ReceiptRequired", value);
			}
		}
		
		/// <summary>
		/// Maps to Messages.CreationDate
		/// </summary>
		virtual public System.DateTime? CreationDate
		{
			get
			{
				return base.GetSystemDateTime("CreationDate");
			}
			
			set
			{
				base.SetSystemDateTime("CreationDate", value);
			}
		}

		/// <summary>
		/// Excluded from serialization. Because str creates the view whenever this field is null, a
		/// deserialized entity gets a fresh view on first access.
		/// </summary>
		[NonSerialized]
		private esLMessages.esStrings esstrings;
		public esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings = new esLMessages.esStrings(this);
				}
				
				return esstrings;
			}
		}
		
		/// <summary>
		/// Text view bound to one entity. Getters return an empty string for null. Setters store
		/// null for null or empty text, and otherwise convert the text to the column's type.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esLMessages entity)
			{
				this.entity = entity;
			}
			
			public System.String MessageID
			{
				get
				{
					System.String data = entity.MessageID;
					// Null becomes String.Empty, so a missing value and an empty one read the
					// same.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.MessageID = null;
					else entity.MessageID = Convert.ToString(value);
				}
			}
			
			public System.String Sender
			{
				get
				{
					System.String data = entity.Sender;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.Sender = null;
					else entity.Sender = Convert.ToString(value);
				}
			}
			
			public System.String MessageDate
			{
				get
				{
					System.DateTime? data = entity.MessageDate;
					// The date is formatted with the current culture, so the text depends on the
					// thread's culture settings.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.MessageDate = null;
					else entity.MessageDate = Convert.ToDateTime(value);
				}
			}
			
			public System.String MessageTitle
			{
				get
				{
					System.String data = entity.MessageTitle;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.MessageTitle = null;
					else entity.MessageTitle = Convert.ToString(value);
				}
			}
			
			public System.String MessageText
			{
				get
				{
					System.String data = entity.MessageText;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.MessageText = null;
					else entity.MessageText = Convert.ToString(value);
				}
			}
			
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.InternalJobSetID = null;
					else entity.InternalJobSetID = Convert.ToString(value);
				}
			}
			
			public System.String OperatingSiteID
			{
				get
				{
					System.String data = entity.OperatingSiteID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.OperatingSiteID = null;
					else entity.OperatingSiteID = Convert.ToString(value);
				}
			}
			
			public System.String UserID
			{
				get
				{
					System.String data = entity.UserID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.UserID = null;
					else entity.UserID = Convert.ToString(value);
				}
			}
			
			public System.String Deleted
			{
				get
				{
					System.String data = entity.Deleted;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.Deleted = null;
					else entity.Deleted = Convert.ToString(value);
				}
			}
			
			public System.String MessageRead
			{
				get
				{
					System.Boolean? data = entity.MessageRead;
					// Reads back as "True" or "False", or as an empty string when no value is
					// held.
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.MessageRead = null;
					else entity.MessageRead = Convert.ToBoolean(value);
				}
			}
			
			public System.String ReceiptRequired
			{
				get
				{
					System.String data = entity.ReceiptRequired;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.ReceiptRequired = null;
					else entity.ReceiptRequired = Convert.ToString(value);
				}
			}
			
			public System.String CreationDate
			{
				get
				{
					System.DateTime? data = entity.CreationDate;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{	if(value == null || value.Length == 0)	entity.CreationDate = null;
					else entity.CreationDate = Convert.ToDateTime(value);
				}
			}
			
			private esLMessages entity;
		}

        /// <summary>
        /// Helper assigns the Query property and calls the
        /// overridable InitQuery(query) method.    
        /// </summary>
        protected void InitQuery(esLMessagesQuery query)
        {
            // Hooks a query to this entity: its loaded table comes back to OnQueryLoaded, and it
            // runs on the entity's connection.
            query.OnLoadDelegate = OnQueryLoaded;
            query.es2.Connection = ((IEntity)this).Connection;
        }

        /// <summary>
        /// Called after any Query executes.
        /// </summary>
        [DebuggerNonUserCode]
        protected bool OnQueryLoaded(DataTable table)
        {
            // PopulateEntity's result becomes the result of the load.
            bool retVal = this.PopulateEntity(table);

            // A load into this entity may match at most one row. Two or more matches throw after
            // population instead of silently keeping one.
            if (this.RowCount > 1) 
            {
                throw new Exception("esLMessages can only hold one record of data");
            }

            return retVal;
        }
	}
}
