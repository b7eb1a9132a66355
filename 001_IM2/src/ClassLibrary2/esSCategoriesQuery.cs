/*
 * Query base for SCategories. Each property returns a new esQueryItem for one column, named by a
 * literal string and given its EntitySpaces type, and the query's metadata comes from
 * SCategoriesMetadata.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.LoaderMT;

namespace BraneRio
{
    public abstract class esSCategoriesQuery : QueryBase
    {
        protected override IMetadata Meta { get { return SCategoriesMetadata.Meta(); } }

        /// <summary>
        /// AutoID is the key that LoadByPrimaryKeyDynamic filters on.
        /// </summary>
        public esQueryItem AutoID { get { return new esQueryItem(this, "AutoID", esSystemType.Int32); } }
        /// <summary>
        /// These column names must match the literals in the esSCategories properties; Id maps to
        /// ID in both.
        /// </summary>
        public esQueryItem Id { get { return new esQueryItem(this, "ID", esSystemType.String); } }
        public esQueryItem ApplicableFunction { get { return new esQueryItem(this, "ApplicableFunction", esSystemType.String); } }
        public esQueryItem Category { get { return new esQueryItem(this, "Category", esSystemType.String); } }
        public esQueryItem ApplicableJobType { get { return new esQueryItem(this, "ApplicableJobType", esSystemType.String); } }
        public esQueryItem ApplicableTaskType { get { return new esQueryItem(this, "ApplicableTaskType", esSystemType.String); } }
        public esQueryItem DisplaySequence { get { return new esQueryItem(this, "DisplaySequence", esSystemType.Int32); } }
        public esQueryItem CategoryAttributes { get { return new esQueryItem(this, "CategoryAttributes", esSystemType.String); } }
    }
}
