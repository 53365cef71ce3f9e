/*
 * Culture-independent parsing and formatting helpers, plus a dictionary lookup that tries several
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Veltelio
{
    public static class Extensions
    {
        private static readonly CultureInfo InvariantCultureInfo = CultureInfo.InvariantCulture;
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        
        /// <summary>
        /// NumberStyles.Integer accepts surrounding whitespace and a leading sign but no decimal
        /// point, so "12.0" fails.
        /// </summary>
        public static bool TryParseInvariantInt(this string s, out int result)
        {
            return int.TryParse(s, System.Globalization.NumberStyles.Integer, InvariantCultureInfo, out result);
        }

        public static bool TryParseInvariantFloat(this string s, out float result)
        {
            return float.TryParse(s, NumberStyles.Float, InvariantCultureInfo, out result);
        }

        public static bool TryParseInvariantDouble(this string s, out double result)
        {
            // Float style with the invariant culture: "1.5" parses and "1,5" fails whatever the
            // machine's locale.
            return double.TryParse(s, NumberStyles.Float, InvariantCultureInfo, out result);
        }

        public static string ToInvariantString(this int i)
        {
            return i.ToString(InvariantCultureInfo);
        }

        public static int? ToNullInt(this string s)
        {
            // Returns null instead of throwing when the text is not an integer, including when the
            // text is null.
            return (s.TryParseInvariantInt(out int result)) ? (int?)result : null;
        }

        public static float? ToNullFloat(this string s)
        {
            return (s.TryParseInvariantFloat(out float result)) ? (float?)result : null;
        }

        public static long ToJavaScriptDateTime(this DateTime dateTime)
        {
            // Converts to UTC first, then counts milliseconds from UnixEpoch; a UTC time 2.5
            // seconds after it gives 2500.
            return (long)dateTime.ToUniversalTime().Subtract(UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// Tries the keys in order and returns the first hit; if none is found, value is default
        /// and the result is false.
        /// </summary>
        public static bool TryGetValue<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys, out TValue value)
        {
            foreach (var key in keys)
            {
                if (dictionary.TryGetValue(key, out value))
                {
                    return true;
                }
            }

            value = default(TValue);

            return false;
        }
    }
}
