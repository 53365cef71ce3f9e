/*
 * Builds the item template for message cards in code: each item becomes a rounded frame holding
 * one label bound to the item's messageText. Colours, styles and the width source come from
 * FindResource, which checks the page's resources before the application's.
 */
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfComboBox.XForms;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.Extensions;

namespace MobileAlarmCentral
{
    public partial class ServiceRecipientDetailPage : ContentPageBase
    {
        private DataTemplate CreateMessageTemplate()
        {
            // The factory runs for each created item, so every card gets its own views.
            return new DataTemplate(() =>
            {
                var grid = new Grid();

                var frame = new Frame
                {
                    Margin = new Thickness(0, 0, 10, 0),
                    Padding = new Thickness(10, 10, 10, 0),
                    BackgroundColor = (Color)FindResource("MessageBubbleBackgroundLight"),
                    CornerRadius = 10f,
                    Style = (Style)FindResource("CardView")
                };
                // Width binds to the vm resource rather than the item, so all cards share one
                // computed CalculatedCellWidth.
                frame.SetBinding(VisualElement.WidthRequestProperty,
                    new Binding("CalculatedCellWidth", source: FindResource("vm")));

                var stack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };

                var messageLabel = new Label
                {
                    LineBreakMode = LineBreakMode.WordWrap,
                    MaxLines = 2,
                    Style = (Style)FindResource("PrimaryLabel"),
                    TextColor = (Color)FindResource("SystemBlack"),
                    VerticalOptions = LayoutOptions.Center
                };
                // This binding is resolved against each item's BindingContext; long text wraps and
                // stops after two lines.
                messageLabel.SetBinding(Label.TextProperty, "messageText");

                stack.Children.Add(messageLabel);
                frame.Content = stack;
                grid.Children.Add(frame);
                return grid;
            });
        }

        private object FindResource(string key)
        {
            // Page entries shadow application entries that use the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The indexer throws if the key is missing here too.
            return Application.Current.Resources[key];
        }
    }
}
