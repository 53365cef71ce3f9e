// Stands in for OxyPlot's Xamarin.Forms PlotView: a view that holds a PlotModel and keeps it updated.
using OxyPlot;
using Xamarin.Forms;

namespace OxyPlot.Xamarin.Forms
{
    public class PlotView : View
    {
        /// <summary>
        /// A new model is updated (its axes and data worked out) as a view does before drawing it.
        /// </summary>
        public static readonly BindableProperty ModelProperty =
            BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView),
                propertyChanged: (bindable, oldValue, newValue) => ((IPlotModel)newValue)?.Update(true));

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }
    }
}
