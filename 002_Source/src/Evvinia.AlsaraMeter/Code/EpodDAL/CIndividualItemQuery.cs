/*
 * Concrete CIndividualItem query, optionally created with a join alias, that reports
 * "CIndividualItemQuery" as its query name.
 */
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CIndividualItemQuery : esCIndividualItemQuery
	{

        public CIndividualItemQuery()
		{
			
		}
		
		public CIndividualItemQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        protected override string GetQueryName()
        {
	        return "CIndividualItemQuery";
        }
	}
}
