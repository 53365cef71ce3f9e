using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvStringCase: changes the case of a text. The parameter "u" gives upper case
    /// and "l" lower case; any other parameter leaves the text as it is. Without a culture the
    /// current culture's rules are used.
    /// </summary>
    public class StringCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string text))
                return value;

            switch (parameter as string)
            {
                case "u":
                case "U":
                    return text.ToUpper(culture ?? CultureInfo.CurrentCulture);
                case "l":
                case "L":
                    return text.ToLower(culture ?? CultureInfo.CurrentCulture);
                default:
                    return text;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
