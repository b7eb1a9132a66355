/*
 * Typed base collection for CTaskData, plus the abstract query that describes its columns. The
 * collection narrows the indexer, attach, detach and combine members to CTaskData. InitQuery wires
 * a query so its loaded table populates the collection on the collection's connection. The query
 * class exposes one column item per property, each naming the column and its type, for building
 * conditions.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCTaskDataCollection : CollectionBase
	{
		public esCTaskDataCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "CTaskDataCollection";
		}

		protected void InitQuery(esCTaskDataQuery query)
		{
			// Setting the delegate routes the query's loaded table to OnQueryLoaded. Copying the
			// connection makes the query run where the collection does.
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected bool OnQueryLoaded(DataTable table)
		{
			// The result is true only when at least one row arrived. An empty result reports
			// false.
			this.PopulateCollection(table);
			if (this.RowCount > 0)
			{
                return true;
			}
            else
            {
                return false;
            }
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
            // The query is cast with as, so a query of another type passes null, and InitQuery
            // throws NullReferenceException.
            InitQuery(query as esCTaskDataQuery);
		}

		public virtual CTaskData DetachEntity(CTaskData entity)
		{
			return base.DetachEntity(entity) as CTaskData ;
		}

		public virtual CTaskData AttachEntity(CTaskData entity)
		{
			return base.AttachEntity(entity) as CTaskData ;
		}

		public virtual void Combine(CTaskDataCollection collection)
		{
			base.Combine(collection);
		}
	
		/// <summary>
		/// Hides the base indexer with a typed one. Items that are not CTaskData come back as null.
		/// </summary>
		public new CTaskData this[int index]
		{
			get
			{
				return base[index] as CTaskData ;
			}
		}
	
		public override Type GetEntityType()
		{
			return typeof(CTaskData);
		}
	}
	
	/// <summary>
	/// Each property returns a new esQueryItem that names a column and its system type. Conditions
	/// are built from these, as in query.Where(query.InternalJobSetID == "x").
	/// </summary>
	abstract public class esCTaskDataQuery : QueryBase
	{
		protected override IMetadata Meta
		{
			get
			{
				return CTaskDataMetadata.Meta();
			}
		}
	
		public esQueryItem Id
		{
			get
			{
				// The property is named Id but points at the column ID; filters must use this
				// property to reach that column.
				return new esQueryItem(this, "ID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem InternalTaskID
		{
			get
			{
				return new esQueryItem(this, "InternalTaskID", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		} 
	
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, "InternalJobSetID", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		} 
	
		public esQueryItem JobCapturedID
		{
			get
			{
				// Typed as Guid, so comparisons against this item expect Guid values.
				return new esQueryItem(this, "JobCapturedID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem RecordCreateTime
		{
			get
			{
				return new esQueryItem(this, "RecordCreateTime", EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		} 
	
		public esQueryItem TaskActualStart
		{
			get
			{
				return new esQueryItem(this, "TaskActualStart", EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		} 
	
		public esQueryItem TaskActualEnd
		{
			get
			{
				return new esQueryItem(this, "TaskActualEnd", EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		} 
	
		public esQueryItem TaskStatus
		{
			get
			{
				return new esQueryItem(this, "TaskStatus", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		} 
	
		public esQueryItem TaskAttributes
		{
			get
			{
				return new esQueryItem(this, "TaskAttributes", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		} 
	
		public esQueryItem SignatureImageGroupID
		{
			get
			{
				return new esQueryItem(this, "SignatureImageGroupID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem PhotoImageGroupID
		{
			get
			{
				return new esQueryItem(this, "PhotoImageGroupID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem ResultSummary
		{
			get
			{
				return new esQueryItem(this, "ResultSummary", EntitySpaces.DynamicQuery.esSystemType.String);
			}
		} 
	
		public esQueryItem TaskStatusTime
		{
			get
			{
				return new esQueryItem(this, "TaskStatusTime", EntitySpaces.DynamicQuery.esSystemType.DateTime);
			}
		} 
	
		public esQueryItem TaskStatusGPS
		{
			get
			{
				return new esQueryItem(this, "TaskStatusGPS", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem TaskActualStartGPS
		{
			get
			{
				return new esQueryItem(this, "TaskActualStartGPS", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem TaskActualEndGPS
		{
			get
			{
				return new esQueryItem(this, "TaskActualEndGPS", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
		public esQueryItem QuestionnaireID
		{
			get
			{
				return new esQueryItem(this, "QuestionnaireID", EntitySpaces.DynamicQuery.esSystemType.Guid);
			}
		} 
	
	}
}
