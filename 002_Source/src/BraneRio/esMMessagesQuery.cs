/*
 * Defines an abstract EntitySpaces query over the messages table. Each property exposes a column
 * as a query item used to build conditions, such as query.Where(query.MessageID == messageID) in
 * esMMessages. Column names and metadata come from MMessagesMetadata.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esMMessagesQuery : QueryBase
	{
		/// <summary>
		/// Gives the base query its metadata, taken from MMessagesMetadata.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return MMessagesMetadata.Meta(); }
		}

		/// <summary>
		/// Each access builds a new esQueryItem bound to this query, carrying the column name and
		/// system type. Text columns use esSystemType.String.
		/// </summary>
		public esQueryItem MessageID
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.MessageID, esSystemType.String); }
		}

		public esQueryItem Sender
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.Sender, esSystemType.String); }
		}

		/// <summary>
		/// Carries esSystemType.DateTime, which matches the nullable DateTime MessageDate property
		/// on the entity.
		/// </summary>
		public esQueryItem MessageDate
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.MessageDate, esSystemType.DateTime); }
		}

		public esQueryItem MessageTitle
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.MessageTitle, esSystemType.String); }
		}

		public esQueryItem MessageText
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.MessageText, esSystemType.String); }
		}

		public esQueryItem InternalJobSetID
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.InternalJobSetID, esSystemType.String); }
		}

		public esQueryItem OperatingSiteID
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.OperatingSiteID, esSystemType.String); }
		}

		public esQueryItem UserID
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.UserID, esSystemType.String); }
		}

		public esQueryItem SerialNo
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.SerialNo, esSystemType.String); }
		}

		public esQueryItem Deleted
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.Deleted, esSystemType.String); }
		}

		public esQueryItem MessageAttributes
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.MessageAttributes, esSystemType.String); }
		}

		public esQueryItem ReceiptRequired
		{
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.ReceiptRequired, esSystemType.String); }
		}

		public esQueryItem CreationDate
		{
			// Like MessageDate, this is the other column typed as DateTime. All the others here
			// are strings.
			get { return new esQueryItem(this, MMessagesMetadata.ColumnNames.CreationDate, esSystemType.DateTime); }
		}

	}
}
