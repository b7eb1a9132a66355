/*
 * Builds EntitySpaces query columns for the MJobSetData table. esMJobSetDataQuery exposes one
 * query item per column, each created on read from a name in MJobSetDataMetadata.ColumnNames and a
 * declared system type, and takes its metadata from the MJobSetDataMetadata singleton.
 * MJobSetDataQuery is the concrete class callers create, with an optional join alias and a fixed
 * query name.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    #region esMJobSetDataQuery
    public abstract class esMJobSetDataQuery : QueryBase
    {
        /// <summary>
        /// The column metadata for this query comes from the MJobSetDataMetadata singleton, not
        /// from MJobDataMetadata.
        /// </summary>
        protected override IMetadata Meta
        {
            get
            {
                return MJobSetDataMetadata.Meta();
            }
        }
        /// <summary>
        /// Each getter returns a new esQueryItem bound to this query, so reading a property twice
        /// yields two separate item objects for the same column.
        /// </summary>
        public esQueryItem InternalJobSetID
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.InternalJobSetID, esSystemType.String);
            }
        }
        
        public esQueryItem OperatingSiteID
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.OperatingSiteID, esSystemType.String);
            }
        }
        
        public esQueryItem CustomerJobSetID
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.CustomerJobSetID, esSystemType.String);
            }
        }
        
        public esQueryItem JobSetDate
        {
            get
            {
                // JobSetDate is the only DateTime item here; the others are String apart from
                // JobSetDuration.
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.JobSetDate, esSystemType.DateTime);
            }
        }
        
        public esQueryItem JobSetDuration
        {
            get
            {
                // Declared as Int16, the only integer item in this query.
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.JobSetDuration, esSystemType.Int16);
            }
        }
        
        public esQueryItem DisplayedJobSetID
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.DisplayedJobSetID, esSystemType.String);
            }
        }
        
        public esQueryItem ScheduledUser
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.ScheduledUser, esSystemType.String);
            }
        }
        
        public esQueryItem ScheduledVehicle
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.ScheduledVehicle, esSystemType.String);
            }
        }
        
        public esQueryItem ScheduledTrailer
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.ScheduledTrailer, esSystemType.String);
            }
        }
        
        public esQueryItem JobSetAttributes
        {
            get
            {
                return new esQueryItem(this, MJobSetDataMetadata.ColumnNames.JobSetAttributes, esSystemType.String);
            }
        }
    }
    #endregion

    #region MJobSetDataQuery
    public class MJobSetDataQuery : esMJobSetDataQuery
    {
        public MJobSetDataQuery()
            : base()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so base construction is complete before
        /// the alias is assigned.
        /// </summary>
        public MJobSetDataQuery(string joinAlias)
            : this()
        {
            this.es.JoinAlias = joinAlias;
        }

        protected override string GetQueryName()
        {
            // Returns a constant name for this query type, in the same way MJobDataQuery returns
            // its own.
            return "MJobSetDataQuery";
        }
    }
    #endregion
}
