using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MQuestionnaire : esMQuestionnaire
	{
		private MQuestionnaireQuery query;
		
		#region Hierarchical Properties
		protected override System.Collections.Generic.List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			System.Collections.Generic.List<esPropertyDescriptor> props = new System.Collections.Generic.List<esPropertyDescriptor>();
			return props;
		}
		#endregion

		protected override void ApplyPreSaveKeys()
		{
		}
		
		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}
		public MQuestionnaire() { }
		public MQuestionnaire(System.Data.DataRow row) : base(row) { }
		protected override EntitySpaces.Interfaces.IMetadata Meta { get { return MQuestionnaireMetadata.Meta(); } }
		protected override esMQuestionnaireQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new MQuestionnaireQuery();
				this.InitQuery(query);
			}
			return query;
		}
		/// <summary>
		/// The 'Query' property returns the Entity's associated
		/// esDynamicQuery object.
		/// </summary>
		public MQuestionnaireQuery Query
		{
			get
			{
				if (query == null)
				{
					query = new MQuestionnaireQuery();
					this.InitQuery(query);
				}			
				return query;
			}
		}
		
		/// <summary>
		/// Resets the Entity and the 
		/// esDynamicQuery object back to the default state.
		/// </summary>
		public void QueryReset()
		{
			query = null;
		}
		
		
		/// <summary>
		/// Queries the local DataTable (query.es.DataTable) for
		/// a single row.
		/// </summary>
		/// <param name="query">The esDynamicQuery to query on.</param>
		/// <returns>True if the row was found, false otherwise.</returns>
		public bool Load(MQuestionnaireQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
	}
}
