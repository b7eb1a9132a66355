/*
 * Typed collection of CImageNonUrgent entities built on EntitySpaces. It supplies the metadata
 * singleton, builds entities from data rows, and keeps one lazily created CImageNonUrgentQuery
 * that GetDynamicQuery and the Query property both return. Load swaps in a caller's query and
 * loads through it, while QueryReset drops the cached query so the next access builds a fresh one.
 * Typed enumeration, AddNew, FindByPrimaryKey and the List conversion cast the untyped base
 * results back to CImageNonUrgent.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
    public class CImageNonUrgentCollection : esCImageNonUrgentCollection, IEnumerable<CImageNonUrgent>
    {
        /// <summary>
        /// Shared by GetDynamicQuery, Query and Load; it stays null until first needed, and again
        /// after QueryReset.
        /// </summary>
        private CImageNonUrgentQuery query;

        public CImageNonUrgentCollection()
        {
        }
        
        /// <summary>
        /// Copies entity references into a new list in enumeration order; an empty collection gives
        /// an empty list.
        /// </summary>
        public static implicit operator List<CImageNonUrgent>(CImageNonUrgentCollection coll)
        {
            List<CImageNonUrgent> list = new List<CImageNonUrgent>();
            
            foreach (CImageNonUrgent emp in (IEnumerable<CImageNonUrgent>)coll)
            {
                list.Add(emp);
            }

            return list;
        }

		#region Protected & Private
		
		override protected IMetadata Meta
		{
			get { return CImageNonUrgentMetadata.Meta(); }
        }
        
        override protected esDynamicQuery GetDynamicQuery()
        {
            if (null == query)
            {
                query = new CImageNonUrgentQuery();
                this.InitQuery(query);
            }
            return query;
        }

		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new CImageNonUrgent(row);
		}

		override protected esEntity CreateEntity()
		{
			return new CImageNonUrgent();
		}
        #endregion

        #region  Dynamic Query Methods
        public new CImageNonUrgentQuery Query
		{
			get
			{
				if (null == query)
				{
					query = new CImageNonUrgentQuery();
					this.InitQuery(query);
				}
		
				return query;
			}
		}
        
        public void QueryReset()
		{
			query = null;
        }

        /// <summary>
        /// The given query becomes the cached one, so later reads of Query return it.
        /// </summary>
        public bool Load(CImageNonUrgentQuery query)
        {
		    this.query = query;
		    this.InitQuery(this.query);
            return this.Query.Load();
        }
		#endregion
        
		#region IEnumerable<CImageNonUrgent> Members

		IEnumerator<CImageNonUrgent> IEnumerable<CImageNonUrgent>.GetEnumerator()
		{
			foreach (object obj in (IEnumerable)this)
			{
				yield return obj as CImageNonUrgent;
			}
		}

		#endregion

		#region AddNew Methods

		public CImageNonUrgent AddNew()
		{
			CImageNonUrgent entity = base.AddNewEntity() as CImageNonUrgent;
        	
			return entity;
		}

		#endregion

		#region Find By Primary Key

		public CImageNonUrgent FindByPrimaryKey(System.Guid id)
		{
		    return base.FindByPrimaryKey(id) as CImageNonUrgent;
		}
		#endregion

    }
}
