/*
 * Typed collection base for CImageGroupNonUrgent entities, built on EntitySpaces' CollectionBase.
 * HookupQuery casts the incoming query, and InitQuery points its load callback at OnQueryLoaded
 * and copies in this collection's connection, so a loaded query fills this collection. The
 * accessors cast base results to CImageGroupNonUrgent.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esCImageGroupNonUrgentCollection : CollectionBase
	{
		#region Constructors

		public esCImageGroupNonUrgentCollection()
		{
			
		}

		#endregion

		#region Protected
		
		protected override string GetCollectionName()
		{
			return "CImageGroupNonUrgentCollection";
		}

		protected void InitQuery(esCImageGroupNonUrgentQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);

			if (this.RowCount > 0)
			{
			}
			else
			{
				return false;
			}

			return true;
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type becomes null here, and InitQuery then throws a
			// NullReferenceException.
			this.InitQuery(query as esCImageGroupNonUrgentQuery);
		}

		#endregion
		
		#region Methods Access

#warning EntitySpacesRegion(Methods Access)
		public virtual CImageGroupNonUrgent DetachEntity(CImageGroupNonUrgent entity)
		{
			return base.DetachEntity(entity) as CImageGroupNonUrgent;
		}
		
		public virtual CImageGroupNonUrgent AttachEntity(CImageGroupNonUrgent entity)
		{
			return base.AttachEntity(entity) as CImageGroupNonUrgent;
		}
		
		public virtual void Combine(CImageGroupNonUrgentCollection collection)
		{
			base.Combine(collection);
		}

		public new CImageGroupNonUrgent this[int index]
		{
			get
			{
				// Returns null rather than throwing when the stored element is not a
				// CImageGroupNonUrgent.
				return base[index] as CImageGroupNonUrgent;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CImageGroupNonUrgent);
		}
		#endregion
	}
}
