/*
 * Concrete query over V_AvailableJobSet; the alias constructor sets the join alias used when this
 * query joins others, and GetQueryName reports its name.
 */
using System.Data.SqlClient;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{		
	public class VAvailableJobSetQuery : esVAvailableJobSetQuery
	{
        public VAvailableJobSetQuery() : base()
        {

        }

        public VAvailableJobSetQuery(string joinAlias) : base()
        {
            this.es.JoinAlias = joinAlias;
        }

        protected override string GetQueryName()
        {
            return "VAvailableJobSetQuery";
        }
	}
}
