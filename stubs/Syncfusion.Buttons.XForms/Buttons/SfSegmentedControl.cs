// Stands in for Syncfusion's SfSegmentedControl: a row of segments, one button per item, of which the tapped one becomes SelectedIndex.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    /// <summary>
    /// Shows one button per item of ItemsSource in a horizontal row, labelled with an
    /// SfSegmentItem's Text or else the item's ToString, and rebuilds the whole row when the source
    /// is replaced or raises CollectionChanged. A tap writes the button's position to the two-way
    /// SelectedIndex, and MarkSelected then styles only that button from
    /// SelectionIndicatorSettings, leaving every button plain while the settings are null.
    /// </summary>
    public class SfSegmentedControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl),
                propertyChanged: (bindable, oldValue, newValue) => ((SfSegmentedControl)bindable).OnItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfSegmentedControl), -1, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((SfSegmentedControl)bindable).MarkSelected());

        public static readonly BindableProperty SelectionIndicatorSettingsProperty =
            BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfSegmentedControl),
                propertyChanged: (bindable, oldValue, newValue) => ((SfSegmentedControl)bindable).MarkSelected());

        private readonly StackLayout _segments = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };

        public SfSegmentedControl()
        {
            Content = _segments;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public SelectionIndicatorSettings SelectionIndicatorSettings
        {
            get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty);
            set => SetValue(SelectionIndicatorSettingsProperty, value);
        }

        private void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnItemsChanged;
            if (newItems is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnItemsChanged;
            BuildSegments();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildSegments();
        }

        private void BuildSegments()
        {
            _segments.Children.Clear();
            if (ItemsSource == null)
                return;
            foreach (var item in ItemsSource)
            {
                var segment = new Button
                {
                    Text = item is SfSegmentItem segmentItem ? segmentItem.Text : item?.ToString(),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                };
                segment.Clicked += (sender, e) => SelectedIndex = _segments.Children.IndexOf((View)sender);
                _segments.Children.Add(segment);
            }
            MarkSelected();
        }

        /// <summary>
        /// The selected segment takes the indicator's colour, corner radius and stroke; the others
        /// are plain.
        /// </summary>
        private void MarkSelected()
        {
            var settings = SelectionIndicatorSettings;
            for (var i = 0; i < _segments.Children.Count; i++)
            {
                var segment = (Button)_segments.Children[i];
                var selected = i == SelectedIndex && settings != null;
                segment.BackgroundColor = selected ? settings.Color : Color.Default;
                segment.CornerRadius = selected ? (int)settings.CornerRadius : -1;
                segment.BorderWidth = selected ? settings.StrokeThickness : -1;
            }
        }
    }
}
