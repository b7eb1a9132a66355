/*
 * Typed query over the job type table; the alias constructor sets the name used when joining it
 * into other queries.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SJobTypeQuery : esSJobTypeQuery
	{
		public SJobTypeQuery()
		{
			
		}
		
		public SJobTypeQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "SJobTypeQuery";
		}
	}
}
