using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CImageGroupNonUrgentCollection : esCImageGroupNonUrgentCollection, IEnumerable<CImageGroupNonUrgent>
	{
		public CImageGroupNonUrgentCollection()
		{

		}
		
		public static implicit operator List<CImageGroupNonUrgent>(CImageGroupNonUrgentCollection coll)
		{
			List<CImageGroupNonUrgent> list = new List<CImageGroupNonUrgent>();
		
			foreach (CImageGroupNonUrgent emp in coll)
			{
			  list.Add(emp);
			}

			return list;
		}

        #region IEnumerable<CImageGroupNonUrgent> Members

        IEnumerator<CImageGroupNonUrgent> IEnumerable<CImageGroupNonUrgent>.GetEnumerator()
        {
            foreach (CImageGroupNonUrgent entity in (System.Collections.IEnumerable)this)
                yield return entity;
        }

        #endregion

        protected override EntitySpaces.Interfaces.IMetadata Meta
        {
            get { return CImageGroupNonUrgentMetadata.Meta(); }
        }

        public CImageGroupNonUrgentQuery Query
        {
            get
            {
                if (null == query)
                {
                    query = new CImageGroupNonUrgentQuery();
                    this.InitQuery(query);
                }

                return query;
            }
        }

        protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
        {
            if (null == query)
            {
                query = new CImageGroupNonUrgentQuery();
                this.InitQuery(query);
            }
            
            return query;
        }

        /// <summary>
        /// This method will force the Collection to get a new instance of a DynamicQuery object
        /// before a Load() method fires. This should be used in very specific cases only.
        /// This method is useful when you need to share a single DynamicQuery amongst 
        /// multiple Collections.
        /// </summary>
        public void QueryReset()
        {
            this.query = null;
        }

        public bool Load(CImageGroupNonUrgentQuery query)
        {
            this.query = query; 
            this.InitQuery(this.query);

            return Query.Load();
        }

        protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
        {
            return new CImageGroupNonUrgent(row);
        }

        protected override EntitySpaces.Core.esEntity CreateEntity()
        {
            return new CImageGroupNonUrgent();
        }

        /// <summary>
        /// Adds a new CImageGroupNonUrgent object to the end of the collection.
        /// </summary>
        /// <returns>CImageGroupNonUrgent</returns>
        public CImageGroupNonUrgent AddNew()
        {
            CImageGroupNonUrgent entity = base.AddNewEntity() as CImageGroupNonUrgent;
            
            return entity;
        }

        public CImageGroupNonUrgent FindByPrimaryKey(System.Guid id)
        {
            return base.FindByPrimaryKey(id) as CImageGroupNonUrgent;
        }

        private CImageGroupNonUrgentQuery query;
	}
}
