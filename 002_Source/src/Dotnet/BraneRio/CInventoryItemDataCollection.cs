/*
 * Wraps loaded inventory item rows as CInventoryItemData entities. Query, GetDynamicQuery and Load
 * share one private query field, and whichever first needs a query creates it and passes it to
 * InitQuery. InitQuery points the query's load callback at OnQueryLoaded and copies this
 * collection's Connection onto it, so loading fills this collection. QueryReset clears the field
 * so the next access builds and wires a fresh query.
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
	public class CInventoryItemDataCollection : esCInventoryItemDataCollection, IEnumerable<CInventoryItemData>
	{
		public CInventoryItemDataCollection()
		{
		}
		
		/// <summary>
		/// Copies the entity references into a new list in enumeration order.
		/// </summary>
		static public implicit operator List<CInventoryItemData>(CInventoryItemDataCollection coll)
        {
            List<CInventoryItemData> list = new List<CInventoryItemData>();
            
            foreach (CInventoryItemData emp in coll)	
			{
                list.Add(emp);
            }
        
            return list;
		}
		
		#region Overrides

        protected override IMetadata Meta
        {
            get { return CInventoryItemDataMetadata.Meta(); }
        }

        protected override esDynamicQuery GetDynamicQuery()
        {
            if (this.query == null)
            {
                this.query = new CInventoryItemDataQuery();
                this.InitQuery(query);
            }
            return this.query;
        }

        protected override esEntity CreateEntityForCollection(DataRow row)
        {
            return new CInventoryItemData(row);
        }

        protected override esEntity CreateEntity()
        {
            return new CInventoryItemData();
        }
		
		#endregion

		#region Query Logic

		public CInventoryItemDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CInventoryItemDataQuery();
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
		/// Replaces any earlier query and wires it before loading; a null query throws
		/// NullReferenceException inside InitQuery.
		/// </summary>
		public bool Load(CInventoryItemDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion

		public CInventoryItemData AddNew()
		{
			CInventoryItemData entity = base.AddNewEntity() as CInventoryItemData;
			return entity;
		}

		public CInventoryItemData FindByPrimaryKey(Guid id)
		{
			return base.FindByPrimaryKey(id) as CInventoryItemData;
		}
		
		#region IEnumerable<CInventoryItemData> Members

		/// <summary>
		/// Walks the non-generic enumerator from the base type lazily and casts each item; an item
		/// of another type throws InvalidCastException.
		/// </summary>
		IEnumerator<CInventoryItemData> IEnumerable<CInventoryItemData>.GetEnumerator()
		{
			foreach (CInventoryItemData obj in this as IEnumerable)
			{
				yield return obj;
			}
		}

		#endregion
		
		private CInventoryItemDataQuery query;
	}
}
