/*
 * Lists a year's public holidays and tells whether a date is one.
 */
using System;
using System.Collections.Generic;

namespace MobileAlarmCentral
{
    public interface INorwayHolidaysService
    {
        IList<DateTime> PublicHolidays(int year);

        bool IsPublicHoliday(DateTime date);
    }
}
