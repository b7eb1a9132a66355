/*
 * Concrete MJobData query; the string constructor sets its join alias for joins.
 */
namespace BraneRio
{
	public class MJobDataQuery : esMJobDataQuery
	{
		public MJobDataQuery()
		{
		}

		public MJobDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "MJobDataQuery";
		}
	}
}
