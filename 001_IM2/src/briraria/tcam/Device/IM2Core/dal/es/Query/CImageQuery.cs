/*
 * Concrete CImage query; GetQueryName reports its name, and the alias constructor lets it join
 * under that alias.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;


namespace BraneRio
{
	public class CImageQuery : esCImageQuery
	{
		#region Public Constructors
		public CImageQuery() : base()
		{
			
		}
		
		public CImageQuery(string joinAlias) : base()
		{
			this.es.JoinAlias = joinAlias;
		}
		#endregion

	
		#region Protected Methods
		protected override string GetQueryName()
		{
			return "CImageQuery";
		}
		#endregion
	}
}
