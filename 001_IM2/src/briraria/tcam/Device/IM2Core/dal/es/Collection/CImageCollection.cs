/*
 * Typed collection of CImage entities. It gives the EntitySpaces base the CImage metadata and the
 * factories that turn loaded rows or new records into CImage objects. One lazily built CImageQuery
 * is kept in the query field and shared by GetDynamicQuery, Query and Load. Callers either
 * configure Query and load it, or hand their own query to Load. QueryReset drops the stored query,
 * so the next access builds a fresh one.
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
	public class CImageCollection : esCImageCollection, IEnumerable<CImage>
	{
		public CImageCollection() : base()
		{
		}

		/// <summary>
		/// Copies each element into a new list through the typed enumerator, so later changes to
		/// the collection do not show up in the list.
		/// </summary>
		public static implicit operator List<CImage>(CImageCollection coll)
		{
			List<CImage> list = new List<CImage>();
		
			foreach (CImage emp in (IEnumerable<CImage>)coll)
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
				return CImageMetadata.Meta();
			}
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CImageQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}

		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new CImage(row);
		}

		protected override esEntity CreateEntity()
		{
			return new CImage();
		}
		#endregion
		
		#endregion

		#region Query Logic
		public CImageQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CImageQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}
		
		public bool Load(CImageQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion

		public CImage AddNew()
		{
			CImage entity = base.AddNewEntity() as CImage;
			return entity;
		}

		public CImage FindByPrimaryKey(System.Guid id)
		{
			return base.FindByPrimaryKey(id) as CImage;
		}

		#region IEnumerable<CImage> Members

		/// <summary>
		/// Walks the base's non-generic enumeration and casts each element with as, so an element
		/// that is not a CImage comes out as null rather than throwing.
		/// </summary>
		IEnumerator<CImage> IEnumerable<CImage>.GetEnumerator()
		{
			IEnumerable enumerable = (IEnumerable)this;
			foreach (object entity in enumerable)
				yield return entity as CImage;
		}
		#endregion
		
		private CImageQuery query;
	}
}
