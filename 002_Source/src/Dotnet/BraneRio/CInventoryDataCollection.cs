/*
 * Wraps a loaded set of inventory records as CInventoryData entities on top of the EntitySpaces
 * collection base. Query, GetDynamicQuery and Load share one private query field. Whichever of
 * them first needs a query creates it and wires it through InitQuery, and later calls reuse that
 * object until QueryReset clears it. Each row that comes back becomes an entity through
 * CreateEntityForCollection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Data.SqlTypes;
using System.Collections;
using BraneRio;

namespace BraneRio
{
	public class CInventoryDataCollection : esCInventoryDataCollection, IEnumerable<CInventoryData>
	{
		public CInventoryDataCollection()
		{
		}
		
		/// <summary>
		/// Copies the entity references into a new list in enumeration order; a null collection
		/// throws NullReferenceException in the foreach.
		/// </summary>
		static public implicit operator List<CInventoryData>(CInventoryDataCollection coll)
        {
            List<CInventoryData> list = new List<CInventoryData>();
            
            foreach (CInventoryData emp in coll)	
			{
                list.Add(emp);
            }
        
            return list;
		}
		
		#region Overrides

        protected override IMetadata Meta
        {
            get { return CInventoryDataMetadata.Meta(); }
        }

        protected override esDynamicQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new CInventoryDataQuery();
                this.InitQuery(query);
            }
            return this.query;
        }

        protected override esEntity CreateEntityForCollection(DataRow row)
        {
            return new CInventoryData(row);
        }

        protected override esEntity CreateEntity()
        {
            return new CInventoryData();
        }
		
		#endregion

		#region Query Logic

		public CInventoryDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CInventoryDataQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// Replaces any earlier query with the given one and wires it before loading, so Query
		/// afterwards returns this same object; the result is whatever that query's Load reports.
		/// </summary>
		public bool Load(CInventoryDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion

		public CInventoryData AddNew()
		{
			CInventoryData entity = base.AddNewEntity() as CInventoryData;
			return entity;
		}

		public CInventoryData FindByPrimaryKey(Guid id)
		{
			// The as cast turns any result that is not a CInventoryData into null.
			return base.FindByPrimaryKey(id) as CInventoryData;
		}
		
		#region IEnumerable<CInventoryData> Members

		IEnumerator<CInventoryData> IEnumerable<CInventoryData>.GetEnumerator()
		{
			foreach (CInventoryData obj in this as IEnumerable)
			{
				yield return obj;
			}
		}

		#endregion
		
		private CInventoryDataQuery query;
	}
}
