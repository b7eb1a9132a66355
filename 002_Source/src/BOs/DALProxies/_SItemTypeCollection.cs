/*
 * Defines the base typed collection of SItemType entities, which loads its rows through an
 * esSItemTypeQuery. HookupQuery and InitQuery attach that query to this collection's connection
 * and route the loaded table into PopulateCollection. The attach, detach and indexer members
 * narrow the base results to SItemType with as.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esSItemTypeCollection : CollectionBase
	{
		public esSItemTypeCollection() : base()
		{

		}

		protected override string GetCollectionName()
		{
			return "SItemTypeCollection";
		}
		
		protected void InitQuery(esSItemTypeQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;

		}

		#region OnQueryLoaded Method
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);

			// Reports success only when at least one row was loaded; an empty result returns
			// false.
			if (this.RowCount > 0)
				return true;
			else
				return false;
		}
		#endregion		
	  	
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The as cast passes null to InitQuery when the query is of another type.
			this.InitQuery(query as esSItemTypeQuery);
		}
		
		#region Collection Methods
		
		public virtual SItemType DetachEntity(SItemType entity)
		{
			return base.DetachEntity(entity) as SItemType;
		}
		
		public virtual SItemType AttachEntity(SItemType entity)
		{
			return base.AttachEntity(entity) as SItemType;
		}
		
		/// <summary>
		/// Loads a collection from all the items in a collection.
		/// It only adds if the item is not already in the collection.
		/// </summary>
		public virtual void Combine(SItemTypeCollection collection)
		{
			base.Combine(collection);
		}
		
		/// <summary>
		/// Returns null if the entity at that position is not an SItemType, because of the as cast.
		/// </summary>
		new public SItemType this[int index]
		{
			get
			{
				return base[index] as SItemType;
			}
		}
		#endregion

        public override Type GetEntityType()
        {
            return typeof(SItemType);
        }
	}
}
