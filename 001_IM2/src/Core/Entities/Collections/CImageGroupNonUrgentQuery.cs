/*
 * Abstract dynamic query for CImageGroupNonUrgent rows. Meta supplies the shared metadata
 * singleton. Each column property builds a fresh esQueryItem bound to this query with its column
 * name and type, for use in expressions such as query.Id == someGuid.
 */
using System;
using System.Data.SqlTypes;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace BraneRio
{
	public abstract class esCImageGroupNonUrgentQuery : QueryBase
	{
		protected esCImageGroupNonUrgentQuery()
		{
		}

		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return CImageGroupNonUrgentMetadata.Meta();
			}
		}

		public esQueryItem Id
		{
			// Uses ColumnNames.Id, so the item refers to the database column "ID".
			get { return new esQueryItem(this, CImageGroupNonUrgentMetadata.ColumnNames.Id, esSystemType.Guid); }
		} 
			
		public esQueryItem CreateDate
		{
			get { return new esQueryItem(this, CImageGroupNonUrgentMetadata.ColumnNames.CreateDate, esSystemType.DateTime); }
		} 
			
		public esQueryItem Type
		{
			get { return new esQueryItem(this, CImageGroupNonUrgentMetadata.ColumnNames.Type, esSystemType.String); }
		} 
			
		public esQueryItem SyncNow
		{
			get { return new esQueryItem(this, CImageGroupNonUrgentMetadata.ColumnNames.SyncNow, esSystemType.String); }
		} 
			
		public esQueryItem GroupAttributes
		{
			get { return new esQueryItem(this, CImageGroupNonUrgentMetadata.ColumnNames.GroupAttributes, esSystemType.String); }
		} 
		
	}
}
