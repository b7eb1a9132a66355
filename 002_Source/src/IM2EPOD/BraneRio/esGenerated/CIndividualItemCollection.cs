/*
 * Typed base collection for CIndividualItem entities on top of the EntitySpaces CollectionBase.
 * HookupQuery hands a query to InitQuery, which points the query's load callback at OnQueryLoaded
 * and gives it the collection's connection, so a load fills this collection from the returned
 * DataTable. The other members narrow base results to CIndividualItem.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esCIndividualItemCollection : CollectionBase 
	{
		// For Designer
		public esCIndividualItemCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "CIndividualItemCollection";
		}

		protected void InitQuery(esCIndividualItemQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Fills the collection from the loaded table and reports whether anything arrived, so an
		/// empty result gives false.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);

			if (this.RowCount > 0 )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		override protected void HookupQuery(esDynamicQuery query)
		{
		    // The query must be an esCIndividualItemQuery: the as cast yields null otherwise, and
		    // InitQuery would then dereference null.
		    this.InitQuery(query as esCIndividualItemQuery);
		}
		
		#region Explicit Casting Methods
        public virtual CIndividualItem DetachEntity(CIndividualItem entity)
        {
            return base.DetachEntity(entity) as CIndividualItem;
        }
        
        public virtual CIndividualItem AttachEntity(CIndividualItem entity)
        {
            return base.AttachEntity(entity) as CIndividualItem;
        }
		
		public virtual void Combine(CIndividualItemCollection collection)
		{
			base.Combine(collection);
		}
		
	    new public CIndividualItem this[int index]
        {
            get
            {
                return base[index] as CIndividualItem;
            }
        }
		#endregion
		
		
		
		
		
		#region IEnumerable<CIndividualItem> Members

		override public Type GetEntityType()
		{
			return typeof(CIndividualItem);
		}

		#endregion
	}
}
