using System;

namespace Evvinia.CEApp.FormatProviders
{
	/// <summary>
	/// Internal format provider for upTime string
	/// Uses the custom format specifier, delimit by comma
	/// Input: "{0:Days,Hours,Minutes}", "{0:Days,Hours}", "{0:Minutes}"
	/// Output: Days: %, Hours: %, Minutes: %
	/// </summary>
	class UpTimeFormatProv : IFormatProvider, ICustomFormatter
	{
		#region ICustomFormatter Members

		public object GetFormat(Type formatType)
		{
			return this;
		}

		// Check only the function return
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			string resultStr = String.Empty;

			string appInfo = arg as string;
			if (appInfo != null)
			{
				string[] strArray = appInfo.Split(new char[] { ',' });

				switch (format)
				{
					case "FunctionHelp":
						TimeSpan uTime = Clock.DeviceUpTime;
						resultStr = String.Format(strArray[0],
                            uTime.Days,
                            uTime.Hours,
                            uTime.Minutes);
						break;
					default:
						break;
				}
			}

			return resultStr;
		}

		#endregion
	}
}
