/*
 * Typed query for job-set rows. Each property hands back a new query item bound to this query,
 * carrying a column name from CJobSetDataMetadata and its system type, for use in conditions such
 * as query.Id == id in esCJobSetData. The class is abstract and is instantiated as
 * CJobSetDataQuery, which the entity and collection wire to themselves through InitQuery before
 * loading.
 */
using System;
using BraneRio;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	abstract public class esCJobSetDataQuery : QueryBase
	{
		override protected IMetadata Meta
		{
			get
			{
				return CJobSetDataMetadata.Meta();
			}
		}
		
		#region QueryItem
		/// <summary>
		/// A fresh item is built on every access and nothing is cached, so reading a property twice
		/// yields two separate but equivalent items.
		/// </summary>
		public esQueryItem Id
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.Id, esSystemType.Guid);
			}
		} 
		
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
			}
		} 
		
		public esQueryItem SerialNo
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.SerialNo, esSystemType.String);
			}
		} 
		
		public esQueryItem PrimaryUser
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.PrimaryUser, esSystemType.String);
			}
		} 
		
		public esQueryItem UserAssignmentDate
		{
			get
			{
				// This is the only DateTime item; Id is a Guid and every other item here is a
				// string, so conditions on this column compare against date values.
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.UserAssignmentDate, esSystemType.DateTime);
			}
		} 
		
		public esQueryItem OtherUsers
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.OtherUsers, esSystemType.String);
			}
		} 
		
		public esQueryItem VehicleID
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.VehicleID, esSystemType.String);
			}
		} 
		
		public esQueryItem TrailerID
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.TrailerID, esSystemType.String);
			}
		} 
		
		public esQueryItem Status
		{
			get
			{
				return new esQueryItem(this, CJobSetDataMetadata.ColumnNames.Status, esSystemType.String);
			}
		} 
		
		#endregion
		
	}
}
