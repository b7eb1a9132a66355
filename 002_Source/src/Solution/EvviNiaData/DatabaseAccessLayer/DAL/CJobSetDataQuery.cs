/*
 * Concrete query for C_JobSetData; the alias constructor names it for joins.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace BraneRio
{
	public class CJobSetDataQuery : esCJobSetDataQuery
	{
		public CJobSetDataQuery() : base() {}
		public CJobSetDataQuery(string joinAlias) : base() { es.JoinAlias = joinAlias; }
		protected override string GetQueryName() { return "CJobSetDataQuery"; }
	}
}
