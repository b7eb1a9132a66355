namespace BraneRio
{
	using System;
	using System.Data;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	
	public abstract class esUTaskDataCollection : CollectionBase
	{
		public esUTaskDataCollection()
		{
			
		}
	
		#region Abstract methods
		
		override protected string GetCollectionName()
		{
			return "UTaskDataCollection";
		}
		
		protected void InitQuery(esUTaskDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = this.Connection;
		}
		
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			this.PopulateCollection(table);

			if (this.RowCount == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		} 
		
		override protected void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery(query as esUTaskDataQuery);
		}
		
		#endregion
				
		
		virtual public UTaskData DetachEntity(UTaskData entity)
		{
			return base.DetachEntity(entity) as UTaskData;
		}
		
		virtual public UTaskData AttachEntity(UTaskData entity)
		{
			return base.AttachEntity(entity) as UTaskData;
		}
		
		virtual public void Combine(UTaskDataCollection collection)
		{
			base.Combine(collection);	
		}
		
		new public UTaskData this[int index]
		{
			get
			{
				return base[index] as UTaskData;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(UTaskData);
		}
	}
	
	public abstract class esUTaskData : EntityBase
	{
		[NonSerialized]
		private esUTaskData.esStrings esstrings;

		virtual protected esUTaskDataQuery GetDynamicQuery()
		{
			return null;
		}
		
		public esUTaskData() 
		{
		}
		
		public esUTaskData(DataRow row)
			: base(row)
		{
		}
		
		virtual public bool LoadByPrimaryKey(System.String internalTaskID)
		{
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
   				return this.LoadByPrimaryKeyDynamic(internalTaskID);
			else
				return this.LoadByPrimaryKeyStoredProcedure(internalTaskID);
		}
		
		virtual public bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.String internalTaskID)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
    			return LoadByPrimaryKeyDynamic(internalTaskID);
			else
				return LoadByPrimaryKeyStoredProcedure(internalTaskID);
		}
		
		private bool LoadByPrimaryKeyDynamic(System.String internalTaskID)
		{
			esUTaskDataQuery query = this.GetDynamicQuery();
			query.Where(query.InternalTaskID == internalTaskID);
			return query.Load();
		}
		
		private bool LoadByPrimaryKeyStoredProcedure(System.String internalTaskID)
		{
			esParameters parms = new esParameters();
			parms.Add("InternalTaskID", internalTaskID);
   			return base.Load(esQueryType.ByPrimaryKey, this.es.spLoadByPrimaryKey, parms);
		}
	
		override public void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}		
		}
		
		public override void SetProperty(string name, object value)
		{
			if (this.Row == null) this.AddNew();
			
			esColumnMetadata col = this.Meta.Columns.FindByPropertyName(name);
			if (col != null)
			{
				if (value == null || value is System.String)
				{
					switch (name)
					{
						case "InternalTaskID": this.str.InternalTaskID = (string)value; break; 
						case "InternalJobSetID": this.str.InternalJobSetID = (string)value; break; 
						case "CurrentCapturedRecordID": this.str.CurrentCapturedRecordID = (string)value; break; 
						case "Updated": this.str.Updated = (string)value; break; 
						default:
							break;
					}
				}
				else
				{
					switch (name)
					{
						case "CurrentCapturedRecordID":
							if (value == null || value is System.Guid)
								this.CurrentCapturedRecordID = (System.Guid?)value;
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
		
		virtual public System.String InternalTaskID
		{
			get
			{
				return base.GetSystemString(UTaskDataMetadata.ColumnNames.InternalTaskID);
			}
			
			set
			{
				base.SetSystemString(UTaskDataMetadata.ColumnNames.InternalTaskID, value);
			}
		}
		
		virtual public System.String InternalJobSetID
		{
			get
			{
				return base.GetSystemString(UTaskDataMetadata.ColumnNames.InternalJobSetID);
			}
			
			set
			{
				base.SetSystemString(UTaskDataMetadata.ColumnNames.InternalJobSetID, value);
			}
		}
		
		virtual public System.Guid? CurrentCapturedRecordID
		{
			get
			{
				return base.GetSystemGuid(UTaskDataMetadata.ColumnNames.CurrentCapturedRecordID);
			}
			
			set
			{
				base.SetSystemGuid(UTaskDataMetadata.ColumnNames.CurrentCapturedRecordID, value);
			}
		}
		
		virtual public System.String Updated
		{
			get
			{
				return base.GetSystemString(UTaskDataMetadata.ColumnNames.Updated);
			}
			
			set
			{
				base.SetSystemString(UTaskDataMetadata.ColumnNames.Updated, value);
			}
		}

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
		
		#region String Properties

		public sealed class esStrings
		{
			private esUTaskData entity;
			public esStrings(esUTaskData entity)
			{
				this.entity = entity;
			}
		
			public System.String InternalTaskID
			{
				get
				{
					System.String data = entity.InternalTaskID;
					return (data == null) ? System.String.Empty : ((System.String)data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.InternalTaskID = null;
					else
						entity.InternalTaskID = System.Convert.ToString(value);
				}
			}	
		
			public System.String InternalJobSetID
			{
				get
				{
					System.String data = entity.InternalJobSetID;
					return (data == null) ? System.String.Empty : ((System.String)data);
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
					return (data == null) ? System.String.Empty : ((System.Guid?)data).ToString();
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.CurrentCapturedRecordID = null;
					else
						entity.CurrentCapturedRecordID = new System.Guid(value);
				}
			}	
		
			public System.String Updated
			{
				get
				{
					System.String data = entity.Updated;
					return (data == null) ? System.String.Empty : ((System.String)data);
				}
				
				set
				{
					if(value == null || value.Length == 0)
						entity.Updated = null;
					else
						entity.Updated = System.Convert.ToString(value);
				}
			}	
			

		}
		#endregion
		
		protected void InitQuery(esUTaskDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = this.Connection;
		}
		
		[System.Diagnostics.DebuggerNonUserCode]		
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
			bool val = this.PopulateEntity(table);
			
			if (this.RowCount > 1)
			{
				throw new Exception("esUTaskData can only hold one record of data");
			}
			
			return val;
		
		}	
	}
}
namespace BraneRio
{
	using System;
	using System.Data;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public class UTaskData : esUTaskData
	{
		private UTaskDataQuery query;
		
		protected override System.Collections.Generic.List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<esPropertyDescriptor> props = new System.Collections.Generic.List<esPropertyDescriptor>();
			return props;
		}
		
		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}

		/// <summary>
		/// Used internally by the entity framework, don't reference this object directly.
		/// </summary>
		protected override IMetadata Meta 
		{
			get 
			{
				return UTaskDataMetadata.Meta();
			}
		}	
		
		/// <summary>
		/// Used internally by the entity framework for QueryReuse, don't reference this object directly.
		/// </summary>
		protected override esUTaskDataQuery GetDynamicQuery()
		{
			if(query == null)
			{
				query = new UTaskDataQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		public UTaskData()
		{
		}
		
		public UTaskData(DataRow row)
			: base(row)
		{
		}
		
		/// <summary>
		/// Access the query used to List, Find and Get data, it is a dynamically built EntitySpaces.Interfaces.esDynamicQuery
		/// </summary>
		public UTaskDataQuery Query
		{
			get
			{
				if(query == null)
				{
					query = new UTaskDataQuery();
					this.InitQuery(query);
				}
				
				return query;
			}
		}
		
		/// <summary>
		/// Used to force the issuing of a new query, set this before your Find and List calls
		/// when you want to generate a fresh query
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		
		/// <summary>
		/// Load all rows from UTaskData as defined by esUTaskDataQuery
		/// </summary>
		/// <returns>true on success, false on failure</returns>
		public bool Load(UTaskDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
	}
}
namespace BraneRio
{
	using System;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	
	public abstract class esUTaskDataQuery : QueryBase
	{
		
		#region Properties
	
		override protected IMetadata Meta
		{
			get
			{
				return UTaskDataMetadata.Meta();
			}
		}

		public esQueryItem InternalTaskID
		{
			get
			{
				return new esQueryItem(this, UTaskDataMetadata.ColumnNames.InternalTaskID, esSystemType.String);
			}
		} 
		
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, UTaskDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		} 
		
		public esQueryItem CurrentCapturedRecordID
		{
			get
			{
				return new esQueryItem(this, UTaskDataMetadata.ColumnNames.CurrentCapturedRecordID, esSystemType.Guid);
			}
		} 
		
		public esQueryItem Updated
		{
			get
			{
				return new esQueryItem(this, UTaskDataMetadata.ColumnNames.Updated, esSystemType.String);
			}
		} 
		
		#endregion
		
		protected esUTaskDataQuery()
		{
		}
		
	}


}
namespace BraneRio
{
	using System;
	using System.Data;
    using System.Collections;
    using System.Collections.Generic;

    using EntitySpaces.Core;
	using EntitySpaces.Interfaces;

	public class UTaskDataCollection : esUTaskDataCollection, IEnumerable<UTaskData>
	{
		public static implicit operator List<UTaskData>(UTaskDataCollection coll)
		{
			List<UTaskData> list = new List<UTaskData>();
			
			foreach (UTaskData emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}

		#region IEnumerable<UTaskData> Members

		IEnumerator<UTaskData> IEnumerable<UTaskData>.GetEnumerator()
		{
			foreach (object emp in (IEnumerable)this)
			{
				yield return emp as UTaskData;
			}
		}

		#endregion
		
		private UTaskDataQuery query;
		
		/// <summary>
		/// Used internally by the entity framework, don't reference this object directly.
		/// </summary>
		protected override IMetadata Meta 
		{
			get 
			{
				return UTaskDataMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Used internally by the entity framework.
		/// </summary>
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
		{
			return new UTaskData(row);
		}

		/// <summary>
		/// Used internally by the entity framework for QueryReuse, don't reference this object directly.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if(query == null)
			{
				query = new UTaskDataQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		
		/// <summary>
		/// Used internally by the entity framework, don't reference this object directly.
		/// </summary>
		protected override esEntity CreateEntity()
		{
			return new UTaskData();
		}
		
		public UTaskDataCollection()
		{
		}
		
		/// <summary>
		/// Access the query used to List, Find and Get data, it is a dynamically built EntitySpaces.Interfaces.esDynamicQuery
		/// </summary>
		public UTaskDataQuery Query
		{
			get
			{
				if(query == null)
				{
					query = new UTaskDataQuery();
					this.InitQuery(query);
				}
				
				return query;
			}
		}
		
		/// <summary>
		/// Used to force the issuing of a new query, set this before your Find and List calls
		/// when you want to generate a fresh query
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Load all rows from UTaskData as defined by esUTaskDataQuery
		/// </summary>
		/// <returns>true on success, false on failure</returns>
		public bool Load(UTaskDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}	
				
		/// <summary>
		/// Creates a new UTaskData with default values,
		/// it's performed in-memory only, it's not a database call.
		/// </summary>
		public UTaskData AddNew()
		{
			return this.AddNewEntity() as UTaskData;
		}
	
		/// <summary>
		/// Finds a single entity in this collection that matches the primary key.
		/// It's performed locally (no database call), so it's really fast. If it
		/// can't match the parameter you passed in then null is returned.
		/// It's a nice way to blend local and database access data retrieval.
		/// </summary>
		/// <param name="internalTaskID">System.String</param>
		public UTaskData FindByPrimaryKey(System.String internalTaskID)
		{
			return base.FindByPrimaryKey(internalTaskID) as UTaskData;
		}

	}
}
