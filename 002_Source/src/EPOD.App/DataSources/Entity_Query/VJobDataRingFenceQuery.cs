/*
 * Typed query over the V_JobDataRingFence view, reporting its query name as
 * VJobDataRingFenceQuery.
 */
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class VJobDataRingFenceQuery : esVJobDataRingFenceQuery
	{
		public VJobDataRingFenceQuery()
		{

		}
		
		/// <summary>
		/// Sets the alias this query uses when it is joined with another query.
		/// </summary>
		public VJobDataRingFenceQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        protected override string GetQueryName()
        {
            return "VJobDataRingFenceQuery";
        }
		
	}
}
