using System;
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
			
namespace BraneRio
{
	public class SItemTypeCollection : esSItemTypeCollection, IEnumerable<SItemType> 
	{
		public SItemTypeCollection()
		{
		}

		public static implicit operator List<SItemType>(SItemTypeCollection coll)
		{
			List<SItemType> list = new List<SItemType>();
			
			foreach (SItemType emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}

		#region Housekeeping methods

		protected override IMetadata Meta
		{
			get { return SItemTypeMetadata.Meta(); }
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SItemTypeQuery();
				base.InitQuery(query);
			}
	
			return this.query;
		}
		
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new SItemType(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new SItemType();
		}
		
		#region Query Logic
		public SItemTypeQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SItemTypeQuery();
					base.InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(SItemTypeQuery query)
		{
			this.query = query;
			base.InitQuery(this.query);
			return this.Query.Load();
		}		

		private SItemTypeQuery query;
		#endregion		
		#endregion

		#region IEnumerable<SItemType> Members
		IEnumerator<SItemType> IEnumerable<SItemType>.GetEnumerator()
		{
			foreach (SItemType obj in (System.Collections.IEnumerable)this)
			{
				yield return obj;
			}
		}
		#endregion
		
		/// <summary>
		/// Creates a new SItemType object and adds it to this collection.
		/// </summary>
		/// <returns>A new SItemType object.</returns>
		public SItemType AddNew()
		{
			SItemType entity = base.AddNewEntity() as SItemType;
			
			return entity;
		}

		/// <summary>
		/// Finds SItemType objects based on its primary key values and adds it to this collection.
		/// Load the results into this collection if they are not already loaded.
		/// </summary>
		/// <returns>The entity if found, otherwiseNull.</returns>
		public SItemType FindByPrimaryKey(System.String itemTypeID)
		{
			return base.FindByPrimaryKey(itemTypeID) as SItemType;
		}

	}
}
