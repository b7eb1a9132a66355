/*
 * Forms the base of the MItemData collection. It binds each query to this collection's connection
 * and load callback, and narrows the base indexer and the attach, detach and combine calls to
 * MItemData.
 */
using System;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	abstract public class esMItemDataCollection : CollectionBase
	{
		public esMItemDataCollection()
		{}
	
		protected override string GetCollectionName()
		{
			return "MItemDataCollection";
		}
	
		#region Query Logic
		protected void InitQuery(esMItemDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// The query takes the collection's own connection, so loaded rows come from the same
			// source the collection is configured for.
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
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
				
		override protected void HookupQuery(esDynamicQuery query)
		{
			// A query of another type becomes null through the as cast, and InitQuery then fails
			// on its first member access.
			this.InitQuery(query as esMItemDataQuery);
		}
		#endregion
		
		virtual public MItemData DetachEntity(MItemData entity)
		{
			return base.DetachEntity(entity) as MItemData;
		}
		
		virtual public MItemData AttachEntity(MItemData entity)
		{
			return base.AttachEntity(entity) as MItemData;
		}
		
		virtual public void Combine(MItemDataCollection collection)
		{
			base.Combine(collection);
		}
		
		new public MItemData this[int index]
		{
			// Hides the base indexer and casts with as, so an element that is not an MItemData
			// reads as null.
			get { return base[index] as MItemData; }
		}
		
		public override Type GetEntityType() { return typeof(MItemData); }
	}
}
