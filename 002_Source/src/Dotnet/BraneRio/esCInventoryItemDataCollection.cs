/*
 * Typed base for the inventory item collection: it gives the EntitySpaces collection base its name
 * and entity type, and wraps the untyped base members. Queries the base hands over through
 * HookupQuery, and those the subclass creates, pass through InitQuery. InitQuery routes the loaded
 * DataTable to OnQueryLoaded and shares this collection's Connection with the query.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Collections;

namespace BraneRio
{
	abstract public class esCInventoryItemDataCollection : CollectionBase
	{
		public esCInventoryItemDataCollection()
		{}


		protected override string GetCollectionName()
		{
			return "CInventoryItemDataCollection";
		}
		
		#region Query Logic
		
		protected void InitQuery(esCInventoryItemDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;			
			query.es2.Connection = this.Connection;	
		}

		/// <summary>
		/// Fills the collection from the table; true means at least one row is now held.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
        {
            this.PopulateCollection(table);
            return (this.RowCount > 0) ? true : false;
        }

		/// <summary>
		/// A query of another type becomes null through the as cast, and InitQuery then throws
		/// NullReferenceException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esCInventoryItemDataQuery);
		}
		#endregion
		
		public virtual CInventoryItemData DetachEntity(CInventoryItemData entity)
		{
			return base.DetachEntity(entity) as CInventoryItemData;
		}
		
		public virtual CInventoryItemData AttachEntity(CInventoryItemData entity)
		{
			return base.AttachEntity(entity) as CInventoryItemData;
		}
		
		public virtual void Combine(CInventoryItemDataCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// Hides the base indexer so callers get the typed entity; it is read-only.
		/// </summary>
		new public CInventoryItemData this[int index]
		{
			get
			{
				return base[index] as CInventoryItemData;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CInventoryItemData);
		}		
	}
}
