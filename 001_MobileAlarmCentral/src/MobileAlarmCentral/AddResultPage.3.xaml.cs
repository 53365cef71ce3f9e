/*
 * Builds, in code, two DataTemplates for this page's item lists and a resource lookup they share.
 * The color template shows each item's "name" in a centered label inside a frame whose background
 * is bound to the item's "color". The result template returns a ViewCell with a grid: a truncated
 * name on the left and a glyph shown only for selected items. Both templates get their styles and
 * colors through FindResource, which checks the page's resources before the application's.
 */
using Syncfusion.XForms.ComboBox;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class AddResultPage : ContentPageBase
    {
        #region Item templates

        private DataTemplate CreateColorItemTemplate()
        {
            // The lambda is a factory that runs per displayed item, so every item gets its own
            // label and frame instances.
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("PrimaryLabelWhiteBackground"),
                    TextColor = (Color)FindResource("SystemBlack"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // Paths are resolved against each item's BindingContext, so items need "name" and
                // "color" members for these to show anything.
                label.SetBinding(Label.TextProperty, "name");

                var frame = new Frame
                {
                    Padding = new Thickness(10, 0, 10, 0),
                    CornerRadius = 3f,
                    HasShadow = false,
                    Content = label
                };
                frame.SetBinding(VisualElement.BackgroundColorProperty, "color");

                return frame;
            });
        }

        private DataTemplate CreateResultItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // One 60-unit row; the star column takes whatever width the fixed 30-unit column
                // leaves, e.g. 300 wide gives the name 270.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("PrimaryHeaderLabelWhiteBackground"),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                nameLabel.SetBinding(Label.TextProperty, "name");
                Grid.SetRow(nameLabel, 0);
                Grid.SetColumn(nameLabel, 0);
                grid.Children.Add(nameLabel);

                var checkLabel = new Label
                {
                    FontFamily = "FontAwesomeSolid",
                    Text = "\uF00C",
                    TextColor = (Color)FindResource("ButtonColorDark"),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The glyph appears only while the item's "_selected" value is true.
                checkLabel.SetBinding(VisualElement.IsVisibleProperty, "_selected");
                Grid.SetRow(checkLabel, 0);
                Grid.SetColumn(checkLabel, 1);
                grid.Children.Add(checkLabel);

                var frame = new Frame
                {
                    Margin = new Thickness(0, 8, 0, 0),
                    Padding = new Thickness(5, 0, 5, 0),
                    BackgroundColor = (Color)FindResource("CardBackgroundDark"),
                    HasShadow = false,
                    Content = grid
                };

                // Unlike the color template, which returns the Frame itself, this one wraps it in
                // a ViewCell.
                return new ViewCell { View = frame };
            });
        }

        private object FindResource(string key)
        {
            // A key defined on the page shadows the same key in application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }

        #endregion
    }
}
