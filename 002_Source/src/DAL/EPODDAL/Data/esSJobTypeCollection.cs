/*
 * Concrete job type collection: it creates SJobType entities for rows and keeps one lazily built
 * query whose loaded results fill the collection. It also offers typed lookup, adding and
 * enumeration.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SJobTypeCollection : esSJobTypeCollection, IEnumerable<SJobType>
	{
		
		private SJobTypeQuery query;

		public SJobTypeCollection()
		{
			
		}
		
		/// <summary>
		/// Copies the entities into a new list in enumeration order; an empty collection gives an
		/// empty list.
		/// </summary>
		public static implicit operator List<SJobType>(SJobTypeCollection coll)
		{
			List<SJobType> list = new List<SJobType>();

			foreach (SJobType emp in (IEnumerable<SJobType>)coll)
			{
				list.Add(emp);
			}

			return list;
		}
		
		override protected IMetadata Meta
		{
			get
			{
				return SJobTypeMetadata.Meta();
			}
		}
		
		override protected esDynamicQuery GetDynamicQuery()
		{	
			if (this.query == null)
			{
				this.query = new SJobTypeQuery();
				this.InitQuery(query);
			}	
			
			return this.query;
		}
		
		override protected EntitySpaces.Core.esEntity CreateEntityForCollection(DataRow row)
		{
			return new SJobType(row);
		}
		
		override protected esEntity CreateEntity()
		{
			return new SJobType();
		}	

		/// <summary>
		/// Builds and wires a query on first access. QueryReset clears it, so the next access
		/// starts a fresh one.
		/// </summary>
		public SJobTypeQuery Query
		{
			get
			{
				if (this.query == null) 
				{
					this.query = new SJobTypeQuery();
					base.InitQuery(this.query);
				}
				
				return this.query;			
			}
		}
		
		public void QueryReset()
		{
			this.query = null;
		}
		
		/// <summary>
		/// Adopts the caller's query and wires it to this collection before running it, so its rows
		/// load here.
		/// </summary>
		public bool Load(SJobTypeQuery query)
		{
			this.query = query;			
			base.InitQuery(this.query);
			return Query.Load();
		}

		public SJobType AddNew()
		{
			SJobType entity = base.AddNewEntity() as SJobType;
			
			return entity;
		}

		public SJobType FindByPrimaryKey(System.String jobTypeID)
		{
			return base.FindByPrimaryKey(jobTypeID) as SJobType;
		}	
		#region IEnumerable<SJobType> Members
		
		IEnumerator<SJobType> IEnumerable<SJobType>.GetEnumerator()
		{
			// Items that are not SJobType yield null.
			foreach(object e in (IEnumerable)this)
			{
				yield return e as SJobType;
			}
		}
		
		#endregion
		
	}
}
