/*
 * Provides the typed base for a collection of UItemData entities on top of the EntitySpaces
 * CollectionBase. A query wired by InitQuery hands its loaded DataTable back through
 * OnQueryLoaded, which fills this collection, and the typed members cast the base results to
 * UItemData.
 */
using System;
using System.Data;
using System.Collections;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace BraneRio
{
	abstract public class esUItemDataCollection : CollectionBase
	{
		public esUItemDataCollection()
		{
			
		}
		
		override protected string GetCollectionName()
		{
			return "UItemDataCollection";
		}
		
        protected void InitQuery(esUItemDataQuery query)
        {
            query.OnLoadDelegate = OnQueryLoaded;
            query.es2.Connection = ((IEntityCollection)this).Connection;
        }
        
		/// <summary>
		/// Fills the collection from the loaded rows and reports success only when at least one row
		/// arrived, so an empty result returns false.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
        {
			this.PopulateCollection(table);
			return (this.RowCount > 0);
        }
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esUItemDataQuery);
		}

		virtual public UItemData DetachEntity(UItemData entity)
		{
			return base.DetachEntity(entity) as UItemData;
		}
		
		virtual public UItemData AttachEntity(UItemData entity)
		{
			return base.AttachEntity(entity) as UItemData;
		}

		virtual public void Combine(UItemDataCollection collection)
		{
			base.Combine(collection);
		}
		
		new public UItemData this[int index]
		{
			get
			{
				return base[index] as UItemData;
			}
		}

		override public Type GetEntityType()
		{
			return typeof(UItemData);
		}

	}
}
