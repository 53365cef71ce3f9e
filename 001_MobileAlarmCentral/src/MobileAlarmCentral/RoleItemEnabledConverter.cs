using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvRoleItemEnabled: the text colour of a role or department: grey when it has
    /// expired (the bound value), otherwise black.
    /// </summary>
    public class RoleItemEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? (Color)Application.Current.Resources["GraySemiDarkColor"] : (Color)Application.Current.Resources["SystemBlack"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
