/*
 * Culture-independent parsing and formatting helpers, plus small conversions for dates,
 * dictionaries, sockets and strings. Every parse and format here uses the invariant culture, so a
 * decimal point is "." whatever the machine's locale, and the nullable variants turn a failed
 * parse into null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;

namespace Veltelio
{
    public static class Extensions
    {
        private static readonly CultureInfo InvariantCultureInfo = CultureInfo.InvariantCulture;

        /// <summary>
        /// NumberStyles.Integer allows surrounding whitespace and a leading sign but no separators,
        /// so " -12" parses while "1,000" and "1.5" do not.
        /// </summary>
        public static bool TryParseInvariantInt(this string s, out int result)
        {
            return int.TryParse(s, NumberStyles.Integer, InvariantCultureInfo, out result);
        }

        /// <summary>
        /// NumberStyles.Float accepts a decimal point and an exponent but not thousands separators,
        /// so "1.5e3" gives 1500 and "1,5" fails.
        /// </summary>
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
        /// Null, empty or non-numeric text gives null instead of 0.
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
        /// Milliseconds since UnixEpoch in UTC; a Local or Unspecified value is treated as local
        /// time and converted first. One and a half seconds after the epoch gives 1500, and the
        /// cast drops any fraction of a millisecond.
        /// </summary>
        public static long ToJavaScriptDateTime(this DateTime dateTime)
        {
            return (long)dateTime.ToUniversalTime().Subtract(UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// Keys are tried in order and the first one present wins. With no match or no keys, value
        /// is default and the result is false.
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

        /// <summary>
        /// False instead of an exception when the client was closed or disposed.
        /// </summary>
        public static bool SafeIsConnected(this TcpClient tcpClient)
        {
            try
            {
                return tcpClient.Client != null && tcpClient.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 24-hour form "yyyy-MM-dd HH:mm:ss"; a UTC time gets the military zone letter Z. Without
        /// the argument the DateTime's kind tells whether it is UTC.
        /// </summary>
        public static string ToMilitaryDateTime(this DateTime dateTime, bool? isUtc = null)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", InvariantCultureInfo)
                + ((isUtc ?? dateTime.Kind == DateTimeKind.Utc) ? "Z" : string.Empty);
        }

        /// <summary>
        /// Separators in a row and at the ends leave no empty entries, so "a\r\n\r\nb" split on CR
        /// and LF gives "a" and "b".
        /// </summary>
        public static string[] SplitNoEmpty(this string s, params char[] separators)
        {
            return s.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The text after the first (ordinal) occurrence of value, for example "DNS Name=host"
        /// with "=" gives "host"; the whole text when value does not occur.
        /// </summary>
        public static string OrdFromFirstIndexEndOf(this string s, string value)
        {
            var index = s.IndexOf(value, StringComparison.Ordinal);
            return index == -1 ? s : s.Substring(index + value.Length);
        }
    }
}
