/*
 * Builds a subtitle that sums up job counts from a JobStats object when it is formatted with the
 * "STD" code. The translator is looked up once in the constructor and reused. StandardFormat joins
 * a no-jobs, new-jobs or to-do phrase with an alert phrase whose wording is chosen by grammatical
 * number.
 */
using System;
using Evvinia.CEApp.AppWide;


namespace Evvinia.CEApp.FormatProviders
{
    public class JobStatusCountFormatProvider: IFormatProvider, ICustomFormatter
    {
        private const string Name = "RunActivitiesMenuItem";
        /// <summary>
        /// Set once at construction, so every later lookup reuses the same translator.
        /// </summary>
        private readonly ITranslator translator;

        public JobStatusCountFormatProvider()
        {
            translator = TranslatorFactory.ForName(Name);
        }

        public object GetFormat(System.Type formatType)
        {
            return this;
        }

        private string StandardFormat(JobStats jobStats)
        {
            string subTitle = "";


            if (jobStats.TotalJobs == 0)
            {
                subTitle = translator.Text("SubTitle_NoJobsAvailable");
            }

            if (jobStats.NewJobs > 0)
            {
                string newJobs = string.Format(translator.Text("SubTitle_NewJobs"), jobStats.NewJobs);
                if (jobStats.ToDoJobs > 0)
                {
                    string todoJobs = string.Format(translator.Text("SubTitle_TodoJobs"), jobStats.ToDoJobs);
                    subTitle = string.Format("{0}, {1}", newJobs, todoJobs);
                }
                else
                {
                    subTitle = newJobs;
                }
            }
            else if (jobStats.ToDoJobs > 0)
            {
                subTitle = string.Format(translator.Text("SubTitle_TodoJobs"), jobStats.ToDoJobs);
            }


            // Alert and overdue jobs are counted together. With 1 alert and 2 overdue, totalAlerts
            // is 3, the text key comes from the grammatical number of 3, and the phrase is
            // appended after a space.
            int totalAlerts = jobStats.AlertJobs + jobStats.OverdueJobs;
            if (totalAlerts > 0)
            {
                string alerts;
                // The category comes from TranslatorFactory, so which key a count uses depends on
                // the active language's rules; any category not listed uses the plural text.
                switch (TranslatorFactory.CalculateGrammaticalNumber(totalAlerts))
                {
                    case GrammaticalNumber.Nullar:
                        alerts = translator.Text("SubTitle_AlertNullar");
                        break;
                    case GrammaticalNumber.Singular:
                        alerts = translator.Text("SubTitle_AlertSingular");
                        break;
                    case GrammaticalNumber.Dual:
                        
                        alerts = translator.Text("SubTitle_AlertDual");
                        break;
                    case GrammaticalNumber.Paucal:
                        
                        alerts = translator.Text("SubTitle_AlertPaucal");
                        break;
                    default:
                        alerts = translator.Text("SubTitle_AlertPlural");
                        break;
                }
                string alertSubTitle = string.Format(alerts, totalAlerts);

                if (subTitle != "")
                {
                    subTitle = string.Format("{0} {1}", subTitle, alertSubTitle);
                }
                else
                {
                    subTitle = alertSubTitle;
                }
            }

            return subTitle;
        }


        #region IFormatProvider Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            var jobStats = arg as JobStats;
            // A JobStats with any code other than STD gives an empty string, and any other
            // argument is returned through its own ToString.
            if (jobStats != null)
            {
                switch (format)
                {
                    case "STD":
                        {
                            return StandardFormat(jobStats);
                        }
                    default:
                        {
                            return "";
                        }

                }
            }
            return arg.ToString();
        }

        #endregion
    }
}
