/*
 * Holds a typed collection of MItemData entities that loads rows either from raw SQL text or
 * through a lazily created MItemDataQuery. It exposes the loaded items as a generic enumerable and
 * as a List. Query, GetDynamicQuery and Load(query) share one query field. A query passed to Load
 * stays in use until QueryReset sets the field back to null.
 */
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class MItemDataCollection : esMItemDataCollection, IEnumerable<MItemData>
	{
		public MItemDataCollection()
		{
		}
		
		/// <summary>
		/// Copies each entity reference into a new List, so adding to or removing from the list
		/// leaves the collection unchanged.
		/// </summary>
		public static implicit operator List<MItemData>(MItemDataCollection coll)
		{
			List<MItemData> list = new List<MItemData>();

			foreach (MItemData emp in (IEnumerable<MItemData>)coll)
			{
				list.Add(emp);
			}
			return list;
		}
		
		#region Dynamic LINQ Logic
		private MItemDataQuery query;

		/// <summary>
		/// Runs the given SQL text with its parameters as dynamic SQL, without reading or changing
		/// the query field.
		/// </summary>
		public bool Load(string sqlQuery, params object[] parameters) 
		{ 
			return Load(esQueryType.DynamicSQL, sqlQuery, parameters); 
		}
		#endregion	
		
		
		#region Crystal Helper Functions
		protected override IMetadata Meta
		{
			get
			{
				return MItemDataMetadata.Meta();
			}
		}
		#endregion
		
		#region Dynamic Query Logic
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MItemDataQuery();			
				this.InitQuery(query);
			}
			
			return this.query;
		}
		#endregion	

		#region Create Entity for Collection
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new MItemData(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new MItemData();
		}
		#endregion

		#region Query Logic
		public MItemDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MItemDataQuery();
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
		/// The given query becomes the cached one and is wired to this collection before Load runs,
		/// so rows fill this collection.
		/// </summary>
		public bool Load(MItemDataQuery query)
		{
			this.query = query;
			
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		public MItemData AddNew()
		{
			// Uses an as cast, so the result is null if the base creates an entity that is not an
			// MItemData.
			MItemData entity = base.AddNewEntity() as MItemData;
			
			return entity;
		}

		public MItemData FindByPrimaryKey(string internalItemID)
		{
			return base.FindByPrimaryKey(internalItemID) as MItemData;
		}
		#region IEnumerable<MItemData> Members
		IEnumerator<MItemData> IEnumerable<MItemData>.GetEnumerator()
		{
			// Walks the non-generic enumerator and casts with as, so an item that is not an
			// MItemData is yielded as null instead of throwing.
			foreach (object obj in (System.Collections.IEnumerable)this)
			{
				yield return obj as MItemData;
			}

			yield break;
		}
		#endregion
	}
}
