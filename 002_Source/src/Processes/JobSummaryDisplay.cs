/*
 * Collects what the job summary screen shows for one job. The summary and reject rows come from an
 * IJobSummaryDisplay implementation that is created by type name at run time. An additional
 * information object is read from the job's attribute XML. TaskInfo separately turns one task's
 * additional information into value-only rows.
 */
using System.Collections.Generic;
using System.Xml;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Utils;

namespace Evvinia.CEApp.Processes
{
    /// <summary>
    /// Provides a means to display job information on the JS.
    /// Allows for the displayed job information to be conditionally extended.
    /// The rows are built by JobSummaryDisplayInternal.
    /// </summary>
    class JobSummaryDisplay
    {
        public JobSummaryDisplay(IJobInfo jobInfo)
        {
            // Creating the implementation by name keeps the concrete row builder swappable; the
            // cast throws if the created object does not implement IJobSummaryDisplay.
            var jsd = FactoryX.CreateFromName(
                "Evvinia.CEApp.Processes.JobSummaryDisplayInternal");

            IJobSummaryDisplay ijsd = (IJobSummaryDisplay) jsd;

            JobSummaryRows = ijsd.GetJobSummaryRows(jobInfo);

            AdditionalJobInformation = GetAdditionalJobInformation(jobInfo);

            // With the default JobSummaryDisplayInternal this is null, so callers must allow for
            // no reject rows.
            RejectJobRows = ijsd.GetRejectJobRows(jobInfo);
        }

        public SummaryBindingList JobSummaryRows { get; private set; }

        public SummaryBindingList RejectJobRows { get; private set; }

        public AdditionalInformation AdditionalJobInformation { get; private set; }

        public SummaryBindingList TaskInfo(BraneRio.MTaskData td)
        {
            SummaryBindingList ls = new SummaryBindingList();
            
            // Each pair is a name and value read from the task attribute XML under
            // AdditionalInformation.
            IList<Pair<string, string>> task = Evvinia.Utils.Xml.ExtractSubnodeData(td.TaskAttributes, "AdditionalInformation");

            foreach (Pair<string, string> info in task)
            {
                string txt;
                // An empty name gives just the value, while a name "Gate" with value "Code 12"
                // gives "Gate: Code 12".
                if (string.IsNullOrEmpty(info.First))
                {
                    txt = info.Second;
                }
                else
                {
                   txt = info.First + ": " + info.Second;
                }

                ls.Add(new SummaryElement("JobSummary.ValueOnly")
                { AttributeValue = txt });
            }

            return ls;
        }

        private AdditionalInformation GetAdditionalJobInformation(IJobInfo jobInfo)
        {
            // With no attribute XML there is no additional information object at all, which is
            // different from an empty one.
            if (jobInfo.JobAttributes == null)
            {
                return null;
            }

            XmlDocument doc = new XmlDocument();
            // Without a resolver, external DTDs and entities in the job XML are not fetched.
            doc.XmlResolver = null;

            doc.LoadXml(jobInfo.JobAttributes);

            XmlElement AdditionalJobInformation = null;

            if (doc.DocumentElement != null)
            {
                XmlNodeList nl = doc.DocumentElement.GetElementsByTagName("AdditionalInformation");

                // "AdditionalInformation" is tried first, and "AdditionalJobInformation" is used
                // only when none is found; the first match wins.
                if (nl.Count == 0)
                {
                    nl = doc.DocumentElement.GetElementsByTagName("AdditionalJobInformation");
                }

                if (nl.Count > 0)
                {
                    AdditionalJobInformation = (XmlElement)nl[0];
                }
            }

            // Whenever attributes exist, an object is returned, wrapping a null element when
            // neither tag is found.
            return new AdditionalInformation(AdditionalJobInformation);
        }

    }
}
