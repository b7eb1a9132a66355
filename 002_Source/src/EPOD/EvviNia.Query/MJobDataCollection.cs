/*
 * Gives typed access to MJobData entities on top of the base collection. The Query property and
 * GetDynamicQuery lazily share one MJobDataQuery kept in the query field. Load swaps in a caller's
 * query before loading, and QueryReset drops it so the next access builds a fresh one. The typed
 * enumerator and the implicit List conversion both walk the untyped base enumeration and cast each
 * item.
 */
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using System.Collections;

namespace BraneRio
{
    public class MJobDataCollection : esMJobDataCollection, IEnumerable<MJobData>
    {
        /// <summary>
        /// Shared by Query, GetDynamicQuery and Load; null means no query has been built since
        /// construction or the last QueryReset.
        /// </summary>
        private MJobDataQuery query;
        public MJobDataCollection()
        {
        }
        /// <summary>
        /// Builds a new list on every conversion; any item that is not an MJobData becomes a null
        /// entry, because the typed enumerator casts with as.
        /// </summary>
        public static implicit operator List<MJobData>(MJobDataCollection coll)
        {
            List<MJobData> list = new List<MJobData>();
            foreach (MJobData emp in (IEnumerable<MJobData>)coll)
            {
                list.Add(emp);
            }
            return list;
        }

        protected override EntitySpaces.Interfaces.IMetadata Meta
        {
            get
            {
                return MJobDataMetadata.Meta();
            }
        }
        protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new MJobDataQuery();
                this.InitQuery(this.query);
            }
            return this.query;
        }
        protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
        {
            return new MJobData(row);
        }

        protected override EntitySpaces.Core.esEntity CreateEntity()
        {
            return new MJobData();
        }


        public MJobDataQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new MJobDataQuery();
                    this.InitQuery(this.query);
                }
                return query;
            }
        }

        public void QueryReset()
        {
            this.query = null;
        }
        /// <summary>
        /// Replaces whatever query was built before, so conditions set earlier through Query are
        /// dropped; the later this.Query read returns the passed query because the field is no
        /// longer null.
        /// </summary>
        public bool Load(MJobDataQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }
        public MJobData AddNew()
        {
            MJobData entity = base.AddNewEntity() as MJobData;
            
            return entity;
        }

        public MJobData FindByPrimaryKey(string internalJobID)
        {
            // The as cast yields null both when the base lookup returns null and when it returns
            // an entity of another type.
            return base.FindByPrimaryKey(internalJobID) as MJobData;
        }

        #region IEnumerable<MJobData> Members
        IEnumerator<MJobData> IEnumerable<MJobData>.GetEnumerator()
        {
            foreach (object entity in (IEnumerable)this)
            {
                // as yields null instead of throwing for a non-MJobData item, so callers may see
                // null elements.
                yield return entity as MJobData;
            }
        }

        #endregion
    }
}
