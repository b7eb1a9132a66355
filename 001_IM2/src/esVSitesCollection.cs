/*
 * Abstract EntitySpaces base for VSitesCollection. It names the collection, hooks queries so that
 * a loaded DataTable fills this collection on the collection's own connection, and wraps the base
 * entity operations with VSites-typed signatures.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	abstract public class esVSitesCollection : CollectionBase
	 {
		override protected string GetCollectionName() 
        {
            return "VSitesCollection";
		}   
		
		
		#region Constructors
		
		public esVSitesCollection()
 		{
		}

		#endregion
		
		#region Low Level Query load methods

		protected void InitQuery(esVSitesQuery query)
		{
			 // The load callback sends results back into this collection, and the collection's
			 // connection is shared with the query.
			 query.OnLoadDelegate = OnQueryLoaded;
			 query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Fills the collection from the table, then returns false for zero rows and true
		/// otherwise.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
		    this.PopulateCollection(table);

		    if (this.RowCount == 0)
		    {
				return false;
		    }
			
			return true;
		}

		override protected void HookupQuery(esDynamicQuery query)
		{
			// The as cast gives null when the query is not an esVSitesQuery.
			this.InitQuery(query as esVSitesQuery);				
		}
		#endregion		
        
		#region Overrides
			
		virtual public VSites DetachEntity(VSites entity)
		{
			return base.DetachEntity(entity) as VSites;
		}
		
		virtual public VSites AttachEntity(VSites entity)
		{
			return base.AttachEntity(entity) as VSites;
		}
		
		virtual public void Combine(VSitesCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// Read-only and typed; it hides the base indexer and returns null for an entity that is
		/// not a VSites.
		/// </summary>
		new public VSites this[int index]
		{
			get
			{
				return base[index] as VSites;
			}
		}
		#endregion	
	
		override public System.Type GetEntityType()
		{
			return typeof(VSites);
		}
	}
}
