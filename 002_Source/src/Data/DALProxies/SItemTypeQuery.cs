/*
 * Defines the dynamic query types for SItemType, with one esQueryItem per column and column
 * metadata taken from SItemTypeMetadata. The concrete query can carry a join alias and is the type
 * that esSItemTypeCollection expects in HookupQuery.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esSItemTypeQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			get { return SItemTypeMetadata.Meta(); }
		}

		public esQueryItem ItemTypeID
		{
			get { return new esQueryItem(this, "ItemTypeID", esSystemType.String); }
		} 

		public esQueryItem Uom
		{
			// The property is named Uom, but the column string passed here is "UOM".
			get { return new esQueryItem(this, "UOM", esSystemType.String); }
		} 

		public esQueryItem ItemTypeAttributes
		{
			get { return new esQueryItem(this, "ItemTypeAttributes", esSystemType.String); }
		} 

	}

	public class SItemTypeQuery : esSItemTypeQuery
	{
		public SItemTypeQuery()
		{

		}

		public SItemTypeQuery(string joinAlias)
		{
			// The alias qualifies this query's columns when it is joined with another query.
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "SItemTypeQuery";
		}
		
	}
}
