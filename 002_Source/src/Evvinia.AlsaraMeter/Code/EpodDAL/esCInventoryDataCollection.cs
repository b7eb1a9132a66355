/*
 * Abstract base for a collection of CInventoryData entities. Queries hooked up through InitQuery
 * or HookupQuery feed their loaded table to OnQueryLoaded, which fills the collection and reports
 * whether it holds any rows. The typed members cast the base results to CInventoryData.
 */
using System;
using System.Data;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	abstract public class esCInventoryDataCollection : CollectionBase
	{
        public esCInventoryDataCollection()
		{
		}
	
		#region Protected Methods
		protected override string GetCollectionName()
		{
			return "CInventoryDataCollection";
		} 

		protected void InitQuery(esCInventoryDataQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
			if (this.RowCount > 0)
				return true;
			else
				return false;
		}

     	/// <summary>
     	/// The as cast turns a query of another type into null, which InitQuery then dereferences.
     	/// </summary>
     	protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery(query as esCInventoryDataQuery);
		}
		#endregion
		
		virtual public CInventoryData DetachEntity(CInventoryData entity)
		{
			return base.DetachEntity(entity) as CInventoryData;
		}
		
		virtual public CInventoryData AttachEntity(CInventoryData entity)
		{
			return base.AttachEntity(entity) as CInventoryData;
		}
		
		virtual public void Combine(CInventoryDataCollection collection)
		{
			base.Combine(collection);
		}
		
		new public CInventoryData this[int index]
		{
			get
			{
				// Yields null for an entry that is not a CInventoryData.
				return base[index] as CInventoryData;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CInventoryData);
		}
	}
}
