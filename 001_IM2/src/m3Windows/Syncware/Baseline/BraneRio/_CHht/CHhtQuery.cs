/*
 * Concrete query over CHht. The joinAlias constructor sets the alias that names this query when it
 * is joined to another.
 */
using System.Data.SqlTypes;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

/// <summary>
/// Business/Data Access Layer
/// </summary>
namespace BraneRio
{	
	public class CHhtQuery : esCHhtQuery
	{
		public CHhtQuery()
		{
		
		}
		
		public CHhtQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "CHhtQuery";
		}
	}
}
