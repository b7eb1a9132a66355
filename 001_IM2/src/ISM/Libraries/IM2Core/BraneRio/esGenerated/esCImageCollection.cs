using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Data.SqlServerCe;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	/// <summary>
	/// Encapsulates a collection of CImage objects.
	/// </summary>
	abstract public class esCImageCollection : CollectionBase
	{
		public esCImageCollection()
		{
		}

		#region GetCollectionName

		/// <summary>
		/// Returns the name of this collection type, i.e. CImageCollection.
		/// </summary>
		/// <returns>The name of this collection type, i.e. CImageCollection.</returns>
		protected override string GetCollectionName()
		{
			return "CImageCollection";			
		}

		#endregion
	
		#region Query Logic

		protected void InitQuery(esCImageQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			
	
			if (this.RowCount <= 0)
			{
				return false;
			}
		
			return true;			
		}

		#endregion
		
		/// <summary>
		/// Hooks up only the DynamicQuery query instance.
        /// This is necessary if you use a non-DynamicQuery mechanism such as Stored Procedures
		/// to populate the collection.
		/// </summary>
		/// <param name="query">The query to hook up.</param>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery(query as esCImageQuery);
		}
	
		/// <summary>
		/// Detaches an entity from the collection.
		/// </summary>
		/// <param name="entity">CImage</param>
		/// <returns>The entity that was detached from the collection.</returns>
		virtual public CImage DetachEntity(CImage entity)
		{
			return base.DetachEntity(entity) as CImage;
		}
		
		/// <summary>
		/// Adds an entity from the collection.
		/// </summary>
		/// <param name="entity">CImage</param>
		/// <returns>The entity added to the collection.</returns>
		virtual public CImage AttachEntity(CImage entity)
		{
			return base.AttachEntity(entity) as CImage;
		}
		
		virtual public void Combine(CImageCollection collection)
		{
			base.Combine(collection);
		}
		
		new public CImage this[int index]
		{
			get
			{
				return base[index] as CImage;
			}
		}
		
		public override Type GetEntityType()
		{
			return typeof(CImage);
		}	
	}
}
