using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CEventsCollection : esCEventsCollection, IEnumerable<CEvents>
	{
		/// <summary>
		/// Casts a CEventsCollection to a List of CEvents
		/// </summary>
		/// <param name="coll"></param>
		public static implicit operator List<CEvents>(CEventsCollection coll)
		{
			List<CEvents> list = new List<CEvents>();
			
			foreach (CEvents entity in (IEnumerable<CEvents>)coll)
				list.Add(entity);

			return list;
		}
		
		protected override IMetadata Meta
		{
			get
			{
				return CEventsMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Contains the Dynamic LINQ query
		/// </summary>
		private CEventsQuery query;
		
		/// <summary>
		/// Used internally
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new CEventsQuery();
				this.InitQuery(query);
			}
			return query;
		}
		
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new CEvents(row);
		}

		protected override esEntity CreateEntity()
		{
			return new CEvents();
		}

		/// <summary>
		/// Gets the Dynamic LINQ query of the current object
		/// Useful if you need to requery the once loaded object
		/// </summary>
		public CEventsQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new CEventsQuery();
					this.InitQuery(query);
				}
				return query;
			}
		}
		
		/// <summary>
		/// Resets the Dynamic LINQ query of the current object
		/// Useful if you need to requery the once loaded object
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}
		
		/// <summary>
		/// Loads from the database based on the supplied
		/// CEventsQuery
		/// </summary>
		public bool Load(CEventsQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Adds a new object to the collection
		/// Then sets the object to AddNew and returns the newly added object
		/// Does not commit the change to the database
		/// </summary>
		public CEvents AddNew()
		{
			CEvents entity = base.AddNewEntity() as CEvents;
			
			return entity;
		}
		
		public CEvents FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as CEvents;
		}
		
		#region IEnumerable<CEvents> Members

		IEnumerator<CEvents> IEnumerable<CEvents>.GetEnumerator()
		{
			IEnumerable enumerable = this as IEnumerable;
			
			foreach (object entity in enumerable)
				yield return entity as CEvents;
		}

		#endregion
	}
}
