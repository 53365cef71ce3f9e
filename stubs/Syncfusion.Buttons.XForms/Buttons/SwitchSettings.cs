// Stands in for Syncfusion's switch settings: the looks of a switch's thumb and track in one state.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public abstract class SwitchSettings
    {
        public Color ThumbBorderColor { get; set; }

        public Color ThumbColor { get; set; } = Color.Default;

        public double ThumbCornerRadius { get; set; }

        public double ThumbHeightRequest { get; set; }

        public double ThumbWidthRequest { get; set; }

        public Color TrackBorderColor { get; set; }

        public Color TrackColor { get; set; } = Color.Default;

        public double TrackCornerRadius { get; set; }

        public double TrackHeightRequest { get; set; }

        public double TrackWidthRequest { get; set; }

        /// <summary>
        /// Whether these settings are for the On state.
        /// </summary>
        internal abstract bool IsOnState { get; }
    }

    /// <summary>
    /// The settings for the state named by T, OnState or OffState.
    /// </summary>
    public class DefaultSwitchSettings<T> : SwitchSettings
    {
        internal override bool IsOnState => typeof(T) == typeof(OnState);
    }

    public sealed class OnState
    {
    }

    public sealed class OffState
    {
    }
}
