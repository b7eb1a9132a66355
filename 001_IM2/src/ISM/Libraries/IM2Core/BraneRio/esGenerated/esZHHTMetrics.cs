/*
 * Wraps one row of ZHHTMetrics as an entity on the EntitySpaces base, keyed by a Guid.
 * LoadByPrimaryKey loads it by dynamic query or by stored procedure. Typed properties read and
 * write the Guid, DateTime, Int32 and string columns by the names held in ZHHTMetricsMetadata. The
 * nested esStrings view shows every column as text and parses strings into Guid, DateTime or Int32
 * on write. SetProperty sends strings through that view, assigns values that already have the
 * column's type directly, and writes unmapped table columns raw; OnQueryLoaded rejects results
 * with more than one row.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	abstract public class esZHHTMetrics : EntityBase
	{
		/// <summary>
		/// String view built by str on first use; being NonSerialized, it is rebuilt after
		/// deserialization.
		/// </summary>
		[System.NonSerialized]
		private esZHHTMetrics.esStrings esstrings = null;
		
		/// <summary>
		/// Returns null here, and the dynamic key lookup uses the result directly, so that path
		/// needs an override that returns a query.
		/// </summary>
		virtual protected esZHHTMetricsQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esZHHTMetrics()
		{
		}
		
		public esZHHTMetrics(DataRow row) : base(row)
		{
		}
		
		#region LoadByPrimaryKey
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="id">PK value(s) that relate to the row you want to load.
		/// This should be the name/names of your primary key column(s) as it
		/// exists in your database.</param>
		/// <returns><see cref="bool"/></returns>
		virtual public bool LoadByPrimaryKey(System.Guid id)
		{
			// The connection's access type picks the path: DynamicSQL queries in code, and any
			// other value calls the stored procedure.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(id);
			else
				return this.LoadByPrimaryKeyStoredProcedure(id);
		}
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="sqlAccessType">The <see cref="esSqlAccessType"/> used to access this object</param>
		/// <param name="id">PK value(s) that relate to the row you want to load.
		/// This should be the name/names of your primary key column(s) as it
		/// exists in your database.</param>
		/// <returns><see cref="bool"/></returns>
		virtual public bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid id)
		{
			// Lets the caller pick the path instead of the connection.
			if (sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(id);
			else
				return this.LoadByPrimaryKeyStoredProcedure(id);
		}
		
		/// <summary>
		/// Loads an entity by primary key
		/// using a DynamicQuery
		/// </summary>
		/// <param name="id">PK value(s) that relate to the row you want to load.</param>
		/// <returns><see cref="bool"/></returns>
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esZHHTMetricsQuery query = this.GetDynamicQuery();
			// Filters on the Id column being equal to the given Guid.
			query.Where(query.Id == id);
			return query.Load();
		}

		/// <summary>
		/// Loads an entity by primary key
		/// using a Stored Procedure for all access to the database
		/// </summary>
		/// <param name="id">PK value(s) that relate to the row you want to load.</param>
		/// <returns><see cref="bool"/></returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			// The parameter is named ID, like the ZHHTMetrics.ID column, not Id like the property.
			parms.Add("ID",id);
			
			// Runs the procedure named by es.spLoadByPrimaryKey with that single parameter.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}			

		public override void SetProperties(System.Collections.IDictionary values)
		{
			// Keys are applied one at a time; if one throws, the keys before it stay set.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName,values[propertyName]);
			}	
		}

		public override void SetProperty(string name, object value)
		{
			// Adds a row on first use, so values can be set on a fresh entity.
			if (this.Row == null) this.AddNew();

			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Strings and null go through the str view, which parses them for typed columns;
				// for example "42" for MetricValue becomes 42, and "" becomes null.
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						// A string that cannot be parsed, such as "abc" for Id or for MetricValue,
						// makes the parse inside esStrings throw.
						case "Id": this.str.Id = (string) value; break; 							case "SerialNo": this.str.SerialNo = (string) value; break; 							case "OperatingSiteID": this.str.OperatingSiteID = (string) value; break; 							case "UserID": this.str.UserID = (string) value; break; 							case "MetricDate": this.str.MetricDate = (string) value; break; 							case "MetricGroup": this.str.MetricGroup = (string) value; break; 							case "MetricSubGroup": this.str.MetricSubGroup = (string) value; break; 							case "MetricKey": this.str.MetricKey = (string) value; break; 							case "MetricValue": this.str.MetricValue = (string) value; break; 							case "Context": this.str.Context = (string) value; break; 					}
				}
				else
				{
					// A value that is not a string is stored directly only when it already has the
					// column's type.
					switch (name)
					{
						case "Id":
						
							// Only a boxed Guid is stored; a value of another type, such as a byte
							// array, leaves Id unchanged without an error.
							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
							break;
						
						case "MetricDate":
						
							if (value == null || value is System.DateTime)
								this.MetricDate = (System.DateTime?)value;
							break;
						
						case "MetricValue":
						
							// Needs an exact Int32: a boxed long or short fails the is test and
							// leaves MetricValue unchanged.
							if (value == null || value is System.Int32)
								this.MetricValue = (System.Int32?)value;
							break;
						
						default:
							// String columns given a value that is not a string end up here and
							// stay unchanged.
							break;
					}
				}
			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				// A table column unknown to the metadata takes the raw value.
				this.Row[name] = value;
			}
			else
			{
				// A name known to neither the metadata nor the table throws.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
	
		/// <summary>
		/// Maps to ZHHTMetrics.ID
		/// </summary>
		virtual public System.Guid? Id
		{
			get
			{
				// Reads the Guid through the base class by the column name held in
				// ZHHTMetricsMetadata.
				return this.GetSystemGuid(ZHHTMetricsMetadata.ColumnNames.Id);
			}
			
			set
			{
				this.SetSystemGuid(ZHHTMetricsMetadata.ColumnNames.Id, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.SerialNo
		/// </summary>
		virtual public System.String SerialNo
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.SerialNo);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.SerialNo, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.OperatingSiteID
		/// </summary>
		virtual public System.String OperatingSiteID
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.OperatingSiteID);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.OperatingSiteID, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.UserID
		/// </summary>
		virtual public System.String UserID
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.UserID);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.UserID, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.MetricDate
		/// </summary>
		virtual public System.DateTime? MetricDate
		{
			get
			{
				// MetricDate and MetricValue use the base class's DateTime and Int32 accessors,
				// which match their nullable property types.
				return this.GetSystemDateTime(ZHHTMetricsMetadata.ColumnNames.MetricDate);
			}
			
			set
			{
				this.SetSystemDateTime(ZHHTMetricsMetadata.ColumnNames.MetricDate, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.MetricGroup
		/// </summary>
		virtual public System.String MetricGroup
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.MetricGroup);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.MetricGroup, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.MetricSubGroup
		/// </summary>
		virtual public System.String MetricSubGroup
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.MetricSubGroup);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.MetricSubGroup, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.MetricKey
		/// </summary>
		virtual public System.String MetricKey
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.MetricKey);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.MetricKey, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.MetricValue
		/// </summary>
		virtual public System.Int32? MetricValue
		{
			get
			{
				return this.GetSystemInt32(ZHHTMetricsMetadata.ColumnNames.MetricValue);
			}
			
			set
			{
				this.SetSystemInt32(ZHHTMetricsMetadata.ColumnNames.MetricValue, value);
			}
		}
		
		/// <summary>
		/// Maps to ZHHTMetrics.Context
		/// </summary>
		virtual public System.String Context
		{
			get
			{
				return this.GetSystemString(ZHHTMetricsMetadata.ColumnNames.Context);
			}
			
			set
			{
				this.SetSystemString(ZHHTMetricsMetadata.ColumnNames.Context, value);
			}
		}
		#endregion

		#region String Properties

		public esStrings str
		{
			get
			{
				if (this.esstrings == null)
				{
					// Created once and then reused, so str returns the same view each time for
					// this entity.
					this.esstrings = new esStrings(this);
				}

				return this.esstrings;
			}
		}
		
		#region esStrings
		
		/// <summary>
		/// String view over esZHHTMetrics: reads turn null into "" and format typed values with
		/// Convert.ToString; writes turn null or "" into null and parse any other text.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esZHHTMetrics entity)
			{
				this.entity = entity;
			}
			private esZHHTMetrics entity;
			
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					// Convert.ToString formats the Guid in its standard hyphenated form of 32 hex
					// digits.
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					// The Guid constructor parses the text and throws FormatException if it is not
					// a Guid.
					entity.Id = value == null || value.Length == 0 ? (System.Guid?)null : (System.Guid?) new Guid(value);
				}
			}
		
			public System.String SerialNo
			{
				get
				{
					System.String data = entity.SerialNo;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.SerialNo = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String OperatingSiteID
			{
				get
				{
					System.String data = entity.OperatingSiteID;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.OperatingSiteID = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String UserID
			{
				get
				{
					System.String data = entity.UserID;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.UserID = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String MetricDate
			{
				get
				{
					System.DateTime? data = entity.MetricDate;
					// Convert.ToString formats the date with the current culture, so the text
					// depends on the thread's culture.
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					// Convert.ToDateTime also parses with the current culture, and throws
					// FormatException on text it cannot read.
					entity.MetricDate = value == null || value.Length == 0 ? (System.DateTime?)null : (System.DateTime?) Convert.ToDateTime(value);
				}
			}
		
			public System.String MetricGroup
			{
				get
				{
					System.String data = entity.MetricGroup;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.MetricGroup = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String MetricSubGroup
			{
				get
				{
					System.String data = entity.MetricSubGroup;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.MetricSubGroup = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String MetricKey
			{
				get
				{
					System.String data = entity.MetricKey;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					entity.MetricKey = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		
			public System.String MetricValue
			{
				get
				{
					System.Int32? data = entity.MetricValue;
					// For example a stored 42 reads as "42".
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					// Convert.ToInt32 throws FormatException on text that is not a number and
					// OverflowException outside the Int32 range, for example for "3000000000".
					entity.MetricValue = value == null || value.Length == 0 ? (System.Int32?)null : (System.Int32?) Convert.ToInt32(value);
				}
			}
		
			public System.String Context
			{
				get
				{
					System.String data = entity.Context;
					return data == null ? System.String.Empty : (System.Convert.ToString(data));
				}
				
				set
				{
					// Context follows the plain string rule: "" is stored as null.
					entity.Context = value == null || value.Length == 0 ? (System.String)null : (System.String) Convert.ToString(value);
				}
			}
		}
		
		#endregion
		
		#endregion

		#region Query Logic

		protected void InitQuery(esZHHTMetricsQuery query)
		{
			// Points the query's load callback at this entity; call InitQuery before Load so the
			// rows arrive here.
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			// The query shares the entity's connection.
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			bool retVal = this.PopulateEntity(table);
			
			// Two or more rows throw after PopulateEntity has already copied them; zero or one row
			// passes.
			if (this.RowCount > 1)
			{
				throw new Exception("esZHHTMetrics can only hold one record of data");
			}
				
			// Returns PopulateEntity's result.
			return retVal;
		}
		#endregion
	}
}
