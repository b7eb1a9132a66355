/*
 * Lets callers build queries against C_InventoryData by column. Each property returns a new
 * esQueryItem tied to this query, carrying its column name from CInventoryDataMetadata.ColumnNames
 * and its esSystemType. Conditions are therefore expressed in database column names, with ID
 * rather than Id for the key.
 */
using System;
using BraneRio;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCInventoryDataQuery : QueryBase
	{
		/// <summary>
		/// Returns the same shared metadata instance that the collection's Meta uses.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return CInventoryDataMetadata.Meta(); }
		}
	
		/// <summary>
		/// Every access builds a fresh item, so no state is shared between two reads of the same
		/// property.
		/// </summary>
		public esQueryItem Id
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.Id, esSystemType.Guid); }
		} 
		
		public esQueryItem CTaskDataID
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.CTaskDataID, esSystemType.Guid); }
		} 
		
		public esQueryItem InternalJobSetID
		{
			// InternalJobSetID and PrimaryUser are the only String items; the rest are Guid or
			// DateTime.
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String); }
		} 
		
		public esQueryItem RecordCreateTime
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.RecordCreateTime, esSystemType.DateTime); }
		} 
		
		public esQueryItem PrimaryUser
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.PrimaryUser, esSystemType.String); }
		} 
		
		public esQueryItem InventoryGPS
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.InventoryGPS, esSystemType.Guid); }
		} 
		
		public esQueryItem InventoryTime
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.InventoryTime, esSystemType.DateTime); }
		} 
		
		public esQueryItem SignatureImageGroupID
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.SignatureImageGroupID, esSystemType.Guid); }
		} 
		
		public esQueryItem PhotoImageGroupID
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.PhotoImageGroupID, esSystemType.Guid); }
		} 
		
		public esQueryItem QuestionnaireID
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.QuestionnaireID, esSystemType.Guid); }
		} 
		
		public esQueryItem EventID
		{
			get { return new esQueryItem(this, CInventoryDataMetadata.ColumnNames.EventID, esSystemType.Guid); }
		} 
		
	}
}
