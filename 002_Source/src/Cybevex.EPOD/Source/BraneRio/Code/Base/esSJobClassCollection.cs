/*
 * Abstract base for a collection of SJobClass entities loaded from esSJobClassQuery results.
 * HookupQuery and InitQuery give a query this collection's connection and route its result table
 * to OnQueryLoaded, which fills the collection. The indexer and the attach, detach and combine
 * methods cast back to SJobClass.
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
	abstract public class esSJobClassCollection : CollectionBase
	{	
	
		#region Constructor
		
		public esSJobClassCollection()
		{
			
		}
		#endregion
		
		#region Protected Internal Methods

        protected override string GetCollectionName()
        {
            return "SJobClassCollection";
        }		
				
		protected void InitQuery(esSJobClassQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			// True when the query filled at least one row, and false for an empty result.
			return (this.RowCount > 0) ? true : false;
		}		
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The as cast yields null for a query that is not an esSJobClassQuery.
			this.InitQuery(query as esSJobClassQuery);
		}
		#endregion
				
		#region Public Methods

		public virtual SJobClass DetachEntity(SJobClass entity)
		{
			return base.DetachEntity(entity) as SJobClass;
		}
		
		public virtual SJobClass AttachEntity(SJobClass entity)
		{
			return base.AttachEntity(entity) as SJobClass;
		}
		
		public virtual void Combine(SJobClassCollection collection)
		{
			base.Combine(collection);
		}

		#endregion
		
		#region Indexers
		
		public SJobClass this[int index]
		{
			get
			{
				return base[index] as SJobClass;
			}
		}
		#endregion
		
		public override Type GetEntityType()
		{
			return typeof(SJobClass);
		}
	}
}
