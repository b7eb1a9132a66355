/*
 * Abstract base of MVehicleClassCollection that ties queries to the collection. InitQuery sets a
 * query's load callback to OnQueryLoaded and passes it this collection's connection, so a load
 * fills the collection from the returned DataTable.
 */
using System;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esMVehicleClassCollection : CollectionBase
	{
		public esMVehicleClassCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "MVehicleClassCollection";
		}

		#region Query Logic
		protected void InitQuery(esMVehicleClassQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// Returns true only when the collection holds rows after PopulateCollection: an empty
			// table gives false.
			return (this.RowCount > 0);
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esMVehicleClassQuery);
		}
		#endregion

		public virtual MVehicleClass DetachEntity(MVehicleClass entity)
		{
			return base.DetachEntity(entity) as MVehicleClass;
		}

		public virtual MVehicleClass AttachEntity(MVehicleClass entity)
		{
			return base.AttachEntity(entity) as MVehicleClass;
		}

		public virtual void Combine(MVehicleClassCollection collection)
		{
			base.Combine(collection);
		}

		public MVehicleClass this[int index]
		{
			get
			{
				// Uses as, so an entry that isn't an MVehicleClass yields null instead of
				// throwing.
				return base[index] as MVehicleClass;
			}
		}

		public override Type GetEntityType()
		{
			return typeof(MVehicleClass);
		}
	}
}
