/*
 * Column accessors for building dynamic queries against inventory item status quantity rows. Each
 * property returns a new esQueryItem that carries this query, the column name from
 * CInventoryItemStatusQuantityMetadata.ColumnNames and the column's esSystemType. Comparisons on
 * these items, such as query.Id == id in LoadByPrimaryKeyDynamic, become Where conditions. Meta
 * ties the query to the same metadata instance that the entity uses.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCInventoryItemStatusQuantityQuery : QueryBase
	{
		/// <summary>
		/// Supplies the shared metadata instance, the same one the entity returns from its Meta
		/// property.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return CInventoryItemStatusQuantityMetadata.Meta();
			}
		}
		
		public esQueryItem Id
		{
			get
			{
				// A new item is built on each access; the types used here mirror the entity's
				// properties: Guid for the ID columns, Int32 for StatusQuantity and EnteredLineID,
				// DateTime for RecordedAt, and String for the rest.
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		}
		
		public esQueryItem CInventoryItemDataID
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.CInventoryItemDataID, esSystemType.Guid);
			}
		}
		
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		}
		
		public esQueryItem ItemStatus
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.ItemStatus, esSystemType.String);
			}
		}
		
		public esQueryItem StatusQuantity
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.StatusQuantity, esSystemType.Int32);
			}
		}
		
		public esQueryItem ItemStatusQuantityAttributes
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.ItemStatusQuantityAttributes, esSystemType.String);
			}
		}
		
		public esQueryItem SignatureImageGroupID
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.SignatureImageGroupID, esSystemType.Guid);
			}
		}
		
		public esQueryItem PhotoImageGroupID
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.PhotoImageGroupID, esSystemType.Guid);
			}
		}
		
		public esQueryItem QuestionnaireID
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.QuestionnaireID, esSystemType.Guid);
			}
		}
		
		public esQueryItem EnteredLineID
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.EnteredLineID, esSystemType.Int32);
			}
		}
		
		public esQueryItem RecordedAt
		{
			get
			{
				return new esQueryItem(this, CInventoryItemStatusQuantityMetadata.ColumnNames.RecordedAt, esSystemType.DateTime);
			}
		}
	}
}
