using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// App resource answerParser: the text shown for one chosen answer of a multiple-selection
    /// checklist result, its name, followed by its time as hh:mm when the option carries a time.
    /// A value that is not a ResultOption is shown as it is.
    /// </summary>
    public class AnswerParserConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ResultOption option))
                return value;

            return option.timeActivated
                ? $"{option.name} {option.hour:00}:{option.minute:00}"
                : option.name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
