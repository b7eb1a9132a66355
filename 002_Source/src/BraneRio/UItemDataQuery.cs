/*
 * Concrete query for U_ItemData that can set a join alias and reports its query name as
 * "UItemDataQuery".
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class UItemDataQuery : esUItemDataQuery
	{
		public UItemDataQuery()
		{
		}

		public UItemDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "UItemDataQuery";
		}
	}
}
