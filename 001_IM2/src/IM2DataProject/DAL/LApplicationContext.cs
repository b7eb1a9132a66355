/*
 * Abstract base for LApplicationContextCollection that wires queries to the collection and narrows
 * base members to LApplicationContext. InitQuery sets a query's load callback to OnQueryLoaded and
 * passes the collection's connection. A completed load then fills the collection from the returned
 * DataTable.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public abstract class esLApplicationContextCollection : CollectionBase
	{
		public esLApplicationContextCollection()
		{
		}

		#region Functions
		protected override string GetCollectionName()
		{									
			return "LApplicationContextCollection";
		}
		
		protected void InitQuery(esLApplicationContextQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			// Load therefore reports false when no rows came back.
			return (this.RowCount > 0) ? true : false;
		}

	    protected override void HookupQuery(esDynamicQuery query)
	    {
	        // A query of another type turns null through the as cast, and InitQuery then throws
	        // NullReferenceException.
	        this.InitQuery(query as esLApplicationContextQuery);
	    }
		#endregion
		
		//==================================================
		// esEntityCollection Overrides
		//==================================================

		public virtual LApplicationContext DetachEntity(LApplicationContext entity)
		{
			return base.DetachEntity(entity) as LApplicationContext;
		}
		
		public virtual LApplicationContext AttachEntity(LApplicationContext entity)
		{
			return base.AttachEntity(entity) as LApplicationContext;
		}
		
		public virtual void Combine(LApplicationContextCollection collection)
		{
			base.Combine(collection);
		}
		
		new public LApplicationContext this[int index]
		{
			get
			{
				// Hides the base indexer; an item of another type comes back as null.
				return base[index] as LApplicationContext;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(LApplicationContext);
		}
	}
}
