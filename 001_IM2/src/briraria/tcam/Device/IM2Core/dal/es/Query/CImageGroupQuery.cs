/*
 * Concrete query for CImageGroup rows; the string constructor sets the alias under which this
 * query takes part in a join.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;


namespace BraneRio
{
	public class CImageGroupQuery : esCImageGroupQuery
	{
		#region Public Constructors
		public CImageGroupQuery() : base()
		{
			
		}
		
		public CImageGroupQuery(string joinAlias) : base()
		{
			this.es.JoinAlias = joinAlias;
		}
		#endregion

	
		#region Protected Methods
		protected override string GetQueryName()
		{
			return "CImageGroupQuery";
		}
		#endregion
	}
}
