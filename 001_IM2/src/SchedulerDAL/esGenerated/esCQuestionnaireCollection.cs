/*
 * Generated base collection for CQuestionnaire entities, built on EntitySpaces' CollectionBase.
 * Queries are bound to the collection through InitQuery, which sends their loaded table to
 * PopulateCollection and runs them on the collection's connection. HookupQuery does the same for a
 * query handed in through the base class. The attach, detach, combine and indexer members forward
 * to the base and cast their results back to CQuestionnaire.
 */
using System;
using System.Data;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    abstract public class esCQuestionnaireCollection : CollectionBase
    {
		#region Base Class Object Overrides
		
        public esCQuestionnaireCollection()
        {
        }

        override protected string GetCollectionName()
        {
            return "CQuestionnaireCollection";
        }
		
		#endregion
		
        #region Query Logic
        protected void InitQuery(esCQuestionnaireQuery query)
        {
            query.OnLoadDelegate = this.OnQueryLoaded;
            query.es2.Connection = ((IEntityCollection)this).Connection;
        }
		
		/// <summary>
		/// Returns true only when at least one row was loaded, so an empty result reports that no
		/// data was found.
		/// </summary>
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			return (this.RowCount > 0) ? true : false;
		}
        
		override protected void HookupQuery(esDynamicQuery query)
		{
			// The incoming query is cast with as, so it must be an esCQuestionnaireQuery.
			this.InitQuery(query as esCQuestionnaireQuery);
		}
        #endregion		
		
		#region Collection Methods
		
        public virtual CQuestionnaire DetachEntity(CQuestionnaire entity)
        {
            return base.DetachEntity(entity) as CQuestionnaire;
        }
        
        public virtual CQuestionnaire AttachEntity(CQuestionnaire entity)
        {
            return base.AttachEntity(entity) as CQuestionnaire;
        }
		
		public virtual void Combine(CQuestionnaireCollection collection)
        {
            base.Combine(collection);
        }

		
        new public CQuestionnaire this[int index]
        {
            get
            {
                // The as cast returns null instead of throwing when the element is not a
                // CQuestionnaire.
                return base[index] as CQuestionnaire;
            }
        }

        public override Type GetEntityType()
        {
            return typeof(CQuestionnaire);
        }
		#endregion
    }
}
