/*
 * Abstract query over the CImageGroup table. Meta ties it to CImageGroupMetadata, and each
 * property builds a new esQueryItem for one column and its type, ready for use in filters and
 * sorts.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCImageGroupQuery : QueryBase
	{
		protected override IMetadata Meta
		{
			get
			{
				return CImageGroupMetadata.Meta();
			}
		}
		
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, CImageGroupMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		} 
		
		public esQueryItem CreateDate
		{
			get
			{
				return new esQueryItem(this, CImageGroupMetadata.ColumnNames.CreateDate, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem Type
		{
			get
			{
				return new esQueryItem(this, CImageGroupMetadata.ColumnNames.Type, esSystemType.String);
			}
		} 
		
		/// <summary>
		/// SyncNow is typed as a string column, so filters compare it against text values, not
		/// booleans.
		/// </summary>
		public esQueryItem SyncNow
		{
			get
			{
				return new esQueryItem(this, CImageGroupMetadata.ColumnNames.SyncNow, esSystemType.String);
			}
		} 
		
		public esQueryItem GroupAttributes
		{
			get
			{
				return new esQueryItem(this, CImageGroupMetadata.ColumnNames.GroupAttributes, esSystemType.String);
			}
		} 
		
		#region Protected Constructor

		protected esCImageGroupQuery() : base()
		{
		}
		#endregion
	}
}
