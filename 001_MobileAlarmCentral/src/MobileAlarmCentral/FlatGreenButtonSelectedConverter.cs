using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvFlatGreenButtonSelected: the background of a FlatGreenButton toggle: filled
    /// green while it is on (the bound value), otherwise transparent, so only its green border
    /// shows.
    /// </summary>
    public class FlatGreenButtonSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? (Color)Application.Current.Resources["MainSeaGreenColor"] : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
