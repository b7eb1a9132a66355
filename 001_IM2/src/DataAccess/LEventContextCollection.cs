using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class LEventContextCollection : esLEventContextCollection, IEnumerable<LEventContext>
	{
		private LEventContextQuery query;
		public LEventContextCollection() { }

		public static implicit operator List<LEventContext>(LEventContextCollection coll)
		{
			List<LEventContext> list = new List<LEventContext>();

			foreach (LEventContext emp in (IEnumerable<LEventContext>)coll)
			{
				list.Add(emp);
			}
			return list;
		}

		override protected EntitySpaces.Interfaces.IMetadata Meta { get { return LEventContextMetadata.Meta(); } }
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new LEventContextQuery();
				this.InitQuery(query);
			}
			return query;
		}
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new LEventContext(row);
		}
		protected override esEntity CreateEntity()
		{
			return new LEventContext();
		}
		
		/// <summary>
		/// The 'Query' property returns the Collection's associated
		/// esDynamicQuery object.
		/// </summary>
		public LEventContextQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new LEventContextQuery();
					this.InitQuery(query);
				}			
				return query;
			}
		}
		
		/// <summary>
		/// Resets the Collection and the 
		/// esDynamicQuery object back to the default state.
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}
		
		
		/// <summary>
		/// Queries the local DataTable (query.es.DataTable) 
		/// for all rows.
		/// </summary>
		/// <param name="query">The esDynamicQuery to query on.</param>
		/// <returns>True if the rows are found, false otherwise.</returns>
		public bool Load(LEventContextQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// Adds a new entity to the collection.
		/// </summary>
		public LEventContext AddNew()
		{
			esEntity entity = base.AddNewEntity();
			
			return entity as LEventContext;
		}
		
		/// <summary>
		/// Finds an Entity in the Collection by the Entity's primary key.
		/// </summary>
		/// <param name="eventType">PK: L_EventContext.EventType</param>
		/// <param name="eventContext">PK: L_EventContext.EventContext</param>
		public LEventContext FindByPrimaryKey(System.String eventType, System.String eventContext)
		{
			return (LEventContext)base.FindByPrimaryKey(eventType, eventContext);
		}
		
		#region IEnumerable<LEventContext> Members

		IEnumerator<LEventContext> IEnumerable<LEventContext>.GetEnumerator()
		{
			System.Collections.IEnumerable enumer = (System.Collections.IEnumerable)this;
			foreach (object entity in enumer)
				yield return entity as LEventContext;
		}

		#endregion
	}
}
