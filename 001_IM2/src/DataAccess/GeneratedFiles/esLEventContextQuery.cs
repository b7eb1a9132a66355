/*
 * Defines the L_EventContext query columns. Each getter returns a new esQueryItem bound to this
 * query, named by the metadata column constant and typed String or Guid, and comparisons such as
 * query.EventType == value build filter conditions from it. Meta ties the query to the
 * LEventContextMetadata singleton.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esLEventContextQuery : QueryBase
	{

		override protected EntitySpaces.Interfaces.IMetadata Meta { get { return LEventContextMetadata.Meta(); } }

		public esQueryItem EventType
		{
			get
			{
				return new esQueryItem(this, LEventContextMetadata.ColumnNames.EventType, esSystemType.String);
			}
		} 
		
		public esQueryItem EventContext
		{
			get
			{
				return new esQueryItem(this, LEventContextMetadata.ColumnNames.EventContext, esSystemType.String);
			}
		} 
		
		public esQueryItem EventStart
		{
			get
			{
				return new esQueryItem(this, LEventContextMetadata.ColumnNames.EventStart, esSystemType.Guid);
			}
		} 
		
		public esQueryItem EventEnd
		{
			get
			{
				return new esQueryItem(this, LEventContextMetadata.ColumnNames.EventEnd, esSystemType.Guid);
			}
		} 
		
		protected esLEventContextQuery() 
		{
		}
	}
}
