/*
 * Concrete query over C_InventoryData; the alias constructor sets the JoinAlias used when this
 * query takes part in a join.
 */
using BraneRio;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CInventoryDataQuery : esCInventoryDataQuery
	{
		public CInventoryDataQuery()
		{

		}
		
		public CInventoryDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		override protected string GetQueryName()
		{
			return "CInventoryDataQuery";
		}
	}
}
