/*
 * Abstract base for the MTaskData collection. It wires queries to the collection so that rows they
 * load fill it, and it narrows the generic base members to the MTaskData type. InitQuery must run
 * on a query before that query loads. HookupQuery sends a dynamic query through the same wiring.
 */
using System;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	/// <summary>
	/// Superclass of the MTaskDataCollection collection.
	/// </summary>

	public abstract class esMTaskDataCollection : CollectionBase
	{
		#region Base Methods

		public esMTaskDataCollection() {  }

		protected override string GetCollectionName() { return "MTaskDataCollection"; }
		protected void InitQuery(esMTaskDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Fills the collection from the loaded table. It returns true only when at least one row
		/// arrived, so an empty result reports false.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			return this.RowCount > 0 ? true : false;
		}

		protected override void HookupQuery(esDynamicQuery query) { this.InitQuery(query as esMTaskDataQuery); }

		#region Collection Methods
		// Detach
		public virtual MTaskData DetachEntity(MTaskData entity)
		{
			return base.DetachEntity(entity) as MTaskData;
		}

		// Attach reference
		public virtual MTaskData AttachEntity(MTaskData entity)
		{
			return base.AttachEntity(entity) as MTaskData;
		}

		// Combine
		public virtual void Combine(MTaskDataCollection collection)
		{
			base.Combine(collection);
		}

		public MTaskData this[int index]
		{
			get { return base[index] as MTaskData; }
		}
		#endregion

		public override Type GetEntityType() { return typeof(MTaskData); }
		#endregion
	}
}
