namespace MobileAlarmCentral
{
    using System;

    /// <summary>
    /// Respectively <see cref="DateTime"/> and <see cref="TimeSpan"/>
    /// extensions.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Check if date time is yesterday.
        /// </summary>
        /// <param name="dt">Date time.</param>
        /// <returns>Bool value of yesterday.</returns>
        public static bool IsYesterday(this DateTime dt)
        {
            DateTime Today = DateTime.Today;
            DateTime Yesterday = Today.AddDays(-1);

            // Half-open range from yesterday 00:00 up to, but not including, today 00:00. So 23:59
            // yesterday gives true and 00:00 today gives false. Both bounds are local time, so dt
            // should be local too.
            if (dt >= Yesterday && dt < Today)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if date time is today.
        /// </summary>
        /// <param name="dt">Date time.</param>
        /// <returns>Bool value of today.</returns>
        public static bool IsToday(this DateTime dt)
        {
            return dt.Date == DateTime.Today;
        }

        /// <summary>
        /// Gives the Today or Yesterday text, or else day.month, followed by 24-hour time. For
        /// example, 3 November at 09:30 two days back gives "03.11 09:30". No year is shown, so
        /// dates from other years look alike.
        /// </summary>
        public static string ToNorwegianShort(this DateTime dt)
        {
            string dateString = string.Empty;
            if(dt.IsToday())
            {
                dateString = Resx.AppResources.Today;
            }
            else if(dt.IsYesterday())
            {
                dateString = Resx.AppResources.Yesterday;
            }
            else
            {
                dateString = dt.ToString("dd.MM");
            }

            return $"{dateString} {dt.ToString("HH:mm")}";
        }
    }
}
