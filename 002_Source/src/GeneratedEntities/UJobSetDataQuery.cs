/*
 * Concrete dynamic query for U_JobSetData; the joinAlias constructor sets the alias used when this
 * query takes part in a join.
 */
using System.Data.Common;
using System.Data.SqlTypes;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

using BraneRio;

namespace BraneRio
{
	public class UJobSetDataQuery : esUJobSetDataQuery
	{
		public UJobSetDataQuery()
			: base()
		{

		}
		
		public UJobSetDataQuery(string joinAlias)
		{
            this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "UJobSetDataQuery";
		}
	}
}
