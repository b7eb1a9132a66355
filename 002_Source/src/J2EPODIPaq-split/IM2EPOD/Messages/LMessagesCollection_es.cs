/*
 * Typed base for a collection of LMessages entities. It narrows the base collection's indexer,
 * attach, detach and combine members to LMessages. It also hooks up each query so that the query's
 * loaded rows fill this collection.
 */
using System;
using System.Collections;
using System.Data;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esLMessagesCollection : CollectionBase
	{
		public esLMessagesCollection()
		{	}
	
		protected override string GetCollectionName()
		{
			return "LMessagesCollection";
		}

		/// <summary>
		/// Helper assigns the Query property and calls the
		/// overridable InitQuery(query) method.	
		/// </summary>
		protected void InitQuery(esLMessagesQuery query)
		{
			// Routing OnLoadDelegate here makes a query's loaded table populate this collection.
			// The query also runs on the collection's own connection.
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Called after any Query executes.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// The result is true only when at least one row arrived. An empty result reports
			// false.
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
            // The query is cast with as, so a query of any other type passes null, and InitQuery
            // then throws NullReferenceException.
            InitQuery(query as esLMessagesQuery);
		}

		public virtual LMessages DetachEntity(LMessages entity)
		{
			return base.DetachEntity(entity) as LMessages ;
		}

		public virtual LMessages AttachEntity(LMessages entity)
		{
			return base.AttachEntity(entity) as LMessages ;
		}

		public virtual void Combine(LMessagesCollection collection)
		{
			base.Combine(collection);
		}
	
		public new LMessages this[int index]
		{
			get
			{
				// Items that are not LMessages come back as null rather than throwing.
				return base[index] as LMessages ;
			}
		}
	
		public override Type GetEntityType()
		{
			return typeof(LMessages);
		}
		
	}
}
