/*
 * Abstract typed base for a collection of CInventoryItemStatusQuantity entities. Queries are wired
 * through InitQuery so that their loaded DataTable fills this collection. The indexer and the
 * attach and detach methods cast base results to the entity type.
 */
using System;
using System.Collections;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCInventoryItemStatusQuantityCollection : CollectionBase
	{
		public esCInventoryItemStatusQuantityCollection()
		{
		
		}
	
		protected override string GetCollectionName()
		{
			return "CInventoryItemStatusQuantityCollection";
		}

		#region Query Logic
		protected void InitQuery(esCInventoryItemStatusQuantityQuery query)
		{
			// Sets the load callback and shares this collection's connection, so the query's
			// results come back to OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// True when at least one row was loaded, false for an empty result.
			return (this.RowCount > 0) ? true : false;
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// Expects an esCInventoryItemStatusQuantityQuery; the as cast turns any other query
			// type into null.
			this.InitQuery(query as esCInventoryItemStatusQuantityQuery);
		}
		#endregion
			
		virtual public CInventoryItemStatusQuantity DetachEntity(CInventoryItemStatusQuantity entity)
		{
			return base.DetachEntity(entity) as CInventoryItemStatusQuantity;
		}
		
		virtual public CInventoryItemStatusQuantity AttachEntity(CInventoryItemStatusQuantity entity)
		{
			return base.AttachEntity(entity) as CInventoryItemStatusQuantity;
		}
		
		virtual public void Combine(CInventoryItemStatusQuantityCollection collection)
		{
			base.Combine(collection);
		}
		
		new public CInventoryItemStatusQuantity this[int index]
		{
			get
			{
				// The as cast yields null rather than throwing if the stored item is not a
				// CInventoryItemStatusQuantity.
				return base[index] as CInventoryItemStatusQuantity;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CInventoryItemStatusQuantity);
		}
		
	}
}
