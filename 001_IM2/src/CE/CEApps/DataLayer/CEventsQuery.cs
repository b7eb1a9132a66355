/*
 * Concrete query over event rows; the optional join alias lets this query take part in joins under
 * its own name.
 */
using System.Data.SqlTypes;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public class CEventsQuery : esCEventsQuery
	{
		public CEventsQuery()
		{
		}
		
		public CEventsQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "CEventsQuery";
		}
	}
}
