/*
 * Concrete acknowledgement query, which the entity and collection create; it can take a join
 * alias, and GetQueryName returns its class name.
 */
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using BraneRio;

namespace BraneRio
{
	public class CMessageAcknowledgementQuery : esCMessageAcknowledgementQuery
	{
		public CMessageAcknowledgementQuery() : base() {}
		public CMessageAcknowledgementQuery(string joinAlias) : base() { es.JoinAlias = joinAlias; }
		protected override string GetQueryName() { return "CMessageAcknowledgementQuery"; }
	}
}
