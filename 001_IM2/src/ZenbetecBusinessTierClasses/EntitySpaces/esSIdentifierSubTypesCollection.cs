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
	/// Encapsulates a collection of <see cref="SIdentifierSubTypes"/> objects.
	///</summary>
	abstract public class esSIdentifierSubTypesCollection : CollectionBase
	{
		public esSIdentifierSubTypesCollection()
		{
		}
		        
		
		/// <summary>
		/// Gets the name of the collection
		/// </summary>	
		protected override string GetCollectionName()
        {
			return "SIdentifierSubTypesCollection";
        }
		
		/// <summary>
		/// Initializes the collection by dynamic sql.
		/// </summary>
		/// <param name="query">The dynamic query</param>
		protected void InitQuery(esSIdentifierSubTypesQuery query)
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
			this.InitQuery(query as esSIdentifierSubTypesQuery);
		}

		/// <summary>
		/// Detaches an <see cref="SIdentifierSubTypes"/> object from the collection.
		/// </summary>
		public virtual SIdentifierSubTypes DetachEntity(SIdentifierSubTypes entity)
		{
			return base.DetachEntity(entity) as SIdentifierSubTypes;
		}
		
		/// <summary>
		/// Attaches an <see cref="SIdentifierSubTypes"/> object to the collection.
		/// </summary>
		public virtual SIdentifierSubTypes AttachEntity(SIdentifierSubTypes entity)
		{
			return base.AttachEntity(entity) as SIdentifierSubTypes;
		}
		
		/// <summary>
		/// Combines a collection of <see cref="SIdentifierSubTypesCollection"/> objects with this <see cref="SIdentifierSubTypesCollection"/>.		
		/// </summary>
        /// <param name="collection">A collection of type SIdentifierSubTypesCollection to be combined with</param>
		public virtual void Combine(SIdentifierSubTypesCollection collection)
		{
			base.Combine(collection);
		}
		
		
		/// <summary>
		/// Gets the Collection items.
		/// </summary>
		new public SIdentifierSubTypes this[int index]
		{
			get
			{
				return base[index] as SIdentifierSubTypes;
			}
		}
		
		/// <summary>
		/// Gets the type of the entities held by this collection.
		/// </summary>
		public override Type GetEntityType()
        {
			return typeof(SIdentifierSubTypes);
        }
		
	}
}
