/*
 * Concrete CImageGroupNonUrgent query; the alias constructor names this query when it is used in a
 * join.
 */
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CImageGroupNonUrgentQuery : esCImageGroupNonUrgentQuery
	{
		public CImageGroupNonUrgentQuery()
		{

		}
		
		public CImageGroupNonUrgentQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "CImageGroupNonUrgentQuery";
		}

	}
}
