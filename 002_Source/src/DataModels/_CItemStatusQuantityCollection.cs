/*
 * Abstract typed base for collections of CItemStatusQuantity. InitQuery hooks a query's load
 * callback and connection to the collection, and the remaining members narrow base results to
 * CItemStatusQuantity.
 */
using System;
using System.Data;
using BraneRio;

namespace BraneRio
{
	public abstract class esCItemStatusQuantityCollection : CollectionBase
	{
		public esCItemStatusQuantityCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "CItemStatusQuantityCollection";
		}

		#region Query Logic

		/// <summary>
		/// Points the load callback at this collection and copies over the collection's connection;
		/// a null query throws here.
		/// </summary>
		protected void InitQuery(esCItemStatusQuantityQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Populates the collection from the table and returns true only when RowCount is above
		/// zero.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			return (this.RowCount > 0);
		}

		/// <summary>
		/// A query that is not an esCItemStatusQuantityQuery becomes null through as, which makes
		/// InitQuery throw.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery(query as esCItemStatusQuantityQuery);
		}

		#endregion

		virtual public CItemStatusQuantity DetachEntity(CItemStatusQuantity entity)
		{
			return base.DetachEntity(entity) as CItemStatusQuantity;
		}

		virtual public CItemStatusQuantity AttachEntity(CItemStatusQuantity entity)
		{
			return base.AttachEntity(entity) as CItemStatusQuantity;
		}

		virtual public void Combine(CItemStatusQuantityCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// An element that is not a CItemStatusQuantity is returned as null.
		/// </summary>
		public CItemStatusQuantity this[int index]
		{
			get { return base[index] as CItemStatusQuantity; }
		}

		public override Type GetEntityType()
		{
			return typeof(CItemStatusQuantity);
		}
	}
}
