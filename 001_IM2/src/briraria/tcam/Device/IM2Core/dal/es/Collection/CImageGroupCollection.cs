/*
 * Typed collection of CImageGroup entities. It gives the EntitySpaces base the CImageGroup
 * metadata and the factories that wrap loaded rows or create new entities. It holds one
 * CImageGroupQuery in the query field, built lazily by GetDynamicQuery or Query and wired by
 * InitQuery so that its results fill this collection. QueryReset clears the field so the next
 * access starts a new query.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using System.Data;
using System.Collections;
 
namespace BraneRio
{
	public class CImageGroupCollection : esCImageGroupCollection, IEnumerable<CImageGroup>
	{
		public CImageGroupCollection() : base()
		{
		}

		public static implicit operator List<CImageGroup>(CImageGroupCollection coll)
		{
			List<CImageGroup> list = new List<CImageGroup>();
		
			foreach (CImageGroup emp in (IEnumerable<CImageGroup>)coll)
			{
				list.Add(emp);
			}
		
			return list;
		}
		
		#region Protected Methods
		
		#region Protected Properties
		protected override IMetadata Meta
		{
			get
			{
				return CImageGroupMetadata.Meta();
			}
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CImageGroupQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}

		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new CImageGroup(row);
		}

		protected override esEntity CreateEntity()
		{
			return new CImageGroup();
		}
		#endregion
		
		#endregion

		#region Query Logic
		public CImageGroupQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CImageGroupQuery();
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
		/// Replaces the stored query and wires its load callback and connection to this collection
		/// before loading. The result is what OnQueryLoaded reports: true when at least one row
		/// came back.
		/// </summary>
		public bool Load(CImageGroupQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		public CImageGroup AddNew()
		{
			CImageGroup entity = base.AddNewEntity() as CImageGroup;
			return entity;
		}

		/// <summary>
		/// Returns null when the base result is null or is not a CImageGroup.
		/// </summary>
		public CImageGroup FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as CImageGroup;
		}

		#region IEnumerable<CImageGroup> Members

		IEnumerator<CImageGroup> IEnumerable<CImageGroup>.GetEnumerator()
		{
			IEnumerable enumerable = (IEnumerable)this;
			foreach (object entity in enumerable)
				yield return entity as CImageGroup;
		}
		#endregion
		
		private CImageGroupQuery query;
	}
}
