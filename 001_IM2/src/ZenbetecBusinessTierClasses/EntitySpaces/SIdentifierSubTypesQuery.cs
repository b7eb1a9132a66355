/*
 * Concrete query for S_IdentifierSubTypes that the entity and collection instantiate; it can carry
 * a join alias.
 */
using EntitySpaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using BraneRio;

namespace BraneRio
{
	public class SIdentifierSubTypesQuery : esSIdentifierSubTypesQuery
	{
		public SIdentifierSubTypesQuery() : base()
		{
			
		}
		

		/// <summary>
		/// The alias is stored on es.JoinAlias, naming this query when it is joined to another.
		/// </summary>
		public SIdentifierSubTypesQuery(string joinAlias) : base()
		{
			this.es.JoinAlias = joinAlias;
		}
		
		override protected string GetQueryName()
		{
			return "SIdentifierSubTypesQuery";
		}
	}
}
