/*
 * Concrete query for S_JobClass; the joinAlias constructor sets the alias used when the query
 * takes part in a join.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SJobClassQuery : esSJobClassQuery
	{
		public SJobClassQuery()
		{

		}
		
		public SJobClassQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		override protected string GetQueryName()
		{
			return "SJobClassQuery";
		}
		
	}
}
