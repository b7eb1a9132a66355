/*
 * This abstract base serves queries over the site view. Meta points the query at the view's
 * metadata. Each property yields a query item for one column, bound to this query instance, which
 * callers place into select, where or order clauses. Every column is exposed with the string
 * system type, the identifier columns included. VSitesQuery derives from it to add display and
 * sort helpers.
 */
using System;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    public abstract class esVSitesQuery : QueryBase
    {
        /// <summary>
        /// This supplies the column and table description that the query base uses for this view.
        /// Every item below names its column through the same metadata class.
        /// </summary>
        protected override IMetadata Meta
        {
            get
            {
                return VSitesMetadata.Meta();
            }
        }

        /// <summary>
        /// A new item is made on each read, so two reads give separate objects that refer to the
        /// same column of this query.
        /// </summary>
        public esQueryItem SiteID
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.SiteID, esSystemType.String);
            }
        }

        /// <summary>
        /// Like SiteID, this identifier is declared with the string system type rather than a
        /// numeric one.
        /// </summary>
        public esQueryItem SiteTypeID
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.SiteTypeID, esSystemType.String);
            }
        }

        public esQueryItem SiteName
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.SiteName, esSystemType.String);
            }
        }

        public esQueryItem FlatNo
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.FlatNo, esSystemType.String);
            }
        }

        public esQueryItem BuildingNameNo
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.BuildingNameNo, esSystemType.String);
            }
        }

        public esQueryItem StreetAddress
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.StreetAddress, esSystemType.String);
            }
        }

        public esQueryItem District
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.District, esSystemType.String);
            }
        }

        public esQueryItem Town
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.Town, esSystemType.String);
            }
        }

        public esQueryItem County
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.County, esSystemType.String);
            }
        }

        public esQueryItem Country
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.Country, esSystemType.String);
            }
        }

        public esQueryItem Postcode
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.Postcode, esSystemType.String);
            }
        }

        public esQueryItem SiteAttributes
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.SiteAttributes, esSystemType.String);
            }
        }

        public esQueryItem Region
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.Region, esSystemType.String);
            }
        }

        /// <summary>
        /// Region and Area follow the same pattern. None of the column properties adds an alias,
        /// filter or sort of its own.
        /// </summary>
        public esQueryItem Area
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.Area, esSystemType.String);
            }
        }

    }
}
