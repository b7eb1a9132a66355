/*
 * Wraps loaded CJobSetData rows as a typed collection. The base class fills it through
 * CreateEntityForCollection. Callers build or pass in a CJobSetDataQuery, which the collection
 * keeps and loads from. The typed enumerator lets foreach and the List conversion see each item as
 * CJobSetData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraneRio;

namespace BraneRio
{
	public class CJobSetDataCollection : esCJobSetDataCollection, IEnumerable<CJobSetData>
	{
		public CJobSetDataCollection()
		{
		}

		/// <summary>
		/// Copies the current items into a new list by walking the typed enumerator, so adding to
		/// or removing from the list leaves the collection unchanged; an empty collection gives an
		/// empty list.
		/// </summary>
		public static implicit operator List<CJobSetData>(CJobSetDataCollection coll)
		{
			List<CJobSetData> list = new List<CJobSetData>();

			foreach (CJobSetData entity in (IEnumerable<CJobSetData>)coll)
			{
				list.Add(entity);
			}
			return list;
		}
		private CJobSetDataQuery query;
		protected override EntitySpaces.Interfaces.IMetadata Meta { get { return CJobSetDataMetadata.Meta(); } }

		/// <summary>
		/// Builds and initializes the query on first use and keeps it, so the base class and the
		/// Query property share one instance until QueryReset sets it back to null.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CJobSetDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new CJobSetData(row);
		}
		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
			return new CJobSetData();
		}

		public CJobSetDataQuery Query
		{
			get	{ if (this.query == null) { this.query = new CJobSetDataQuery(); this.InitQuery(query); } return this.query; }
		}

        public void QueryReset()
		{
			this.query = null;
		}
        
        /// <summary>
        /// Replaces any cached query with the caller's and binds it to this collection, then loads
        /// through the Query getter, which now returns that same object.
        /// </summary>
        public bool Load(CJobSetDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
		return this.Query.Load();
		}
		
		public CJobSetData AddNew()
		{
			CJobSetData entity = this.AddNewEntity() as CJobSetData;

			return entity;
		}		
		
		public CJobSetData FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey((object)id) as CJobSetData;
		}
		
		#region IEnumerable<CJobSetData> Members
        /// <summary>
        /// Each item is cast with as, so an element that is not a CJobSetData comes back as null
        /// instead of throwing.
        /// </summary>
        IEnumerator<CJobSetData> IEnumerable<CJobSetData>.GetEnumerator()
		{
			foreach(object obj in (System.Collections.IEnumerable)this)
			{
				yield return obj as CJobSetData;
			}
		}
		#endregion
		
		
	}
}
