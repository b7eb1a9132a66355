/*
 * Formats the current clock time into help text. For the FunctionHelp key, the argument text up to
 * its first comma is used as a composite format string with Clock.Now as placeholder {0}. Other
 * keys give an empty string.
 */
using System;

using System; 
using Evvinia.CEApp;
using log4net;

namespace Evvinia.CEApp.FormatProviders
{
    internal class DateFormatProv : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            return this;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            string stringFormat = string.Empty;
            string fmt = arg as string;

            if (fmt != null)
            {
                string[] parts = fmt.Split(',');

                switch (format)
                {
                    case "FunctionHelp":
                        stringFormat = string.Format(parts[0], Clock.Now);
                        break;
                }
            }

            return stringFormat;
        }
    }
}
