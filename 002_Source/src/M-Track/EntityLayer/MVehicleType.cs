/*
 * Abstract base for a typed collection of MVehicleType entities. InitQuery points a query's load
 * callback at OnQueryLoaded and gives it this collection's connection. HookupQuery applies the
 * same wiring to queries the framework supplies. The typed indexer and the attach and detach calls
 * cast base results back to MVehicleType.
 */
using System;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esMVehicleTypeCollection : CollectionBase
	{
		public esMVehicleTypeCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "MVehicleTypeCollection";
		}

		#region Query Logic
		protected void InitQuery(esMVehicleTypeQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// A load that returns zero rows reports false, even though the query ran.
			return (this.RowCount > 0);
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esMVehicleTypeQuery);
		}
		#endregion

		public virtual MVehicleType DetachEntity(MVehicleType entity)
		{
			return base.DetachEntity(entity) as MVehicleType;
		}

		public virtual MVehicleType AttachEntity(MVehicleType entity)
		{
			return base.AttachEntity(entity) as MVehicleType;
		}

		public virtual void Combine(MVehicleTypeCollection collection)
		{
			base.Combine(collection);
		}

		public MVehicleType this[int index]
		{
			get
			{
				return base[index] as MVehicleType;
			}
		}

		public override Type GetEntityType()
		{
			return typeof(MVehicleType);
		}
	}
}
