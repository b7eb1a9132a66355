/*
 * Collection of UJobSetData entities, using the same metadata and query type as the single entity.
 * It creates UJobSetData objects for existing rows and new items and caches one lazily wired
 * query. It adds typed enumeration plus an implicit conversion to List<UJobSetData>.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UJobSetDataCollection : esUJobSetDataCollection, IEnumerable<UJobSetData>, IEnumerable
	{
		#region Constructors
		public UJobSetDataCollection()
		{
		}
		#endregion

		/// <summary>
		/// Copies the current items into a new list, so later additions or removals on the
		/// collection do not change the list's membership; an empty collection gives an empty list.
		/// </summary>
		public static implicit operator List<UJobSetData>(UJobSetDataCollection coll)
		{
			List<UJobSetData> list = new List<UJobSetData>();

			foreach (UJobSetData entity in (IEnumerable<UJobSetData>)coll)
			{
				list.Add(entity);
			}

			return list;
		}

		#region IEsEntity Members
		
		protected override IMetadata Meta
		{
			get { return UJobSetDataMetadata.Meta(); }
		}
		
		#endregion

		#region Dynamic Query Get Factory

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new UJobSetDataQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		#endregion

		#region Entity Factory

		/// <summary>
		/// Factory the base collection calls with a DataRow; it builds the typed entity around that
		/// row, while CreateEntity below makes one with no row.
		/// </summary>
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new UJobSetData(row);
		}

		protected override esEntity CreateEntity()
		{
			return new UJobSetData();
		}

		#endregion

		#region Properties

		private UJobSetDataQuery query;

		public UJobSetDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new UJobSetDataQuery();
					base.InitQuery(this.query);
				}
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		/// <summary>
		/// 	Loads the collection using the passed in query
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public bool Load(UJobSetDataQuery query)
		{
			this.query = query;
			base.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion

		#region Strongly typed methods

		/// <summary>
		/// The base adds the entity; the as cast yields null if what it returns is not a
		/// UJobSetData.
		/// </summary>
		public UJobSetData AddNew()
		{
			UJobSetData entity = base.AddNewEntity() as UJobSetData;
			return entity;
		}

		/// <summary>
		/// Searches by the single key value InternalJobSetID; the as cast yields null when the base
		/// returns nothing or a different type.
		/// </summary>
		public UJobSetData FindByPrimaryKey(System.String internalJobSetID)
		{
			return base.FindByPrimaryKey(internalJobSetID) as UJobSetData;
		}

		#endregion

		#region IEnumerator<UJobSetData> Members

		/// <summary>
		/// Walks the non-generic enumerator and casts each item with as, so any item that is not a
		/// UJobSetData comes through as null.
		/// </summary>
		IEnumerator<UJobSetData> IEnumerable<UJobSetData>.GetEnumerator()
		{
			IEnumerable enumer = this as IEnumerable;

			foreach (object entity in enumer)
			{
				yield return entity as UJobSetData;
			}
		}

		#endregion
	}
}
