using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvFailIcon: the cross glyph (IcoMoon font) when the bound check failed,
    /// otherwise no text.
    /// </summary>
    public class FailIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? Icons.IMCross : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
