/*
 * Concrete query for the image table; the alias constructor lets it take part in joins under a
 * given name.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class CImageNonUrgentQuery : esCImageNonUrgentQuery
	{
		public CImageNonUrgentQuery()
		{
		}

		public CImageNonUrgentQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "CImageNonUrgentQuery";
		}
    }
}
