// Stands in for Xamarin.CommunityToolkit's ItemSelectedEventArgsConverter: gives the selected item of a ListView's ItemSelected event.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Converters
{
    public class ItemSelectedEventArgsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : ((SelectedItemChangedEventArgs)value).SelectedItem;
        }

        /// <summary>
        /// An item cannot be turned back into the event's arguments.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
