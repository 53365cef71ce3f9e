/*
 * Provides stateless string helpers for the UI and networking. They map a fixed call name to a
 * localized label and build up to two uppercase initials from a name through a chain of regex
 * passes. They also resolve a host to its first IPv4 address and check digit-only text and
 * phone-number shape.
 */
using MobileAlarmCentral.Resx;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace MobileAlarmCentral
{
    public static class StringUtils
    {
        public const string StartConversation = "Start samtale";
        public static string GetCallDisplayName(string displayName)
        {
            // The comparison is exact and case-sensitive. Any other name, null included, is
            // returned as given.
            if (displayName == StartConversation)
            {
                return AppResources.AlarmDevice;
            }
            return displayName;
        }

        public static string ExtractInitialsFromName(string name)
        {
            // Null or empty input gives the upper-cased localized "na" resource instead of
            // initials.
            if (string.IsNullOrEmpty(name)) return AppResources.na.ToUpperInvariant();
            // Letters, spaces, Roman Numerals and some prefixes only
            string initials = Regex.Replace(name, @"[\p{P}\p{S}\p{C}\p{N}]+", "");
            // Compress white spaces
            initials = Regex.Replace(initials, @"\p{Z}+", " ");
            // Remove single letter suffixes (including Roman Numerals)
            initials = Regex.Replace(initials.Trim(), @"\s+(?:[JS]R|I{1,3}|I[VX]|VI{0,3})$", "", RegexOptions.IgnoreCase);
            // First letter of first name and first name or prefix and first character of most or second name
            initials = Regex.Replace(initials, @"^(\p{L})[^\s]*(?:\s+(?:\p{L}+\s+(?=\p{L}))?(?:(\p{L})\p{L}*)?)?$", "$1$2").Trim();
            // For example, "Anne Marie Berg" gives "AB" because the lookahead group skips the
            // middle word, and "Cher" gives "C". With four or more words the last pattern does not
            // match, the text stays whole, and its first two characters are kept, so "Ola Per Nils
            // Hansen" gives "OL".
            if (initials.Length > 2) initials = initials.Substring(0, 2);
            return initials.ToUpperInvariant();
        }

        public static string GetIPAddress(string hostNameOrAddress)
        {
            try
            {
                var addresses = Dns.GetHostAddresses(hostNameOrAddress);
                // Only the first IPv4 address is used and IPv6 entries are skipped. Any failure,
                // including a name that does not resolve, falls through to null.
                IPAddress ipAddress = addresses.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
                if (ipAddress != null)
                {
                    return ipAddress.ToString();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static bool IsDigitsOnly(string str)
        {
            // A null string throws NullReferenceException from foreach, and an empty string
            // returns true. The char range test accepts only ASCII 0 to 9.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        public static bool IsValidPhoneNumber(string input)
        {
            if (string.IsNullOrEmpty(input))
                return false;

            // Allows an optional leading +, then 8 to 15 digits in all. After trimming,
            // "+4712345678" passes and "1234567" fails. \d in .NET also matches non-ASCII decimal
            // digits.
            string pattern = @"^\+?[0-9]\d{7,14}$";
            string phoneNumber = input.Trim();

            Match match = Regex.Match(phoneNumber, pattern, RegexOptions.IgnoreCase);

            return match.Success;
        }
    }
}
