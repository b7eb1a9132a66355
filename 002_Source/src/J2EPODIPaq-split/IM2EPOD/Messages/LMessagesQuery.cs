/*
 * Gives EntitySpaces queries over L_Messages a typed handle for each column. esLMessagesQuery ties
 * a query to the shared LMessagesMetadata instance and exposes one property per column. Each
 * property returns a fresh esQueryItem carrying this query, the column name from ColumnNames and
 * its system type; the collection's filter and counts are built from these items. LMessagesQuery
 * is the concrete class, optionally given a join alias.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esLMessagesQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			get { return LMessagesMetadata.Meta(); }
		}

		public esQueryItem MessageID
		{
			// A new item is built on every get, so two reads of the same property are separate
			// objects bound to the same query and column.
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.MessageID, esSystemType.String); }
		}

		public esQueryItem Sender
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.Sender, esSystemType.String); }
		}

		public esQueryItem MessageDate
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.MessageDate, esSystemType.DateTime); }
		}

		public esQueryItem MessageTitle
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.MessageTitle, esSystemType.String); }
		}

		public esQueryItem MessageText
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.MessageText, esSystemType.String); }
		}

		public esQueryItem InternalJobSetID
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.InternalJobSetID, esSystemType.String); }
		}

		public esQueryItem OperatingSiteID
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.OperatingSiteID, esSystemType.String); }
		}

		public esQueryItem UserID
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.UserID, esSystemType.String); }
		}

		public esQueryItem Deleted
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.Deleted, esSystemType.String); }
		}

		public esQueryItem MessageRead
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.MessageRead, esSystemType.Boolean); }
		}

		public esQueryItem ReceiptRequired
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.ReceiptRequired, esSystemType.String); }
		}

		public esQueryItem CreationDate
		{
			get { return new esQueryItem(this, LMessagesMetadata.ColumnNames.CreationDate, esSystemType.DateTime); }
		}

	}

	public class LMessagesQuery : esLMessagesQuery
	{
		public LMessagesQuery()
		{
		}
		
		public LMessagesQuery(string joinAlias)
		{
			// Stored in es.JoinAlias for use when this query takes part in a join.
			this.es.JoinAlias = joinAlias;
		}
		
		protected override string GetQueryName()
		{
			return "LMessagesQuery";
		}	
	}
}
