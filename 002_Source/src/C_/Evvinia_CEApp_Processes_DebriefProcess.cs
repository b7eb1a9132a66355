/*
 * Builds an indented list of debrief summary lines for the current job set, driven by XML stored
 * in that job set's attributes. Loading creates a fresh list, reads each Debrief/Display element
 * in document order, and hands off to User, VehicleData, TaskCompleted or TaskDetails, which all
 * append to the same list. The list is exposed through DetailedSummary. Loading must run before
 * any helper is called, because it is what creates the list. The nested StatusItem and
 * CategoryCounts classes hold running counts, sort order and pass/fail status until the lines are
 * emitted in sorted order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using BraneRio;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes.VehicleActivities;
using System.Linq;
using EntitySpaces.LoaderMT;
using System.Xml;
using System.Xml.XPath;
using EntitySpaces.Core.Linq;

namespace Evvinia.CEApp.Processes
{
    public class DebriefProcess : StandardProcessControllerBaseX, IWorkFlow, IDebriefProcessObserver
    {
        public override string Name { get { return "DebriefProcess"; } }

        public IEnumerable<DebriefItem> DetailedSummary { get { return _detailedSummary; } }


        /// <summary>
        /// Null until Loading runs, so calling User, VehicleData, TaskCompleted or TaskDetails
        /// before that throws a NullReferenceException.
        /// </summary>
        List<DebriefItem> _detailedSummary;

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
            var debriefForm = f as DebriefForm;
            // A new list is made on every Loading call, so reloading replaces the previous summary
            // instead of appending to it.
            _detailedSummary = new List<DebriefItem>();

            MJobSetData data1 = new MJobSetData();
            // If the job set has no attribute XML, nothing is parsed and the summary stays empty.
            data1.LoadByPrimaryKey(RunActivity.JobSetStrategy.CurrentInternalJobSetID);
            string jobSetAttributes = data1.JobSetAttributes;
            if (!string.IsNullOrEmpty(jobSetAttributes))
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(jobSetAttributes);
                // Elements are handled in document order, so that order decides the order of
                // sections. For example, <Debrief><Display type="info">user</Display><Display
                // type="task">X</Display></Debrief> gives the user name line first, then the task
                // summary for task type X.
                foreach (XmlElement selectNode in xmlDocument.SelectNodes("//Debrief/Display[@type]"))
                {
                    // Both the type and the INFO inner text are upper-cased, so matching ignores
                    // case. Unrecognised values are skipped without error.
                    switch(selectNode.Attributes["type"].Value.ToUpper())
                    {
                        case "INFO":
                            switch (selectNode.InnerText.ToUpper())
                            {
                                case "USER":
                                    User();
                                    break;
                                case "VEHICLE":
                                    VehicleData();
                                    break;
                            }
                            break;
                        case "TASK":
                            // The inner text is passed as the task type exactly as written, with
                            // no upper-casing.
                            TaskCompleted(RunActivity.JobSetStrategy.CurrentInternalJobSetID, selectNode.InnerText);
                            break;
                        case "TASKDETAILS":
                            TaskDetails(RunActivity.JobSetStrategy.CurrentInternalJobSetID, selectNode.InnerText);
                            break;
                    }
                }
            }
        }

        public override Evvinia.CEApp.Menu.MenuItem PreferredMenuItem()
        {
            return null;
        }

        public void User()
        {
            // Adds the primary user's name through the single-argument DebriefItem constructor,
            // with no explicit indent level.
            _detailedSummary.Add(new DebriefItem(UserActivity.UserAPI.PrimaryUser.UserName));
        }

        public void VehicleData()
        {
            // With no current vehicle, nothing is added and the translations fetched below go
            // unused.
            Evvinia.CEApp.Processes.VehicleActivities.Vehicle vehicle = VehicleActivity.VehicleAPI.CurrentVehicle;
            var t = TranslatorFactory.ForName("Debrief");
            string startOdometerText = t.Translate("VehicleStartJourney", "Start of journey");
            string endOdometerText = t.Translate("VehicleEndJourney", "End of journey");
            string travelledText = t.Translate("VehicleTravelled", "Travelled");
            string fuelLitersText = t.Translate("VehicleRefuelled", "Litres refuelled");
            bool hasStartOdometer = false;
            bool hasEndOdometer = false;
            bool hasFuelLiters = false;
            if (vehicle != null)
            {
                ConfigurationLoader config = new ConfigurationLoader("Debrief");

                string startOdoQuestionnaire = config.Get("StartOdometerQuestionnaire", string.Empty);
                string endOdoQuestionnaire = config.Get("EndOdometerQuestionnaire", string.Empty);

                // vehicle name
                string vehicleNamePrefix = vehicle.VehicleName;

                // get distance strings
                string distanceUnit = "M";
                // This header text is not passed through the translator, unlike the other labels.
                string vehicleInfo = string.Format("Vehicle {0}", vehicleNamePrefix);

                MVehicleType mVehicleType = new MVehicleType();
                MVehicleTypeQuery vehicleTypeQuery = new MVehicleTypeQuery();
                vehicleTypeQuery.Select(vehicleTypeQuery.OdometerUnit);
                vehicleTypeQuery.Where(vehicleTypeQuery.VehicleTypeID.Equal(vehicle.VehicleType));
                mVehicleType.Load(vehicleTypeQuery);
                // Only an odometer unit of "K" changes the suffix, to "km". Every other value,
                // including no matching row, keeps "M".
                if (mVehicleType.OdometerUnit == "K")
                    distanceUnit = "km";

                // get start / end odometer readings
                int startOdo = 0;
                int endOdo = 0;
                decimal fuelLiters = 0.0m;

                // SqlDateTime.MinValue acts as a "no reading found" marker and is compared against
                // later to decide the refuel window.
                DateTime startOdoTime = SqlDateTime.MinValue.Value;
                DateTime endOdoTime = SqlDateTime.MinValue.Value;

                // first get the end odometer reading, because it will enable us to only get the start as at the 
                // odometer end reading
                if (endOdoQuestionnaire != null)
                {
                    // Find odometer reading from end vehicle check
                    CQuestionnaireQuery query = new CQuestionnaireQuery();
                    CQuestionnaireCollection col = new CQuestionnaireCollection();
                    XmlDocument doc = new XmlDocument();
                    query.Select(query.CapturedAnswers, query.Context, query.CapturedDeviceTime);
                    query.Where(query.QuestionnaireID.Equal(endOdoQuestionnaire));
                    // Newest first, so col[0] is the latest capture of the end-of-journey
                    // questionnaire.
                    query.OrderBy(query.CapturedDeviceTime.Descending);
                    col.Load(query);
                    if (col.Count > 0)
                    {
                        hasEndOdometer = true;
                        endOdoTime = col[0].CapturedDeviceTime.Value;
                        if (!string.IsNullOrEmpty(col[0].CapturedAnswers))
                        {
                            doc.LoadXml(col[0].CapturedAnswers);
                            foreach (XmlElement node in doc.SelectNodes("/answers/add[@key = 'odometer-reading' and @value]"))
                            {
                                // If several matching nodes exist, the last one wins. Non-numeric
                                // text makes Convert.ToInt32 throw.
                                endOdo = Convert.ToInt32(node.Attributes["value"].Value);
                            }
                        }
                    }
                }

                if (startOdoQuestionnaire != null)
                {
                    // Find odometer reading from start vehicle check
                    CQuestionnaireQuery query = new CQuestionnaireQuery();
                    CQuestionnaireCollection col = new CQuestionnaireCollection();
                    XmlDocument doc = new XmlDocument();
                    query.Select(query.CapturedAnswers, query.Context, query.CapturedDeviceTime);
                    query.Where(query.QuestionnaireID.Equal(startOdoQuestionnaire));
                    query.OrderBy(query.CapturedDeviceTime.Descending);

                    // if there was an end odometer reading, make sure this start was done before that
                    if (hasEndOdometer) query.Where(query.CapturedDeviceTime.LessThan(endOdoTime));

                    col.Load(query);
                    if (col.Count > 0)
                    {
                        hasStartOdometer = true;
                        startOdoTime = col[0].CapturedDeviceTime.Value;
                        if (!string.IsNullOrEmpty(col[0].CapturedAnswers))
                        {
                            doc.LoadXml(col[0].CapturedAnswers);
                            foreach (XmlElement node in doc.SelectNodes("/answers/add[@key = 'odometer-reading' and @value]"))
                            {
                                startOdo = Convert.ToInt32(node.Attributes["value"].Value);
                            }
                        }
                    }
                    
                }

                // get refuel amount from refuel as saved in DB
                ConfigurationLoader refuelConfig = new ConfigurationLoader(ConfigurationLoader.GroupName.Refuel);
                string refuelQuestionnaireID = refuelConfig.Get("Questionnaire", string.Empty);

                if (refuelQuestionnaireID != null)
                {
                    CQuestionnaireQuery query = new CQuestionnaireQuery();
                    CQuestionnaireCollection col = new CQuestionnaireCollection();
                    XmlDocument doc = new XmlDocument();

                    // Refuels are summed only when a start reading was found. With no end reading,
                    // the window runs from the start time up to now.
                    if (startOdoTime > SqlDateTime.MinValue.Value)
                    {
                        if (endOdoTime == SqlDateTime.MinValue.Value) endOdoTime = DateTime.Now;

                        query.Select(query.CapturedAnswers, query.Context, query.CapturedDeviceTime);
                        query.Where(
                            query.QuestionnaireID.Equal(refuelQuestionnaireID),
                            query.CapturedDeviceTime.GreaterThanOrEqual(startOdoTime),
                            query.CapturedDeviceTime.LessThanOrEqual(endOdoTime)
                        );
                        col.Load(query);

                        foreach (CQuestionnaire refuel in col)
                        {
                            // The flag is set for every refuel record in the window, even one with
                            // empty answers, so a "Litres refuelled 0" line can appear.
                            hasFuelLiters = true;
                            if (string.IsNullOrEmpty(refuel.CapturedAnswers)) continue;
                            doc.LoadXml(refuel.CapturedAnswers);
                            foreach (XmlElement node in doc.SelectNodes("/answers/add[@key = 'refuel-amount' and @value]"))
                            {
                                // Sums every matching node across every refuel record. For
                                // example, answers of 20.5 and 30 give 50.5.
                                fuelLiters += Convert.ToDecimal(node.Attributes["value"].Value);
                            }
                        }
                    }
                }

                // Add starting/ending odometer details if it exists
                if (hasStartOdometer || hasEndOdometer || hasFuelLiters)
                {
                    // The vehicle header is added only when at least one of the three values was
                    // found. The detail lines under it use indent level 1.
                    _detailedSummary.Add(new DebriefItem(vehicleInfo));
                    if (hasStartOdometer)
                        _detailedSummary.Add(new DebriefItem(string.Format("{0} {1}{2}", startOdometerText, startOdo, distanceUnit), 1));
                    if (hasEndOdometer)
                    {
                        _detailedSummary.Add(new DebriefItem(string.Format("{0} {1}{2}", endOdometerText, endOdo, distanceUnit), 1));
                        if (hasStartOdometer)
                        {
                            int distanceTraveled = endOdo - startOdo;
                            // A negative difference is dropped. For example, start 12000 and end
                            // 12150 in km gives "Travelled 150km", while start 1000 and end 950
                            // adds no travelled line.
                            if (distanceTraveled >= 0)
                                _detailedSummary.Add(new DebriefItem(string.Format("{0} {1}{2}", travelledText, distanceTraveled, distanceUnit), 1));
                        }
                    }
                    if (hasFuelLiters)
                        _detailedSummary.Add(new DebriefItem(string.Format("{0} {1}", fuelLitersText, fuelLiters), 1));
                }
            }
        }

        /// <summary>
        /// Loads the completed task data for the job set and task type, and groups the records by
        /// status display text. It then emits a level-0 header with the total count, followed by
        /// one level-1 line per status in code-list order.
        /// </summary>
        public void TaskCompleted(string jobSet, string taskType)
        {
            var t = TranslatorFactory.ForName("Debrief");
            string summaryFormat1 = t.Translate("TaskCompletedSummaryHeaderFormat", "{0} {1} Tasks");

            // Count tasks
            MTaskDataCollection dataCollection = new MTaskDataCollection();
            dataCollection.LoadCompletedTaskData(jobSet, taskType, Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

            CategoryList codeCategory = CodesLoader.Categories(ApplicableFunctions.TaskStatus);
            List<Code> codes = codeCategory.Codes();

            Dictionary<string, StatusItem> dictionary1 = new Dictionary<string, StatusItem>();
            int num = 0;
            string groupDescription = "";

            foreach (MTaskData data in dataCollection)
            {
                // Overwritten for each record, so the header uses the last record's task type
                // description.
                groupDescription = data.FullLongTaskType;
                //add an object per read result
                string statusName = data.TaskStatusDisplay;
                string currentStatus = data.CurrentTaskStatus;

                Code c = codes.FirstOrDefault(code => code.StatusCodeID == currentStatus);
                // The sequence is the code's position in the TaskStatus code list. Statuses that
                // are not in the list get int.MaxValue and sort last. Because all values fall
                // between 0 and int.MaxValue, the subtraction comparer below stays within range.
                int sequence = (c != null ? codes.IndexOf(c) : int.MaxValue);
                // A record counts as a fault when its status code is missing or lacks the DONE
                // behaviour.
                bool fault = c == null || !c.HasBehaviour("DONE");

                // Keyed by display text, so two status codes that share a display text merge into
                // one line. That line keeps the lowest sequence, and it becomes Fail if any record
                // in it is a fault.
                if (dictionary1.ContainsKey(statusName))
                {
                    StatusItem statusItem = dictionary1[statusName];
                    statusItem.Count += 1;
                    if (sequence < statusItem.Order) statusItem.Order = sequence;
                    if (fault) statusItem.DebriefItemStatus = DebriefItemStatus.Fail;
                }
                else
                {
                    dictionary1.Add(statusName, new StatusItem(statusName, 1, sequence, fault ? DebriefItemStatus.Fail : DebriefItemStatus.Done));
                }

                ++num;
            }

            // With no records, nothing is added, not even the header.
            if (num > 0)
            {
                _detailedSummary.Add(new DebriefItem(string.Format(summaryFormat1, num, groupDescription), 0));

                StatusItem[] array = dictionary1.Values.ToArray();

                Array.Sort(array, (a, b) => a.Order - b.Order);
                foreach (StatusItem i in array)
                {
                    _detailedSummary.Add(new DebriefItem(string.Format("{0} {1}", i.Count, i.DisplayText), 1, i.DebriefItemStatus));
                }
            }
        }

        /// <summary>
        /// Parses the LatestResultSummary XML of each completed task and totals item quantities by
        /// status category, then by "type codetext" within each category. It emits a header, a
        /// level-1 line per category and a level-2 line per code.
        /// </summary>
        public void TaskDetails(string jobSet, string taskType)
        {
            var t = TranslatorFactory.ForName("Debrief");
            string summaryFormat = t.Translate("TaskDetailsSummaryHeaderFormat", "{0} {1} Items");
            string categoryFormat = t.Translate("TaskDetailsCategoryHeaderFormat", "{0} {1}");

            // Count tasks
            MTaskDataCollection dataCollection = new MTaskDataCollection();
            dataCollection.LoadCompletedTaskData(jobSet, taskType, Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

            // Get result strings
            List<string> results = dataCollection.Select(mtd => mtd.LatestResultSummary).ToList();

            CategoryList codeCategory = CodesLoader.Categories(ApplicableFunctions.ItemStatus);

            Dictionary<string, CategoryCounts> lookup = new Dictionary<string, CategoryCounts>();
            int num = 0;
            string groupDescription = "";

            //iterate and sum the results
            foreach (var resultStr in results)
            {
                var xmlDoc = new XmlDocument();
                // An empty or malformed result string makes LoadXml throw, which stops the whole
                // section.
                xmlDoc.LoadXml(resultStr);

                // A summary element is used only if it has all five attributes, although done is
                // never read. A group attribute is optional and read through GetAttribute, which
                // gives an empty string when it is missing.
                var xmlNodeList = xmlDoc.SelectNodes("/result/summary[@qty and @type and @codetext and @status and @done]");
                if (xmlNodeList != null)
                {
                    foreach (XmlElement element in xmlNodeList)
                    {
                        int qty = Convert.ToInt32(element.Attributes["qty"].Value);
                        string codetext = element.Attributes["codetext"].Value;

                        // Elements with a zero or negative quantity are skipped entirely, so they
                        // do not change the total, the counts or the group description.
                        if (qty > 0)
                        {
                            groupDescription = element.GetAttribute("group");

                            num += qty;
                            Code code = codeCategory.Code(element.Attributes["status"].Value);
                            var key = string.Format("{0} {1}", element.Attributes["type"].Value, codetext);
                            CategoryCounts categoryCounts;
                            // Categories are keyed by the status code's category long text. Count
                            // adds up quantities from all codes in that category, and
                            // DisplaySequence keeps the smallest value seen.
                            if (lookup.ContainsKey(code.Category.LongText))
                            {
                                categoryCounts = lookup[code.Category.LongText];
                                categoryCounts.Count += qty;
                                if (code.Category.DisplaySequence < categoryCounts.DisplaySequence)
                                    categoryCounts.DisplaySequence = code.Category.DisplaySequence;
                            }
                            else
                            {
                                categoryCounts = new CategoryCounts(code.Category.LongText, qty, code.Category.DisplaySequence);
                                lookup.Add(code.Category.LongText, categoryCounts);
                            }

                            if (categoryCounts.CodeCounts.ContainsKey(key))
                            {
                                var cc = categoryCounts.CodeCounts[key];
                                cc.Count += qty;
                                if (code.DisplaySequence < cc.Order) cc.Order = code.DisplaySequence;
                                // Fail is sticky. One non-DONE status anywhere under a key marks
                                // that line Fail, and nothing sets it back to Done.
                                if (!code.HasBehaviour("DONE")) cc.DebriefItemStatus = DebriefItemStatus.Fail;
                            }
                            else
                                categoryCounts.CodeCounts[key] =
                                    new StatusItem(key, qty, code.DisplaySequence, code.HasBehaviour("DONE") ? DebriefItemStatus.Done : DebriefItemStatus.Fail);
                        }
                    }
                }
            }

            if (num > 0)
            {
                _detailedSummary.Add(new DebriefItem(string.Format(summaryFormat, num, groupDescription)));

                var categories = lookup.Values.ToArray();

                Array.Sort(categories, (a, b) => a.DisplaySequence - b.DisplaySequence);
                foreach (var category in categories)
                {
                    // For example, two tasks each with a summary of qty 3, type "Box" and codetext
                    // "Delivered" give a header count of 6, a category line of 6 and a level-2
                    // line "6 Box Delivered".
                    _detailedSummary.Add(new DebriefItem(string.Format(categoryFormat, category.Count, category.DisplayText), 1));

                    var array = category.CodeCounts.Values.ToArray();
                    Array.Sort(array, (a, b) => a.Order - b.Order);

                    foreach (var item in array)
                    {
                        _detailedSummary.Add(new DebriefItem(string.Format("{0} {1}", item.Count, item.DisplayText), 2, item.DebriefItemStatus));
                    }
                }
            }
        }


        public DebriefProcess() : base()
        {
            // The process has a single work branch, which shows DebriefForm.
            this.flowControl = new WorkBranches() { WorkBranch.Inst<DebriefForm>() };
        }

        /// <summary>
        /// A mutable accumulator for one summary line. Count grows with each match, Order keeps the
        /// smallest sequence seen, and the status can only move from Done to Fail.
        /// </summary>
        class StatusItem
        {
            public StatusItem(string displayText, int count, int order, DebriefItemStatus debriefItemStatus)
            {
                DisplayText = displayText;
                Count = count;
                DebriefItemStatus = debriefItemStatus;
                Order = order;
            }

            public string DisplayText { get; private set; }

            public int Count { get; set; }

            public DebriefItemStatus DebriefItemStatus { get; set; }

            public int Order { get; set; }
        }

        /// <summary>
        /// Groups StatusItem lines under one status category, with the category's total quantity
        /// and its sort position.
        /// </summary>
        class CategoryCounts
        {
            public CategoryCounts(string displayText, int count, int displaySequence)
            {
                DisplayText = displayText;
                Count = count;
                DisplaySequence = displaySequence;
                CodeCounts = new Dictionary<string, StatusItem>();
            }

            public string DisplayText { get; private set; }

            public int Count { get; set; }

            public int DisplaySequence { get; set; }

            public Dictionary<string, StatusItem> CodeCounts { get; private set; }
        }
    }
}
