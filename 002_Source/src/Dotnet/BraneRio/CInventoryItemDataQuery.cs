/*
 * Concrete query over inventory item data; the alias constructor names this query when it is
 * joined to another.
 */
using BraneRio;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CInventoryItemDataQuery : esCInventoryItemDataQuery
	{
		public CInventoryItemDataQuery()
		{

		}
		
		public CInventoryItemDataQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		override protected string GetQueryName()
		{
			return "CInventoryItemDataQuery";
		}
	}
}
