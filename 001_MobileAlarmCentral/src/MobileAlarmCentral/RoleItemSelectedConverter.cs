using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvRoleItemSelected: the row background of a role, department or tracker list
    /// item: the light grey highlight when the item is selected, otherwise transparent.
    /// </summary>
    public class RoleItemSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? (Color)Application.Current.Resources["LightGrayBackgroundColor2"] : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
