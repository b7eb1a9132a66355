/*
 * Holds S_ClientIndices rows as typed entities keyed by a single Guid, following the same pattern
 * as the questionnaire collection. A single lazily built query object is shared by GetDynamicQuery
 * and Query. QueryReset clears that object, and Load replaces it. Rows supplied by the base class
 * become entities through CreateEntityForCollection, and AddNew casts the entity that AddNewEntity
 * obtains from CreateEntity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	public class SClientIndicesCollection : esSClientIndicesCollection, IEnumerable<SClientIndices>
	{		
		public SClientIndicesCollection()
		{
		}
		
		/// <summary>
		/// Converts an Entity Collection into a Collection Generic List,
		/// very useful for using linq.
		/// </summary>
		/// <param name="coll">The collection to convert</param>
		public static implicit operator List<SClientIndices>(SClientIndicesCollection coll)
		{
			// Builds a new list on every conversion; the items are the collection's own entity
			// objects, and only the list itself is new.
			List<SClientIndices> list = new List<SClientIndices>();
			
			foreach(SClientIndices obj in coll)
			{
				list.Add(obj);
			}
			
			return list;
		}
			
		protected override IMetadata Meta
		{
			get { return SClientIndicesMetadata.Meta(); }
		}	
			
		protected override esDynamicQuery GetDynamicQuery()
		{
			// The query is created and initialised once, so later calls reuse it together with any
			// conditions already set on it.
			if (this.query == null)
			{
				this.query = new SClientIndicesQuery();
				this.InitQuery(query);
			}
			return this.query;
		}				
			
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new SClientIndices(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new SClientIndices();
		}
		
		private SClientIndicesQuery query;		
		
		#region Linq
		public SClientIndicesQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SClientIndicesQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}

        public void QueryReset()
        {
        	this.query = null;
        }				
		
		public bool Load(SClientIndicesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		
		#endregion		
		
		public SClientIndices AddNew()
		{
			SClientIndices entity = base.AddNewEntity() as SClientIndices;
			return entity;
		}		
		
		#region IEnumerable<SClientIndices> Members
		IEnumerator<SClientIndices> IEnumerable<SClientIndices>.GetEnumerator()
		{
			// Enumerates through the non-generic interface and casts with as, so an item of any
			// other type comes back as null.
			foreach(object entity in (IEnumerable)this)
				yield return entity as SClientIndices;
		}
		#endregion
		
		#region FindByPrimaryKey
		public SClientIndices FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as SClientIndices;
		}
		#endregion
	}
}
