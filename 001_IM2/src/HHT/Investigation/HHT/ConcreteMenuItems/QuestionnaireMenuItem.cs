/*
 * Menu entry for one questionnaire, identified by ID and version, built either from XML config or
 * from an MQuestionnaire record. On activation it queries the stored completions of that
 * questionnaire and sets the subtitle according to the SubTitleType parameter: N leaves it
 * unchanged, L shows time since the last completion, D shows today's count and W shows this week's
 * count. For L, a one-minute timer recomputes the subtitle while the item is active, and
 * DeActivate stops and disposes that timer.
 */
namespace Evvinia.CEApp.ConcreteMenuItems
{
    using System;
    using System.Data;
    using System.Xml;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using EntitySpaces.DynamicQuery;

    using Evvinia.CEApp.Communications;
    using Evvinia.CEApp.Menu;
    using Evvinia.Resources;
    
    using BraneRio;

    class QuestionnaireMenuItem : ConfiguredMenuItem, IMenuConfigReader
    {
        #region Timer/Subtitle

        /// <summary>
        /// Subtitle type codes stored under SubTitleType; N matches no case in SetSubTitleText, so
        /// the subtitle is left as configured.
        /// </summary>
        private const string SubTitle_None = "N";
        private const string SubTitle_Last = "L";
        private const string SubTitle_Daily = "D";
        private const string SubTitle_Weekly = "W";

        public const string Parameter_ID = "ID";
        public const string Parameter_Version = "Version";
        private const string Parameter_SubTitle = "SubTitleType";

        private const string defaultProcess = "QuestionnaireMenuProcess";

        /// <summary>
        /// Exists only between Activate and DeActivate, and only for type L.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Re-implemented here so that a call through the interface uses this version instead of
        /// ConfiguredMenuItem's. It replaces any earlier parameters with a fresh dictionary.
        /// </summary>
        void IMenuConfigReader.ReadConfig(XmlReader configSettings)
        {
            Parameters = new System.Collections.Generic.Dictionary<string, string>();

            Parameters.Add(Parameter_ID, configSettings["QuestionnaireID"]);
            Parameters.Add(Parameter_Version, configSettings["QuestionnaireVersion"]);
            // An absent SubTitleType falls back to N, so Activate always finds the key.
            Parameters.Add(Parameter_SubTitle, configSettings[Parameter_SubTitle] ?? SubTitle_None);

            // Translation keys carry the ID; for example, ID "Q7" looks up "Title.Q7", with the
            // config title as the default.
            this.Title = this.Translator.Translate("Title." + Parameters[Parameter_ID], configSettings["Title"]);
            // Unlike ConfiguredMenuItemParameters, there is no fallback to the blank icon when
            // Icon is missing.
            this.Icon = new ImageResourceCache(configSettings["Icon"], Evvinia.Resources.Manager.LookupSource(configSettings["IconSource"]));

            if (!string.IsNullOrEmpty(configSettings["SubTitle"]))
            {
                this.SubTitle = this.Translator.Translate("SubTitle." + Parameters[Parameter_ID], configSettings["SubTitle"]);
            }

            // Keeps a process controller that is already set (the constructor sets the default
            // one) and falls back to the default only if it is null.
            this.ProcessController = ProcessController ?? defaultProcess ;
        }

        #endregion

        public QuestionnaireMenuItem()
        {
            ProcessController = defaultProcess;
            // Questionnaire entries start with the "None" password scheme.
            PasswordScheme = "None";
        }

        public QuestionnaireMenuItem(string MenuTitle, MQuestionnaire questionnaireInfo)
            : this()
        {
            Title = MenuTitle;
            Icon = new ImageResourceCache(questionnaireInfo.MenuIcon, 
                                          Evvinia.Resources.Manager.LookupSource(questionnaireInfo.MenuIconSource));

            Parameters = new System.Collections.Generic.Dictionary<string, string>();
            Parameters.Add(Parameter_ID, questionnaireInfo.QuestionnaireID);
            Parameters.Add(Parameter_Version, questionnaireInfo.QuestionnaireVersion);
            Parameters.Add(Parameter_SubTitle, questionnaireInfo.MenuSubTitleType ?? SubTitle_None);
        }

        #region Timer/Subtitle

        public override void Activate()
        {
            // Parameters must already hold SubTitleType; indexing a dictionary that lacks the key
            // throws.
            if (Parameters[Parameter_SubTitle] == SubTitle_Last)
            {
                timer = new Timer();
                // One minute, in milliseconds, between refreshes of the elapsed-time text.
                timer.Interval = 60000;
                timer.Tick += new EventHandler(timer_Tick);
                timer.Enabled = true;
            }

            // The subtitle is computed before the base activation, so it is ready when the item is
            // shown.
            SetSubTitleText();
            base.Activate();
        }

        private void SetSubTitleText()
        {
            CQuestionnaireQuery q = new CQuestionnaireQuery("CQQ");
            q.Select("CapturedDeviceTime");
            // Matches on ID only; the version plays no part in any of the counts.
            q.Where(q.QuestionnaireID == Parameters[Parameter_ID]);

            switch (Parameters[Parameter_SubTitle])
            {
                case SubTitle_Last:
                    {
                        string formatMinutes = Translator.TranslateWithParent(Parameters[Parameter_ID], "MinutesAgoFormat", Translator.TextWithDefault("MinutesAgoFormat", "Last completed {0:0} minutes ago"));
                        string formatHours = Translator.TranslateWithParent(Parameters[Parameter_ID], "HoursAgoFormat", Translator.TextWithDefault("HoursAgoFormat", "Last completed {0:0} hours ago"));
                        string none = Translator.TranslateWithParent(Parameters[Parameter_ID], "NotCompleted", Translator.TextWithDefault("NotCompleted", "Not completed"));

                        // Newest first, limited to one row, so only the latest completion is
                        // loaded.
                        q.OrderBy("CapturedDeviceTime", esOrderByDirection.DESC);
                        q.es.Top = 1;

                        CQuestionnaire questionnaireInfo = new CQuestionnaire();
                        questionnaireInfo.Load(q);

                        // Null both when there are no rows and when the latest row has no time.
                        if (questionnaireInfo.CapturedDeviceTime == null)
                        {
                            SubTitle = none;
                            return;
                        }

                        // The stored time is treated as UTC. Under two minutes gives an empty
                        // subtitle, under an hour gives minutes, and anything longer gives hours.
                        // The {0:0} format rounds: 95 minutes is 1.58 hours and shows as "2 hours
                        // ago", and 59.7 minutes shows as "60 minutes ago".
                        TimeSpan elapsedTime = Clock.UtcNow.Subtract(questionnaireInfo.CapturedDeviceTime.Value);
                        if (elapsedTime.TotalSeconds < 120)
                        {
                            SubTitle = string.Empty;
                        }
                        else if (elapsedTime.TotalMinutes < 60)
                        {
                            SubTitle = string.Format(formatMinutes, elapsedTime.TotalMinutes);
                        }
                        else
                        {
                            SubTitle = string.Format(formatHours, elapsedTime.TotalHours);
                        }
                        return;
                    }

                case SubTitle_Daily:
                    {
                        string format = Translator.TranslateWithParent(Parameters[Parameter_ID], "DailyCount", Translator.TextWithDefault("DailyCount", "{0:0} completed today"));
                        string none = Translator.TranslateWithParent(Parameters[Parameter_ID], "DailyNone", Translator.TextWithDefault("DailyNone", "None completed today"));

                        // Local midnight is converted to UTC, so the count covers the device's
                        // local day; a record stamped exactly at midnight is not counted, because
                        // the test is strictly greater.
                        DateTime startOfDayUTC = DateTime.Today.ToUniversalTime();
                        q.Where(q.CapturedDeviceTime > startOfDayUTC);

                        CQuestionnaireCollection questionnaires = new CQuestionnaireCollection();
                        questionnaires.Load(q);

                        // A zero count shows the "none" text instead of "0 completed".
                        SubTitle = questionnaires.Count > 0
                            ? string.Format(format, questionnaires.Count)
                            : none;

                        questionnaires.Dispose();
                        return;
                    }

                case SubTitle_Weekly:
                    {
                        string format = Translator.TranslateWithParent(Parameters[Parameter_ID], "WeeklyCount", Translator.TextWithDefault("WeeklyCount", "{0:0} completed this week"));
                        string none = Translator.TranslateWithParent(Parameters[Parameter_ID], "WeeklyNone", Translator.TextWithDefault("WeeklyNone", "None completed this week"));

                        // Number of days since the culture's first day of the week; adding 7 keeps
                        // the value non-negative before the modulo. For example, Wednesday (3)
                        // with Monday (1) first gives 2, and Sunday (0) with Monday first gives 6.
                        int daysThisWeek = (7 + (int)DateTime.Today.DayOfWeek - (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7;
                        DateTime startOfWeekUTC = DateTime.Today.ToUniversalTime().AddDays(-daysThisWeek);
                        q.Where(q.CapturedDeviceTime > startOfWeekUTC);

                        CQuestionnaireCollection questionnaires = new CQuestionnaireCollection();
                        questionnaires.Load(q);

                        SubTitle = questionnaires.Count > 0 
                            ? string.Format(format, questionnaires.Count)
                            : none;

                        questionnaires.Dispose();
                        return;
                    }
            }
        }

        /// <summary>
        /// Recomputes the elapsed-time text each minute and calls Update with the new subtitle.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            SetSubTitleText();
            Update();
        }

        public override void DeActivate()
        {
            // A timer exists only if Activate ran with type L. The handler is removed before
            // disposal, so no tick can fire afterwards.
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Tick -= new EventHandler(timer_Tick);
                timer.Dispose();
            }

            base.DeActivate();
        }

        #endregion
    }
}
