/*
 * Concrete query for L_EventContext; the alias constructor sets the join alias, and GetQueryName
 * returns the fixed query name.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class LEventContextQuery : esLEventContextQuery
	{
		public LEventContextQuery()
		{
		}
		
		public LEventContextQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		protected override string GetQueryName()
		{
			return "LEventContextQuery";
		}
	}
}
