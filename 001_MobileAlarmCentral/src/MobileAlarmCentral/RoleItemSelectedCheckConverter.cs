using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvRoleItemSelectedCheck: the colour of a list item's check mark: blue when the
    /// item is selected, otherwise transparent, so the mark is hidden.
    /// </summary>
    public class RoleItemSelectedCheckConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? (Color)Application.Current.Resources["MainBlueColor"] : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
