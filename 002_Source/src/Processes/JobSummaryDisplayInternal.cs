/*
 * Builds the default job summary rows in a fixed order: description, quantity breakdown and
 * schedule, then at most one address row and exactly one contact row. This gives four or five rows
 * for any job. No reject rows are built.
 */
using Evvinia.CEApp.Forms;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Default implementation of IJobSummaryDisplay.
    /// </summary>
    public class JobSummaryDisplayInternal : IJobSummaryDisplay
    {
        public SummaryBindingList GetJobSummaryRows(IJobInfo jobInfo)
        {
            SummaryBindingList summaryItems = new SummaryBindingList();
            //add extra fields that require more space before those that don't.
            summaryItems.Add(Templates.JobSummary.Description.GetJobSummary(jobInfo));
            summaryItems.Add(Templates.JobSummary.QuantityBreakdown.GetJobSummary(jobInfo));
            summaryItems.Add(Templates.JobSummary.ScheduleInformation.GetJobSummary(jobInfo));

            // A named addressee gets the full address row. Without one, a medium address or
            // postcode gets the nameless variant, and with none of the three, no address row is
            // added.
            if (!string.IsNullOrEmpty(jobInfo.Addressee))
            {
                summaryItems.Add(Templates.JobSummary.AddressInformation.GetJobSummary(jobInfo));
            }
            else if (!string.IsNullOrEmpty(jobInfo.MediumAddress) || !string.IsNullOrEmpty(jobInfo.Postcode))
            {
                summaryItems.Add(Templates.JobSummary.NamelessAddressInformation.GetJobSummary(jobInfo));
            }

            // A contact row is always added; the nameless template is used when there is no
            // contact name.
            if (!string.IsNullOrEmpty(jobInfo.ContactName))
            {
                summaryItems.Add(Templates.JobSummary.ContactInformation.GetJobSummary(jobInfo));
            }
            else
            {
                summaryItems.Add(Templates.JobSummary.NamelessContactInformation.GetJobSummary(jobInfo));
            }

            return summaryItems;
        }
        
        public SummaryBindingList GetRejectJobRows(IJobInfo jobInfo)
        {
            // Returns null rather than an empty list, so JobSummaryDisplay.RejectJobRows is null
            // with this implementation.
            return null;
        }
    }
}
