using System;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A platform locale identifier ("en-US", "gsw-CH") split into its language part and the rest.
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));

            PlatformString = platformCultureString.Replace("_", "-");
            var dashIndex = PlatformString.IndexOf("-", StringComparison.Ordinal);
            LanguageCode = dashIndex > 0 ? PlatformString.Substring(0, dashIndex) : PlatformString;
        }

        public string PlatformString { get; }

        public string LanguageCode { get; }
    }
}
