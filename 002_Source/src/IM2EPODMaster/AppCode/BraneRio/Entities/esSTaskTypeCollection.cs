/*
 * Abstract base for the task-type collection. It binds queries to its own connection and load
 * callback, and reports a load as successful only when at least one row arrived. It also gives
 * typed wrappers over the base collection's indexer and its attach, detach and combine operations.
 */
using System;
using System.Data;
using System.Collections;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;

namespace BraneRio
{	
	public abstract class esSTaskTypeCollection : CollectionBase 
	{
		public esSTaskTypeCollection()
		{}
		
		#region Abstract methods
		protected override string GetCollectionName()
		{
			return "STaskTypeCollection";
		}
		#endregion
				
		#region Query Logic
		protected void InitQuery(esSTaskTypeQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}	
		
		/// <summary>
		/// Returns false for an empty result, so a Load that finds zero rows reports false even
		/// though the collection was populated (empty).
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			if (this.RowCount > 0)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Called by the base collection to bind a query. It casts with as, so the query needs to
		/// be an esSTaskTypeQuery to be wired to this collection.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSTaskTypeQuery);
		}
		#endregion
		
		public virtual STaskType DetachEntity(STaskType entity)
		{
			return base.DetachEntity(entity) as STaskType;
		}

		public virtual STaskType AttachEntity(STaskType entity)
		{
			return base.AttachEntity(entity) as STaskType;
		}
		
		public virtual void Combine(STaskTypeCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Hides the base indexer with a typed version; out-of-range indexes behave as the base
		/// indexer does.
		/// </summary>
		public new STaskType this[int index]
		{
			get
			{
				return base[index] as STaskType;
			}
		}
		
		public override System.Type GetEntityType()
		{
			return typeof(STaskType);
		}
	}
}
