/*
 * Typed collection of CInventoryItemStatusQuantity entities with its own lazily created query. The
 * Query, GetDynamicQuery, QueryReset and Load members all share one query field, and typed
 * enumeration is layered over the untyped enumerator of the base collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraneRio;

namespace BraneRio
{
	public class CInventoryItemStatusQuantityCollection
		: esCInventoryItemStatusQuantityCollection, IEnumerable<CInventoryItemStatusQuantity>
	{
		/// <summary>
		/// Shared by GetDynamicQuery, Query, QueryReset and Load; it is null until first use or
		/// after QueryReset.
		/// </summary>
		private CInventoryItemStatusQuantityQuery query;
		
		public CInventoryItemStatusQuantityCollection()
		{
		}
		
		/// <summary>
		/// Copies the entities into a new List through the typed enumerator. An element that is not
		/// a CInventoryItemStatusQuantity becomes a null entry.
		/// </summary>
		public static implicit operator List<CInventoryItemStatusQuantity>(CInventoryItemStatusQuantityCollection coll)
		{
			List<CInventoryItemStatusQuantity> list = new List<CInventoryItemStatusQuantity>();
		
			foreach (CInventoryItemStatusQuantity emp in (IEnumerable<CInventoryItemStatusQuantity>)coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
				
		override protected EntitySpaces.Interfaces.IMetadata Meta 
		{
			get { return CInventoryItemStatusQuantityMetadata.Meta(); }
		}
		
		/// <summary>
		/// Creates the query on first use and passes it through InitQuery; later calls reuse it.
		/// </summary>
		override protected EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CInventoryItemStatusQuantityQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
				
		override protected EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
		{
			return new CInventoryItemStatusQuantity(row);
		}
		
		override protected EntitySpaces.Core.esEntity CreateEntity()
		{
			return new CInventoryItemStatusQuantity();	
		}
		
		
		#region Query Logic		
		
		public CInventoryItemStatusQuantityQuery Query
		{
			get 
			{
				if (this.query == null)
				{
					this.query = new CInventoryItemStatusQuantityQuery();
					this.InitQuery(query);
				}
			
				return this.query; 
			}
		}

		/// <summary>
		/// The next Query or GetDynamicQuery access then builds and initializes a fresh query.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Replaces the stored query and initializes it. Query then returns that same instance,
		/// because the field is no longer null, and its Load result is returned.
		/// </summary>
		public bool Load(CInventoryItemStatusQuantityQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);			
			return this.Query.Load();
		}
		#endregion
		
		
		
		#region IEnumerable<CInventoryItemStatusQuantity> Members

		/// <summary>
		/// Converts each element with as, so an element of another type comes back as null.
		/// </summary>
		IEnumerator<CInventoryItemStatusQuantity> IEnumerable<CInventoryItemStatusQuantity>.GetEnumerator()
		{
			foreach (object entity in (System.Collections.IEnumerable)this)
			{
				yield return entity as CInventoryItemStatusQuantity;
			}
		}

		#endregion

		/// <summary>
		/// Hides the base AddNew and casts the new entity with as.
		/// </summary>
		new public CInventoryItemStatusQuantity AddNew()
		{
			CInventoryItemStatusQuantity entity = base.AddNewEntity() as CInventoryItemStatusQuantity;
			
			return entity;
		}
		
		new public CInventoryItemStatusQuantity FindByPrimaryKey(Guid id)
		{
			return base.FindByPrimaryKey(id) as CInventoryItemStatusQuantity;
		}
			
	}
}
