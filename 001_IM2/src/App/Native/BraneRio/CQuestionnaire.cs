/*
 * Wraps a questionnaire record on top of the esCQuestionnaire base, adding a dictionary view of
 * its captured answers and a query that loads results back into this object. The Query property,
 * GetDynamicQuery and Load all share one cached query field, and each passes it through InitQuery
 * before use. QueryReset clears that field so the next access builds a new query.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CQuestionnaire : esCQuestionnaire
	{
		public Dictionary<string, string> Answers
		{
			get
			{
				// Builds a new dictionary on every read from the key/value pairs
				// GetKeyValuesFromXml returns for CapturedAnswers, so edits to the returned
				// dictionary are not kept. ToDictionary throws ArgumentException if two pairs
				// share a key.
				return GetKeyValuesFromXml(CapturedAnswers)
					.ToDictionary(kv => kv.Key, kv => kv.Value);
			}
		}
		
		/// <summary>
		/// Returns the list of esPropertyDescriptors for all hierarchical properties
		/// </summary>
		/// <returns>esPropertyDescriptor List containing all hierarchical esPropertyDescriptors (empty if none at all)</returns>
		protected override List<esPropertyDescriptor>GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> descriptors = new List<esPropertyDescriptor>();
			return descriptors;
		}

		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}

		#region Standard Constructors

		public CQuestionnaire()
		{
		}

		public CQuestionnaire(DataRow row) : base(row)
		{
		}
		#endregion

		#region Required Methods

		protected override IMetadata Meta
		{
			get { return CQuestionnaireMetadata.Meta(); }
		}

		#endregion

		#region Query Logic

		protected override esCQuestionnaireQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CQuestionnaireQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		public CQuestionnaireQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CQuestionnaireQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(CQuestionnaireQuery query)
		{
			// Replaces any cached query with the caller's, then wires it to this entity before
			// loading.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}


		private CQuestionnaireQuery query = null;
		#endregion
	}
}
