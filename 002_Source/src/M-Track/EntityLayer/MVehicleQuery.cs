/*
 * Concrete query for M_Vehicle. It can carry a join alias, and GetQueryName returns a fixed name.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleQuery : esMVehicleQuery
	{
		public MVehicleQuery() : base()
		{
		}
	
		public MVehicleQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        protected override string GetQueryName()
        {
            return "MVehicleQuery";
        }

    }	
}
