/*
 * Concrete collection of SJobClass entities. A single cached SJobClassQuery, created on demand and
 * wired through InitQuery, backs both Query and GetDynamicQuery, and Load swaps in a caller's
 * query before loading. Rows from a load become SJobClass objects through
 * CreateEntityForCollection. The generic enumerator and the implicit List conversion expose the
 * contents as SJobClass.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
	
namespace BraneRio
{
	public class SJobClassCollection : esSJobClassCollection, IEnumerable<SJobClass>
	{
		
		#region IEnumerable<SJobClass> Members
		
		/// <summary>
		/// Copies entity references into a new list in enumeration order; an empty collection gives
		/// an empty list.
		/// </summary>
		static public implicit operator List<SJobClass>(SJobClassCollection coll)
		{
			List<SJobClass> list = new List<SJobClass>();
			
			foreach (SJobClass entity in (IEnumerable<SJobClass>)coll)
				list.Add(entity); 
				
			return list;
		}
		#endregion
		
		#region Properties

		override protected IMetadata Meta
		{
			get
			{
				return SJobClassMetadata.Meta();
			}
		}
		#endregion

		#region GetDynamicQuery - Required For Generics
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SJobClassQuery();
				InitQuery(this.query);				
			}
				
			return this.query;
		}
		#endregion
		
		#region CreateEntity
		override protected esEntity CreateEntityForCollection(DataRow row)
		{
			return new SJobClass(row);
		}
		
		override protected esEntity CreateEntity()
		{
			return new SJobClass();
		}
		#endregion
		
		#region Properties

		public SJobClassQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SJobClassQuery();
					InitQuery(this.query);
				}
				
				return this.query;
			}
		}
		
		private SJobClassQuery query;
		#endregion
		
		#region QueryReset Method
		/// <summary>
		/// Discards the cached query so that the next access creates and wires a fresh one.
		/// </summary>
		public void QueryReset()
		{
			this.query = null;
		}
		#endregion	

		#region Load Methods
		
		/// <summary>
		/// The caller's query replaces the cached one and is wired to this collection before it
		/// loads.
		/// </summary>
		public bool Load(SJobClassQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}
		#endregion		
		
		#region AddNew Methods
		
		public SJobClass AddNew()
		{
			return this.AddNewEntity() as SJobClass;
		}	
		#endregion
					
		#region FindByPrimaryKey Methods

		public SJobClass FindByPrimaryKey(System.String jobClassID)
		{
			return base.FindByPrimaryKey(jobClassID) as SJobClass;
		}
		#endregion

		#region IEnumerable Members
		IEnumerator<SJobClass> IEnumerable<SJobClass>.GetEnumerator()
		{
			// Walks the non-generic enumerator and casts with as, so an item that is not an
			// SJobClass is yielded as null.
			foreach (object entity in (IEnumerable)this)
				yield return entity as SJobClass;
		}
		#endregion		
	}
}
