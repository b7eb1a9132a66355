/*
 * Query base for the image table. Each property returns a new esQueryItem naming one column from
 * CImageNonUrgentMetadata.ColumnNames together with its EntitySpaces type, for use in query
 * clauses such as Where. The query's metadata comes from the shared CImageNonUrgentMetadata
 * instance.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
    public abstract class esCImageNonUrgentQuery : QueryBase
    {
        protected override IMetadata Meta { get { return CImageNonUrgentMetadata.Meta(); } }

        /// <summary>
        /// Id refers to the column ID, not to the property name Id.
        /// </summary>
        public esQueryItem Id { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.Id, esSystemType.Guid); } }
        public esQueryItem CreateDate { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.CreateDate, esSystemType.DateTime); } }
        public esQueryItem ImageGroupID { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.ImageGroupID, esSystemType.Guid); } }
        public esQueryItem Format { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.Format, esSystemType.String); } }
        /// <summary>
        /// Typed as a byte array, matching the Image column in the metadata.
        /// </summary>
        public esQueryItem Image { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.Image, esSystemType.ByteArray); } }
        public esQueryItem TextTag { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.TextTag, esSystemType.String); } }
        public esQueryItem SiteID { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.SiteID, esSystemType.String); } }
        public esQueryItem ImageGPS { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.ImageGPS, esSystemType.Guid); } }
        public esQueryItem ImageAttributes { get { return new esQueryItem(this, CImageNonUrgentMetadata.ColumnNames.ImageAttributes, esSystemType.String); } }
    }
}
