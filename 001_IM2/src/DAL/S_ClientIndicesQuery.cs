/*
 * Supplies the concrete S_ClientIndices query, optionally with a join alias for use in joins,
 * under the name SClientIndicesQuery.
 */
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SClientIndicesQuery : esSClientIndicesQuery
	{
		public SClientIndicesQuery()
		{
		
		}
		
		public SClientIndicesQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "SClientIndicesQuery";
		}
	}
}
