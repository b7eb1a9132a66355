/*
 * Concrete query over S_ScheduledProcesses; the joinAlias constructor sets the alias used when
 * this query is joined to another.
 */
namespace BraneRio
{
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	public class SScheduledProcessesQuery : esSScheduledProcessesQuery
	{
		public SScheduledProcessesQuery()
		{

		}
	
		public SScheduledProcessesQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
	
		protected override string GetQueryName()
		{
			return "SScheduledProcessesQuery";
		}
	
	}
}
