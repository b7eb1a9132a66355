/*
 * Concrete query over the CTaskData columns. The string constructor sets a join alias for use when
 * this query takes part in a join.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CTaskDataQuery : esCTaskDataQuery
	{
		public CTaskDataQuery()
		{

		}

		public CTaskDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "CTaskDataQuery";
		}
    }
}
