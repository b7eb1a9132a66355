using System;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using Evvinia.Synchronization.Client;

namespace BraneRio
{
    /// <summary>
    /// Encapsulates the 'U_JobData' table
    /// </summary>
    /// 
    public partial class UJobData : esUJobData
    {
        #region Overridable events, accessors, methods and properties


        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            var props = new List<esPropertyDescriptor>();
            return props;
        }

        protected override void ApplyPreSaveKeys()
        {

        }

        protected override void ApplyPostSaveKeys()
        {

        }

        protected override void ApplyPostOneSaveKeys()
        {
        }

        #endregion Overridable events, accessors, methods and properties

        #region Infrastructure support methods and properties, etc

        public UJobData() { }
        public UJobData(DataRow row) : base(row) { }

        #endregion

        #region Dynamic Query Support

        /// <summary>
        /// es Infrastructure Member - Used for Dynamic Query API Support.
        /// </summary>
        protected override IMetadata Meta { get { return UJobDataMetadata.Meta(); } }

        /// <summary>
        /// es Infrastructure Member - Used for Dynamic Query API Support.
        /// </summary>
        protected override esUJobDataQuery GetDynamicQuery()
        {
            if (query == null) { query = new UJobDataQuery(); this.InitQuery(query); }
            return query;
        }

        UJobDataQuery query = null;
        /// <summary>
        /// Returns a Query that can be passed to DynamicQuery
        /// </summary>
        public UJobDataQuery Query
        {
            get
            {
                if (query == null) { query = new UJobDataQuery(); this.InitQuery(query); }
                return query;
            }
        }

        /// <summary>
        /// Removes and dereferences the current Query Object
        /// </summary>
        public void QueryReset() { query = null; }

        /// <summary>
        /// Loads the current Dynamic Query object and closes the reader when finished
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public bool Load(UJobDataQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        #endregion Dynamic Query Support

        /// <summary>
        /// Really ghastly way of having column names as constants so that I can do SetColumn on old fields like FilterLevel and Today
        /// that I don't want in the metadata after all, as I can't trust merge to generate this and keep just the ones I want.
        /// Hence I define the Query Columns as constants with same routine as merges do so I don't have to keep the metadata file
        /// consistent with merge generations, and yet I still have constants to use to refer to the fields.
        /// 
        /// Not quite why the metadata issue arises, but it makes the columns only appear in the query rather than as normal columns
        /// 
        /// Note that I don't have ones for all the new query fields, as some exist already (like the join with U_CJobData not undone, 
        /// and the closure window dates which exist elsewhere as JobWindowStart etc)
        /// </summary>
        public static class ColumnNames
        {
            public const string DisplayedETADate = "DisplayedETADate";
            public const string FullJobType = "FullJobType";
            public const string JobType = "JobType";
            public const string JobTypeCondensed = "JobTypeCondensed";
            public const string JobSize = "JobSize";
            public const string RequiredTime = "RequiredTime";
            public const string StatusTimestamp = "StatusTimestamp";
            public const string StatusTimeStampDisplay = "StatusTimeStampDisplay";
            public const string FullAddress = "FullAddress";

            public const string JobCompleteImage = "GreenTick";
            /// <summary>
            /// Estimated arrival time.  This will override the requested time.
            /// </summary>
            public const string EstimatedArrivalTime = "ETA";

            public const string DriverName = "DriverName";
            public const string TransferSummary = "TransferSummary";

            public const string DisplayedJobID = "DisplayedJobID"; // Job ID returned via webservices
            public const string Postcode = "Postcode";
            public const string JobStatusDisplay = "JobStatusDisplay";
            public const string FilterLevel = "FilterLevel";


            public const string UniqueRef = "InternalJobID";
            public const string CapturedJobStatusDisplay = "CapturedJobStatusDisplay";

            // these fields are only used for finding out what's changed during sync changetracking
            public const string Yesterday = "Yesterday";
            public const string Today = "Today";
            public const string Tomorrow = "Tomorrow";

            public const string ActualJobSequence = "ActualJobSequence";

            public const string ReadableSummary = "ReadableSummary";
            public const string DisplayedJobSequence = "DisplayedJobSequence";
            public const string ServiceCode = "ServiceCode";
            public const string LegNumber = "LegNumber";
            public const string CustomerReference1 = "CustomerReference1";
            public const string CustomerReference2 = "CustomerReference2";
            // ClassName, JobTypeAttributes, FullJobType give what we need in query
        }
    }
}
