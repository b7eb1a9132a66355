/*
 * Typed collections of CItemData built on CollectionBase. The abstract esCItemDataCollection
 * connects queries to the collection: InitQuery sets a load callback and shares the collection's
 * connection, and OnQueryLoaded fills the collection from the result table. CItemDataCollection
 * adds a lazily created query, Load, and typed enumeration and lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraneRio;

namespace BraneRio
{
	public abstract class esCItemDataCollection : CollectionBase
	{
		public esCItemDataCollection()
		{
		}

		protected override string GetCollectionName()
		{
			return "CItemDataCollection";
		}

		#region Query Logic

		/// <summary>
		/// Must run on every query before it loads. It points the load callback at this collection
		/// and gives the query the collection's own connection.
		/// </summary>
		protected void InitQuery(esCItemDataQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Fills the collection from the loaded table and reports true only when at least one row
		/// is present afterward.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			return (this.RowCount > 0);
		}

		/// <summary>
		/// The as cast turns a query of any other type into null, and InitQuery then fails with a
		/// NullReferenceException.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery(query as esCItemDataQuery);
		}

		#endregion

		/// <summary>
		/// This method and the ones below it wrap base members and cast the results to CItemData.
		/// </summary>
		virtual public CItemData DetachEntity(CItemData entity)
		{
			return base.DetachEntity(entity) as CItemData;
		}

		virtual public CItemData AttachEntity(CItemData entity)
		{
			return base.AttachEntity(entity) as CItemData;
		}

		virtual public void Combine(CItemDataCollection collection)
		{
			base.Combine(collection);
		}

		/// <summary>
		/// Returns null through as when the element at the index is not a CItemData.
		/// </summary>
		public CItemData this[int index]
		{
			get { return base[index] as CItemData; }
		}

		public override Type GetEntityType()
		{
			return typeof(CItemData);
		}
	}

	public class CItemDataCollection
		: esCItemDataCollection, IEnumerable<CItemData>
	{
		private CItemDataQuery query;
		
		public CItemDataCollection()
		{
		}
		
		public static implicit operator List<CItemData>(CItemDataCollection coll)
		{
			List<CItemData> list = new List<CItemData>();
		
			foreach (CItemData emp in (IEnumerable<CItemData>)coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
				
		override protected EntitySpaces.Interfaces.IMetadata Meta 
		{
			get { return CItemDataMetadata.Meta(); }
		}
		
		/// <summary>
		/// Builds and hooks up the query on first use, then reuses it; Query below follows the same
		/// path.
		/// </summary>
		override protected EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CItemDataQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
				
		override protected EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
		{
			return new CItemData(row);
		}
		
		override protected EntitySpaces.Core.esEntity CreateEntity()
		{
			return new CItemData();	
		}
		
		
		#region Query Logic		
		
		public CItemDataQuery Query
		{
			get 
			{
				if (this.query == null)
				{
					this.query = new CItemDataQuery();
					this.InitQuery(query);
				}
			
				return this.query; 
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Stores and initializes the given query. Query then returns that instance and its Load
		/// result is passed back; a null argument fails inside InitQuery.
		/// </summary>
		public bool Load(CItemDataQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);			
			return this.Query.Load();
		}
		#endregion
		
		
		
		#region IEnumerable<CItemData> Members

		/// <summary>
		/// Each element is cast with as, so an element of another type becomes null.
		/// </summary>
		IEnumerator<CItemData> IEnumerable<CItemData>.GetEnumerator()
		{
			foreach (object entity in (System.Collections.IEnumerable)this)
			{
				yield return entity as CItemData;
			}
		}

		#endregion

		new public CItemData AddNew()
		{
			CItemData entity = base.AddNewEntity() as CItemData;
			
			return entity;
		}
		
		/// <summary>
		/// Looks up an entity by its Guid Id key and casts the result to CItemData.
		/// </summary>
		new public CItemData FindByPrimaryKey(Guid id)
		{
			return base.FindByPrimaryKey(id) as CItemData;
		}
			
	}
}
