/*
 * Defines what a job search kind must provide: an identifier type and a way to apply search text
 * to a view of UJobData. Title and CriteriaLabel are plain settable strings.
 */
using EntitySpaces.Core;
using BraneRio;

namespace Evvinia.CEApp.Processes.Search
{
    public abstract class SearchTypeBase
    {
        public abstract string IdentifierType { get; }
        private string title;
        private string criteriaLabel;

        /// <summary>
        /// AddressSearchType implements this by replacing the view's Filter with an expression
        /// built from the criteria.
        /// </summary>
        public abstract void ApplyCriteria(string criteria, esEntityCollectionView<UJobData> jobList);

        public string Title { get { return title; } set { title = value; } }
        public string CriteriaLabel { get { return criteriaLabel; } set { criteriaLabel = value; } }
    }
}
