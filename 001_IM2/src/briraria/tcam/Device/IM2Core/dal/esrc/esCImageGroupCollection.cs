/*
 * Abstract typed base for the CImageGroup collection. InitQuery binds a query to this collection's
 * connection and routes its loaded table to OnQueryLoaded, which fills the collection. The
 * remaining members narrow the base entity operations to CImageGroup.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esCImageGroupCollection : CollectionBase
	{
		public esCImageGroupCollection() : base()
		{
		}

		protected override string GetCollectionName()
        {
			return "CImageGroupCollection";
        }

		protected void InitQuery(esCImageGroupQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// Returns true when the collection holds at least one row after filling, and false for an
		/// empty result.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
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
		
		/// <summary>
		/// Expects an esCImageGroupQuery; the as cast turns any other query type into null before
		/// InitQuery sees it.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esCImageGroupQuery);
		}

		public virtual CImageGroup DetachEntity(CImageGroup entity)
		{
			return base.DetachEntity(entity) as CImageGroup;
		}
		
		public virtual CImageGroup AttachEntity(CImageGroup entity)
		{
			return base.AttachEntity(entity) as CImageGroup;
		}
		
		public virtual void Combine(CImageGroupCollection collection)
		{
			base.Combine(collection);
		}
		
		new public CImageGroup this[int index]
		{
			get
			{
				return base[index] as CImageGroup;
			}
		}

        public override Type GetEntityType()
        {
            return typeof(CImageGroup);
        }
	}
}
