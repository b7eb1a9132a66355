/*
 * Typed EntitySpaces base collection for event entities. When a query is hooked to the collection,
 * the query receives this collection's connection and a load callback, so running the query fills
 * the collection from the returned DataTable. The indexer and the attach, detach and combine
 * members cast base results to CEvents.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	#region esCEventsCollection
	public abstract class esCEventsCollection : CollectionBase
	{
		/// <summary>
		/// Returns the name of this collection "ie CEvents"
		/// </summary>
		/// <returns>Returns string</returns>
		protected override string GetCollectionName() 
		{
			return "CEventsCollection";
		}
				
		/// <summary>
		/// Used internally
		/// </summary>
		protected void InitQuery(esCEventsQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			// The query runs on the same connection as the collection that owns it.
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// Returns true when the collection holds at least one row after populating, and false
			// for an empty result.
			if (this.RowCount > 0)
				return true;
			else
				return false;
		}
		
		protected override void HookupQuery(esDynamicQuery query) 
		{
			// A query of any other type becomes null here, and InitQuery then fails on its first
			// member access.
			this.InitQuery(query as esCEventsQuery);
		}

		#region Detach / Attach / Combine
		public virtual CEvents DetachEntity(CEvents entity)
		{
			return base.DetachEntity(entity) as CEvents;
		}

		public virtual CEvents AttachEntity(CEvents entity)
		{
			return base.AttachEntity(entity) as CEvents;
		}

		public virtual void Combine(CEventsCollection collection)
		{
			base.Combine(collection);
		}
		#endregion

		public CEvents this[int index]
		{
			get
			{
				return base[index] as CEvents;
			}
		}

		public override System.Type GetEntityType()
		{
			return typeof(CEvents);
		}
	}
	#endregion
}
