/*
 * Factory methods that build ready-made UJobData queries joined to related job tables, ready to
 * load into a UJobDataCollection. Each static method creates a query link, either StandardUJDQ
 * with its full column list and joins or SimpleUJDQ with a single join. It then adds its own
 * filter and ordering to the link's UJobData query and returns that root query, which carries the
 * joins. The link classes give each table query a fixed join alias, and the raw SQL fragments rely
 * on those aliases.
 */
using System.Data;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    public class UJobDataQuery : esUJobDataQuery
    {
		#region Queries

        public static UJobDataQuery IndividualJobQuery(string internalJobID, string languageID)
        {
            StandardUJDQ queryLink = new StandardUJDQ(languageID);

            // The type-description join matches on CodeID alone, so filtering it here by language
            // and the "JOB" parent table keeps only that language's description rows; without
            // these conditions a job could appear once per matching description row.
            queryLink.UJobData.Where(
                queryLink.UJobData.InternalJobID == internalJobID,
                queryLink.JobTypeDesc.LanguageID == languageID,
                queryLink.JobTypeDesc.ParentTable == "JOB"
            );

            return queryLink.UJobData;
        }

        public static UJobDataQuery LoadJobData(string operatingSiteID, string internalJobSetID, string languageID)
        {

            StandardUJDQ queryLink = new StandardUJDQ(languageID);

            queryLink.UJobData.Where(
                queryLink.MJobSetData.OperatingSiteID == operatingSiteID,
                queryLink.MJobSetData.InternalJobSetID == internalJobSetID,
                queryLink.JobTypeDesc.LanguageID == languageID,
                queryLink.JobTypeDesc.ParentTable == "JOB"
            );

            // Order by the actual job sequence, then by the displayed job ID
            esOrderByItem actualSequenceOrder = new esOrderByItem
            {
                Expression = new esExpression { Column = new esColumnItem { Name = "ActualJobSequence" } },
                Direction = esOrderByDirection.Ascending
            };
            // ActualJobSequence is a computed alias, not a table column, so it is ordered through
            // a hand-built esOrderByItem that names the alias; jobs with an equal sequence fall
            // back to DisplayedJobID. For example, a job with no FinalJobSequence and a
            // JobSequence of 3 sorts as 3, and one with neither sorts as 999999.
            queryLink.UJobData.OrderBy(
                actualSequenceOrder,
                queryLink.MJobData.DisplayedJobID.Ascending
            );

            return queryLink.UJobData;
        }

        public static UJobDataQuery LoadRelatedJobData(string displayedJobID)
        {
            SimpleUJDQ queryLink = new SimpleUJDQ();

            // Matches on the displayed ID rather than the internal key, so several UJobData rows
            // sharing that displayed ID can come back.
            queryLink.UJobData.Where(queryLink.MJobData.DisplayedJobID == displayedJobID);

            return queryLink.UJobData;
        }
		#endregion
		
		public UJobDataQuery()
		{

		}
		
        public UJobDataQuery(string joinAlias)
		{
            // The alias names this query's table in the SQL; the raw fragments in StandardUJDQ
            // refer to "UJD" and "MJD", so those aliases have to stay in step with them.
            this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "UJobDataQuery";
		}

        ///***************************************************************
        /// STANDARD QUERY LINK
        /// This contains all the elements of the supertype query
        /// that need to be loaded following the access of an individual job
        /// in the UI.
        ///***************************************************************
        private class StandardUJDQ
        {
            public StandardUJDQ(string languageID)
            {
                UJobData = new UJobDataQuery("UJD");
                MJobData = new MJobDataQuery("MJD");
                CJobData = new CJobDataQuery("CJD");
                MJobSetData = new MJobSetDataQuery("JSD");
                SJobType = new SJobTypeQuery("JT");
                JobTypeDesc = new STypeDescriptionQuery("STD");
                CodeTypeDesc = new STypeDescriptionQuery("CSTD");

                // Generate the SQL for the following
                UJobData.SelectAll();
                // After SelectAll on the job table, each Select adds one column from a joined
                // table to the same result row.
                UJobData.Select(this.MJobData.DisplayedJobID);
                UJobData.Select(this.SJobType.ClassName);
                UJobData.Select(this.SJobType.JobTypeID);
                UJobData.Select(this.SJobType.JobTypeAttributes);
                UJobData.Select(this.JobTypeDesc.LongText);
                UJobData.Select(this.JobTypeDesc.ShortText);
                UJobData.Select(this.MJobData.JobSequence);
                UJobData.Select(this.MJobData.JobType);
                UJobData.Select(this.MJobData.JobCreationTime);
                UJobData.Select(this.MJobData.JobActive);
                UJobData.Select(this.MJobData.JobAttributes);
                UJobData.Select(this.MJobData.JobWindowStart);
                UJobData.Select(this.MJobData.JobWindowEnd);
                UJobData.Select(this.MJobData.Addressee);
                UJobData.Select(this.MJobData.Organisation);
                UJobData.Select(this.MJobData.FlatNo);
                UJobData.Select(this.MJobData.BuildingNameNo);
                UJobData.Select(this.MJobData.StreetAddress);
                UJobData.Select(this.MJobData.District);
                UJobData.Select(this.MJobData.Town);
                UJobData.Select(this.MJobData.County);
                UJobData.Select(this.MJobData.Region);
                UJobData.Select(this.MJobData.Country);
                UJobData.Select(this.MJobData.Postcode);
                UJobData.Select(this.MJobData.JobScheduledETA);
                UJobData.Select(this.MJobData.SiteAttributes);
                UJobData.Select(this.MJobData.JobAcceptRequired);
                UJobData.Select(this.MJobData.SignatureRequired);
                UJobData.Select(this.CJobData.JobStatus);
                UJobData.Select(this.CJobData.JobStatusTime);
                UJobData.Select(this.CJobData.JobArrivalTime);
                // Both description joins read ShortText from the same table, so the status text is
                // aliased to CapturedJobStatusDisplay to keep it distinct from the job type's
                // ShortText.
                UJobData.Select(this.CodeTypeDesc.ShortText.As("CapturedJobStatusDisplay"));

                // Angle-bracketed strings go into the SQL as written; these four constant columns
                // are placeholders that PopulateVirtualFields fills in for each job after loading.
                UJobData.Select("<'' AS FilterLevel>");
                UJobData.Select("<'N' AS Yesterday>");
                UJobData.Select("<'N' AS Today>");
                UJobData.Select("<'N' AS Tomorrow>");
                // Takes the first non-null of the final and planned sequences, or 999999 when both
                // are null; LoadJobData sorts on this alias.
                UJobData.Select("<COALESCE(UJD.FinalJobSequence, MJD.JobSequence, 999999) AS ActualJobSequence>");


                // These inner joins drop any job that lacks a master job row, a job set, a job
                // type or a type description.
                UJobData.InnerJoin(this.MJobData).On(this.MJobData.InternalJobID == this.UJobData.InternalJobID);
                UJobData.InnerJoin(this.MJobSetData).On(this.UJobData.InternalJobSetID == this.MJobSetData.InternalJobSetID);
                UJobData.InnerJoin(this.SJobType).On(this.SJobType.JobTypeID == this.MJobData.JobType);
                UJobData.InnerJoin(this.JobTypeDesc).On(
                    this.SJobType.JobTypeID == this.JobTypeDesc.CodeID
                    );
                // The left join keeps jobs with no current captured record; their status columns
                // come back null.
                UJobData.LeftJoin(this.CJobData).On(
                    this.CJobData.Id == this.UJobData.CurrentCapturedRecordID
                    );
                // The parent-table and language conditions sit in the ON clause rather than a
                // Where, so a job with no matching status description stays in the result with a
                // null CapturedJobStatusDisplay.
                UJobData.LeftJoin(this.CodeTypeDesc).On(
                    this.CJobData.JobStatus == this.CodeTypeDesc.CodeID
                    & this.CodeTypeDesc.ParentTable.Equal("CDE")
                    & this.CodeTypeDesc.LanguageID.Equal(languageID)
                    );
            }

            public UJobDataQuery UJobData { get; private set; }
            public MJobDataQuery MJobData { get; private set; }
            public CJobDataQuery CJobData { get; private set; }
            public MJobSetDataQuery MJobSetData { get; private set; }
            public SJobTypeQuery SJobType { get; private set; }
            public STypeDescriptionQuery JobTypeDesc { get; private set; }
            public STypeDescriptionQuery CodeTypeDesc { get; private set; }
        }

        ///***************************************************************
        /// SIMPLE QUERY LINK
        /// This loads the simplest form of information about a job from
        /// the main table.
        ///***************************************************************
        private class SimpleUJDQ
        {
            public SimpleUJDQ()
            {
                UJobData = new UJobDataQuery("UJD");
                MJobData = new MJobDataQuery("MJD");

                // Selects all job columns plus one inner join to MJobData, so LoadRelatedJobData
                // can filter on DisplayedJobID.
                UJobData.SelectAll();
                UJobData.InnerJoin(this.MJobData).On(this.MJobData.InternalJobID == this.UJobData.InternalJobID);
            }

            public UJobDataQuery UJobData { get; private set; }
            public MJobDataQuery MJobData { get; private set; }

        }
    }
}
