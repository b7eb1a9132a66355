/*
 * Concrete query for M_VehicleClass. The joinAlias constructor sets the alias used when the query
 * is joined, and GetQueryName returns a fixed name.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class MVehicleClassQuery : esMVehicleClassQuery
	{
        #region Constructor
		public MVehicleClassQuery() : base()
		{
		}

		public MVehicleClassQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
		}
        #endregion

        protected override string GetQueryName()
        {
            return "MVehicleClassQuery";
        }
	}	
}
