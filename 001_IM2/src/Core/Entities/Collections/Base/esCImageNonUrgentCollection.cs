/*
 * Typed collection base for CImageNonUrgent entities, built on EntitySpaces' CollectionBase. When
 * a query is hooked up, InitQuery points the query's load callback at OnQueryLoaded and gives it
 * this collection's connection, so loading the query fills this collection from the returned
 * DataTable. The public accessors narrow base results to CImageNonUrgent.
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
	public abstract class esCImageNonUrgentCollection : CollectionBase
	{
		#region Constructors

		public esCImageNonUrgentCollection()
		{
			
		}

		#endregion

		#region Protected
		
		protected override string GetCollectionName()
		{
			return "CImageNonUrgentCollection";
		}

		protected void InitQuery(esCImageNonUrgentQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);

			// The result reports whether any row was loaded: false for an empty result, true
			// otherwise. The table is passed to PopulateCollection in both cases.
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
			this.InitQuery(query as esCImageNonUrgentQuery);
		}

		#endregion
		
		#region Methods Access

#warning EntitySpacesRegion(Methods Access)
		public virtual CImageNonUrgent DetachEntity(CImageNonUrgent entity)
		{
			return base.DetachEntity(entity) as CImageNonUrgent;
		}
		
		public virtual CImageNonUrgent AttachEntity(CImageNonUrgent entity)
		{
			return base.AttachEntity(entity) as CImageNonUrgent;
		}
		
		public virtual void Combine(CImageNonUrgentCollection collection)
		{
			base.Combine(collection);
		}

		public new CImageNonUrgent this[int index]
		{
			get
			{
				return base[index] as CImageNonUrgent;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CImageNonUrgent);
		}
		#endregion
	}
}
