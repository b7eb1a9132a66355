using System;

namespace Evvinia.CEApp
{
	public static class DateList
	{
		public static DateItemBoundList GetDatesForList(int DayRange)
		{
			DateItemBoundList retval = new DateItemBoundList();
			DateTime dtNow = Evvinia.CEApp.Clock.Now.Date;
			DateTime tomorrow = dtNow.AddDays(1);

            retval.InitialSelection = new NamedDateItem(dtNow, "Today");
			retval.Add(retval.InitialSelection);
			if (DayRange > 0)
            {
                retval.Add(new NamedDateItem(tomorrow, "Tomorrow"));
            	for (int i = 2; i <= DayRange; i++)
                {
                    retval.Add(new StandardDateItem(dtNow.AddDays(i)));
				}
			}
			return retval;
		}

		public static DateItemBoundList GetDatesForList(int DayRange,
			bool SaturdayAsWorkingDay,
			bool SundayAsWorkingDay)
		{
			DateItemBoundList retval = new DateItemBoundList();
			DateTime dtNow = Evvinia.CEApp.Clock.Now;
			DateTime dtToday = dtNow.Date;
			DateTime dtTomorrow = dtToday.AddDays(1);
			DateTime firstAddedDate;
			switch (dtNow.DayOfWeek)
            {
				case DayOfWeek.Sunday:
					if (SundayAsWorkingDay)
                    {
                        // Today & Tomorrow
                        retval.InitialSelection = new NamedDateItem(dtToday, "Today");
						retval.Add(retval.InitialSelection);
						firstAddedDate = dtToday;
					}
                    else
                    {
						// Tomorrow & Monday
                        retval.Add(new StandardDateItem(dtToday.AddDays(1)));
						firstAddedDate = dtToday.AddDays(1);
					}
					break;
				case DayOfWeek.Saturday:
					if (SaturdayAsWorkingDay)
                    {
                        // Today Only
                        retval.InitialSelection = new NamedDateItem(dtToday, "Today");
						retval.Add(retval.InitialSelection);
						firstAddedDate = dtToday;
					}
                    else
                    {
						if (SundayAsWorkingDay)
                        {
							// Tomorrow & Monday
                            retval.InitialSelection = new NamedDateItem(dtTomorrow, "Tommorow");
							retval.Add(retval.InitialSelection);
							firstAddedDate = dtToday.AddDays(1);
						}
                        else
                        {
							// Only Monday
							retval.Add(new StandardDateItem(dtToday.AddDays(2)));
							firstAddedDate = dtToday.AddDays(2);
						}
					}
					break;
				default:
					// Today Only							
                    retval.InitialSelection = new NamedDateItem(dtToday, "Today");
					retval.Add(retval.InitialSelection);
					firstAddedDate = dtToday;
					break;
			}

			if (DayRange > 0)
            {
				// "Tomorrow" is a "Named" Date Item 
				// but if we have already added a record thats tomorrow then the next day is not a named date item "Tommorow"
				// but a Standard date item
				// NOTE: a standard date item will also include the day it was in the name - a named date item will not
				if (firstAddedDate == dtToday)
                {
					retval.Add(new NamedDateItem(dtTomorrow, "Tomorrow"));
					for (int i = 2; i <= DayRange; i++)
                    {
						retval.Add(new StandardDateItem(dtToday.AddDays(i)));
					}
				}
                else
                {
					for (int i = 1; i <= DayRange; i++)
                    {
						retval.Add(new StandardDateItem(firstAddedDate.AddDays(i)));
					}
				}
			}

			return retval;
		}
	}
}
