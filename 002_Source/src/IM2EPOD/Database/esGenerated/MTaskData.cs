/*
 * Gives the MTaskData collection typed enumeration, a conversion to List, and lazy creation and
 * loading of its MTaskDataQuery. The query field is shared by Query, GetDynamicQuery and Load:
 * whichever runs first creates it, Load replaces it with the caller's query, and QueryReset clears
 * it so the next access builds a fresh one.
 */
using System;
using System.Data;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio {

	public partial class MTaskDataCollection : esMTaskDataCollection, System.Collections.Generic.IEnumerable<MTaskData> {
		/// <summary>
		/// Copies the current entities into a new list, so adding to or removing from the list does
		/// not change the collection.
		/// </summary>
		public static implicit operator List<MTaskData>(MTaskDataCollection coll) {
			List<MTaskData> list = new List<MTaskData>();
			foreach (MTaskData rec in coll) {
				list.Add(rec);
			}
			return list;
		}

		IEnumerator<MTaskData> IEnumerable<MTaskData>.GetEnumerator() {
			System.Collections.IEnumerator iter = ((System.Collections.IEnumerable)this).GetEnumerator();
			while (iter.MoveNext()) {
				// Uses as, so an item that is not an MTaskData is yielded as null instead of
				// throwing.
				yield return iter.Current as MTaskData;
			}
		}
	}



	public partial class MTaskDataCollection : esMTaskDataCollection
	{
		private MTaskDataQuery query;

		protected override EntitySpaces.Interfaces.IMetadata Meta {
			get {
				return MTaskDataMetadata.Meta();
			}
		}

		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery() {
			if (query == null) {
				query = new MTaskDataQuery();
				this.InitQuery(query);
			}
			return query;
		}

		protected override esEntity CreateEntityForCollection(DataRow row) {
			return new MTaskData(row);
		}

		protected override esEntity CreateEntity() {
			return new MTaskData();
		}

		public MTaskDataQuery Query {
			get {
				if (query == null) {
					query = new MTaskDataQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}

		public void QueryReset() {
			query = null;
		}

		/// <summary>
		/// Stores the caller's query before InitQuery so that the Query getter returns it rather
		/// than building a new empty one.
		/// </summary>
		public bool Load(MTaskDataQuery query) {
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}

		public MTaskData AddNew() {
			MTaskData entity = base.AddNewEntity() as MTaskData;
			return entity;
		}

		public MTaskData FindByPrimaryKey(String internalTaskID) {
			return base.FindByPrimaryKey(internalTaskID) as MTaskData;
		}
	}

}
