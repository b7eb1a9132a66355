/*
 * Collection base for SCategories rows. InitQuery ties a query's load callback and connection to
 * this collection, and OnQueryLoaded fills the collection from the returned table. The typed
 * indexer and the attach, detach and combine members wrap the base members and cast their results
 * back to SCategories.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
    public abstract class esSCategoriesCollection : CollectionBase
    {
        public esSCategoriesCollection()
        {        
        }
		
		#region Dynamic Query Delegates

		protected override string  GetCollectionName()
		{
		   return "SCategoriesCollection";
		}

		protected void InitQuery(esSCategoriesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}


		/// <summary>
		/// Reports success only when the filled collection holds at least one row; an empty result
		/// gives false.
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

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSCategoriesQuery);
		}
		#endregion				
    
        #region IEnumerable<SCategories> Members
		
		#region Detach/Attach

		public virtual SCategories DetachEntity(SCategories entity)
		{
			return base.DetachEntity(entity) as SCategories;
		}

		public virtual SCategories AttachEntity(SCategories entity)
		{
			return base.AttachEntity(entity) as SCategories;
		}
		
		public virtual void Combine(SCategoriesCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// Hides the base indexer; an element that is not an SCategories comes back as null.
		/// </summary>
		new public SCategories this[int index]
		{
			get
			{
				return base[index] as SCategories;
			}
		}
		#endregion
        
        public override Type GetEntityType()
        {
            return typeof(SCategories);
        }
		#endregion
    }


}
