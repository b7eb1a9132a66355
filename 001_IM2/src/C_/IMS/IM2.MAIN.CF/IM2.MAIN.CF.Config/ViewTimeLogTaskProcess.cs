/*
 * Builds the time-log screen: Loading queries events joined to their partner start or end event
 * and to event-type settings, turns the rows into a bindable list with day headings and display
 * text, and hands it to the form. Sort order follows the "MostRecentFirst" setting, and rows are
 * limited to the primary user when one is signed in. CreateEventLog walks the rows once, merging
 * an event with the following row when that row names it as its start, and inserts a heading row
 * whenever the day changes. Update does nothing, and the flow only shows ViewTimeLogTaskForm.
 */
using System;
using System.ComponentModel;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.Processes;
using BraneRio;
using Evvinia.Utils;
using Evvinia.CEApp.Menu;

namespace Evvinia.CEApp.Processes.UserActivities
{
    /// <summary>
    /// One row of the log list; heading rows carry TemplateType 0, an empty EventType and no
    /// RelatedTime.
    /// </summary>
    public class EventInfo
    {
        public EventInfo(DateTime? MainTime, DateTime? RelatedTime, string EventType, int TemplateType)
        {
            this.MainTime = MainTime;
            this.RelatedTime = RelatedTime;
            this.EventType = EventType;
            this.TemplateType = TemplateType;
        }

        public DateTime? MainTime { get; set; }
        public DateTime? RelatedTime { get; set; }
        public string EventType { get; set; }
        public int TemplateType { get; set; }

        /// <summary>
        /// MainTime shown as day and short month, such as "05 Mar".
        /// </summary>
        public string DayText
        {
            get { return DateFormatting.SimpleDateFormatter(MainTime, "dd MMM"); }
        }
    }

    /// <summary>
    /// A BindingList so a bound form sees added rows; the Add overload wraps the values in an
    /// EventInfo.
    /// </summary>
    public class EventBoundList : BindingList<EventInfo>
    {
        public void Add(DateTime? MainTime, DateTime? RelatedTime, string EventType, int TemplateType)
        {
            base.Add(new EventInfo(MainTime, RelatedTime, EventType, TemplateType));
        }
    }

    public class ViewTimeLogTaskProcess : StandardProcessControllerBaseX
    {
        public override string Name { get { return "ViewTimeLogTaskProcess"; } }

        public override void Update(IProcessControlUI f)
        {
        }

        public override void Loading(IProcessControlUI f)
        {
            // Only forms implementing IEventLogViewer receive data; any other form is left
            // untouched.
            var tle = f as IEventLogViewer;
            if (tle != null)
            {
                var config = new ConfigurationLoader("TimeLog");
                // two partner queries.
                var qry = new CEventsQuery("s");
                // qry2 is the events table again under alias "e", supplying the partner event's
                // time and GPS.
                var qry2 = new CEventsQuery("e");
                var qry3 = new SEventTypeQuery("t");

                CEvents cevts = new CEvents();

			    qry.Select(qry.Id,
				           qry.RelatedStartEvent,
				           qry.EventType,
				           qry.EventPointType,
					       qry.EventTime.As("MainTime"),
					       qry2.EventTime.As("RelatedTime"));

			    qry.Select(qry.EventGPS, qry2.EventGPS.As("RelatedGPS"));

			    qry.Select(qry.InternalJobSetID,
				           qry.InternalJobID,
				           qry.InternalTaskID,
				           qry.InternalItemID,
				           qry.PrimaryUserID,
				           qry.EventText,
				           qry.Additional1,
						   qry.Additional2);

			    // The partner is matched in either direction: the event this row names as its
			    // start, or an event naming this row as its start. With no partner RelatedTime is
			    // null, and with several partners the row is repeated once per partner.
			    qry.LeftJoin(qry2).On(qry.RelatedStartEvent == qry2.Id || qry.Id == qry2.RelatedStartEvent);
			    qry.LeftJoin(qry3).On(qry.EventType == qry3.EventType);

                // Oldest first when the setting is absent.
                if (config.BoolConfigValue("MostRecentFirst",false))
                {
                    qry.OrderBy(qry.EventTime.Descending);
                }
                else
                {
                    qry.OrderBy(qry.EventTime.Ascending);
                }

			    // With a primary user only that user's events of time-log kind "S" or "U" are
			    // shown; without one, only "S" kinds are shown, for every user.
			    User usr = UserActivity.UserAPI.PrimaryUser;
			    if (usr != null)
			    {
			        qry.Where(qry.PrimaryUserID == usr.UserID, qry3.TimeLog.In("S", "U"));
			    }
			    else
			    {
			        qry.Where(qry3.TimeLog.In("S"));
			    }

			    // The collection is disposed once the list is built; the list keeps only times and
			    // strings copied out of the entities.
			    using (var cevs = new CEventsCollection())
			    {
			        cevs.Load(qry);

				    EventBoundList eb = CreateEventLog(cevs,config);

				    tle.SetCollection(eb,config);
			    }
            }
        }

        public override MenuItem PreferredMenuItem()
        {
            return null;
        }

        /// <summary>
        /// "S" gives template 2, "E" gives 3, and anything else, including null and the merged "I",
        /// gives 1.
        /// </summary>
        private int GetTemplateType(string EventPointType)
        {
            switch (EventPointType)
            {
                case "S": return 2;
                case "E": return 3;
                default: return 1;
            }
        }

        private Pair<string,int> GetEventTextAndTemplate(IFormatProvider formatProv, STypeDescriptionCollection typedesc, CEvents current)
        {
            return GetEventTextAndTemplate(formatProv, typedesc, current, current.EventPointType);
        }

        /// <summary>
        /// Filters the loaded descriptions on CodeID "&lt;point type&gt;_&lt;event type&gt;" and
        /// uses the first match's LongText as a format string, with the event as its only argument
        /// and formatProv as provider. Without a match the text falls back to "[I] " plus the event
        /// type. The filter stays set on the shared collection and is replaced at each call.
        /// </summary>
        private Pair<string,int> GetEventTextAndTemplate(IFormatProvider formatProv, STypeDescriptionCollection typedesc, CEvents current, string OverrideEventPointType)
        {
            typedesc.Filter = String.Format("CodeID = '{0}_{1}'", OverrideEventPointType, current.EventType);

            string result;

            if (typedesc.Count > 0)
            {
                STypeDescription tde = typedesc[0];
                result = String.Format(formatProv, tde.LongText, current);
            }
            else
            {
                result = String.Format("[{0}] {1}", OverrideEventPointType, current.EventType);
            }

            return new Pair<string,int>(result, GetTemplateType(OverrideEventPointType));
        }

        /// <summary>
        /// Descriptions for the default language are loaded once and reused for every row.
        /// </summary>
        private EventBoundList CreateEventLog(CEventsCollection collection, ConfigurationLoader config)
        {
            IFormatProvider formatProv = Program.AppEntryPoint.GetEventFormatProvider();

            var typedescQry = new STypeDescriptionQuery();

			typedescQry.Where(typedescQry.ParentTable == "EVT" &&
					 typedescQry.LanguageID == Program.BaseConfig.ActiveSettings.DefaultLanguageCode);

            using (var typedesc = new STypeDescriptionCollection())
            {
                typedesc.Load(typedescQry);

                var result = new EventBoundList();
                // Starts at MinValue so the first event always gets a heading.
                DateTime currentDate = DateTime.MinValue.Date;

                for (int i = 0; i < collection.Count; i++)
                {
                    CEvents current = collection[i];

                    // If the next row names the current one as its start, both are shown as one
                    // "I" entry and i++ skips the next row; for example an event with Id 10
                    // followed by one whose RelatedStartEvent is 10 gives a single entry. Every
                    // row needs an event time, since MainTime.Value is read.
                    if (i + 1 < collection.Count)
                    {
                        CEvents next = collection[i + 1];

                        if (current.Id == next.RelatedStartEvent)
                        {
                            var currentTuple = GetEventTextAndTemplate(formatProv, typedesc, current, "I");
                            currentDate = AddDateHeadingIfRequired(result, currentDate, current.MainTime.Value.Date);
                            result.Add(current.MainTime, current.RelatedTime, currentTuple.First, currentTuple.Second);
                            i++;
                        }
                        else
                        {
                            var currentTuple = GetEventTextAndTemplate(formatProv, typedesc, current);
                            currentDate = AddDateHeadingIfRequired(result, currentDate, current.MainTime.Value.Date);
                            result.Add(current.MainTime, current.RelatedTime, currentTuple.First, currentTuple.Second);
                        }
                    }
                    else
                    {
                        var currentTuple = GetEventTextAndTemplate(formatProv, typedesc, current);
                        currentDate = AddDateHeadingIfRequired(result, currentDate, current.MainTime.Value.Date);
                        result.Add(current.MainTime, current.RelatedTime, currentTuple.First, currentTuple.Second);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Adds a heading row and returns the new date when the day differs, otherwise returns the
        /// date unchanged; rows dated 1 Mar, 1 Mar, 2 Mar get headings before the first and third.
        /// </summary>
        private DateTime AddDateHeadingIfRequired(EventBoundList dt, DateTime currentDate, DateTime possibleNextDate)
        {
            if (currentDate != possibleNextDate)
            {
                dt.Add(possibleNextDate,null, "", 0);
                return possibleNextDate;
            }
            return currentDate;
        }

		/// <summary>
		/// A single step that shows the time-log form.
		/// </summary>
		public ViewTimeLogTaskProcess()
		{
			flowControl = new WorkBranches
								{
									WorkBranch.Inst<ViewTimeLogTaskForm>()
								};
		}
    }
}
