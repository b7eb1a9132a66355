/*
 * Wraps loaded questionnaire rows as typed entities that callers can query, add to, look up by key
 * and enumerate. A private query field is created lazily by both GetDynamicQuery and the Query
 * property and wired up through InitQuery. Repeated access reuses that field until QueryReset
 * clears it. Rows from the base class become entities through CreateEntityForCollection, and
 * column metadata comes from the shared MQuestionnaireMetadata singleton.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	public class MQuestionnaireCollection : esMQuestionnaireCollection, IEnumerable<MQuestionnaire>
	{		
		public MQuestionnaireCollection()
		{
		}
		
		/// <summary>
		/// Converts an Entity Collection into a Collection Generic List,
		/// very useful for using linq.
		/// </summary>
		/// <param name="coll">The collection to convert</param>
		public static implicit operator List<MQuestionnaire>(MQuestionnaireCollection coll)
		{
			// Each conversion builds a new list holding the same entity objects, so adding to or
			// removing from the list leaves the collection unchanged.
			List<MQuestionnaire> list = new List<MQuestionnaire>();
			
			foreach(MQuestionnaire obj in coll)
			{
				list.Add(obj);
			}
			
			return list;
		}
			
		protected override IMetadata Meta
		{
			get { return MQuestionnaireMetadata.Meta(); }
		}	
			
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MQuestionnaireQuery();
				this.InitQuery(query);
			}
			return this.query;
		}				
			
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new MQuestionnaire(row);
		}
		
		protected override esEntity CreateEntity()
		{
			return new MQuestionnaire();
		}
		
		private MQuestionnaireQuery query;		
		
		#region Linq
		public MQuestionnaireQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MQuestionnaireQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}

        public void QueryReset()
        {
        	this.query = null;
        }				
		
		public bool Load(MQuestionnaireQuery query)
		{
			// Replaces any query built earlier, so the Query getter returns this one when Load
			// runs it.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}		
		#endregion		
		
		public MQuestionnaire AddNew()
		{
			MQuestionnaire entity = base.AddNewEntity() as MQuestionnaire;
			return entity;
		}		
		
		#region IEnumerable<MQuestionnaire> Members
		IEnumerator<MQuestionnaire> IEnumerable<MQuestionnaire>.GetEnumerator()
		{
			foreach(object entity in (IEnumerable)this)
				yield return entity as MQuestionnaire;
		}
		#endregion
		
		#region FindByPrimaryKey
		public MQuestionnaire FindByPrimaryKey(string questionnaireID, string questionnaireVersion)
		{
			// The key order is ID first, then version, matching the order the metadata lists its
			// two key columns.
			return base.FindByPrimaryKey(questionnaireID, questionnaireVersion) as MQuestionnaire;
		}
		#endregion
	}
}
