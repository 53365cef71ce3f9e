/*
 * In the constructor, each of the four bindable properties is bound to the matching property of
 * one inner label, with the badge itself as binding source. Setting BadgeValue, BadgeFontColor,
 * BadgeFontSize or BadgeStyle on the badge therefore changes the label at once. The frame supplies
 * the layout, colours and shape, and the label supplies only the content.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A round badge: a frame (background, border, corner radius and shadow as Frame has them)
    /// around one centred label that shows BadgeValue, a glyph or short text, in BadgeFontColor
    /// and BadgeFontSize, styled by BadgeStyle (a Label style, usually the icon font).
    /// </summary>
    public class BadgeView : Frame
    {
        /// <summary>
        /// Null by default, which leaves the label empty.
        /// </summary>
        public static readonly BindableProperty BadgeValueProperty =
            BindableProperty.Create(nameof(BadgeValue), typeof(string), typeof(BadgeView), default(string));

        public static readonly BindableProperty BadgeFontColorProperty =
            BindableProperty.Create(nameof(BadgeFontColor), typeof(Color), typeof(BadgeView), Color.Default);

        /// <summary>
        /// Defaults to -1, which the binding passes to the label's FontSize unchanged.
        /// </summary>
        public static readonly BindableProperty BadgeFontSizeProperty =
            BindableProperty.Create(nameof(BadgeFontSize), typeof(double), typeof(BadgeView), -1d);

        public static readonly BindableProperty BadgeStyleProperty =
            BindableProperty.Create(nameof(BadgeStyle), typeof(Style), typeof(BadgeView), default(Style));

        public string BadgeValue
        {
            get => (string)GetValue(BadgeValueProperty);
            set => SetValue(BadgeValueProperty, value);
        }

        public Color BadgeFontColor
        {
            get => (Color)GetValue(BadgeFontColorProperty);
            set => SetValue(BadgeFontColorProperty, value);
        }

        public double BadgeFontSize
        {
            get => (double)GetValue(BadgeFontSizeProperty);
            set => SetValue(BadgeFontSizeProperty, value);
        }

        public Style BadgeStyle
        {
            get => (Style)GetValue(BadgeStyleProperty);
            set => SetValue(BadgeStyleProperty, value);
        }

        public BadgeView()
        {
            // Zero padding leaves the whole frame to the centred label.
            Padding = 0;

            var label = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The source is the badge itself, not the binding context, so the label follows the
            // badge's properties whatever BindingContext the page gives the badge.
            label.SetBinding(StyleProperty, new Binding(nameof(BadgeStyle), source: this));
            label.SetBinding(Label.TextProperty, new Binding(nameof(BadgeValue), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(BadgeFontColor), source: this));
            label.SetBinding(Label.FontSizeProperty, new Binding(nameof(BadgeFontSize), source: this));

            Content = label;
        }
    }
}
