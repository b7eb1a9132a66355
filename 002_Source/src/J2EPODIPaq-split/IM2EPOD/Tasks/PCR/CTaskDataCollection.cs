/*
 * Concrete collection of CTaskData entities. It supplies metadata, creates an entity for each row,
 * and owns the query that fills it. GetDynamicQuery, Query and Load share one query field, which
 * is created on demand and hooked up through InitQuery. The collection can also be enumerated as
 * CTaskData and converted implicitly to a List.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CTaskDataCollection : esCTaskDataCollection, IEnumerable<CTaskData>, IEnumerable
	{
		public CTaskDataCollection()
		{
		}

		#region IEnumerable<CTaskData> interface

		IEnumerator<CTaskData> IEnumerable<CTaskData>.GetEnumerator()
		{
			// Goes through the base's non-generic enumerator and casts each item, yielding null
			// for any item that is not a CTaskData.
			IEnumerable enumerable = this;
			foreach (object item in enumerable)
			{
				yield return item as CTaskData;
			}
		}
		#endregion

		// Convert to List<>
		static public implicit operator List<CTaskData>(CTaskDataCollection coll)
		{
			// Copies the entities into a new list; later changes to the collection do not alter
			// that list.
			List<CTaskData> list = new List<CTaskData>();

			foreach (CTaskData task in (IEnumerable<CTaskData>)coll)
				list.Add(task);

			return list;
		}

		// This object's meta data
		override protected IMetadata Meta
		{
			get
			{
				return CTaskDataMetadata.Meta();
			}
		}

		#region Query Logic
		protected override esDynamicQuery GetDynamicQuery()
		{
			// Creates and hooks up the query only once. Later calls return that same instance,
			// with any conditions already set on it.
			if (this.query == null)
			{
				this.query = new CTaskDataQuery();
				this.InitQuery(query);
			}
			return query;
		}

		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new CTaskData(row);
		}

		protected override esEntity CreateEntity()
		{
			return new CTaskData();
		}

		private CTaskDataQuery query;

		public CTaskDataQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new CTaskDataQuery();
					InitQuery(query);
				}

				return query;
			}
		}

		public void QueryReset()
		{
			// Clearing the field makes the next Query or GetDynamicQuery call start from a fresh,
			// unfiltered query.
			this.query = null;
		}

		public bool Load(CTaskDataQuery query)
		{
			// The passed query replaces the held one, so Query returns it afterwards. It is hooked
			// up so its rows fill this collection.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion

		/// <summary>
		/// Adds a new blank CTaskData to the collection.
		/// </summary>
		public CTaskData AddNew()
		{
			CTaskData entity = base.AddNewEntity() as CTaskData;

			return entity;
		}

		/// <summary>
		/// Finds CTaskData by its primary key.
		/// </summary>
		public CTaskData FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as CTaskData;
		}
	}
}
