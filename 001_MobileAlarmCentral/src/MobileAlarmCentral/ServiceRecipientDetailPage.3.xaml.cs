/*
 * Builds the cell template for one service recipient in a list: a card with a single 60-unit row
 * holding the name, a small progress chart with its progress text on top, and a trailing arrow
 * glyph. Every shown value comes from bindings, so the item's BindingContext must expose "name",
 * "progressChartIsVisible", "plotModel" and "progress". Styles and colors are read through
 * FindResource when the cell is built.
 */
using OxyPlot.Xamarin.Forms;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    public partial class ServiceRecipientDetailPage
    {
        private ViewCell CreateRecipientCell()
        {
            var grid = new Grid
            {
                Padding = new Thickness(5)
            };
            // The star column gets whatever width remains after the fixed 50-unit chart column,
            // the 10-unit arrow column and the grid's column spacing.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });

            // Tail truncation keeps a long name on one line inside the star column instead of
            // growing the 60-unit row.
            var nameLabel = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindResource("PrimaryHeaderLabelWhiteBackground"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            nameLabel.SetBinding(Label.TextProperty, "name");
            grid.Children.Add(nameLabel);

            var progressChart = new PlotView
            {
                HeightRequest = 50.0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50.0
            };
            Grid.SetRow(progressChart, 0);
            Grid.SetColumn(progressChart, 1);
            // The chart and the label below share column 1 and this visibility binding, so they
            // appear and disappear together.
            progressChart.SetBinding(VisualElement.IsVisibleProperty, "progressChartIsVisible");
            progressChart.SetBinding(PlotView.ModelProperty, "plotModel");
            grid.Children.Add(progressChart);

            var progressLabel = new Label
            {
                FontSize = 11.0,
                HeightRequest = 50.0,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("PrimaryHeaderLabelWhiteBackground"),
                VerticalTextAlignment = TextAlignment.Center,
                WidthRequest = 50.0
            };
            Grid.SetRow(progressLabel, 0);
            Grid.SetColumn(progressLabel, 1);
            progressLabel.SetBinding(VisualElement.IsVisibleProperty, "progressChartIsVisible");
            progressLabel.SetBinding(Label.TextProperty, "progress");
            // Added after the chart, so the label draws over it and its centered text sits in the
            // middle of the 50 by 50 chart.
            grid.Children.Add(progressLabel);

            // This label has no binding, so each row shows the same glyph from the
            // FontAwesomeSolid font.
            var arrowLabel = new Label
            {
                FontFamily = "FontAwesomeSolid",
                Text = "\uF105",
                TextColor = (Color)FindResource("SystemGray2"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(arrowLabel, 0);
            Grid.SetColumn(arrowLabel, 2);
            grid.Children.Add(arrowLabel);

            // The 5-unit bottom margin leaves a gap between consecutive cards.
            var frame = new Frame
            {
                Margin = new Thickness(0.0, 0.0, 0.0, 5.0),
                Padding = new Thickness(5.0, 0.0, 5.0, 0.0),
                BackgroundColor = (Color)FindResource("CardBackgroundLight"),
                HasShadow = false,
                Content = grid
            };

            return new ViewCell { View = frame };
        }
    }
}
