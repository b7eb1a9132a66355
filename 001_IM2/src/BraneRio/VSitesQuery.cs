/*
 * Extends the generated site-view query with display and ordering helpers. The four
 * ChangeSiteFormat items each give a different text layout of the site name and identifier, all
 * under the one alias DisplayField1. A caller can therefore switch layout by picking a property
 * and still read the result from the same column name. The OrderBy items give ascending sorts on
 * the name or the identifier.
 */
using System;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    public class VSitesQuery : esVSitesQuery
    {
        /// <summary>
        /// This alias is shared by all four ChangeSiteFormat items. Formats 0 and 2 apply it with
        /// As, while formats 1 and 3 write it into their column text.
        /// </summary>
        public const string DisplayField1 = "DisplayField1";

        public esQueryItem ChangeSiteFormat0
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.SiteName, esSystemType.String).As(DisplayField1);
            }
        }

        public esQueryItem ChangeSiteFormat1
        {
            get
            {
                // The text starts with a closing bracket and stops before a final one. It yields
                // the expression name (id) aliased DisplayField1 only if the column text is
                // enclosed in square brackets when the SQL is written. No As call is made because
                // the alias is already inside the text.
                return new esQueryItem(this, String.Format("{0}] + ' (' + [{1}] + ')' AS [DisplayField1", VSitesMetadata.ColumnNames.SiteName, VSitesMetadata.ColumnNames.SiteID), esSystemType.String);
            }
        }

        public esQueryItem ChangeSiteFormat2
        {
            get
            {
                return new esQueryItem(this, VSitesMetadata.ColumnNames.SiteID, esSystemType.String).As(DisplayField1);
            }
        }

        public esQueryItem ChangeSiteFormat3
        {
            get
            {
                // The placeholders are swapped so the identifier comes first, giving id - name. It
                // relies on the same bracket enclosure as format 1.
                return new esQueryItem(this, String.Format("{1}] + ' - ' + [{0}] AS [DisplayField1", VSitesMetadata.ColumnNames.SiteName, VSitesMetadata.ColumnNames.SiteID), esSystemType.String);
            }
        }

        public esOrderByItem OrderBySiteName
        {
            get
            {
                esQueryItem item = new esQueryItem(this, VSitesMetadata.ColumnNames.SiteName, esSystemType.String);
                return item.Ascending;
            }
        }

        public esOrderByItem OrderBySiteID
        {
            get
            {
                esQueryItem item = new esQueryItem(this, VSitesMetadata.ColumnNames.SiteID, esSystemType.String);
                return item.Ascending;
            }
        }

        public VSitesQuery()
            : base()
        {
        }

        public VSitesQuery(string joinAlias)
            : this()
        {
            // The alias is set after the parameterless constructor has run, so it is applied to an
            // already initialised query.
            this.es.JoinAlias = joinAlias;
        }

        protected override string GetQueryName()
        {
            return "VSitesQuery";
        }
    }
}
