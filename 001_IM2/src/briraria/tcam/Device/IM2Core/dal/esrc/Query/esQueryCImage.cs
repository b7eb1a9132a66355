/*
 * Abstract query over the CImage table. Each property returns a fresh esQueryItem bound to this
 * query, naming one column and its type, for use in clauses such as query.Where(query.Id == id).
 * Meta points the query at CImageMetadata so column names resolve against it.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCImageQuery : QueryBase
	{
		protected override IMetadata Meta
		{
			get
			{
				return CImageMetadata.Meta();
			}
		}
		
		/// <summary>
		/// Uses the column name ID from ColumnNames, not the property name Id, because query items
		/// describe database columns.
		/// </summary>
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		} 
		
		public esQueryItem CreateDate
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.CreateDate, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem ImageGroupID
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.ImageGroupID, esSystemType.Guid);
			}
		} 
		
		public esQueryItem Format
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.Format, esSystemType.String);
			}
		} 
		
		public esQueryItem Image
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.Image, esSystemType.ByteArray);
			}
		} 
		
		public esQueryItem TextTag
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.TextTag, esSystemType.String);
			}
		} 
		
		public esQueryItem SiteID
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.SiteID, esSystemType.String);
			}
		} 
		
		public esQueryItem ImageGPS
		{
			get
			{
				// ImageGPS is a Guid column rather than text, so it is compared against Guid
				// values.
				return new esQueryItem(this, CImageMetadata.ColumnNames.ImageGPS, esSystemType.Guid);
			}
		} 
		
		public esQueryItem ImageAttributes
		{
			get
			{
				return new esQueryItem(this, CImageMetadata.ColumnNames.ImageAttributes, esSystemType.String);
			}
		} 
		
		#region Protected Constructor

		protected esCImageQuery() : base()
		{
		}
		#endregion
	}
}
