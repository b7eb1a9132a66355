/*
 * Column accessors for building EntitySpaces dynamic queries over UJobData rows. Each property
 * returns a new esQueryItem that carries the column name and its type, and Meta returns the
 * UJobData metadata. UJobDataQuery in the esQuery folder derives from this class and uses these
 * items in its filters, joins and ordering.
 */
using System;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace BraneRio
{
	public abstract class esUJobDataQuery : QueryBase
	{
        protected override IMetadata Meta
        {
			get
			{
                return UJobDataMetadata.Meta();
			}
		}


		/// <summary>
		/// InternalJobID is the column the standard joins match against MJobData, and it is the key
		/// FindByPrimaryKey looks up.
		/// </summary>
		public esQueryItem InternalJobID
		{
			get
			{
				return new esQueryItem(this, "InternalJobID", esSystemType.String);
			}
		} 

		public esQueryItem InternalJobSetID
		{
			get
			{
				return new esQueryItem(this, "InternalJobSetID", esSystemType.String);
			}
		} 

		/// <summary>
		/// The standard query left-joins this Guid to CJobData.Id to fetch the job's current
		/// status.
		/// </summary>
		public esQueryItem CurrentCapturedRecordID
		{
			get
			{
				return new esQueryItem(this, "CurrentCapturedRecordID", esSystemType.Guid);
			}
		} 

		public esQueryItem JobAcceptTime
		{
			get
			{
				return new esQueryItem(this, "JobAcceptTime", esSystemType.DateTime);
			}
		} 

		/// <summary>
		/// Each GPS column here is typed Guid, unlike the DateTime time columns beside it.
		/// </summary>
		public esQueryItem JobAcceptGPS
		{
			get
			{
				return new esQueryItem(this, "JobAcceptGPS", esSystemType.Guid);
			}
		} 

		public esQueryItem JobAcceptAnswer
		{
			get
			{
				return new esQueryItem(this, "JobAcceptAnswer", esSystemType.String);
			}
		} 

		public esQueryItem JobAcceptReason
		{
			get
			{
				return new esQueryItem(this, "JobAcceptReason", esSystemType.String);
			}
		} 

		public esQueryItem JobStarted
		{
			get
			{
				return new esQueryItem(this, "JobStarted", esSystemType.String);
			}
		} 

		public esQueryItem JobStartedTime
		{
			get
			{
				return new esQueryItem(this, "JobStartedTime", esSystemType.DateTime);
			}
		} 

		public esQueryItem JobStartedGPS
		{
			get
			{
				return new esQueryItem(this, "JobStartedGPS", esSystemType.Guid);
			}
		} 

		public esQueryItem JobCompleted
		{
			get
			{
				return new esQueryItem(this, "JobCompleted", esSystemType.String);
			}
		} 

		public esQueryItem JobCompletedTime
		{
			get
			{
				return new esQueryItem(this, "JobCompletedTime", esSystemType.DateTime);
			}
		} 

		public esQueryItem JobCompletedGPS
		{
			get
			{
				return new esQueryItem(this, "JobCompletedGPS", esSystemType.Guid);
			}
		} 

		public esQueryItem MergedIntoJobID
		{
			get
			{
				return new esQueryItem(this, "MergedIntoJobID", esSystemType.String);
			}
		} 

		/// <summary>
		/// A Double; the standard query puts it first in COALESCE(UJD.FinalJobSequence,
		/// MJD.JobSequence, 999999) to compute ActualJobSequence.
		/// </summary>
		public esQueryItem FinalJobSequence
		{
			get
			{
				return new esQueryItem(this, "FinalJobSequence", esSystemType.Double);
			}
		} 

		public esQueryItem ResultSummary
		{
			get
			{
				return new esQueryItem(this, "ResultSummary", esSystemType.String);
			}
		} 

		public esQueryItem JobEnRouteTime
		{
			get
			{
				return new esQueryItem(this, "JobEnRouteTime", esSystemType.DateTime);
			}
		} 

		public esQueryItem JobEnRouteGPS
		{
			get
			{
				return new esQueryItem(this, "JobEnRouteGPS", esSystemType.Guid);
			}
		} 

		public esQueryItem Updated
		{
			get
			{
				return new esQueryItem(this, "Updated", esSystemType.String);
			}
		} 

		public esQueryItem JobReceivedTime
		{
			get
			{
				return new esQueryItem(this, "JobReceivedTime", esSystemType.DateTime);
			}
		} 

		public esQueryItem JobReceivedGPS
		{
			get
			{
				return new esQueryItem(this, "JobReceivedGPS", esSystemType.Guid);
			}
		} 

		/// <summary>
		/// Protected, so instances come only from subclasses such as UJobDataQuery.
		/// </summary>
		protected esUJobDataQuery()
		{
		}
	}
}
