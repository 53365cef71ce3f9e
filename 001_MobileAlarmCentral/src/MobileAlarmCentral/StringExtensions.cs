namespace MobileAlarmCentral
{
    using System;

    /// <summary>
    ///  <see cref="String"/> extensions.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Makes the first letter upper case and the rest lower case.
        /// </summary>
        /// <param name="str">The string to convert.</param>
        /// <returns>The converted string, or empty if the input is empty.</returns>
        public static string ToCamelCase(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            // The first char is upper-cased with the current culture and the rest lower-cased
            // invariantly. For example, "aLARM" gives "Alarm".
            return char.ToUpper(str[0]) + str.ToLowerInvariant().Substring(1);
        }
    }
}
