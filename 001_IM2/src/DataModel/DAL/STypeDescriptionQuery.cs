/*
 * Concrete type-description query that can carry a join alias and names itself
 * "STypeDescriptionQuery".
 */
namespace BraneRio
{
	public class STypeDescriptionQuery : esSTypeDescriptionQuery
	{
		public STypeDescriptionQuery()
		{
		
		}
		
		public STypeDescriptionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "STypeDescriptionQuery";
		}
	}
}
