/*
 * Abstract base for the LEventContext collection that ties its queries to the collection.
 * InitQuery points a query's load callback at OnQueryLoaded and gives the query the collection's
 * connection. A loaded DataTable then fills this collection, and the load reports whether any row
 * arrived.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	public abstract class esLEventContextCollection : CollectionBase
	{
		public esLEventContextCollection()
		{
		}

		#region Functions
		protected override string GetCollectionName()
		{									
			return "LEventContextCollection";
		}
		
		protected void InitQuery(esLEventContextQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			// Load returns false when the table produced no rows.
			return (this.RowCount > 0) ? true : false;
		}

	    protected override void HookupQuery(esDynamicQuery query)
	    {
	        // A query of any other type becomes null through the as cast, and InitQuery then
	        // throws NullReferenceException.
	        this.InitQuery(query as esLEventContextQuery);
	    }
		#endregion
		
		//==================================================
		// esEntityCollection Overrides
		//==================================================

		public virtual LEventContext DetachEntity(LEventContext entity)
		{
			return base.DetachEntity(entity) as LEventContext;
		}
		
		public virtual LEventContext AttachEntity(LEventContext entity)
		{
			return base.AttachEntity(entity) as LEventContext;
		}
		
		public virtual void Combine(LEventContextCollection collection)
		{
			base.Combine(collection);
		}
		
		new public LEventContext this[int index]
		{
			get
			{
				return base[index] as LEventContext;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(LEventContext);
		}
	}
}
