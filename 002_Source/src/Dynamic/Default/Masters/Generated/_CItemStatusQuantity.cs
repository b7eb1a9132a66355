/*
 * An EntitySpaces entity base that holds one item-status-quantity row and exposes its columns as
 * typed nullable properties and as text through a nested string accessor. Loading by primary key
 * goes through either a dynamic query or a stored procedure, chosen from the connection setting or
 * an explicit argument. The dynamic path depends on a subclass overriding GetDynamicQuery, and on
 * InitQuery having pointed that query's load callback at OnQueryLoaded so the results fill this
 * entity. SetProperty sends each named value to the typed property or the string accessor,
 * depending on the value's runtime type.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Collections;
using System.Collections.Generic;

namespace BraneRio
{
	/// <summary>
	/// Abstract, so a derived class supplies the query object used for dynamic loading.
	/// </summary>
	public abstract class esCItemStatusQuantity : EntityBase
	{
		#region Dynamic Query Methods

		/// <summary>
		/// Returns null here, but LoadByPrimaryKeyDynamic calls Where on the result. Dynamic
		/// loading therefore needs an override that returns a real query.
		/// </summary>
		protected virtual esCItemStatusQuantityQuery GetDynamicQuery()
		{
			return null;
		}

		#endregion Dynamic Query Methods

		public esCItemStatusQuantity()
		{
		}

		/// <summary>
		/// Wraps an existing DataRow through the base class instead of loading from the database.
		/// </summary>
		public esCItemStatusQuantity(DataRow row)
			: base(row)
		{
		}

   		#region LoadBy primary Key

		/// <summary>
		/// Loads an entity from the database
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			// Any access type other than DynamicSQL takes the stored procedure path.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		/// <summary>
		/// Loads an entity from the database
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			// Same dispatch as the overload above, but the caller's argument replaces the
			// connection's configured access type.
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}

		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esCItemStatusQuantityQuery query = this.GetDynamicQuery();
			// Filters on the ID column. When InitQuery has wired the query, the value returned by
			// Load comes from OnQueryLoaded, so it is PopulateEntity's result.
			query.Where(query.Id == id);
		    return query.Load();
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter name "ID" has to match the stored procedure's parameter. The procedure
			// name itself comes from es.spLoadByPrimaryKey.
			parms.Add("ID", id);
			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		#region SetProperties
		public override void SetProperties(IDictionary values)
		{
			// Every key must be a string, or the cast in the foreach throws. Values are applied in
			// enumeration order, so if an unknown name throws partway through, the values before
			// it stay set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		public override void SetProperty(string name, object value)
		{
			// Creates a row first, so the typed setters and the Row.Table column check below
			// always have a row to work on.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and string values are parsed through str. For example, "42" for
				// StatusQuantity becomes 42, and null clears the column. Because null always lands
				// in this branch, the null tests in the switch below never match.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "Id": this.str.Id = (System.String)value; break;							
						case "InternalJobSetID": this.str.InternalJobSetID = (System.String)value; break;							
						case "CapturedItemID": this.str.CapturedItemID = (System.String)value; break;							
						case "ItemStatus": this.str.ItemStatus = (System.String)value; break;							
						case "StatusQuantity": this.str.StatusQuantity = (System.String)value; break;							
						case "ItemStatusQuantityAttributes": this.str.ItemStatusQuantityAttributes = (System.String)value; break;							
						case "SignatureImageGroupID": this.str.SignatureImageGroupID = (System.String)value; break;							
						case "PhotoImageGroupID": this.str.PhotoImageGroupID = (System.String)value; break;							
						case "EnteredLineID": this.str.EnteredLineID = (System.String)value; break;							
						case "RecordedAt": this.str.RecordedAt = (System.String)value; break;							
						case "QuestionnaireID": this.str.QuestionnaireID = (System.String)value; break;							
						default: break;
					}
				}
				else
				{
					// A non-string value is stored only when its runtime type matches the column
					// type exactly. A long 5 for StatusQuantity is dropped without an error.
					// Values for InternalJobSetID, ItemStatus and ItemStatusQuantityAttributes are
					// also dropped, because those names have no case here.
					switch (name)
					{
						case "Id":
							if (value == null || value is System.Guid)
								this.Id = (System.Nullable<System.Guid>)value;
							break;
						case "CapturedItemID":
							if (value == null || value is System.Guid)
								this.CapturedItemID = (System.Nullable<System.Guid>)value;
							break;
						case "StatusQuantity":
							if (value == null || value is System.Int32)
								this.StatusQuantity = (System.Nullable<System.Int32>)value;
							break;
						case "SignatureImageGroupID":
							if (value == null || value is System.Guid)
								this.SignatureImageGroupID = (System.Nullable<System.Guid>)value;
							break;
						case "PhotoImageGroupID":
							if (value == null || value is System.Guid)
								this.PhotoImageGroupID = (System.Nullable<System.Guid>)value;
							break;
						case "EnteredLineID":
							if (value == null || value is System.Int32)
								this.EnteredLineID = (System.Nullable<System.Int32>)value;
							break;
						case "RecordedAt":
							if (value == null || value is System.DateTime)
								this.RecordedAt = (System.Nullable<System.DateTime>)value;
							break;
						case "QuestionnaireID":
							if (value == null || value is System.Guid)
								this.QuestionnaireID = (System.Nullable<System.Guid>)value;
							break;
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// The name has no column metadata but exists in the row's table, so the value is
				// written to the row as-is without any type check.
				this.Row[name] = value;
			}
			else
			{
				// Thrown when the name is neither a mapped property nor a column of the row's
				// table.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Maps to the column "ID". This is the only property whose column name differs from the
		/// property name.
		/// </summary>
		public virtual System.Nullable<System.Guid> Id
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
		
		/// <summary>
		/// Reference-typed, so null is stored as a null column value.
		/// </summary>
		public virtual System.String InternalJobSetID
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
		
		public virtual System.Nullable<System.Guid> CapturedItemID
		{
			get
			{
				return base.GetSystemGuid("CapturedItemID");
			}
			set
			{
				base.SetSystemGuid("CapturedItemID", value);
			}
		}
		
		public virtual System.String ItemStatus
		{
			get
			{
				return base.GetSystemString("ItemStatus");
			}
			set
			{
				base.SetSystemString("ItemStatus", value);
			}
		}
		
		public virtual System.Nullable<System.Int32> StatusQuantity
		{
			get
			{
				return base.GetSystemInt32("StatusQuantity");
			}
			set
			{
				base.SetSystemInt32("StatusQuantity", value);
			}
		}
		
		public virtual System.String ItemStatusQuantityAttributes
		{
			get
			{
				return base.GetSystemString("ItemStatusQuantityAttributes");
			}
			set
			{
				base.SetSystemString("ItemStatusQuantityAttributes", value);
			}
		}
		
		public virtual System.Nullable<System.Guid> SignatureImageGroupID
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
		
		public virtual System.Nullable<System.Guid> PhotoImageGroupID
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
		
		public virtual System.Nullable<System.Int32> EnteredLineID
		{
			get
			{
				return base.GetSystemInt32("EnteredLineID");
			}
			set
			{
				base.SetSystemInt32("EnteredLineID", value);
			}
		}
		
		/// <summary>
		/// The nullable DateTime is passed through the base helpers unchanged.
		/// </summary>
		public virtual System.Nullable<System.DateTime> RecordedAt
		{
			get
			{
				return base.GetSystemDateTime("RecordedAt");
			}
			set
			{
				base.SetSystemDateTime("RecordedAt", value);
			}
		}
		
		public virtual System.Nullable<System.Guid> QuestionnaireID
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

		/// <summary>
		/// Created on first access and cached for the life of the entity.
		/// </summary>
		public esCItemStatusQuantity.esStrings str
		{
			get
			{
				if (esstrings == null)
				{
					esstrings = new esCItemStatusQuantity.esStrings(this);
				}
				return esstrings;
			}
		}
		
		/// <summary>
		/// Not serialized, because it only wraps this entity. After deserialization it is rebuilt
		/// lazily by str.
		/// </summary>
		[NonSerialized]
		private esCItemStatusQuantity.esStrings esstrings;
		
		public sealed class esStrings
		{
			/// <summary>
			/// The accessor keeps a reference to the entity, so every get and set reads or writes
			/// the entity's current row.
			/// </summary>
			public esStrings(esCItemStatusQuantity entity)
			{
				this.entity = entity;
			}
			
			#region Properties
	
			public System.String Id
			{
			get
			{
				System.Nullable<System.Guid> data = entity.Id;
				// Null becomes an empty string. Otherwise Convert.ToString formats the Guid in its
				// default hyphenated form.
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				// An empty or null string clears the value. Any other text is parsed by the Guid
				// constructor, which throws FormatException on malformed input.
				if (value == null || value.Length == 0) entity.Id = null;
				else entity.Id = new System.Nullable<System.Guid>(new System.Guid(value));
			}
			}
			
			public System.String InternalJobSetID
			{
			get
			{
				System.String data = entity.InternalJobSetID;
				return data == null ? System.String.Empty : (System.String)data;
			}
			set
			{
				// An empty string is stored as null, so this accessor cannot write an empty
				// InternalJobSetID.
				if (value == null || value.Length == 0) entity.InternalJobSetID = null;
				else entity.InternalJobSetID = Convert.ToString(value);
			}
			}
			
			public System.String CapturedItemID
			{
			get
			{
				System.Nullable<System.Guid> data = entity.CapturedItemID;
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				if (value == null || value.Length == 0) entity.CapturedItemID = null;
				else entity.CapturedItemID = new System.Nullable<System.Guid>(new System.Guid(value));
			}
			}
			
			public System.String ItemStatus
			{
			get
			{
				System.String data = entity.ItemStatus;
				return data == null ? System.String.Empty : (System.String)data;
			}
			set
			{
				if (value == null || value.Length == 0) entity.ItemStatus = null;
				else entity.ItemStatus = Convert.ToString(value);
			}
			}
			
			public System.String StatusQuantity
			{
			get
			{
				System.Nullable<System.Int32> data = entity.StatusQuantity;
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				// Parsed with Convert.ToInt32 under the current culture. Text such as "abc" throws
				// FormatException, and "3000000000" throws OverflowException.
				if (value == null || value.Length == 0) entity.StatusQuantity = null;
				else entity.StatusQuantity = new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
			}
			}
			
			public System.String ItemStatusQuantityAttributes
			{
			get
			{
				System.String data = entity.ItemStatusQuantityAttributes;
				return data == null ? System.String.Empty : (System.String)data;
			}
			set
			{
				if (value == null || value.Length == 0) entity.ItemStatusQuantityAttributes = null;
				else entity.ItemStatusQuantityAttributes = Convert.ToString(value);
			}
			}
			
			public System.String SignatureImageGroupID
			{
			get
			{
				System.Nullable<System.Guid> data = entity.SignatureImageGroupID;
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				if (value == null || value.Length == 0) entity.SignatureImageGroupID = null;
				else entity.SignatureImageGroupID = new System.Nullable<System.Guid>(new System.Guid(value));
			}
			}
			
			public System.String PhotoImageGroupID
			{
			get
			{
				System.Nullable<System.Guid> data = entity.PhotoImageGroupID;
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				if (value == null || value.Length == 0) entity.PhotoImageGroupID = null;
				else entity.PhotoImageGroupID = new System.Nullable<System.Guid>(new System.Guid(value));
			}
			}
			
			public System.String EnteredLineID
			{
			get
			{
				System.Nullable<System.Int32> data = entity.EnteredLineID;
				// Null and empty both read back as an empty string, so text alone cannot tell an
				// unset line ID from an empty one.
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				if (value == null || value.Length == 0) entity.EnteredLineID = null;
				else entity.EnteredLineID = new System.Nullable<System.Int32>(System.Convert.ToInt32(value));
			}
			}
			
			public System.String RecordedAt
			{
			get
			{
				System.Nullable<System.DateTime> data = entity.RecordedAt;
				// Formatted with the current culture. The setter parses with the same culture, so
				// a round trip through text depends on the culture not changing in between.
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				// Convert.ToDateTime throws FormatException on text it cannot parse as a date.
				if (value == null || value.Length == 0) entity.RecordedAt = null;
				else entity.RecordedAt = new System.Nullable<System.DateTime>(System.Convert.ToDateTime(value));
			}
			}
			
			public System.String QuestionnaireID
			{
			get
			{
				System.Nullable<System.Guid> data = entity.QuestionnaireID;
				return data == null ? String.Empty : System.Convert.ToString(data);
			}
			set
			{
				if (value == null || value.Length == 0) entity.QuestionnaireID = null;
				else entity.QuestionnaireID = new System.Nullable<System.Guid>(new System.Guid(value));
			}
			}
			#endregion
			
			/// <summary>
			/// The entity whose properties all of these string accessors read and write.
			/// </summary>
			private esCItemStatusQuantity entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Must run on a query before it loads, so that its results fill this entity and it uses
		/// this entity's connection.
		/// </summary>
		protected void InitQuery(esCItemStatusQuantityQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool val = this.PopulateEntity(table);
			// PopulateEntity has already filled the entity before this check. When the query
			// returns two or more rows, the entity holds them and the exception still propagates
			// to the caller.
			if (this.RowCount > 1)
				throw new Exception("esCItemStatusQuantity can only hold one record of data");

			return val;
		}
		#endregion		
	}
}
