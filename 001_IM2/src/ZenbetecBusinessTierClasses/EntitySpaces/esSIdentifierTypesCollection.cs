using System;
using System.Collections;
using System.Data;

using EntitySpaces;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{				
	///<summary>
	/// Encapsulates a collection of <see cref="SIdentifierTypes"/> objects.
	///</summary>
	abstract public class esSIdentifierTypesCollection : CollectionBase
	{
		public esSIdentifierTypesCollection()
		{
		}
		        
		
		/// <summary>
		/// Gets the name of the collection
		/// </summary>	
		protected override string GetCollectionName()
        {
			return "SIdentifierTypesCollection";
        }
		
		/// <summary>
		/// Initializes the collection by dynamic sql.
		/// </summary>
		/// <param name="query">The dynamic query</param>
		protected void InitQuery(esSIdentifierTypesQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		
		/// <summary>
		/// Called when the query loaded the data.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);

			if (base.RowCount > 0)
			{
				return true;
			}

			return false;
		}
		
		
		/// <summary>
		/// Links this collection to a query.
		/// </summary>
		/// <param name="query">The associated dynamic query.</param>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery(query as esSIdentifierTypesQuery);
		}

		/// <summary>
		/// Detaches an <see cref="SIdentifierTypes"/> object from the collection.
		/// </summary>
		public virtual SIdentifierTypes DetachEntity(SIdentifierTypes entity)
		{
			return base.DetachEntity(entity) as SIdentifierTypes;
		}
		
		/// <summary>
		/// Attaches an <see cref="SIdentifierTypes"/> object to the collection.
		/// </summary>
		public virtual SIdentifierTypes AttachEntity(SIdentifierTypes entity)
		{
			return base.AttachEntity(entity) as SIdentifierTypes;
		}
		
		/// <summary>
		/// Combines a collection of <see cref="SIdentifierTypesCollection"/> objects with this <see cref="SIdentifierTypesCollection"/>.		
		/// </summary>
        /// <param name="collection">A collection of type SIdentifierTypesCollection to be combined with</param>
		public virtual void Combine(SIdentifierTypesCollection collection)
		{
			base.Combine(collection);
		}
		
		
		/// <summary>
		/// Gets the Collection items.
		/// </summary>
		new public SIdentifierTypes this[int index]
		{
			get
			{
				return base[index] as SIdentifierTypes;
			}
		}
		
		/// <summary>
		/// Gets the type of the entities held by this collection.
		/// </summary>
		public override Type GetEntityType()
        {
			return typeof(SIdentifierTypes);
        }
		
	}
}
