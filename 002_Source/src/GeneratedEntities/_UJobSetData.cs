/*
 * Abstract base for a single U_JobSetData record. It loads by InternalJobSetID through either a
 * dynamic query or a stored procedure, depending on the access type, and exposes the four columns
 * as typed properties read and written by column name. Through str it offers string-typed views,
 * which SetProperty uses to convert text input. Query results reach the entity through
 * OnQueryLoaded, which InitQuery installs as the query's load delegate and which rejects results
 * of more than one row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'U_JobSetData' table
	/// </summary>
	public abstract class esUJobSetData : EntityBase
	{
		public esUJobSetData()
		{

		}
	
		public esUJobSetData(DataRow row)
			: base(row)
		{

		}

	
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>Loads using either Query or StoredProcedures</remarks>
		/// <param name="internalJobSetID"></param>
		/// <returns>Returns true upon success, false upon failure.</returns>
		public virtual bool LoadByPrimaryKey(System.String internalJobSetID)
		{
			// Chooses the loading path from the connection's SqlAccessType: DynamicSQL builds a
			// where clause, and any other value calls the load-by-key stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(internalJobSetID);
			else
				return LoadByPrimaryKeyStoredProcedure(internalJobSetID);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>Loads using either Query or StoredProcedures</remarks>
		/// <param name="sqlAccessType"></param>
		/// <param name="internalJobSetID"></param>
		/// <returns>Returns true upon success, false upon failure.</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String internalJobSetID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(internalJobSetID);
			else
				return LoadByPrimaryKeyStoredProcedure(internalJobSetID);
		}
		
		#endregion

		#region LoadByPrimaryKey - Loads using Dynamic Query

		/// <summary>
		/// Depends on a subclass overriding GetDynamicQuery, since the base version returns null;
		/// UJobSetData supplies a query already wired through InitQuery.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.String internalJobSetID)
		{
			esUJobSetDataQuery query = this.GetDynamicQuery();
			query.Where(query.InternalJobSetID == internalJobSetID);
			return query.Load();
		}
        private bool LoadByPrimaryKeyStoredProcedure(System.String internalJobSetID)
        {
			
			esParameters parms = new esParameters();
			parms.Add("InternalJobSetID", internalJobSetID);
			// Loads with the procedure named by es.spLoadByPrimaryKey, passing the key as the
			// parameter InternalJobSetID, so that name must match the procedure's parameter.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
        }
		#endregion

	
		#region Properties
		
		#region InternalJobSetID
		
		/// <summary>
		/// Maps to U_JobSetData.InternalJobSetID
		/// </summary>
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(UJobSetDataMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(UJobSetDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		#endregion
		
		#region CurrentCapturedRecordID
		
		/// <summary>
		/// Maps to U_JobSetData.CurrentCapturedRecordID
		/// </summary>
		virtual public System.Guid? CurrentCapturedRecordID
		{
			get
			{
				return base.GetSystemGuid(UJobSetDataMetadata.ColumnNames.CurrentCapturedRecordID);
			}
			
			set
			{
				base.SetSystemGuid(UJobSetDataMetadata.ColumnNames.CurrentCapturedRecordID, value);
			}
		}
		#endregion
		
		#region Status
		
		/// <summary>
		/// Maps to U_JobSetData.Status
		/// </summary>
		virtual public System.String Status
		{
			get
			{
				return base.GetSystemString(UJobSetDataMetadata.ColumnNames.Status);
			}
			
			set
			{
				base.SetSystemString(UJobSetDataMetadata.ColumnNames.Status, value);
			}
		}
		#endregion
		
		#region Updated
		
		/// <summary>
		/// Maps to U_JobSetData.Updated
		/// </summary>
		virtual public System.String Updated
		{
			get
			{
				return base.GetSystemString(UJobSetDataMetadata.ColumnNames.Updated);
			}
			
			set
			{
				base.SetSystemString(UJobSetDataMetadata.ColumnNames.Updated, value);
			}
		}
		#endregion
		
		#endregion
		
		#region String Properties
		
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
		/// Excluded from serialization; str recreates it on first use after deserialization.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// String views of the entity's columns: getters turn null into an empty string, and
		/// setters turn null or empty into null. For example, setting Status to an empty string
		/// stores null, and reading str.Status afterwards returns an empty string.
		/// </summary>
		public sealed class esStrings
		{		
			public esStrings(esUJobSetData entity)
			{
				this.entity = entity;
			}
			
			#region InternalJobSetID
			
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.InternalJobSetID = (value == null || value == String.Empty) ? null : System.Convert.ToString(value);
				}
			}

			#endregion
			
			#region CurrentCapturedRecordID
			
			public System.String CurrentCapturedRecordID
			{
				get
				{
					System.Guid? data = entity.CurrentCapturedRecordID;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					// Parses text with the Guid constructor, which throws FormatException for
					// malformed input; null or empty clears the value.
					entity.CurrentCapturedRecordID = (value == null || value == String.Empty) ? null : (System.Guid?) new Guid(value);
				}
			}

			#endregion
			
			#region Status
			
			public System.String Status
			{
				get
				{
					System.String data = entity.Status;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.Status = (value == null || value == String.Empty) ? null : System.Convert.ToString(value);
				}
			}

			#endregion
			
			#region Updated
			
			public System.String Updated
			{
				get
				{
					System.String data = entity.Updated;
					return (data == null) ? String.Empty : data.ToString();
				}
				
				set
				{
					entity.Updated = (value == null || value == String.Empty) ? null : System.Convert.ToString(value);
				}
			}

			#endregion
			
			private esUJobSetData entity;
		}
		#endregion
	
		#region IEsEntity Members

		/// <summary>
		/// Applies each key of the dictionary through SetProperty in the dictionary's enumeration
		/// order. An unknown name stops the loop with SetProperty's exception, leaving earlier
		/// values already set.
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
			// Creates a row first so that a fresh entity can take values.
			if (this.Row == null) this.AddNew();
		
			// Names are matched to metadata by property name; names without metadata fall through
			// to the raw DataTable column check below.
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Null and string values go through the str setters, so text is converted to the
				// column type, for example a Guid string for CurrentCapturedRecordID.
				if (value == null || value.GetType().ToString() == "System.String")
				{
					// Use the string properties
					switch (name)
					{				
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break;							
						case "CurrentCapturedRecordID": this.str.CurrentCapturedRecordID = (string)value; break;							
						case "Status": this.str.Status = (string)value; break;							
						case "Updated": this.str.Updated = (string)value; break;
						default: break;
					}
				}
				else
				{
					// Only a Guid for CurrentCapturedRecordID is handled here; other non-string
					// values for known columns leave the entity unchanged.
					switch (name)
					{
						case "CurrentCapturedRecordID":
						
							if (value == null || value.GetType().ToString() == "System.Guid")
								this.CurrentCapturedRecordID = (System.Guid?)value;
							break;
						default:
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A DataTable column without metadata is written raw, with no conversion.
				this.Row[name] = value;
			}
			else
			{
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
		

		
		#region Query Logic
		
		/// <summary>
		/// Makes the query fill this entity through OnQueryLoaded and run on this entity's
		/// connection; it must be called before that query is loaded.
		/// </summary>
		protected void InitQuery(esUJobSetDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		/// <summary>
		/// Populates from the loaded table, then throws if more than one row arrived, for example
		/// two rows matching a non-unique filter. The rows are already populated when it throws;
		/// otherwise it returns whether data was found.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool dataFound = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esUJobSetData can only hold one record of data");
			}
			
			return dataFound;
		}
		#endregion
		
	
		#region Dynamic Query Get Factory

		/// <summary>
		/// The base version returns null; subclasses supply the real query.
		/// </summary>
		protected virtual esUJobSetDataQuery GetDynamicQuery()
		{
			return null;
		}

		#endregion
	}
}
