/*
 * Typed query for U_TaskData rows; the second constructor sets the alias used when this query is
 * joined.
 */
namespace BraneRio
{
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	
	public class UTaskDataQuery : esUTaskDataQuery
	{
		public UTaskDataQuery()
		{
		}
		
		public UTaskDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "UTaskDataQuery";
		}
	}
}
