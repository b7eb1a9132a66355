using System;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates a collection of SClientIndices objects.
	/// </summary>
	abstract public class esSClientIndicesCollection : CollectionBase
	{
		public esSClientIndicesCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "SClientIndicesCollection";
		}
		
		#region Query Logic
		protected void InitQuery(esSClientIndicesQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		#if !EntitySpaces_GD
        protected bool OnQueryLoaded(DataTable table)
        {
			this.PopulateCollection(table);
			
			return this.RowCount > 0 ? true : false;
        }
		#endif
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSClientIndicesQuery);
		}
		#endregion
				
        /// <summary>
        /// Detaches the specified entity from the collection.
        /// </summary>
        /// <param name="entity"></param>
		public virtual SClientIndices DetachEntity(SClientIndices entity)
		{
			return base.DetachEntity(entity) as SClientIndices;
		}
		
        /// <summary>
        /// Attaches the specified entity to the collection.
        /// </summary>
        /// <param name="entity"></param>
		public virtual SClientIndices AttachEntity(SClientIndices entity)
		{
			return base.AttachEntity(entity) as SClientIndices;
		}

        /// <summary>
        /// Combines the entities of the given collection into this collection.
        /// </summary>
        /// <param name="collection">the collection to add all items too</param>
		virtual public void Combine(SClientIndicesCollection collection)
		{
			base.Combine(collection);
		}

        /// <summary>
        /// Gets the SClientIndices object from the collection at the specified index.
        /// </summary>
        /// <param name="index">The index of the entity to retrieve.</param>
		new public SClientIndices this[int index]
		{
			get { return base[index] as SClientIndices; }
		}
		
		public override Type GetEntityType()
		{
			return typeof(SClientIndices);
		}
	}
}
