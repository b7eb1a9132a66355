using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates the 'S_ClientIndices' table
	/// </summary>		
	abstract public class esSClientIndices : EntityBase
	{
		virtual protected esSClientIndicesQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esSClientIndices()
		{
		}
		
		public esSClientIndices(DataRow row) : base(row)
		{	
		}

		#region LoadByPrimaryKey

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="id">System.Guid</param>
		/// <returns>true if successful false if not</returns>
		public virtual bool LoadByPrimaryKey(System.Guid id)
		{
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);
		}
		
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <param name="sqlAccessType"></param>
		/// <param name="id">System.Guid</param>
		/// <returns>true if successful false if not</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid id)
		{
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(id);
			else
				return LoadByPrimaryKeyStoredProcedure(id);			
		}
		
		
		#region Dynamic
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>Loads an entity using esDynamicQuery by primary key</remarks>
		/// <param name="id">System.Guid</param>
		/// <returns>true if successful false if not</returns>
		private bool LoadByPrimaryKeyDynamic(System.Guid id)
		{
			esSClientIndicesQuery query = this.GetDynamicQuery();
			query.Where(query.Id == id);
			return query.Load();
		}
		#endregion
		
		#region StoredProcedure
		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>Loads an entity using the stored procedures by primary key</remarks>
		/// <param name="id">System.Guid</param>
		/// <returns>true if successful false if not</returns>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid id)
		{
			esParameters parms = new esParameters();
			parms.Add("ID", id);		

			return this.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion
		
		#endregion

		#region SetProperties

        /// <summary>
        /// Sets the IDictionary collection properties and values based upon values from the Entity.
        /// </summary>
        /// <param name="values"></param>
		public override void SetProperties(IDictionary values)
        {
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
        }

        /// <summary>
        /// Sets the property with the specified name to the passed value.
        /// </summary>
        /// <param name="name">The name of the property to be set.</param>
        /// <param name="value">The value the property is to be set to.</param>
		public override void SetProperty(string name, object value)
		{
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);

			if (col != null)
			{
				if (value == null || value is System.String)
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id": this.str.Id = (string)value; break;							
						case "TableName": this.str.TableName = (string)value; break;							
						case "IndexOptions": this.str.IndexOptions = (string)value; break;							
						case "Created": this.str.Created = (string)value; break;							
						default:
							break;
					}
				}
				else
				{
					// Use the strongly typed property
					switch (name)
					{
						case "Id":
						
							if (value == null || value is System.Guid)
								this.Id = (System.Guid?)value;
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
				throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}
		#endregion
			
		#region Properties	

		public virtual System.Guid? Id
		{
			get
			{
				return base.GetSystemGuid(SClientIndicesMetadata.ColumnNames.Id);
			}
			
			set
			{
				base.SetSystemGuid(SClientIndicesMetadata.ColumnNames.Id, value);
			}
		}
		
		public virtual System.String TableName
		{
			get
			{
				return base.GetSystemString(SClientIndicesMetadata.ColumnNames.TableName);
			}
			
			set
			{
				base.SetSystemString(SClientIndicesMetadata.ColumnNames.TableName, value);
			}
		}
		
		public virtual System.String IndexOptions
		{
			get
			{
				return base.GetSystemString(SClientIndicesMetadata.ColumnNames.IndexOptions);
			}
			
			set
			{
				base.SetSystemString(SClientIndicesMetadata.ColumnNames.IndexOptions, value);
			}
		}
		
		public virtual System.String Created
		{
			get
			{
				return base.GetSystemString(SClientIndicesMetadata.ColumnNames.Created);
			}
			
			set
			{
				base.SetSystemString(SClientIndicesMetadata.ColumnNames.Created, value);
			}
		}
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
		
		sealed public class esStrings
		{
			public esStrings(esSClientIndices entity)
			{
				this.entity = entity;
			}
			
			public System.String Id
			{
				get
				{
					System.Guid? data = entity.Id;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Id = null;
					else
						entity.Id = new System.Guid(value);
				}
			}
				
			public System.String TableName
			{
				get
				{
					System.String data = entity.TableName;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.TableName = null;
					else
						entity.TableName = Convert.ToString(value);
				}
			}
				
			public System.String IndexOptions
			{
				get
				{
					System.String data = entity.IndexOptions;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.IndexOptions = null;
					else
						entity.IndexOptions = Convert.ToString(value);
				}
			}
				
			public System.String Created
			{
				get
				{
					System.String data = entity.Created;
					return data == null ? System.String.Empty : Convert.ToString(data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Created = null;
					else
						entity.Created = Convert.ToString(value);
				}
			}
			

			private esSClientIndices entity;
		}
		#endregion
	
		#region Query Logic
		protected void InitQuery(esSClientIndicesQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntity)this).Connection;
		}
		
		#if !EntitySpaces_GD
		[DebuggerNonUserCode]
        protected bool OnQueryLoaded(DataTable table)
        {
			bool retVal = this.PopulateEntity(table);
			
			if(this.RowCount > 1)
			{
				throw new Exception("esSClientIndices can only hold one record of data");
			}
			
			return retVal;
        }
		#endif
		#endregion
		
		[NonSerialized]
		private esSClientIndices.esStrings esstrings = null;
	}
}
