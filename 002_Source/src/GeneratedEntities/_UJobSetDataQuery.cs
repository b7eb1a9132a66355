/*
 * Abstract query base for U_JobSetData. Each property returns a new esQueryItem tied to this
 * query, a column name and its type, for building conditions such as the InternalJobSetID equality
 * in LoadByPrimaryKeyDynamic. Meta supplies the shared UJobSetDataMetadata instance.
 */
using System;
using System.Data.Common;
using System.Data.SqlTypes;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

using BraneRio;

namespace BraneRio
{
	public abstract class esUJobSetDataQuery : QueryBase
	{
		#region Properties Collection
		
		/// <summary>
		/// A fresh item per access, so reading the property twice gives two separate objects.
		/// </summary>
		public esQueryItem InternalJobSetID
		{
			get { return new esQueryItem(this, UJobSetDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String); }
		}
		
		public esQueryItem CurrentCapturedRecordID
		{
			get { return new esQueryItem(this, UJobSetDataMetadata.ColumnNames.CurrentCapturedRecordID, esSystemType.Guid); }
		}
		
		public esQueryItem Status
		{
			get { return new esQueryItem(this, UJobSetDataMetadata.ColumnNames.Status, esSystemType.String); }
		}
		
		public esQueryItem Updated
		{
			get { return new esQueryItem(this, UJobSetDataMetadata.ColumnNames.Updated, esSystemType.String); }
		}
		
		#endregion

		#region Overrides

		protected override IMetadata Meta
		{
			get { return UJobSetDataMetadata.Meta(); }
		}
		#endregion	
	}
}
