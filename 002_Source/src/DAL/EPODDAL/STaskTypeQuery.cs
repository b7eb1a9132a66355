/*
 * Typed task type query; the alias constructor sets the name used when this query is joined into
 * another.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class STaskTypeQuery : esSTaskTypeQuery
	{
		public STaskTypeQuery()
		{
			
		}
		
		public STaskTypeQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "STaskTypeQuery";
		}
	}
}
