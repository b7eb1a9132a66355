/*
 * Concrete item query that can be created with or without a join alias.
 */
namespace BraneRio
{
	public class MItemDataQuery : esMItemDataQuery
	{
		public MItemDataQuery() : base() {}	
		public MItemDataQuery(string joinAlias) : base() 
		{
			// Sets the alias this query goes by when it is joined.
			this.es.JoinAlias = joinAlias;
		}

		/// <summary>
		/// Returns a fixed name for this query type.
		/// </summary>
		protected override string GetQueryName()
		{
			return "MItemDataQuery";
		}
		

	}
}
