/*
 * Column accessors for inventory item queries: each property returns a new esQueryItem bound to
 * this query with a column name and esSystemType. Unlike esCInventoryDataQuery, the names here are
 * string literals rather than metadata constants. Renaming a column in the metadata therefore
 * leaves these strings unchanged.
 */
using System;
using BraneRio;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCInventoryItemDataQuery : QueryBase
	{
		/// <summary>
		/// Uses the same metadata that the collection's Meta returns.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return CInventoryItemDataMetadata.Meta(); }
		}
	
		public esQueryItem Id
		{
			// The key column is named ID, while the property is Id.
			get { return new esQueryItem(this, "ID", esSystemType.Guid); }
		} 
		
		public esQueryItem CInventoryDataID
		{
			get { return new esQueryItem(this, "CInventoryDataID", esSystemType.Guid); }
		} 
		
		public esQueryItem InternalItemID
		{
			get { return new esQueryItem(this, "InternalItemID", esSystemType.String); }
		} 
		
		public esQueryItem InternalJobSetID
		{
			get { return new esQueryItem(this, "InternalJobSetID", esSystemType.String); }
		} 
		
		public esQueryItem RecordCreateTime
		{
			get { return new esQueryItem(this, "RecordCreateTime", esSystemType.DateTime); }
		} 
		
		public esQueryItem DataEntryMechanism
		{
			get { return new esQueryItem(this, "DataEntryMechanism", esSystemType.String); }
		} 
		
		public esQueryItem ItemAttributes
		{
			get { return new esQueryItem(this, "ItemAttributes", esSystemType.String); }
		} 
		
		public esQueryItem ItemID
		{
			get { return new esQueryItem(this, "ItemID", esSystemType.String); }
		} 
		
		public esQueryItem ItemIDMatchMode
		{
			get { return new esQueryItem(this, "ItemIDMatchMode", esSystemType.String); }
		} 
		
		public esQueryItem DisplayedItemID
		{
			get { return new esQueryItem(this, "DisplayedItemID", esSystemType.String); }
		} 
		
		public esQueryItem ExpectedQuantity
		{
			// ExpectedQuantity is the only Decimal item; the others are Guid, String or DateTime.
			get { return new esQueryItem(this, "ExpectedQuantity", esSystemType.Decimal); }
		} 
		
		public esQueryItem ItemType
		{
			get { return new esQueryItem(this, "ItemType", esSystemType.String); }
		} 
		
	}
}
