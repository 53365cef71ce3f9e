using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource cnvMicIcon: the crossed-out microphone glyph while outgoing audio is muted,
    /// otherwise the microphone glyph (FontAwesome).
    /// </summary>
    public class MicIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? Icons.FAMicSlash : Icons.FAMic;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
