/*
 * Abstract base for an entity that holds exactly one S_JobClass row, keyed by the string
 * JobClassID. Typed properties read and write the row through the column names in
 * SJobClassMetadata, and the nested esStrings wrapper presents the same values with null shown as
 * an empty string. LoadByPrimaryKey takes either a dynamic query or the stored procedure named by
 * es.spLoadByPrimaryKey. The dynamic route needs a subclass to override GetDynamicQuery, which
 * returns null here. Queries are wired back through InitQuery so that loaded rows land in this
 * entity via OnQueryLoaded.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using BraneRio;

namespace BraneRio
{
	abstract public class esSJobClass : EntityBase
	{
		
		/// <summary>
		/// Returns null here; SJobClass overrides it to supply its cached query, and
		/// LoadByPrimaryKeyDynamic calls members on the result directly.
		/// </summary>
		virtual protected esSJobClassQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esSJobClass()
		{
		}
		
		public esSJobClass(DataRow row) : base(row)
		{
		}

		#region LoadBy_Primary_Functions
		
		/// <summary>
		/// The connection's SqlAccessType decides the route: DynamicSQL builds a WHERE on
		/// JobClassID, and any other value goes to the stored procedure.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.String jobClassID)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(jobClassID);
			else
				return LoadByPrimaryKeyStoredProcedure(jobClassID);
		}
		
		/// <summary>
		/// Works like the other overload, except that the caller picks the route instead of the
		/// connection.
		/// </summary>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.String jobClassID)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(jobClassID);
			else
				return LoadByPrimaryKeyStoredProcedure(jobClassID);
		}

		private bool LoadByPrimaryKeyDynamic(System.String jobClassID)
		{
			esSJobClassQuery query = this.GetDynamicQuery();
			// Adds the key filter to the query returned by GetDynamicQuery; in SJobClass that is
			// the same cached object exposed as Query.
			query.Where(query.JobClassID == jobClassID);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String jobClassID)
		{
			esParameters parms = new esParameters();
			// The parameter is named after the key column, JobClassID.
			parms.Add("JobClassID",jobClassID);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion
        
		/// <summary>
		/// Sets the specified IDictionary of key values pairs. For each entry in the dictionary if the key matches
		/// the name of a property it's associated Value is then assigned to the property.
		/// </summary>
		/// <param name="values">
		/// IDictionary of key "propertyName" and value "propertyValue". Warning: Extra keys that don't match a
		/// property's name will be ignored. This could cause some confusion if a key in the dictionary doesn't actually
		/// load a property, i.e. "Login" instead of "UserName".
		/// </param>
		override public void SetProperties(IDictionary values)
		{
			foreach (string propertyName in values.Keys)
				this.SetProperty(propertyName, values[propertyName]);
		}
		
		///<summary>
		///Sets the named property value. The value object is expected to already be typed correctly.
		///Exception Thrown if property is not found.
		///</summary>
		override public void SetProperty(string name, object value)
		{
			// Ensures a row exists so that a property can be set on a fresh entity.
			if (this.Row == null) this.AddNew();
		
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				// Mapped properties are only assigned when the value is null or a string. Any
				// other value type matches neither this branch nor the ones below, so it is not
				// stored.
				if (value == null || value is System.String)
				{
					switch (name)
					{
						// Assigning through str turns null or "" into null before the value
						// reaches the row.
						case "JobClassID": this.str.JobClassID = (string)value; break;
						case "TaskPrerequisiteRules": this.str.TaskPrerequisiteRules = (string)value; break;
						case "TaskFailureRules": this.str.TaskFailureRules = (string)value; break;
						case "ClassAttributes": this.str.ClassAttributes = (string)value; break;
						case "JobArrivedRules": this.str.JobArrivedRules = (string)value; break;
						default: break;
					}
				}

			}
			else if (this.Row.Table.Columns.Contains(name))
			{
				this.Row[name] = value;
			}
			else
			{
				// Reached when the name matches neither a mapped property nor a table column.
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		
		#region Properties

		public virtual System.String JobClassID
		{
			get
			{
				return base.GetSystemString(SJobClassMetadata.ColumnNames.JobClassID);
			}
			
			set
			{
				base.SetSystemString(SJobClassMetadata.ColumnNames.JobClassID, value);
			}
		}

		public virtual System.String TaskPrerequisiteRules
		{
			get
			{
				return base.GetSystemString(SJobClassMetadata.ColumnNames.TaskPrerequisiteRules);
			}
			
			set
			{
				base.SetSystemString(SJobClassMetadata.ColumnNames.TaskPrerequisiteRules, value);
			}
		}

		public virtual System.String TaskFailureRules
		{
			get
			{
				return base.GetSystemString(SJobClassMetadata.ColumnNames.TaskFailureRules);
			}
			
			set
			{
				base.SetSystemString(SJobClassMetadata.ColumnNames.TaskFailureRules, value);
			}
		}

		public virtual System.String ClassAttributes
		{
			get
			{
				return base.GetSystemString(SJobClassMetadata.ColumnNames.ClassAttributes);
			}
			
			set
			{
				base.SetSystemString(SJobClassMetadata.ColumnNames.ClassAttributes, value);
			}
		}

		public virtual System.String JobArrivedRules
		{
			get
			{
				return base.GetSystemString(SJobClassMetadata.ColumnNames.JobArrivedRules);
			}
			
			set
			{
				base.SetSystemString(SJobClassMetadata.ColumnNames.JobArrivedRules, value);
			}
		}
		#endregion
		
		#region String Properties
		
		/// <summary>
		/// Created on first access and kept for the life of the entity; it holds only a reference
		/// back to this entity.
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
		/// Marked NonSerialized so the wrapper is not serialized with the entity; str rebuilds it
		/// when it is null.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings = null;
		
		public sealed class esStrings
		{
			public esStrings(esSJobClass entity)
			{
				this.entity = entity;
			}
			
			/// <summary>
			/// Example: setting "" stores null in the row, and reading it back then returns ""
			/// rather than null.
			/// </summary>
			public System.String JobClassID
			{
				get
				{
					System.String data = entity.JobClassID;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.JobClassID = (value == null || value == String.Empty) ? null : Convert.ToString(value);
				}
			}

			public System.String TaskPrerequisiteRules
			{
				get
				{
					System.String data = entity.TaskPrerequisiteRules;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.TaskPrerequisiteRules = (value == null || value == String.Empty) ? null : Convert.ToString(value);
				}
			}

			public System.String TaskFailureRules
			{
				get
				{
					System.String data = entity.TaskFailureRules;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.TaskFailureRules = (value == null || value == String.Empty) ? null : Convert.ToString(value);
				}
			}

			public System.String ClassAttributes
			{
				get
				{
					System.String data = entity.ClassAttributes;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.ClassAttributes = (value == null || value == String.Empty) ? null : Convert.ToString(value);
				}
			}

			public System.String JobArrivedRules
			{
				get
				{
					System.String data = entity.JobArrivedRules;
					return (data == null) ? String.Empty : Convert.ToString(data);
				}
				
				set
				{
					entity.JobArrivedRules = (value == null || value == String.Empty) ? null : Convert.ToString(value);
				}
			}
			private esSJobClass entity;
		}
		#endregion
		
		#region Query Logic
		/// <summary>
		/// Routes loaded data to OnQueryLoaded and gives the query this entity's connection; it
		/// must run before the query loads.
		/// </summary>
		protected void InitQuery(esSJobClassQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]
		protected bool OnQueryLoaded(DataTable table)
		{
			// PopulateEntity fills the entity first, so the row count check afterwards sees every
			// row the query returned.
			bool dataFound = this.PopulateEntity(table);
			
			// A query returning two or more rows is rejected with an exception, even though those
			// rows were already populated.
			if (this.RowCount > 1)
			{
				throw new Exception("esSJobClass can only hold one record of data");
			}			  

			return dataFound;
		}
		#endregion
	}
}
