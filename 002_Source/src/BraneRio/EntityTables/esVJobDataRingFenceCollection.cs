/*
 * Abstract typed base for VJobDataRingFence collections. InitQuery connects a query to this
 * collection: its load callback fills the collection from the returned table, and it runs on the
 * collection's connection. HookupQuery applies the same wiring to queries passed in as the general
 * esDynamicQuery type. The remaining members hide base members with typed versions that cast to
 * VJobDataRingFence.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	[Serializable]
	abstract public class esVJobDataRingFenceCollection : CollectionBase
	{
		public esVJobDataRingFenceCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "VJobDataRingFenceCollection";
		}
		
        protected void InitQuery(esVJobDataRingFenceQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntityCollection)this).Connection;
        }
		
        /// <summary>
        /// Returns true only when the populated collection has at least one row, so an empty result
        /// reports false.
        /// </summary>
        protected bool OnQueryLoaded(DataTable table)
        {
			this.PopulateCollection(table);
			
			if (this.RowCount > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
        }
        
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esVJobDataRingFenceQuery);
		}			

        #region IEnumerable Members and Typed Collections

        virtual public new VJobDataRingFence DetachEntity(VJobDataRingFence entity)
        {
            return base.DetachEntity(entity) as VJobDataRingFence;
        }

        virtual public new VJobDataRingFence AttachEntity(VJobDataRingFence entity)
        {
            return base.AttachEntity(entity) as VJobDataRingFence;
        }

        virtual public new void Combine(VJobDataRingFenceCollection collection)
        {
            base.Combine(collection);
        }

        new public VJobDataRingFence this[int index]
        {
            get
            {
                // Items that are not VJobDataRingFence come back as null through the as cast.
                return base[index] as VJobDataRingFence;
            }
        }

        public override Type GetEntityType()
        {
            return typeof(VJobDataRingFence);
        }

        #endregion
	}
}
