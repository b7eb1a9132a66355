/*
 * Formats an MTaskData item for display by code: "TSZ" gives a translated expected-size phrase and
 * "TNS" a translated not-started phrase. A translator named "TaskData" is fetched on every call.
 * Arguments that are not MTaskData yield an empty string, and unknown codes for task data throw
 * ArgumentException.
 */
namespace Evvinia.CEApp.FormatProviders
{
    using System;

    using BraneRio;

    public class TaskDataFormatProvider : IFormatProvider, ICustomFormatter
    {

        #region IFormatProvider Members

        public object GetFormat(Type formatType)
        {
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            ITranslator trans = TranslatorFactory.ForName("TaskData");
            string argument = string.Empty;

            if (arg is MTaskData)
            {
                MTaskData taskData = arg as MTaskData;

                switch (format)
                {
                    case "TSZ":
                        {
                            if (string.IsNullOrEmpty(taskData.TaskSize))
                                argument = string.Empty;
                            else
                                argument = trans.TranslateFormat(format, trans.Text("Expected"), taskData.TaskSize);
                            break;
                        }
                    case "TNS":
                        {
                            argument = trans.Translate(format, trans.Text("NotStarted"));
                            break;
                        }
                    default:
                        {
                            throw new ArgumentException(string.Format("Don't know how to format '{0}'", format));
                        }
                }
  
            }

            return argument;
        }

        #endregion

    }

}
