/*
 * Filters a job view by address text. The static constructor builds the filter template once,
 * testing nine address columns with a like match. ApplyCriteria escapes the search text, fills it
 * into the template and assigns the result as the view's Filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRio;
using EntitySpaces.Core;

namespace Evvinia.CEApp.Processes.Search
{
    internal class AddressSearchType : SearchTypeBase
    {
        private static readonly String ExpressionFormat;
        static AddressSearchType()
        {
            var addrFields = new List<String>()
                {"FlatNo", "BuildingNameNo", "StreetAddress", "District", "Town", "County", "Region", "Country", "Postcode"};
            // Each field becomes "[Field] like '%{0}%'", because the doubled braces survive this
            // first Format as a placeholder for the search text.
            var patterns = addrFields.ConvertAll(f =>
                                                 String.Format("[{0}] like '%{{0}}%'", f)).
                                                 ToArray();
            ExpressionFormat = String.Join(" or ", patterns);
        }

        public override string IdentifierType
        {
            get
            {
                return "ItemAddressSearch";
            }
        }

        public override void ApplyCriteria(String criteria, esEntityCollectionView<UJobData> jobList)
        {
            // A quote in the search text is doubled so that it cannot end the string literal
            // early. A null criteria throws here.
            string criteria1 = criteria.Replace("'", "''"); // make SQL safe
            // For example, O'Neil becomes "[FlatNo] like '%O''Neil%' or [BuildingNameNo] like
            // '%O''Neil%' or …", repeated for all nine fields. Braces in the text are harmless
            // because they are passed as an argument, not as the format.
            var expression = String.Format(ExpressionFormat, criteria1);
            jobList.Filter = expression;
        }
    }
}
