/*
 * Wraps a loaded set of CIndividualItem rows around one lazily created CIndividualItemQuery.
 * GetDynamicQuery, Query and Load all share that query, and QueryReset drops it so the next access
 * builds and initialises a fresh one. The create hooks build entities from data rows, and the
 * collection can be read back as a typed sequence or copied into a List.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

namespace BraneRio
{
	public class CIndividualItemCollection : esCIndividualItemCollection, IEnumerable<CIndividualItem>
	{	
		public CIndividualItemCollection()
		{
		}

		#region Static Quick Access Methods
		/// <summary>
		/// Copies through the typed enumerator, so the list keeps the collection's order and holds
		/// a null wherever an entry is not a CIndividualItem.
		/// </summary>
		public static implicit operator List<CIndividualItem>(CIndividualItemCollection coll)
		{
			List<CIndividualItem> list = new List<CIndividualItem>();
			
			foreach (CIndividualItem rec in (IEnumerable<CIndividualItem>)coll)
			{
				list.Add(rec);
			}
			
			return list;
		}
		
		#endregion
	
		#region Protected Properties
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return CIndividualItemMetadata.Meta();
			}
		}
		#endregion
		
		#region Protected Methods
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CIndividualItemQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		} 
		
		override protected EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new CIndividualItem(row);
		}
		
		override protected EntitySpaces.Core.esEntity CreateEntity()
        {
            return new CIndividualItem();
        }
        #endregion
		
		#region Public Properties
		
		public CIndividualItemQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CIndividualItemQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}
		
		#endregion

		/// <summary>
		/// Replaces the shared query with the caller's and passes it through InitQuery. It then
		/// runs it via the Query getter, which now returns that same object.
		/// </summary>
		public bool Load(CIndividualItemQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#region IEnumerable<CIndividualItem> Members

		IEnumerator<CIndividualItem> IEnumerable<CIndividualItem>.GetEnumerator()
		{
			// The as cast yields null rather than throwing for an entry of another type.
			foreach (object entity in (System.Collections.IEnumerable)this) {
				yield return entity as CIndividualItem;
			}
		}

		#endregion
		
		#region Private Fields
	
		CIndividualItemQuery query;
		#endregion
		
		
		
		#region Query Logic
		
		
		new public CIndividualItem AddNew()
		{
			CIndividualItem entity = base.AddNewEntity() as CIndividualItem;
			
			return entity;
		}		

		new public CIndividualItem FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as CIndividualItem;
		}

		#endregion
	}
}
