/*
 * Holds MJobSetData entities along with one cached MJobSetDataQuery, which both Query and
 * GetDynamicQuery create on demand and wire with InitQuery. Load swaps in a caller's query, and
 * QueryReset drops the cached one. The create overrides make every new or loaded row an
 * MJobSetData. HasJobSetForOperatingSite counts rows per site, and the list conversion and typed
 * enumerator expose the items as MJobSetData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MJobSetDataCollection : esMJobSetDataCollection, IEnumerable< MJobSetData >
    {
        private MJobSetDataQuery query;

        #region Custom Collection Methods
        public bool HasJobSetForOperatingSite ( string siteID )
        {
            // The condition is added to the cached Query and stays on it for later uses until
            // QueryReset clears the field.
            this.Query.Where(this.Query.OperatingSiteID == siteID);
            // CountAll makes ExecuteScalar return a row count instead of rows; the cast expects
            // that count as an int.
            this.Query.es.CountAll = true;
            int count = (int)this.Query.ExecuteScalar();
            bool hasJobs = count > 0;
            return hasJobs;
        }

        #endregion
        #region ListOfType methods
        /// <summary>
        /// Copies the items into a new list on each conversion, so later adds or removals in the
        /// collection do not appear in it. The entities themselves are shared, not copied.
        /// </summary>
        public static implicit operator List<MJobSetData>(MJobSetDataCollection coll)
        {
            List<MJobSetData> list = new List<MJobSetData>();

            foreach (MJobSetData emp in coll)
            {
                list.Add(emp);
            }

            return list;
        }
        #endregion

        #region IEnumerable<MJobSetDataCollection> Members

        IEnumerator<MJobSetData> IEnumerable<MJobSetData>.GetEnumerator()
        {
            foreach (object item in (System.Collections.IEnumerable)this)
                yield return item as MJobSetData;
        }

        #endregion

		#region Linq Strong Dynamic Query
        /// <summary>
        /// Shortcut to Query Property.
        /// </summary>
        public MJobSetDataQuery Query
        {
            get
            {
                if (this.query == null)
                {
                    this.query = new MJobSetDataQuery();
                    this.InitQuery(query);
                }

                return this.query;
            }
        }
        
        public void QueryReset()
		{
			this.query = null;
		}

        public bool Load(MJobSetDataQuery query)
        {
            // Replaces any cached query, so conditions built earlier on Query are discarded.
            this.query = query;
            this.InitQuery(this.query);
            return Query.Load();
        }
        #endregion
        
		/// <summary>
		/// Adds a new entity to the collection.
		/// </summary>
        public MJobSetData AddNew()
        {
            MJobSetData entity = this.AddNewEntity() as MJobSetData;
            
            return entity;
        }

		#region IEnumerable Members

		/// <summary>
		/// Finds an entity in the collection by it's Primary Key.
		/// </summary>
		/// <returns>null if the entity does not exists in the collection</returns>
        public MJobSetData FindByPrimaryKey(System.String internalJobSetID)
        {
            return base.FindByPrimaryKey(internalJobSetID) as MJobSetData;
        }

		protected override EntitySpaces.Interfaces.IMetadata Meta
        {
			get
			{
				return MJobSetDataMetadata.Meta();
			}
        }

		/// <summary>
		/// Returns this objects IDynamicQuery object, the object that 
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			// Shares the field with Query, so the base collection and callers work on one query
			// instance and its conditions.
			if (this.query == null)
			{
				this.query = new MJobSetDataQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}
		
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
        {
            return new MJobSetData(row);
        }
        
        protected override EntitySpaces.Core.esEntity CreateEntity()
        {
            return new MJobSetData();
        }
        #endregion
	}
}
