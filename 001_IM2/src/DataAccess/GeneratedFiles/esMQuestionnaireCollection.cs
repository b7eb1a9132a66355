/*
 * Holds many M_Questionnaire rows as MQuestionnaire entities on top of CollectionBase. A dynamic
 * query given to the collection is hooked up through HookupQuery and InitQuery, so its result
 * table fills the collection in OnQueryLoaded, using the collection's connection. The remaining
 * members cast the base class results to MQuestionnaire.
 */
using System;
using System.Data;
using System.Collections;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.LoaderMT;

namespace BraneRio
{	
	/// <summary>
	/// Encapsulates the 'M_Questionnaire' table
	/// </summary>

	[Serializable]
	public abstract class esMQuestionnaireCollection : CollectionBase
	{
		public esMQuestionnaireCollection()
		{

		}
		
		protected override string GetCollectionName()
		{
			return "MQuestionnaireCollection";
		}

		#region Query Logic
		protected void InitQuery(esMQuestionnaireQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			query.es2.Connection = ((IEntityCollection)this).Connection;			
		}
		protected bool OnQueryLoaded(DataTable table)
		{
			this.PopulateCollection(table);
			// Reports success only when at least one row was loaded; an empty result returns false
			// rather than throwing.
			return (this.RowCount > 0) ? true : false;
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The as cast yields null for a query of any other type, so only an
			// esMQuestionnaireQuery can be hooked up here.
			this.InitQuery(query as esMQuestionnaireQuery);
		}
		#endregion
			
		#region Housekeeping methods
		
		virtual public MQuestionnaire DetachEntity(MQuestionnaire entity)
		{
			return base.DetachEntity(entity) as MQuestionnaire;
		}
		
		virtual public MQuestionnaire AttachEntity(MQuestionnaire entity)
		{
			return base.AttachEntity(entity) as MQuestionnaire;
		}
		
		virtual public void Combine(MQuestionnaireCollection collection)
		{
			base.Combine(collection);
		}
		
		new public MQuestionnaire this[int index]
		{
			// Hides the base indexer with a typed one; an element that is not an MQuestionnaire
			// comes back as null.
			get { return base[index] as MQuestionnaire; }
		}
		
		public override Type GetEntityType()
		{
			return typeof(MQuestionnaire);
		}
		#endregion
	}
}
