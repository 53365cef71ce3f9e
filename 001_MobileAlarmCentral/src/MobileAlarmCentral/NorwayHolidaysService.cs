/*
 * Answers Norwegian public holiday questions by delegating to the PublicHoliday library, creating
 * a new NorwayPublicHoliday calculator on every call and keeping no state.
 */
using System;
using System.Collections.Generic;
using PublicHoliday;

namespace MobileAlarmCentral
{
    public class NorwayHolidaysService : INorwayHolidaysService
    {
        public IList<DateTime> PublicHolidays(int year)
        {
            return new NorwayPublicHoliday().PublicHolidays(year);
        }

        public bool IsPublicHoliday(DateTime date)
        {
            return new NorwayPublicHoliday().IsPublicHoliday(date);
        }
    }
}
