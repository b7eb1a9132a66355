/*
 * Abstract query base for U_ItemData that exposes one esQueryItem per column, used to build
 * conditions such as query.InternalItemID == id in LoadByPrimaryKeyDynamic. Its metadata comes
 * from the UItemDataMetadata singleton.
 */
using System;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esUItemDataQuery : QueryBase
	{

		#region Query Logic
		protected override IMetadata Meta
		{
			get
			{
				return UItemDataMetadata.Meta();
			}
		}

		/// <summary>
		/// Each get returns a new item bound to this query, the column name and the column's system
		/// type.
		/// </summary>
		public esQueryItem InternalItemID
		{
			get
			{
				return new esQueryItem(this, UItemDataMetadata.ColumnNames.InternalItemID, esSystemType.String);
			}
		} 
		
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, UItemDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		} 
		
		public esQueryItem CurrentCapturedRecordID
		{
			get
			{
				return new esQueryItem(this, UItemDataMetadata.ColumnNames.CurrentCapturedRecordID, esSystemType.Guid);
			}
		} 
		
		public esQueryItem Updated
		{
			get
			{
				return new esQueryItem(this, UItemDataMetadata.ColumnNames.Updated, esSystemType.String);
			}
		} 
		
		#endregion

		/// <summary>
		/// Protected, so only subclasses such as UItemDataQuery can create instances.
		/// </summary>
		protected esUItemDataQuery()
		{
		}
		
	}
}
