/*
 * Holds VAvailableJobSet rows loaded through a lazily created VAvailableJobSetQuery. Query,
 * GetDynamicQuery and Load share the single query field: each one creates or replaces it and
 * passes it to InitQuery before use. QueryReset clears the field so the next access builds a fresh
 * query. Rows from the base class become entities through CreateEntityForCollection, and both
 * typed enumeration and the List conversion walk the base collection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	[Serializable]
	public class VAvailableJobSetCollection : esVAvailableJobSetCollection, IEnumerable<VAvailableJobSet>
	{
		private VAvailableJobSetQuery query;

		public VAvailableJobSetCollection()
		{

		}

        /// <summary>
        /// Copies the entities into a new list in enumeration order, so adding to or removing from
        /// the list leaves the collection unchanged.
        /// </summary>
        public static implicit operator List<VAvailableJobSet>(VAvailableJobSetCollection coll)
        {
			List<VAvailableJobSet> list = new List<VAvailableJobSet>();
			
            foreach (VAvailableJobSet rec in coll)
            {
                list.Add(rec);
            }
            return list;
        }

		#region IEnumerable<VAvailableJobSet> Members

        IEnumerator<VAvailableJobSet> IEnumerable<VAvailableJobSet>.GetEnumerator()
        {		
            IEnumerable enumer = this;
            // Each item is cast with as, so an object of another type is yielded as null rather
            // than throwing.
            foreach (object entity in enumer)
                yield return entity as VAvailableJobSet;
		}

		#endregion

		#region QueryFromQuery
		
        protected override IMetadata Meta
        {
            get
            {
                return VAvailableJobSetMetadata.Meta();
            }
        }

        protected override esDynamicQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new VAvailableJobSetQuery();
                this.InitQuery(query);
            }

            return this.query;
        }
		
		#endregion		
		
		#region esEntityCollection Methods
			
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
		{
			return (new VAvailableJobSet(row));
		}

		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
            VAvailableJobSet entity = new VAvailableJobSet();
            return (VAvailableJobSet)entity;
		}

		public VAvailableJobSet AddNew()
		{
			VAvailableJobSet entity = base.AddNewEntity() as VAvailableJobSet;
			return entity;
		}

		/// <summary>
		/// InternalJobSetID is the only primary-key column in VAvailableJobSetMetadata, so the
		/// single string argument is the whole key.
		/// </summary>
		public VAvailableJobSet FindByPrimaryKey(System.String internalJobSetID)
		{
			return base.FindByPrimaryKey(internalJobSetID) as VAvailableJobSet;
		}

		#endregion
		
		#region Query Logic	
				
		public VAvailableJobSetQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VAvailableJobSetQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Releases the query object. If the object was not released, 
		/// the query object can not be reused for other queries.
		/// Useful when query eventHandlers is used.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}		
		
		/// <summary>
		/// Loads the collection using a query object.  
		/// </summary>
		public bool Load(VAvailableJobSetQuery query)
		{
			// The given query replaces any cached one, so the Query getter below returns it
			// instead of building a new query.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}	
		
		#endregion
    }
}
