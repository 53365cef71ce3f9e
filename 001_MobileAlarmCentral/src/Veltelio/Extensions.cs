using System;
using System.Collections.Generic;
using System.Globalization;

namespace Veltelio
{
    /// <summary>
    /// All parsing and formatting helpers use the invariant culture so a device locale cannot
    /// change results.
    /// </summary>
    public static class Extensions
    {
        private static readonly CultureInfo InvariantCultureInfo = CultureInfo.InvariantCulture;

        public static bool TryParseInvariantInt(this string s, out int result)
        {
            return int.TryParse(s, NumberStyles.Integer, InvariantCultureInfo, out result);
        }

        public static bool TryParseInvariantFloat(this string s, out float result)
        {
            return float.TryParse(s, NumberStyles.Float, InvariantCultureInfo, out result);
        }

        public static bool TryParseInvariantDouble(this string s, out double result)
        {
            return double.TryParse(s, NumberStyles.Float, InvariantCultureInfo, out result);
        }

        public static string ToInvariantString(this int i)
        {
            return i.ToString(InvariantCultureInfo);
        }

        /// <summary>
        /// Returns null both for null input and for text that fails to parse.
        /// </summary>
        public static int? ToNullInt(this string s)
        {
            int result;
            if (!TryParseInvariantInt(s, out result))
            {
                return null;
            }
            return result;
        }

        public static float? ToNullFloat(this string s)
        {
            float result;
            if (!TryParseInvariantFloat(s, out result))
            {
                return null;
            }
            return result;
        }

        private static readonly DateTime UnixEpoch = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Milliseconds since 1970-01-01 UTC, truncated; local times are converted to UTC first.
        /// </summary>
        public static long ToJavaScriptDateTime(this DateTime dateTime)
        {
            return (long)dateTime.ToUniversalTime().Subtract(UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// Tries the keys in order and returns the first hit; an empty key list yields default and
        /// false.
        /// </summary>
        public static bool TryGetValue<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys, out TValue value)
        {
            foreach (var key in keys)
            {
                if (dictionary.TryGetValue(key, out value))
                    return true;
            }
            value = default;
            return false;
        }
    }
}
