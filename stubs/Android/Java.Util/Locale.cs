// Stands in for Java.Util.Locale (Mono.Android): the device locale, taken from this machine's culture (language_COUNTRY, as Java prints it).
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private readonly string _language;
        private readonly string _country;

        /// <summary>
        /// Case is kept as passed; Java's Locale lowercases the language and uppercases the
        /// country.
        /// </summary>
        public Locale(string language, string country = "")
        {
            _language = language ?? string.Empty;
            _country = country ?? string.Empty;
        }

        public static Locale Default
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (culture.Equals(CultureInfo.InvariantCulture)) return new Locale("en", "US");
                string[] parts = culture.Name.Split('-');
                return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : string.Empty);
            }
        }

        public string Language => _language;

        public string Country => _country;

        public override string ToString() => _country.Length == 0 ? _language : _language + "_" + _country;
    }
}
