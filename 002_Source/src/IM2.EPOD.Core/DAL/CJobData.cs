/*
 * Gives EntitySpaces typed access to CJobData rows. It has four parts: an abstract collection base
 * that wires queries to the collection, an abstract query whose properties name the job columns,
 * the concrete collection, and the concrete query. The collection creates its query lazily and
 * passes it through InitQuery, so it shares the collection's connection and hands its result table
 * to OnQueryLoaded. After the query loads, OnQueryLoaded fills the collection and reports whether
 * any row arrived. Column schema comes from CJobDataMetadata.Meta().
 */
namespace BraneRio
{
	/// <summary>
	/// Generated base for CJobDataCollection; it links queries to the collection and wraps
	/// base-class members with CJobData-typed versions.
	/// </summary>
	public abstract class esCJobDataCollection : CollectionBase
	{
		public esCJobDataCollection()
		{

		}
		
		protected override string GetCollectionName()
		{
			return "CJobDataCollection";
		}

		#region Housekeeping methods
		/// <summary>
		/// Must run on every query before it loads. It makes the query call OnQueryLoaded with its
		/// result table and run on the collection's own connection.
		/// </summary>
		protected void InitQuery(esCJobDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Fills this collection from the loaded table, then returns true only if at least one row
		/// is present. An empty table yields false.
		/// </summary>
		protected bool OnQueryLoaded(System.Data.DataTable table)
		{
            this.PopulateCollection(table);
				
			if (this.RowCount <= 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	
		/// <summary>
		/// Expects an esCJobDataQuery; the as-cast gives null for any other query type.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			InitQuery(query as esCJobDataQuery);
		}

		#endregion
				
		/// <summary>
		/// Typed wrapper; the result is null if the base returns something that is not a CJobData.
		/// </summary>
		public virtual CJobData DetachEntity(CJobData entity)
		{
			return base.DetachEntity(entity) as CJobData;
		}
		
		public virtual CJobData AttachEntity(CJobData entity)
		{
			return base.AttachEntity(entity) as CJobData;
		}
		
		/// <summary>
		/// Passes the other collection's entities to the base Combine.
		/// </summary>
		public virtual void Combine(CJobDataCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Hides the base indexer so callers get CJobData; the as-cast gives null for other entity
		/// types.
		/// </summary>
		public new CJobData this[int index]
		{
			get
			{
				return base[index] as CJobData;
			}
		}
		
		public override System.Type GetEntityType()
		{
			return typeof(CJobData);
		}
	}
	

	/// <summary>
	/// Base query for job data; each property yields a new column reference named after the
	/// database column, such as "ID" for Id.
	/// </summary>
	public abstract class esCJobDataQuery : QueryBase
	{
		#region Query Logic
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			 get { return BraneRio.CJobDataMetadata.Meta(); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem Id
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem InternalJobID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "InternalJobID", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem InternalJobSetID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "InternalJobSetID", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem RecordCreateTime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "RecordCreateTime", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem PrimaryUser
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PrimaryUser", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem OtherUsers
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "OtherUsers", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobCapturedData
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobCapturedData", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobDriverETA
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobDriverETA", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobDriverETATime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobDriverETATime", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobDriverETAReason
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobDriverETAReason", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobDriverETAGPS
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobDriverETAGPS", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobViewTime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobViewTime", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobViewGPS
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobViewGPS", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobArrivalTime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobArrivalTime", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobArrivalGPS
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobArrivalGPS", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobAccessTime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobAccessTime", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobAccessGPS
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobAccessGPS", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobStatus
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobStatus", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobStatusTime
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobStatusTime", EntitySpaces.DynamicQuery.esSystemType.DateTime); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem JobStatusGPS
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "JobStatusGPS", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem SignatureImageGroupID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "SignatureImageGroupID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem PhotoImageGroupID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "PhotoImageGroupID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem Context
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Context", EntitySpaces.DynamicQuery.esSystemType.String); }	}	
			public EntitySpaces.DynamicQuery.esQueryItem QuestionnaireID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "QuestionnaireID", EntitySpaces.DynamicQuery.esSystemType.Guid); }	}	
		
		#endregion
		
		/// <summary>
		/// Protected, so only derived query classes can be created.
		/// </summary>
		protected esCJobDataQuery()
		{
		}
	}
	
	
	/// <summary>
	/// Concrete collection of CJobData rows; it adds a typed query, AddNew, FindByPrimaryKey and
	/// generic enumeration.
	/// </summary>
	public  class CJobDataCollection : esCJobDataCollection, System.Collections.Generic.IEnumerable<CJobData>, System.Collections.IEnumerable
	{
		public CJobDataCollection()
		{
		}
		
		/// <summary>
		/// Copies the entity references into a new List; later changes to the collection are not
		/// reflected in the list.
		/// </summary>
		public static implicit operator System.Collections.Generic.List<CJobData>(CJobDataCollection coll)
		{
			System.Collections.Generic.List<CJobData> list = new System.Collections.Generic.List<CJobData>();
			
			foreach (CJobData emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		#region Query Logic
		
		/// <summary>
		/// One cached query shared by GetDynamicQuery, Query and Load; QueryReset sets it back to
		/// null.
		/// </summary>
		private CJobDataQuery query;
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			 get { return BraneRio.CJobDataMetadata.Meta(); }
		}
		
		/// <summary>
		/// Lazily creates and hooks up the same cached query the Query property returns.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CJobDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}

		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new CJobData(row);
		}
		
		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
			return new CJobData();
		}
		
			
		/// <summary>
		/// Created and hooked up on first read, then reused, so conditions added over several reads
		/// accumulate on one query.
		/// </summary>
		public CJobDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CJobDataQuery();
					this.InitQuery(query);
				}
					
				return this.query;
			}
		}
		
		/// <summary>
		/// Clears the cached query; the next Query read builds a fresh one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Stores and hooks up the given query, then loads it. Through OnQueryLoaded the collection
		/// is filled from the result.
		/// </summary>
		public bool Load(CJobDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public CJobData AddNew() 
		{
		  	CJobData entity = base.AddNewEntity() as CJobData;
		    return entity;
		}

		/// <summary>
		/// Looks up by the Guid key; a miss or a non-CJobData match yields null.
		/// </summary>
		public CJobData FindByPrimaryKey(System.Guid id) 
		{
		    return base.FindByPrimaryKey(id) as CJobData;
		}
		 
		#endregion
		
		System.Collections.Generic.IEnumerator<CJobData> System.Collections.Generic.IEnumerable<CJobData>.GetEnumerator()
		{
			// Casting to the non-generic IEnumerable uses the base enumeration and avoids
			// recursing into this method.
			foreach (CJobData entity in (System.Collections.IEnumerable)this)
				yield return entity;
		}
			
		
	}
	

	public class CJobDataQuery : esCJobDataQuery
	{
		public CJobDataQuery()
		{
		}
		
		/// <summary>
		/// Sets the alias used to tell this query's columns apart when it is joined with others.
		/// </summary>
		public CJobDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "CJobDataQuery";
		}

	}
}
