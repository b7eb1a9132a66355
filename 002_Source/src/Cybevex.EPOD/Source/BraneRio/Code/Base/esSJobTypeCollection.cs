/*
 * Abstract base for a collection of SJobType entities loaded from esSJobTypeQuery results.
 * InitQuery, reached through HookupQuery, gives a query this collection's connection and routes
 * its result table to OnQueryLoaded, which fills the collection. The typed attach, detach and
 * combine methods and the indexer cast back to SJobType.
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
	abstract public class esSJobTypeCollection : CollectionBase
	{	
	
		#region Constructor
		
		public esSJobTypeCollection()
		{
			
		}
		#endregion
		
		#region Protected Internal Methods

        protected override string GetCollectionName()
        {
            return "SJobTypeCollection";
        }		
				
		protected void InitQuery(esSJobTypeQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			// Reports whether the load produced any rows; an empty result gives false.
			return (this.RowCount > 0) ? true : false;
		}		
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type becomes null through the as cast before it reaches
			// InitQuery.
			this.InitQuery(query as esSJobTypeQuery);
		}
		#endregion
				
		#region Public Methods

		public virtual SJobType DetachEntity(SJobType entity)
		{
			return base.DetachEntity(entity) as SJobType;
		}
		
		public virtual SJobType AttachEntity(SJobType entity)
		{
			return base.AttachEntity(entity) as SJobType;
		}
		
		public virtual void Combine(SJobTypeCollection collection)
		{
			base.Combine(collection);
		}

		#endregion
		
		#region Indexers
		
		public SJobType this[int index]
		{
			get
			{
				return base[index] as SJobType;
			}
		}
		#endregion
		
		public override Type GetEntityType()
		{
			return typeof(SJobType);
		}
	}
}
