// Stands in for Syncfusion's SelectionIndicatorSettings: how a segmented control marks its selected segment.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SelectionIndicatorSettings
    {
        public Color Color { get; set; } = Color.Default;

        public double CornerRadius { get; set; }

        public SelectionIndicatorPosition Position { get; set; }

        public double StrokeThickness { get; set; }
    }

    /// <summary>
    /// Fill marks the whole selected segment.
    /// </summary>
    public enum SelectionIndicatorPosition
    {
        Fill
    }
}
