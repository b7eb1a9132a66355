/*
 * Base query for message acknowledgements. It reads its metadata from
 * CMessageAcknowledgementMetadata and offers one column item per field for building query
 * expressions. Each property builds a new esQueryItem bound to this query with its column name and
 * system type, so repeated access gives separate objects.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esCMessageAcknowledgementQuery : QueryBase
	{
        	
		protected override IMetadata Meta { get { return CMessageAcknowledgementMetadata.Meta(); } }
		public EntitySpaces.DynamicQuery.esQueryItem AcknowledgementID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "AcknowledgementID", esSystemType.Guid); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem MessageID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "MessageID", esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem UserID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "UserID", esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem AcknowledgementDate
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "AcknowledgementDate", esSystemType.DateTime); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem OperatingSiteID
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "OperatingSiteID", esSystemType.String); }
		} 
	
		/// <summary>
		/// Protected, and the class is abstract, so instances come from subclasses such as
		/// CMessageAcknowledgementQuery.
		/// </summary>
		protected esCMessageAcknowledgementQuery()
		{
		}
	}
}
