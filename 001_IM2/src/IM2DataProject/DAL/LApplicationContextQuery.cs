/*
 * Query types for L_ApplicationContext. esLApplicationContextQuery exposes one query item per
 * column, each named from ColumnNames and tied to the shared metadata. LApplicationContextQuery
 * adds the query name and an optional join alias.
 */
using System;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery; 

namespace BraneRio
{
	public class LApplicationContextQuery : esLApplicationContextQuery
	{
		public LApplicationContextQuery()
			: base()
		{
		
		}
		
		public LApplicationContextQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "LApplicationContextQuery";
		}		
	}

	public abstract class esLApplicationContextQuery : QueryBase
	{
		#region Convenience Helpers
		protected override IMetadata Meta
		{
			get { return LApplicationContextMetadata.Meta(); }
		}
		#endregion	
			
		#region Parameters
		public EntitySpaces.DynamicQuery.esQueryItem	System
		{
			// Each access builds a new query item bound to this query, so a condition such as
			// query.System == value refers to the System column.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, LApplicationContextMetadata.ColumnNames.System, esSystemType.String); }
		}


		public EntitySpaces.DynamicQuery.esQueryItem	Context
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, LApplicationContextMetadata.ColumnNames.Context, esSystemType.String); }
		} 


		public EntitySpaces.DynamicQuery.esQueryItem	Value
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, LApplicationContextMetadata.ColumnNames.Value, esSystemType.String); }
		} 

		#endregion
	}
}
