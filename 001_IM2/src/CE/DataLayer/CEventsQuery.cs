/*
 * Defines the typed columns used to build event queries. Each property creates a fresh esQueryItem
 * that pairs a database column name with its system type and binds it to this query instance. The
 * table description comes from CEventsMetadata, so the column names here must match the names it
 * holds.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	#region esCEventsQuery
	public abstract class esCEventsQuery : QueryBase
	{		
		protected override IMetadata Meta 
		{
			get 
			{
				// Each access returns the metadata that describes the table these column items
				// belong to.
				return CEventsMetadata.Meta();
			}
		}
		
		public esQueryItem Id
		{
			get
			{
				// The Id property maps to the column spelled "ID"; each item is given the column's
				// name, not the property's name.
				return new esQueryItem(this, "ID", esSystemType.Guid);
			}
		}
		
		public esQueryItem SerialNo
		{
			get
			{
				return new esQueryItem(this, "SerialNo", esSystemType.String);
			}
		}
		
		public esQueryItem EventType
		{
			get
			{
				return new esQueryItem(this, "EventType", esSystemType.String);
			}
		}
		
		public esQueryItem EventTime
		{
			get
			{
				return new esQueryItem(this, "EventTime", esSystemType.DateTime);
			}
		}
		
		public esQueryItem EventGPS
		{
			get
			{
				// EventGPS is a Guid column, not a text or numeric value.
				return new esQueryItem(this, "EventGPS", esSystemType.Guid);
			}
		}
		
		public esQueryItem EventPointType
		{
			get
			{
				return new esQueryItem(this, "EventPointType", esSystemType.String);
			}
		}
		
		public esQueryItem RelatedStartEvent
		{
			get
			{
				// RelatedStartEvent is a Guid, the same type as Id.
				return new esQueryItem(this, "RelatedStartEvent", esSystemType.Guid);
			}
		}
		
		public esQueryItem PrimaryUserID
		{
			get
			{
				// PrimaryUserID and the Internal ID columns are strings, unlike the Guid Id, so
				// compare them with string values.
				return new esQueryItem(this, "PrimaryUserID", esSystemType.String);
			}
		}
		
		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, "InternalJobSetID", esSystemType.String);
			}
		}
		
		public esQueryItem InternalJobID
		{
			get
			{
				return new esQueryItem(this, "InternalJobID", esSystemType.String);
			}
		}
		
		public esQueryItem InternalTaskID
		{
			get
			{
				return new esQueryItem(this, "InternalTaskID", esSystemType.String);
			}
		}
		
		public esQueryItem InternalItemID
		{
			get
			{
				return new esQueryItem(this, "InternalItemID", esSystemType.String);
			}
		}
		
		public esQueryItem EventText
		{
			get
			{
				return new esQueryItem(this, "EventText", esSystemType.String);
			}
		}
		
		public esQueryItem Additional1
		{
			get
			{
				return new esQueryItem(this, "Additional1", esSystemType.String);
			}
		}
		
		public esQueryItem Additional2
		{
			get
			{
				return new esQueryItem(this, "Additional2", esSystemType.String);
			}
		}
		
		public esQueryItem RecordedAt
		{
			get
			{
				// RecordedAt is a second DateTime column, separate from EventTime.
				return new esQueryItem(this, "RecordedAt", esSystemType.DateTime);
			}
		}
		
		public esQueryItem QuestionnaireID
		{
			get
			{
				return new esQueryItem(this, "QuestionnaireID", esSystemType.Guid);
			}
		}
		
		public esQueryItem OperatingSiteID
		{
			get
			{
				return new esQueryItem(this, "OperatingSiteID", esSystemType.String);
			}
		}
		
		public esQueryItem Context
		{
			get
			{
				return new esQueryItem(this, "Context", esSystemType.String);
			}
		}
		
		public esQueryItem Attributes
		{
			get
			{
				return new esQueryItem(this, "Attributes", esSystemType.String);
			}
		}
	}
	#endregion
}
