/*
 * Typed collection of CMessageAcknowledgement entities. The base class creates items through
 * CreateEntityForCollection for loaded rows and CreateEntity for new ones. The collection caches
 * one query object, shared by GetDynamicQuery, Query and Load. Explicit
 * IEnumerable<CMessageAcknowledgement> support feeds foreach and the conversion to List.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraneRio;

namespace BraneRio
{
	public class CMessageAcknowledgementCollection : esCMessageAcknowledgementCollection, IEnumerable<CMessageAcknowledgement>
	{
		public CMessageAcknowledgementCollection()
		{
		}

		/// <summary>
		/// Copies each item in enumeration order into a fresh list; an empty collection yields an
		/// empty list.
		/// </summary>
		public static implicit operator List<CMessageAcknowledgement>(CMessageAcknowledgementCollection coll)
		{
			List<CMessageAcknowledgement> list = new List<CMessageAcknowledgement>();

			foreach (CMessageAcknowledgement entity in (IEnumerable<CMessageAcknowledgement>)coll)
			{
				list.Add(entity);
			}
			return list;
		}
		private CMessageAcknowledgementQuery query;
		protected override EntitySpaces.Interfaces.IMetadata Meta { get { return CMessageAcknowledgementMetadata.Meta(); } }

		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CMessageAcknowledgementQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		protected override EntitySpaces.Core.esEntity CreateEntityForCollection(System.Data.DataRow row)
		{
			return new CMessageAcknowledgement(row);
		}
		protected override EntitySpaces.Core.esEntity CreateEntity()
		{
			return new CMessageAcknowledgement();
		}

		public CMessageAcknowledgementQuery Query
		{
			get	{ if (this.query == null) { this.query = new CMessageAcknowledgementQuery(); this.InitQuery(query); } return this.query; }
		}

        public void QueryReset()
		{
			this.query = null;
		}
        
        /// <summary>
        /// Overwrites the cached query with the argument and initializes it for this collection,
        /// then runs Load on it through the Query getter.
        /// </summary>
        public bool Load(CMessageAcknowledgementQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
		return this.Query.Load();
		}
		
		/// <summary>
		/// Returns null if the base class's new entity is not a CMessageAcknowledgement.
		/// </summary>
		public CMessageAcknowledgement AddNew()
		{
			CMessageAcknowledgement entity = this.AddNewEntity() as CMessageAcknowledgement;

			return entity;
		}		
		
		/// <summary>
		/// The Guid is boxed to object for the base lookup, and as turns any result that is not a
		/// CMessageAcknowledgement into null.
		/// </summary>
		public CMessageAcknowledgement FindByPrimaryKey(System.Guid acknowledgementID)
		{
			return base.FindByPrimaryKey((object)acknowledgementID) as CMessageAcknowledgement;
		}
		
		#region IEnumerable<CMessageAcknowledgement> Members
        /// <summary>
        /// Casts each element with as, yielding null for items of another type.
        /// </summary>
        IEnumerator<CMessageAcknowledgement> IEnumerable<CMessageAcknowledgement>.GetEnumerator()
		{
			foreach(object obj in (System.Collections.IEnumerable)this)
			{
				yield return obj as CMessageAcknowledgement;
			}
		}
		#endregion
		
		
	}
}
