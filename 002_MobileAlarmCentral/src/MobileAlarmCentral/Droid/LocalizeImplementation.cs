using Java.Util;
using System;
using System.Globalization;
using System.Threading;
using MobileAlarmCentral.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(LocalizeImplementation))]
namespace MobileAlarmCentral.Droid
{
    public class LocalizeImplementation : ILocalize
    {
        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Order of attempts: the mapped Android locale, then the language part alone, then
        /// English, so a CultureInfo is always returned.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo()
        {
            var netLanguage = "en";

            var androidLanguage = Locale.Default;
            // Android locales use underscores, for example "de_CH"; .NET expects "de-CH".
            netLanguage = AndroidToDotnetLanguage(androidLanguage.ToString().Replace("_", "-"));

            CultureInfo ci = null;
            try
            {
                ci = new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException)
            {
                // Android locale not valid .NET culture (eg. "en-ES" : English in Spain)
                // fallback to first characters, in this case "en"
                try
                {
                    var fallback = ToDotnetFallbackLanguage(new PlatformCulture(netLanguage));
                    ci = new CultureInfo(fallback);
                }
                catch (CultureNotFoundException)
                {
                    // Android language not valid .NET culture, falling back to English
                    ci = new CultureInfo("en");
                }
            }
            return ci;
        }
        /// <summary>
        /// Maps Android locale codes that .NET does not accept, or names differently, to codes it
        /// does; any other code passes through unchanged.
        /// </summary>
        string AndroidToDotnetLanguage(string androidLanguage)
        {
            var netLanguage = androidLanguage;
            switch (androidLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET (id-ID)
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
                    // add more application-specific cases here (if required) 
                    // ONLY use cultures that have been tested and known to work
            }
            return netLanguage;
        }
        /// <summary>
        /// Used only after the full code failed; it keeps just the language part of the identifier,
        /// with "gsw" mapped to Swiss German.
        /// </summary>
        string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            var netLanguage = platCulture.LanguageCode; // use the first part of the identifier (two chars, usually);
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
                    break;
                    // add more application-specific cases here (if required) 
                    // ONLY use cultures that have been tested and known to work
            }
            return netLanguage;
        }
    }
}
