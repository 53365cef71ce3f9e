/*
 * Formats a duration as localized elapsed-time text, using seconds below one minute, minutes below
 * one hour, hours below one day and days otherwise. Both methods use the same thresholds. The long
 * form appends the Since resource and picks singular or plural for every unit. The short form
 * leaves out Since and uses abbreviations for seconds and minutes.
 */
namespace MobileAlarmCentral
{
    using System;

    /// <summary>
    /// <see cref="TimeSpan"/> extensions.
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Check what number is the time, is reported as second,
        /// minutes, hours or days.
        /// </summary>
        /// <param name="timeSpan">TimeSpan variable.</param>
        /// <returns>Gives the number as second.</returns>
        public static string ToNorwegianElapsed(this TimeSpan timeSpan)
        {
            // Zero or negative spans give the na resource instead of a count.
            if (timeSpan.TotalSeconds <= 0)
            {
                return Resx.AppResources.na;
            }

            if (timeSpan.TotalMinutes < 1)
            {
                // The int cast truncates the count, so 0.5 seconds prints 0 with the singular
                // word, since only counts above 1 take the plural.
                string txt = (int)timeSpan.TotalSeconds > 1 ? Resx.AppResources.Seconds : Resx.AppResources.Second;
                // Lowercasing uses the invariant culture, so the result does not depend on the
                // device's culture.
                return $"{(int)timeSpan.TotalSeconds} {txt} {Resx.AppResources.Since}".ToLowerInvariant();
            }

            // For 90 seconds, TotalMinutes is 1.5, so this branch prints 1 with the singular
            // Minute resource.
            if (timeSpan.TotalMinutes < 60)
            {
                string txt = (int)timeSpan.TotalMinutes > 1 ? Resx.AppResources.Minutes : Resx.AppResources.Minute;
                return $"{(int)timeSpan.TotalMinutes} {txt} {Resx.AppResources.Since}".ToLowerInvariant();
            }

            if (timeSpan.TotalHours < 24)
            {
                string txt = (int)timeSpan.TotalHours > 1 ? Resx.AppResources.Hours : Resx.AppResources.Hour;
                return $"{(int)timeSpan.TotalHours} {txt} {Resx.AppResources.Since}".ToLowerInvariant();
            }

            // Reached for spans of 24 hours or more; 36 hours gives TotalDays 1.5 and so 1 with
            // the singular Day resource.
            string txtDay = (int)timeSpan.TotalDays > 1 ? Resx.AppResources.Days : Resx.AppResources.Day;
            return $"{(int)timeSpan.TotalDays} {txtDay} {Resx.AppResources.Since}".ToLowerInvariant();
        }

        /// <summary>
        /// Gives as example, second, instead of reporting seconds.
        /// </summary>
        /// <param name="timeSpan">TimeSpan variable.</param>
        /// <returns>Gives the string for second, minutes, hours or days.</returns>
        public static string ToNorwegianElapsedShort(this TimeSpan timeSpan)
        {
            if (timeSpan.TotalSeconds <= 0)
            {
                return Resx.AppResources.na;
            }

            if (timeSpan.TotalMinutes < 1)
            {
                // Seconds and minutes use one abbreviation whatever the count, unlike hours and
                // days below, which still choose between singular and plural.
                string txt = Resx.AppResources.Sec;
                return $"{(int)timeSpan.TotalSeconds} {txt}".ToLowerInvariant();
            }

            if (timeSpan.TotalMinutes < 60)
            {
                string txt = Resx.AppResources.Min;
                return $"{(int)timeSpan.TotalMinutes} {txt}".ToLowerInvariant();
            }

            if (timeSpan.TotalHours < 24)
            {
                string txt = (int)timeSpan.TotalHours > 1 ? Resx.AppResources.Hours : Resx.AppResources.Hour;
                return $"{(int)timeSpan.TotalHours} {txt}".ToLowerInvariant();
            }

            string txtDay = (int)timeSpan.TotalDays > 1 ? Resx.AppResources.Days : Resx.AppResources.Day;
            return $"{(int)timeSpan.TotalDays} {txtDay}".ToLowerInvariant();
        }
    }
}
