/*
 * Holds many U_ItemData records as UItemData entities. The CreateEntity overrides make the base
 * collection build UItemData objects when it loads rows or adds new ones. Query logic keeps one
 * lazily created UItemDataQuery tied to the collection by InitQuery, the same way the single
 * entity does. Typed enumeration, an implicit List conversion and typed AddNew and
 * FindByPrimaryKey wrappers give callers UItemData without casting.
 */
using System;
using System.Data;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UItemDataCollection : esUItemDataCollection, IEnumerable<UItemData>
	{
		public UItemDataCollection()
		{
		}

		/// <summary>
		/// Copies each element reference into a new list through the typed enumerator below, so an
		/// empty collection gives an empty list.
		/// </summary>
		public static implicit operator List<UItemData>(UItemDataCollection coll)
		{
			List<UItemData> list = new List<UItemData>();
			
			foreach (UItemData emp in (IEnumerable<UItemData>)coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
		protected override IMetadata Meta
		{
			get
			{
				return UItemDataMetadata.Meta();
			}
		}
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new UItemDataQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		/// <summary>
		/// Called by the base collection for each loaded DataRow, so every loaded element is a
		/// UItemData that wraps that row.
		/// </summary>
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new UItemData(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new UItemData();
		}
		#region Query Logic

		/// <summary>
		/// Hides the base Query to return the typed query, and shares its field with
		/// GetDynamicQuery.
		/// </summary>
		new public UItemDataQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new UItemDataQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(UItemDataQuery query)
		{  
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion
		#region IEnumerable<UItemData> Members

		/// <summary>
		/// Wraps the base non-generic enumerator. The as cast yields null, instead of throwing, for
		/// any element that is not a UItemData.
		/// </summary>
		IEnumerator<UItemData> IEnumerable<UItemData>.GetEnumerator()
		{
			System.Collections.IEnumerator iter = ((System.Collections.IEnumerable)this).GetEnumerator();

			while (iter.MoveNext())
			{
				yield return iter.Current as UItemData;
			}
		}

		#endregion

		
		#region Dynamic Source
		public UItemData AddNew()
		{
			// AddNewEntity builds the new element through CreateEntity, which returns a UItemData,
			// so the cast matches.
			UItemData entity = this.AddNewEntity() as UItemData;
			
			return entity;
		}

		
		public UItemData FindByPrimaryKey(System.String internalItemID)
		{
			// The key is boxed to reach the base object overload. A null result from the base
			// stays null here.
			return this.FindByPrimaryKey((object)internalItemID) as UItemData;
		}
		
        #endregion

		private UItemDataQuery query;
	}
}
