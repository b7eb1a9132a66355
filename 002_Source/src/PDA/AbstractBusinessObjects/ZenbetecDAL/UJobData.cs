/*
 * Extends the UJobData entity with read-only views over its columns, over extra columns such as
 * ShortText, ClassName and JobStatus that its loading query must supply, and over three XML
 * attribute strings (job, site and job type). It also implements the job API that moves a job
 * through acceptance, start, arrival, ETA, pause, completion, failure and retry. Each API step
 * stamps times and GPS readings either on this row or on a companion captured-job record held in
 * capturedJobRecord. InitialiseCapturedJobRecord must set that record before most other IJobAPI
 * members run, and SaveJob writes the record and then this row in one transaction. Display text
 * comes from a format provider driven by short format codes. CalculateAcceptanceState,
 * CalculateJobState and CalculateFilterLevel classify the job for list filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Data.SqlServerCe;
using Evvinia.EPOD.Events;
using System.Xml;
using System.Data;
using System.Collections;
using Evvinia.EPOD;
using Evvinia.EPOD.Processes;
using Evvinia.CEApp;
using Evvinia.CEApp.Communications;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.Synchronization.Client;
using static Evvinia.CEApp.Processes.RunActivity;
using System.Windows.Forms;
using Evvinia.CEApp.Processes;
using log4net;
using EventData = Evvinia.CEApp.EventData;

namespace BraneRio
{
    public partial class UJobData : Evvinia.CEApp.IJobAPI, Evvinia.CEApp.IJobInfo
    {
        #region Fields

        /// <summary>
        /// Parsers over the JobAttributes, SiteAttributes and JobTypeAttributes strings, each built
        /// on first use by the matching property below and then reused, so each one keeps the
        /// string it was built from.
        /// </summary>
        AttributeHandler<JobAttribute> jobAttributeHandler;
        AttributeHandler<SiteAttribute> siteAttributeHandler;
        AttributeHandler<JobTypeAttributeName> jobTypeAttributeHandler;
        /// <summary>
        /// Formatted address caches, filled on first read; an empty result is not cached and is
        /// formatted again on the next read.
        /// </summary>
        string fullAddress;
        string mediumAddress;
        string capturedAddress;
        /// <summary>
        /// Cached contact name and phone numbers read from the site XML, filled the same way as the
        /// address caches.
        /// </summary>
        string cn, pn1, pn2;
        static ILog Log = LogManager.GetLogger(typeof(UJobData));
        /// <summary>
        /// The captured-job record for the current visit; it stays null until
        /// InitialiseCapturedJobRecord runs. Most IJobAPI members dereference it directly, while
        /// ArrivedAtJob's getter, IsJobPaused and SaveJob check for null first.
        /// </summary>
        CJobData capturedJobRecord;

        #endregion

        /// <summary>
        /// Keys passed to the job-attribute handler for the typed getters further down.
        /// </summary>
        private enum JobAttribute : int
        {
            CustomerReference1,
            CustomerReference2,

            Fixed,
            JobShortDescription,
            JobSize,
            LegNumber,
            LocationIdentifier,
            LocationIdentifierMandatory,

            RequireSyncOnCompletion,

            ServiceCode,

            TransferDriverName,
            TransferSummary
        }
        /// <summary>
        /// Keys for the site-attribute handler. Signees also uses Signee's name as the XML tag to
        /// search for, so that member's spelling must match the site XML.
        /// </summary>
        public enum SiteAttribute : int
        {
            Signees,
            Signee,
            SiteName,
            ShortAddress,
            Email,
            Contacts
        }
        private enum JobTypeAttributeName : int
        {
            CheckAndMarkInProgress,
            UseStartedRatherThanArrived,
            Optional
        }

        #region Override methods

        /// <summary>
        /// Builds the shared format provider once per type from the factory key "JobData". ToString
        /// allows for it being null; the other formatting properties pass it on as it is.
        /// </summary>
        static UJobData()
        {
            JobDataFormatProvider = Evvinia.FactoryX.Create<IFormatProvider>("JobData");
        }

        public static IFormatProvider JobDataFormatProvider { get; private set; }

        /// <summary>
        /// Joins ID, leg, type, postcode and active flag with spaces. When a provider exists it
        /// appends the "ST" formatted text in square brackets.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}-{1} {2} {3} {4} ",
            this.DisplayedJobID, this.LegNumber, this.FullJobType, this.Postcode, this.JobActive)
            + ((JobDataFormatProvider == null) ? "" : string.Format(JobDataFormatProvider, "[{0:ST}]", this));
        }

        /// <summary>
        /// Each handler is created from its attribute string on first access and kept in its field;
        /// `??` keeps the stored instance once one exists.
        /// </summary>
        private AttributeHandler<JobAttribute> JobAttributeHandler
        {
            get { return jobAttributeHandler ?? (jobAttributeHandler = new AttributeHandler<JobAttribute >(JobAttributes)); }
        }

        private AttributeHandler<SiteAttribute> SiteAttributeHandler
        {
            get { return siteAttributeHandler ?? (siteAttributeHandler = new AttributeHandler<SiteAttribute>(SiteAttributes)); }
        }

        private AttributeHandler<JobTypeAttributeName> JobTypeAttributeHandler
        {
            get { return jobTypeAttributeHandler ?? (jobTypeAttributeHandler = new AttributeHandler<JobTypeAttributeName>(JobTypeAttributes)); }
        }

        /// <summary>
        /// Adds computed, non-column properties for EntitySpaces data binding. Each name must match
        /// a property on this class, or binding cannot resolve it.
        /// </summary>
        protected override List<esPropertyDescriptor> GetLocalBindingProperties()
        {
            // The follow only for use when data binding.
            List<esPropertyDescriptor> bindingLinks = new List<esPropertyDescriptor>();
            bindingLinks.Add(new esPropertyDescriptor(this, "RequiredTime", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "FullAddress", typeof(string)));

            bindingLinks.Add(new esPropertyDescriptor(this, "FilterLevel", typeof(int)));
            bindingLinks.Add(new esPropertyDescriptor(this, "JobStatusDisplay", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "FullJobType", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "JobSize", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "StatusTimeStampDisplay", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "DisplayedETADate", typeof(DateTime?)));
            bindingLinks.Add(new esPropertyDescriptor(this, "DriverName", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "TransferSummary", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "CapturedJobStatusDisplay", typeof(string)));
            // these are for client sync so we can determine what the client has seen which we need
            // to know so we know what they are not seeing, which we use to evaluate SystemDateTime
            bindingLinks.Add(new esPropertyDescriptor(this, "Yesterday", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "Today", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "Tomorrow", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "DisplayedJobSequence", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "ReadableSummary", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "ClassName", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "JobTypeAttributes", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "JobTypeCondensed", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "LegNumber", typeof(string)));
            bindingLinks.Add(new esPropertyDescriptor(this, "ServiceCode", typeof(string)));
            return bindingLinks;
        }

        public string JobActive { get { return GetValue<string>("JobActive"); } }

        public string JobType { get { return GetValue<string>("JobType"); } }
        public string DisplayedJobID { get { return GetValue<string>("DisplayedJobID"); } }

        public string JobAcceptRequired { get { return GetValue<string>("JobAcceptRequired"); } }

        public decimal? JobSequence { get { return GetValue<decimal?>("JobSequence"); } }

        /// <summary>
        /// Formatting is done by the provider, which receives this whole object and the code "TD".
        /// </summary>
        public string DisplayedJobSequence { get { return string.Format(JobDataFormatProvider, "{0:TD}", this); } }

        /// <summary>
        /// Picks the first sequence that is set: FinalJobSequence, then JobSequence, then 999999.
        /// For example, FinalJobSequence null and JobSequence 3 gives 3, and both null gives
        /// 999999.
        /// </summary>
        public decimal ActualJobSequence
        {
            get
            {
                return FinalJobSequence ?? (JobSequence ?? 999999);
            }
        }

        public DateTime? JobWindowStart { get { return GetValue<DateTime?>("JobWindowStart"); } }
        public DateTime? JobWindowEnd { get { return GetValue<DateTime?>("JobWindowEnd"); } }

        /// <summary>
        /// Returns the first character of the job type, for example "Delivery" gives "D"; a null or
        /// empty type is returned unchanged.
        /// </summary>
        public string JobTypeCondensed
        {
            get
            {
                string jt = this.JobType;
                if (!string.IsNullOrEmpty(jt))
                    jt = jt.Substring(0, 1);
                return jt;
            }
        }

        /// <summary>
        /// Reads the flag from the job attributes and gives false when it is absent.
        /// </summary>
        public bool RequireSyncOnCompletion
        {
            get
            {
                return JobAttributeHandler.BoolValue(JobAttribute.RequireSyncOnCompletion, false);
            }
        }

        /// <summary>
        /// These string getters give an empty string when the attribute is absent.
        /// </summary>
        public string ServiceCode
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.ServiceCode, String.Empty);
            }
        }

        public string CustomerReference1
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.CustomerReference1, String.Empty);
            }
        }

        public string CustomerReference2
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.CustomerReference2, String.Empty);
            }
        }

        public string LegNumber
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.LegNumber, String.Empty);
            }
        }

        /// <summary>
        /// A null or empty system string counts as "Y".
        /// </summary>
        public string SignatureRequired { get { var s = GetSystemString("SignatureRequired"); return string.IsNullOrEmpty(s)?"Y":s;} }
        /// <summary>
        /// Prefers the JobDriverETA column and falls back to the start of the job window; the
        /// result is null when both are null.
        /// </summary>
        public DateTime? DisplayedETADate
        {
            get
            {
                var driverEta = GetValue<DateTime?>("JobDriverETA");
                return driverEta ?? JobWindowStart;
            }
        }

        public string Addressee { get { return GetValue<string>("Addressee"); } }
        public string Organisation { get { return GetValue<string>("Organisation"); } }
        public string FlatNo { get { return GetValue<string>("FlatNo"); } }
        public string BuildingNameNo { get { return GetValue<string>("BuildingNameNo"); } }
        public string StreetAddress { get { return GetValue<string>("StreetAddress"); } }
        public string District { get { return GetValue<string>("District"); } }
        public string Town { get { return GetValue<string>("Town"); } }
        public string County { get { return GetValue<string>("County"); } }
        public string Region { get { return GetValue<string>("Region"); } }
        public string Country { get { return GetValue<string>("Country"); } }

        public string Postcode { get { return GetValue<string>("Postcode"); } }

        public DateTime? JobScheduledETA { get { return GetValue<DateTime?>("JobScheduledETA"); } }

        public DateTime? StatusTimeStamp { get { return GetValue<DateTime?>("JobStatusTime"); } }

        public string JobStatusDisplay
        {
            get
            {
                return string.Format(JobDataFormatProvider, "{0:ST}", this);
            }
        }

        public string JobAttributes { get { return GetValue<string>("JobAttributes"); } }

        public string SiteAttributes { get { return GetValue<string>("SiteAttributes"); } }

        public string StatusTimeStampDisplay
        {
            get
            {
                return string.Format(JobDataFormatProvider, "{0:TS}", this);
            }
        }

        /// <summary>
        /// Runs a database count on every read. The query joins this job's row to its current
        /// captured record and to that record's status code, and counts rows whose code Behaviour
        /// contains "DONE" or "PERM". Any count above zero gives true. It is false without a query
        /// when InternalJobID is null, or when no captured record is linked, because the inner
        /// joins then return no rows.
        /// </summary>
        public bool HasDoneorPermFailCapturedJobStatus
        {
            get
            {
                var b = false;
                if (InternalJobID != null)
                {
                    var cjdQ = new CJobDataQuery("CJ");
                    var ujdQ = new UJobDataQuery("UJD");
                    var scQ = new SCodesQuery("SC");
                    ujdQ.InnerJoin(cjdQ)
                        .On(cjdQ.Id == ujdQ.CurrentCapturedRecordID)
                        .InnerJoin(scQ)
                        .On(cjdQ.JobStatus == scQ.Id)
                        .Where(ujdQ.InternalJobID == InternalJobID, ujdQ.Or(scQ.Behaviour.Like((string.Format("%{0}%","DONE"))),scQ.Behaviour.Like(string.Format("%{0}%","PERM"))));
                    ujdQ.es.CountAll = true;
                    // With CountAll set, ExecuteScalar returns the row count, which is cast
                    // straight to int.
                    var rc = (int) ujdQ.ExecuteScalar();
                    b = rc != 0;
                }
                return b;
            }
        }

        /// <summary>
        /// Checks in order: the same reference gives true, null gives false, a different
        /// InternalJobID gives false. Otherwise both acceptance states, full addresses and contact
        /// names must match. The address and name are the cached values of each instance.
        /// </summary>
        public bool RecordsAreTheSame(UJobData m1)
        {
            if (object.ReferenceEquals(m1, this))
                return true;
            else
                if (m1 == null)
                    return false;
                else
                    if (m1.InternalJobID != this.InternalJobID)
                        return false;
                    else
                    {
                        AcceptanceState acc1, acc2;

                        acc1 = m1.CalculateAcceptanceState();
                        acc2 = this.CalculateAcceptanceState();

                        return acc1 == acc2 && m1.FullAddress == this.FullAddress && m1.ContactName == this.ContactName;
                    }
        }

        /// <summary>
        /// The "SA" code picks the address layout inside the provider. The result is cached while
        /// it is non-empty, so later column changes on this instance don't alter it.
        /// </summary>
        public string FullAddress
        {
            get
            {
                if (string.IsNullOrEmpty(fullAddress))
                    fullAddress = string.Format(JobDataFormatProvider, "{0:SA}", this);

                return fullAddress;
            }
        }
        /// <summary>
        /// Same caching rule as FullAddress, with format code "MA".
        /// </summary>
        public string MediumAddress
        {
            get
            {
                if (string.IsNullOrEmpty(mediumAddress))
                    mediumAddress = string.Format(JobDataFormatProvider, "{0:MA}", this);
                return mediumAddress;
            }
        }
        /// <summary>
        /// Same caching rule as FullAddress, with format code "CA".
        /// </summary>
        public string CapturedAddress
        {
            get
            {
                if (string.IsNullOrEmpty(capturedAddress))
                    capturedAddress = string.Format(JobDataFormatProvider, "{0:CA}", this);
                return capturedAddress;
            }
        }
        /// <summary>
        /// Reads the job attribute TransferDriverName, with an empty default.
        /// </summary>
        public string DriverName
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.TransferDriverName, String.Empty);
            }
        }

        public string TransferSummary
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.TransferSummary, String.Empty);
            }
        }

        /// <summary>
        /// Reads the Name attribute of Contacts/Contact from the raw SiteAttributes string, whereas
        /// the phone numbers below read from the handler's parsed XML.
        /// </summary>
        public string ContactName
        {
            get
            {
                if (string.IsNullOrEmpty(cn))
                    cn = Evvinia.Utils.Xml.ReadNodeAttribute(SiteAttributes, "Contacts/Contact", "Name");
                return cn;
            }
        }

        /// <summary>
        /// Unlike the other attribute getters, no default is passed here.
        /// </summary>
        public string SiteName
        {
            get { return SiteAttributeHandler.Value(SiteAttribute.SiteName); }
        }

        public string PhoneNumber1
        {
            get
            {
                if (string.IsNullOrEmpty(pn1))
                    pn1 = Evvinia.Utils.Xml.ReadNodeValue(SiteAttributeHandler.Xml, "Contacts/Contact/PhoneNumber1");
                return pn1;
            }
        }

        public string PhoneNumber2
        {
            get
            {
                if (string.IsNullOrEmpty(pn2))
                    pn2 = Evvinia.Utils.Xml.ReadNodeValue(SiteAttributeHandler.Xml, "Contacts/Contact/PhoneNumber2");
                return pn2;
            }
        }

        /// <summary>
        /// Finds the Signees element and yields the inner XML of every Signee element beneath it,
        /// at any depth. When there is no Signees element the sequence is empty. The Select runs
        /// lazily, so the XML is read only while the caller enumerates.
        /// </summary>
        public IEnumerable<string> Signees
        {
            get
            {
                var xe = SiteAttributeHandler.Element(SiteAttribute.Signees);
                return xe == null ? Enumerable.Empty<string>() : xe.GetElementsByTagName(SiteAttribute.Signee.ToString()).Cast<XmlElement>().Select(element => element.InnerXml);
            }
        }

        /// <summary>
        /// Gives true when at least one of contact name, phone 1 or phone 2 is non-empty.
        /// </summary>
        public bool HasAllContactData
        {
            get
            {

                return !string.IsNullOrEmpty(this.ContactName) || !string.IsNullOrEmpty(this.PhoneNumber1) || !string.IsNullOrEmpty(this.PhoneNumber2);
            }
        }
        /// <summary>
        /// Same test as above: true when any one of the three contact values is present.
        /// </summary>
        public bool HasAnyContactData
        {
            get
            {
                bool hasdata = !string.IsNullOrEmpty(this.ContactName) || !string.IsNullOrEmpty(this.PhoneNumber1) || !string.IsNullOrEmpty(this.PhoneNumber2);

                return hasdata;
            }
        }

        public string JobSize
        {
            get
            {
                return JobAttributeHandler.Value(JobAttribute.JobSize, String.Empty);
            }
        }

        /// <summary>
        /// Both required-time strings come from the provider, using "RT" and the longer "RTV".
        /// </summary>
        public string RequiredTime
        {
            get
            {
                return string.Format( JobDataFormatProvider,"{0:RT}", this);
            }
        }
        public string RequiredTimeVerbose
        {
            get
            {
                return string.Format(JobDataFormatProvider, "{0:RTV}", this);
            }
        }

        public string JobETA { get { return string.Format(JobDataFormatProvider, "{0:ETA}", this); } }

        /// <summary>
        /// Parses ResultSummary and takes the readable attribute of its root result element. If
        /// there is no summary, no such node or an empty attribute, it falls back to JobSize. A
        /// malformed ResultSummary makes LoadXml throw.
        /// </summary>
        public string ReadableSummary
        {
            get
            {
                string m = null;
                var r = ResultSummary;
                // Example: <result readable='39▼ 33▲'/>
                if (r != null)
                {
                    var x = new XmlDocument();
                    x.LoadXml(r);

                    var n = x.SelectSingleNode("result");
                    if (n != null)
                        m = Evvinia.Utils.Xml.ReadAttribute(n, "readable");
                }

                if (string.IsNullOrEmpty(m))
                {
                    m = JobSize;
                }
                return m;
            }
        }

        public bool Fixed
        {
            get
            {
                return JobAttributeHandler.BoolValue(JobAttribute.Fixed, false);
            }
        }

        /// <summary>
        /// Looks up any attribute by name, for attributes that have no JobAttribute key.
        /// </summary>
        public string CustomAttributeValue(string attributeName, string defaultValue)
        {
            return JobAttributeHandler.CustomValue(attributeName, defaultValue);
        }

        /// <summary>
        /// These read extra columns by name; a missing column gives an empty string. The `as
        /// string` cast turns a non-string value into null.
        /// </summary>
        public string FullJobType { get { return (GetColumn("ShortText") ?? string.Empty) as string; } }

        public string FullLongJobType { get { return (GetColumn("LongText") ?? string.Empty) as string; } }

        /// <summary>
        /// ToString turns any column type into text, and null becomes "". CalculateAcceptanceState
        /// and CalculateJobState treat "" as "no captured status".
        /// </summary>
        public string CapturedJobStatus { get { return (GetColumn("JobStatus") ?? string.Empty).ToString(); } }

        /// <summary>
        /// A missing or non-string value gives an empty string.
        /// </summary>
        public string CapturedJobStatusDisplay { get { return GetColumn("CapturedJobStatusDisplay") as string ?? string.Empty; } }


        public string ClassName { get { return (GetColumn("ClassName") ?? string.Empty) as string; } }

        public string JobTypeAttributes { get { return (GetColumn("JobTypeAttributes") ?? string.Empty) as string; } }

        // these fields are only used for finding out what's changed during sync changetracking
        public string Yesterday { get { return (string)GetColumn("Yesterday"); } set { SetColumn("Yesterday", value); } }
        public string Today { get { return (string)GetColumn("Today"); } set { SetColumn("Today", value); } }
        public string Tomorrow { get { return (string)GetColumn("Tomorrow"); } set { SetColumn("Tomorrow", value); } }

        #endregion

        /// <summary>
        /// Builds a document with a single root element carrying the text as an attribute. For
        /// example, "7▼" gives &lt;result readable="7▼" /&gt;; SetAttribute escapes special
        /// characters.
        /// </summary>
        private static string CreateJobResultSummary(string readable)
        {
            var resultDoc = new System.Xml.XmlDocument();
            var root = resultDoc.CreateElement("result");
            root.SetAttribute("readable", readable);
            resultDoc.AppendChild(root);
            return resultDoc.OuterXml;
        }

        /// <summary>
        /// Shows the wait cursor while the job is reloaded by InternalJobID, using the default
        /// language code. Load refills this instance's columns from the query result.
        /// </summary>
        public void ReLoad()
        {
            Cursor.Current = Cursors.WaitCursor;
            var UJD_dq = UJobDataQuery.IndividualJobQuery(this.InternalJobID, Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

            //Load the UJobData object from the DB
            Load(UJD_dq);
            Cursor.Current = Cursors.Default;
        }

        // This is a horrid method for creating the jobsummary result.

        private void SetJobResultSummary()
        {
            // Brings each task's current captured record and task type attributes together for the
            // joins below.
            var mtdq = new MTaskDataQuery("MTD");
            var ctdq = new CTaskDataQuery("CTD");
            var utdq = new UTaskDataQuery("UTD");
            var siq = new STaskTypeQuery("STT");

            // Selects only the two columns needed; they are read back later with GetColumn by
            // name.
            utdq.Select(ctdq.ResultSummary, siq.TaskTypeAttributes);
            utdq.InnerJoin(mtdq).On(utdq.InternalTaskID.Equal(mtdq.InternalTaskID));
            utdq.InnerJoin(ctdq).On(utdq.CurrentCapturedRecordID.Equal(ctdq.Id));
            utdq.InnerJoin(siq).On(mtdq.TaskType.Equal(siq.TaskTypeID));
            // Limits rows to this job's tasks whose captured ResultSummary and TaskTypeAttributes
            // are both non-null, so the LoadXml calls below never get null.
            utdq.Where(mtdq.InternalJobID.Equal(InternalJobID), ctdq.ResultSummary.IsNotNull(), siq.TaskTypeAttributes.IsNotNull());

            using (var coll = new UTaskDataCollection())
            {
                if (coll.Load(utdq))
                {
                    // w totals "OFF" quantities and v totals "ON" quantities. They stay null until
                    // a matching summary is seen, so a total of zero still produces text: one OFF
                    // entry of 0 gives "0▼".
                    double? v = null, w = null;
                    foreach (UTaskData taskLinkData in coll)
                    {
                        // for each task determine whether we want to process its summary element.

                        var taskTypeAttributes = (string)taskLinkData.GetColumn("TaskTypeAttributes");
                        var ta = new XmlDocument();
                        ta.LoadXml(taskTypeAttributes);
                        var attribsNode = ta.SelectSingleNode("attributes");
                        // Only task types whose attributes root has jobsummary set to true count;
                        // a missing root or attribute means the task is skipped.
                        if (attribsNode == null || !Evvinia.Utils.Xml.ReadBoolAttribute(attribsNode, "jobsummary", false))
                            // don't incl task in job summary
                            continue;
                        var resultSummary = (string)taskLinkData.GetColumn("ResultSummary");
                        var r = new XmlDocument();
                        r.LoadXml(resultSummary);
                        // Only summary elements that have all three attributes are visited, so the
                        // indexers below cannot return null.
                        foreach (XmlElement id in r.SelectNodes("/result/summary[@qty and @direction and @done]"))
                        {
                            var doneAttr = id.Attributes["done"].Value;
                            // Exact comparison, so "True" or "TRUE" is skipped.
                            if (doneAttr != "true")
                                continue;
                            // Parsed with the current culture; text that is not a number throws
                            // and ends the whole method.
                            var quantity = Convert.ToDouble(id.Attributes["qty"].Value);
                            var directionAttr = id.Attributes["direction"].Value;
                            // Direction matching ignores case. Any value other than ON or OFF is
                            // ignored.
                            switch (directionAttr.ToUpper())
                            {
                                case "OFF":
                                    {
                                        w =  (w??0) + quantity;
                                        break;
                                    }
                                case "ON":
                                    {
                                        v =  (v??0) + quantity;
                                        break;
                                    }
                            }
                        }
                    }
                    // Example: two done OFF summaries of 3 and 4 plus one done ON of 2 give "7▼
                    // 2▲"; only ON entries give "2▲". With no counted entries, ResultSummary keeps
                    // its previous value.
                    if (w != null)
                    {
                        if (v != null)
                            ResultSummary = CreateJobResultSummary (string.Format("{0}▼ {1}▲",w.Value,v.Value));
                        else
                            ResultSummary = CreateJobResultSummary (string.Format("{0}▼", w.Value));
                    }
                    else
                        if (v != null)
                            ResultSummary = CreateJobResultSummary (string.Format("{0}▲", v.Value));
                }
            }
        }

        #region Job API

        #region Properties

        /// <summary>
        /// Returns the Id of the current captured record.
        /// </summary>
        Guid? IJobAPI.CapturedJobRecordID { get { return capturedJobRecord.Id; } }

        /// <summary>
        /// The getter reports arrival from the captured record's arrival time, and gives false when
        /// no record exists.
        /// </summary>
        bool IJobAPI.ArrivedAtJob
        {
            get
            {
                return capturedJobRecord == null ? false : capturedJobRecord.JobArrivalTime != null;
            }
            set
            {
                // Only true is acted on, so arrival cannot be cleared. The JobArrived event is
                // recorded before the time and GPS are stamped.
                if (value)
                {
                    var context = new Context { { "InternalJobID", InternalJobID } };
                    EventRecording.Instant(Instant.JobArrived, EventData.Empty, context);
                    capturedJobRecord.JobArrivalTime = Clock.UtcNow;
                    capturedJobRecord.JobArrivalGPS = AppGlobals.RecordGPS();
                }
            }
        }

        /// <summary>
        /// In-memory flag only; it is not stored and is separate from IsJobPaused, which checks the
        /// captured status code.
        /// </summary>
        bool IJobAPI.JobPaused { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The existing captured record is loaded only when CurrentCapturedRecordID is set, because
        /// &amp;&amp; stops early. It is reused only if it belongs to the current primary user and
        /// is either not worth remembering or holds a status with PAUSED behaviour.
        /// </summary>
        void IJobAPI.InitialiseCapturedJobRecord()
        {
            var rc = new CJobData();

            if (CurrentCapturedRecordID != null && rc.LoadByPrimaryKey((Guid)CurrentCapturedRecordID) && rc.PrimaryUser == UserAPI.PrimaryUser.UserID)
            {
                // Resolves the stored status ID to its code so its behaviour flags can be checked;
                // a null code counts as not paused.
                Code code = CodesLoader.Code(rc.JobStatus, ApplicableFunctions.JobStatus);
                bool paused = (code != null) && code.HasBehaviour("PAUSED");
                if (!rc.WorthRemembering || paused)
                {
                    capturedJobRecord = rc;
                    return; 
                }
            }

            //..otherwise create a new one..

            capturedJobRecord = new CJobData
            {
                Id = Guid.NewGuid(),
                InternalJobID = InternalJobID,
                InternalJobSetID = InternalJobSetID,
                RecordCreateTime = Clock.UtcNow,
                PrimaryUser = UserAPI.PrimaryUser.UserID,
                Context = Context.Inferred.ToXmlString(),
            };
        }

        /// <summary>
        /// Both flags compare with "Y" exactly.
        /// </summary>
        bool IJobAPI.IsJobStarted { get { return JobStarted == "Y"; } }
        bool IJobAPI.IsJobComplete { get { return JobCompleted == "Y"; } }
        /// <summary>
        /// HandleAutoJourneyStart runs on every call. Start time and GPS are written only the first
        /// time. Access time, access GPS and the primary user are overwritten on each call.
        /// </summary>
        void IJobAPI.SetJobAsStarted()
        {
            JobSetStrategy.HandleAutoJourneyStart();
            // need to check not already done so we don't overwrite original data
            if (!JobStartedTime.HasValue)
            {
                JobStarted = "Y";
                JobStartedTime = Clock.UtcNow;
                JobStartedGPS = AppGlobals.RecordGPS();
            }
            capturedJobRecord.JobAccessTime = Clock.UtcNow;
            capturedJobRecord.JobAccessGPS = AppGlobals.RecordGPS();
            capturedJobRecord.PrimaryUser = UserAPI.PrimaryUser.UserID;
        }

        /// <summary>
        /// Stores the new ETA with the time and GPS of when it was given; any earlier reason is
        /// left as it was.
        /// </summary>
        void IJobAPI.UpdateJobDriverETA(DateTime etaTime)
        {
            capturedJobRecord.JobDriverETA = etaTime;
            capturedJobRecord.JobDriverETAGPS = AppGlobals.RecordGPS();
            capturedJobRecord.JobDriverETATime = Clock.UtcNow;
        }

        /// <summary>
        /// Same as the overload above, but also stores the reason.
        /// </summary>
        void IJobAPI.UpdateJobDriverETA(DateTime etaTime, string etaReason)
        {
            capturedJobRecord.JobDriverETA = etaTime;
            capturedJobRecord.JobDriverETAGPS = AppGlobals.RecordGPS();
            capturedJobRecord.JobDriverETATime = Clock.UtcNow;
            capturedJobRecord.JobDriverETAReason = etaReason;
        }

        /// <summary>
        /// Normalises empty input to null. Each call replaces the whole captured-data string.
        /// </summary>
        void IJobAPI.UpdateCapturedJobData(string capturedData)
        {
            if (string.IsNullOrEmpty(capturedData))
                capturedJobRecord.JobCapturedData = null;
            else
                capturedJobRecord.JobCapturedData = capturedData;
        }

        void IJobAPI.SetJobSignature(Guid signatureImageGroupID)
        {
            capturedJobRecord.SignatureImageGroupID = signatureImageGroupID;
        }

        /// <summary>
        /// Both saves happen inside one EntitySpaces transaction scope. If either save throws,
        /// Complete is not reached and neither save commits.
        /// </summary>
        void IJobAPI.SaveJob()
        {
            try
            {
                using (var txScope = new esTransactionScope())
                {
                    // save the captured job data first, as relies on the identity for foreign keys to be able to get results from db
                    if (capturedJobRecord != null)
                    {
                        capturedJobRecord.Save();
                        // point to the captured job record
                        CurrentCapturedRecordID = capturedJobRecord.Id;
                    }
                    Save();
                    txScope.Complete();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The result summary is built first, so ResultSummary is saved with the completion flags.
        /// The given status code and its time and GPS go on the captured record.
        /// </summary>
        void IJobAPI.SetJobAsDone(string capturedStatus)
        {
            SetJobResultSummary();

            JobCompleted = "Y";
            JobCompletedTime = Clock.UtcNow;
            JobCompletedGPS = AppGlobals.RecordGPS();

            capturedJobRecord.JobStatus = capturedStatus;
            capturedJobRecord.JobStatusTime = Clock.UtcNow;
            capturedJobRecord.JobStatusGPS = AppGlobals.RecordGPS();
        }

        /// <summary>
        /// Looks up the paused code among the job-status categories for this job's type and stamps
        /// it with the current time and GPS.
        /// </summary>
        void IJobAPI.SetJobAsPaused()
        {
            var statusCode = CodesLoader
                .Categories(ApplicableFunctions.JobStatus, JobType)
                .Code(DefaultCodes.Paused);
            capturedJobRecord.JobStatus = statusCode.StatusCodeID;
            capturedJobRecord.JobStatusTime = Clock.UtcNow;
            capturedJobRecord.JobStatusGPS = AppGlobals.RecordGPS();
        }

        /// <summary>
        /// Only the status is cleared; the earlier status time and GPS stay on the record.
        /// </summary>
        void IJobAPI.SetJobAsResumed()
        {
            capturedJobRecord.JobStatus = null;
        }

        /// <summary>
        /// True only when a captured record exists, this job type has a paused code, and the
        /// record's status equals that code.
        /// </summary>
        bool IJobAPI.IsJobPaused()
        {
            if (capturedJobRecord == null)
                return false;
            var pausedCode = CodesLoader
                .Categories(ApplicableFunctions.JobStatus, JobType)
                .Code(DefaultCodes.Paused);
            return pausedCode != null && capturedJobRecord.JobStatus == pausedCode.StatusCodeID;
        }

        /// <summary>
        /// Marks the job complete and copies the photo group, signature group, questionnaire and
        /// status from the chosen status onto the captured record.
        /// </summary>
        void IJobAPI.FailWholeJob(Status selectedStatus)
        {
            JobCompleted = "Y";
            JobCompletedTime = Clock.UtcNow;
            JobCompletedGPS = AppGlobals.RecordGPS();

            capturedJobRecord.PhotoImageGroupID = selectedStatus.ImageGroupID;
            capturedJobRecord.SignatureImageGroupID = selectedStatus.SignatureImageGroupID;
            capturedJobRecord.QuestionnaireID = selectedStatus.CapturedQuestionnaireID;
            capturedJobRecord.JobStatus = selectedStatus.StatusCode.StatusCodeID;
            capturedJobRecord.JobStatusTime = Clock.UtcNow;
            capturedJobRecord.JobStatusGPS = AppGlobals.RecordGPS();

            // A non-empty comment is written as JobFailedComment into a new XML document. That
            // document replaces any captured data already held; with no comment the captured data
            // stays unchanged.
            if (selectedStatus.StatusComment != null &&
                !string.IsNullOrEmpty(selectedStatus.StatusComment.Text))
            {
                var capturedData = new XmlDocument();
                Evvinia.Utils.Xml.UpdateXMLNode(capturedData, "JobFailedComment", selectedStatus.StatusComment.Text);
                ((IJobAPI)this).UpdateCapturedJobData(Evvinia.Utils.Xml.ConvertToString(capturedData));
            }
        }

        /// <summary>
        /// In-memory flag; SetJobAsRetried resets it to false.
        /// </summary>
        public bool JobRetrying { get; set; }

        /// <summary>
        /// Clears the completion flag, time and GPS so the job counts as open again; the captured
        /// record's status is not touched.
        /// </summary>
        void IJobAPI.SetJobAsRetried()
        {
            JobCompleted = "N";
            JobCompletedTime = default(DateTime?);
            JobCompletedGPS = default(Guid?);
            JobRetrying = false;
        }



        /// <summary>
        /// Saves job sequence to database and marks object as modified for sync.
        /// </summary>
        /// <param name="sequence"></param>
        void IJobAPI.SetFinalJobSequence(decimal sequence)
        {
            // The row is updated with SQL by InternalJobID, then the entity property is set so
            // ActualJobSequence reflects the new value in memory. A null InternalJobID is sent as
            // DBNull, and "= NULL" matches no rows.
            string q = "UPDATE U_JobData SET FinalJobSequence = @sequence WHERE InternalJobID = @internalJobID";
            Evvinia.Synchronization.Client.SyncSchema.ExecuteNonQuery(q,
                new SqlCeParameter("@sequence", sequence),
                new SqlCeParameter("@internalJobID", (object)InternalJobID ?? DBNull.Value));
            FinalJobSequence = sequence;
        }

        /// <summary>
        /// Determines if from the specified tasks, there is evidence that the job has been started by the user.
        /// This can be caused by the presence of a task that does not have an explicit start, or one that has
        /// explicitly been marked as implying the job was started.
        /// </summary>
        /// <param name="taskDataCollection"></param>
        /// <returns></returns>
        bool IJobAPI.HasImpliedJobStart(MTaskDataCollection taskDataCollection)
        {
            // An empty collection gives false.
            return taskDataCollection.Any(td => td.ImpliesJobStarted || td.IsJobStartTask);
        }

        /// <summary>
        /// Records the JobAccepted event, then stamps GPS, the answer "Y", the time and the reason
        /// code. CalculateAcceptanceState reads that answer.
        /// </summary>
        void IJobAPI.AcceptJob(Code acceptCode)
        {
            EventRecording.Instant(Instant.JobAccepted, EventData.Empty, GetContext());
            JobAcceptGPS = AppGlobals.RecordGPS();
            JobAcceptAnswer = "Y";
            JobAcceptTime = Clock.UtcNow;
            JobAcceptReason = acceptCode.StatusCodeID;
        }

        /// <summary>
        /// Same stamping as AcceptJob with the answer "N", which CalculateAcceptanceState maps to
        /// Declined.
        /// </summary>
        void IJobAPI.RejectJob(Code rejectCode)
        {
            EventRecording.Instant(Instant.JobRejected, EventData.Empty, GetContext());
            JobAcceptGPS = AppGlobals.RecordGPS();
            JobAcceptAnswer = "N";
            JobAcceptTime = Clock.UtcNow;
            JobAcceptReason = rejectCode.StatusCodeID;
        }

        /// <summary>
        /// Builds the same single-entry context that the ArrivedAtJob setter builds.
        /// </summary>
        public Context GetContext()
        {
            return new Context { { "InternalJobID", InternalJobID } };
        }

        #endregion

        #endregion

        #region Job Type Attributes

        /// <summary>
        /// Job-type flag that defaults to false when the attribute is absent.
        /// </summary>
        public bool UseStartInsteadOfArrived
        {
            get
            {
                return JobTypeAttributeHandler.BoolValue(JobTypeAttributeName.UseStartedRatherThanArrived, false);
            }
        }

        /// <summary>
        /// Defaults to NotAllowed when the attribute is absent.
        /// </summary>
        public Permission ShouldCheckAndMarkInProgress
        {
            get
            {
                return JobTypeAttributeHandler.PermissionValue(
                    JobTypeAttributeName.CheckAndMarkInProgress,
                    Permission.NotAllowed);
            }
        }

        /// <summary>
        /// If the attributes in the xml for the specified job type have an "optional='true'" attribute specified,
        /// this method returns true.
        /// </summary>
        /// <returns></returns>
        public bool Optional
        {
            get
            {
                // Defaults to false when the attribute is absent.
                return JobTypeAttributeHandler.BoolValue(JobTypeAttributeName.Optional, false);
            }
        }

        #endregion

        /// <summary>
        /// Asks the data service to mark this job in progress. It passes the last received edit
        /// date of the JobSet sync profile, the sync client ID and the device ESN. Each service
        /// result maps to a RequestResult, and any unlisted result gives Error. The edit date
        /// lookup sits outside the try, so its exceptions reach the caller.
        /// </summary>
        public RequestResult CheckSyncedAndRecordInProgress()
        {
            var lastSync = IM2SyncManager.LastReceivedEditDate(SyncProfiles.Lookup("JobSet"));
            try
            {
                var r = Program.DataService.SetJobInProgress(InternalJobID, lastSync, IM2SyncManager.SyncClientId, Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN);
                switch (r)
                {
                    case SetJobInProgressResult.Success:
                        return RequestResult.True;
                    case SetJobInProgressResult.Fail:
                        return RequestResult.False;
                    case SetJobInProgressResult.InProgressOnOtherDevice:
                        return RequestResult.InProgressOnOtherDevice;
                    default:
                        return RequestResult.Error;
                }
            }
            catch (DataServiceException e)
            {
                UJobData.Log.Warn("Failed to SetJobInProgress", e);
                return RequestResult.Error;
            }
        }



        #region IJobInfo Members

        /// <summary>
        /// Same text as the public JobStatusDisplay property.
        /// </summary>
        string IJobInfo.JobStatusDisplay
        {
            get
            {
                return string.Format(JobDataFormatProvider,"{0:ST}",this);
            }
        }

        string IJobInfo.JobSize
        {
            get { return JobSize; }
        }

        string IJobInfo.JobShortDescription
        {
            // Falls back to the long job-type text when there is no short description.
            get { return JobAttributeHandler.Value(JobAttribute.JobShortDescription, FullLongJobType); }
        }

        string IJobInfo.LocationIdentifier
        {
            get { return JobAttributeHandler.Value(JobAttribute.LocationIdentifier, String.Empty); }
        }

        bool IJobInfo.LocationIdentifierMandatory
        {
            get { return JobAttributeHandler.BoolValue(JobAttribute.LocationIdentifierMandatory, false); }
        }
        #endregion

        /// <summary>
        /// The values are set explicitly and are not in order, so stored or cast integers depend on
        /// them. HasStatus shares the value 12 with JobState.HasStatus.
        /// </summary>
        public enum AcceptanceState
        {
            Acknowledged = 2,
            AcknowledgementRequired = 3,
            AcceptanceRequired = 7,
            Pending = 4,
            Declined = 6,
            Lost = 8,
            Cancelled = 9,
            HasStatus = 12,
            Paused = 13,
        }

        /// <summary>
        /// The same three states that CalculateFilterLevel maps to "IRRELEVANT".
        /// </summary>
        public static readonly AcceptanceState[] AcceptanceStatesToSkip = new AcceptanceState[] { AcceptanceState.Declined, AcceptanceState.Cancelled, AcceptanceState.Lost};

        /// <summary>
        /// The warning tolerance is read from client configuration once per process. A missing
        /// value is cached as null and is not read again.
        /// </summary>
        static bool toleranceLoaded = false;
        static TimeSpan? warnTolerance;
        static TimeSpan? WarnTolerance
        {
            get
            {
                if (!toleranceLoaded)
                {
                    var cl = new Evvinia.CEApp.ConfigurationLoader(Evvinia.CEApp.ConfigurationLoader.GroupName.Client);
                    warnTolerance = cl.TimeSpanConfigValue("WarningTolerance");
                    toleranceLoaded = true;
                }
                return warnTolerance;
            }
        }

        /// <summary>
        /// Checks run in order. A paused status is tested first because any non-empty captured
        /// status would otherwise return HasStatus. No acceptance requirement gives Acknowledged.
        /// For example, requirement "?", answer "Y" and JobActive "N" give Pending.
        /// </summary>
        public AcceptanceState CalculateAcceptanceState()
        {
            var paused = Evvinia.CEApp.CodesLoader
                .Categories(ApplicableFunctions.JobStatus, JobType)
                .Code(DefaultCodes.Paused);

            // When the job type has no paused code, this check is skipped.
            if (paused != null && this.CapturedJobStatus == paused.StatusCodeID)
            {
                return AcceptanceState.Paused;
            }

            if (this.CapturedJobStatus != string.Empty)        //  already done so leave it.
                return AcceptanceState.HasStatus;

            if (string.IsNullOrEmpty(this.JobAcceptRequired))      //  new acceptance state for ver 6
                return AcceptanceState.Acknowledged;

            switch (this.JobAcceptRequired)
            {
                // Under requirement "A", a missing or unknown answer still needs acknowledgement.
                // Answer "A" needs it only while the job is active.
                case "A":   //  Acceptance Always
                    switch (this.JobAcceptAnswer)
                    {
                        case "N":
                            return AcceptanceState.Declined;
                        case "A":
                            if (JobActive == "Y")
                                return AcceptanceState.AcknowledgementRequired;
                            else
                                return AcceptanceState.Acknowledged;
                        case "Y":
                            return AcceptanceState.Acknowledged;
                        default:
                            return AcceptanceState.AcknowledgementRequired;
                    }
                // Under requirement "?", any answer other than Y or N still needs acceptance.
                case "?":
                    switch (this.JobAcceptAnswer)
                    {
                        case "Y":
                            if (this.JobActive == "N")
                                return AcceptanceState.Pending;
                            else
                                return AcceptanceState.Acknowledged;
                        case "N":
                            return AcceptanceState.Declined;
                        default:
                            return AcceptanceState.AcceptanceRequired;
                    }
                case "L":
                    return AcceptanceState.Lost;
                case "C":
                    return AcceptanceState.Cancelled;
            }
            // Any other requirement code is treated as acknowledged.
            return AcceptanceState.Acknowledged;
        }


        /// <summary>
        /// NoStatus is another name for None, with the value 0.
        /// </summary>
        public enum JobState
        {
            None = 0,
            Alert = 10,
            Overdue = 11,
            HasStatus = 12,
            NoStatus = None,
        }

        /// <summary>
        /// A job with a captured status returns HasStatus before any time checks. Without a window
        /// end the result is None.
        /// </summary>
        public JobState CalculateJobState()
        {
            if (this.CapturedJobStatus != string.Empty)        //  already done so leave it.
                return JobState.HasStatus;

            DateTime now, overdueTolerance;
            TimeSpan t;


            if ((JobWindowEnd != null))
            {
                now = Clock.UtcNow;
                overdueTolerance = (DateTime)JobWindowEnd;
                // Example with end 14:00 and tolerance 30 minutes: at 13:45 the result is Alert,
                // and at 14:10 it is Overdue. A tolerance of -30 minutes becomes 30 and moves now
                // back by 30. Then at 14:20 the shifted now is 13:50, which gives Alert, and
                // Overdue starts only after 14:30.
                if (WarnTolerance != null)
                {
                    t = WarnTolerance.Value;
                    if (t.Ticks < 0)
                    {
                        t = t.Duration();
                        now -= t;
                    }
                    DateTime oT = overdueTolerance - t;
                    // Both bounds are exclusive, so exactly at the window end neither Alert nor
                    // Overdue applies.
                    if ((overdueTolerance > now) && (now > oT))
                        return JobState.Alert;
                }
                if (overdueTolerance < now)
                    return JobState.Overdue;
            }
            return JobState.None;
        }

        /// <summary>
        /// Acceptance state decides first. A status gives COMPLETE or INCOMPLETE from JobCompleted;
        /// declined, lost or cancelled give IRRELEVANT; states still awaiting a reply give NEW.
        /// Other states use the time-based state and give OVERDUE, ALERT or an empty string. The
        /// job state is always computed, even when the acceptance state decides the result.
        /// </summary>
        public string CalculateFilterLevel()
        {
            AcceptanceState acceptanceState = this.CalculateAcceptanceState();
            JobState jobState = this.CalculateJobState();
            switch (acceptanceState)
            {
                case (AcceptanceState.HasStatus):
                    if (JobCompleted == "Y")
                        return "COMPLETE";
                    else
                        return "INCOMPLETE";

                case (AcceptanceState.Declined):
                case (AcceptanceState.Lost):
                case (AcceptanceState.Cancelled):
                    return "IRRELEVANT";
                case (AcceptanceState.AcknowledgementRequired):
                case (AcceptanceState.AcceptanceRequired):
                    return "NEW";
                default:
                    switch(jobState)
                    {
                        case (JobState.Overdue): return "OVERDUE";
                        case (JobState.Alert): return "ALERT";
                    }
                    return "";
            }
        }

        /// <summary>
        /// Stored column, read and written by name, separate from CalculateFilterLevel.
        /// </summary>
        public string FilterLevel { get { return (string)GetColumn(UJobData.ColumnNames.FilterLevel); } set { SetColumn(UJobData.ColumnNames.FilterLevel, value); } }
    }
}
