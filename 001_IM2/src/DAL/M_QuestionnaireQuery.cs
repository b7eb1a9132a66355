/*
 * Provides the concrete questionnaire query type, which can carry a join alias, and reports a
 * fixed name for itself from GetQueryName.
 */
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MQuestionnaireQuery : esMQuestionnaireQuery
	{
		public MQuestionnaireQuery()
		{
		
		}
		
		public MQuestionnaireQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "MQuestionnaireQuery";
		}
	}
}
