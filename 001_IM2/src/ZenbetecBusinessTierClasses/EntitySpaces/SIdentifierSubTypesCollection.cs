/*
 * Typed collection of SIdentifierSubTypes entities. The base collection creates its items through
 * the two factory overrides, and a single lazily built query drives loading. The class also adds
 * generic enumeration, a conversion to List, and typed wrappers for AddNew and lookup by the
 * two-column key.
 */
using System;
using System.Data;
using System.Collections.Generic;
using EntitySpaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	///<summary>
	/// Encapsulates a collection of <see cref="SIdentifierSubTypes"/> objects.
	///</summary>
	public class SIdentifierSubTypesCollection : esSIdentifierSubTypesCollection, IEnumerable<SIdentifierSubTypes>
	{
		/// <summary>
		/// Shared by Query, GetDynamicQuery and Load; null until first use or after QueryReset.
		/// </summary>
		private SIdentifierSubTypesQuery query;
		
		/// <summary>
		/// Implicit cast to a List for Collections 
		/// </summary>	
		public static implicit operator List<SIdentifierSubTypes>(SIdentifierSubTypesCollection coll)
		{
			// Each cast walks the collection and returns a new List, so adding to or removing from
			// that list does not change the collection.
			List<SIdentifierSubTypes> list = new List<SIdentifierSubTypes>();
			
			foreach (SIdentifierSubTypes emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		#region Private Methods 
		
		protected override IMetadata Meta
		{
			get
			{
				return SIdentifierSubTypesMetadata.Meta();
			}
		}
		#endregion
		
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SIdentifierSubTypesQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}


		/// <summary>
		/// Used when rows are read: each DataRow is passed to the entity's row constructor.
		/// </summary>
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new SIdentifierSubTypes(row);
		}
		
		/// <summary>
		/// Used for entities that start without a row, such as those from AddNew.
		/// </summary>
		protected override esEntity CreateEntity()
		{
			return new SIdentifierSubTypes();
		}
		#region Query Logic
		
		public SIdentifierSubTypesQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SIdentifierSubTypesQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}
		
		
		/// <summary>
		/// The caller's query becomes the stored one and is initialized for this collection before
		/// Load runs, so Query returns it afterwards.
		/// </summary>
		public bool Load(SIdentifierSubTypesQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion
		
		
		
		
		#region IEnumerable<SIdentifierSubTypes> Members

		/// <summary>
		/// The cast makes foreach use the non-generic enumerator, and each item is cast to
		/// SIdentifierSubTypes as it is yielded.
		/// </summary>
		IEnumerator<SIdentifierSubTypes> IEnumerable<SIdentifierSubTypes>.GetEnumerator()
		{
			foreach (SIdentifierSubTypes entity in (System.Collections.IEnumerable)this)
				yield return entity;
		}

		#endregion
		
		/// <returns></returns>
		public SIdentifierSubTypes AddNew()
		{
			// The as cast returns null rather than throwing if the base returns another type.
			SIdentifierSubTypes entity = base.AddNewEntity() as SIdentifierSubTypes;
			
			return entity;
		}

	
		/// <summary>
		/// Arguments follow the key column ordinals in the metadata: IdentifierType (0), then
		/// IdentifierSubType (1).
		/// </summary>
		public SIdentifierSubTypes FindByPrimaryKey(System.String identifierType, System.String identifierSubType)
		{
			return base.FindByPrimaryKey(identifierType, identifierSubType) as SIdentifierSubTypes;
		}

	}
	
}
