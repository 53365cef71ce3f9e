using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvSearchIcon: the close glyph while the search bar is shown, otherwise the
    /// search glyph (FontAwesome).
    /// </summary>
    public class SearchIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? Icons.FATimes : Icons.FASearch;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
