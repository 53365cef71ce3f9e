/*
 * Two bindable properties forward their values into Button's own Command and ImageSource through
 * propertyChanged callbacks. The constructor gives the button a one-unit border.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A bordered button with an icon: IconImageSource is the button's image and ClickCommand
    /// runs when it is clicked.
    /// </summary>
    public class GradientImageButton : Button
    {
        /// <summary>
        /// The copy runs one way only: setting Command directly leaves ClickCommand unchanged, and
        /// a later ClickCommand change overwrites Command.
        /// </summary>
        public static readonly BindableProperty ClickCommandProperty =
            BindableProperty.Create(nameof(ClickCommand), typeof(ICommand), typeof(GradientImageButton), default(ICommand),
                propertyChanged: (bindable, oldValue, newValue) => ((GradientImageButton)bindable).Command = (ICommand)newValue);

        /// <summary>
        /// The callback fires only on a change, so the default null image is never copied, and
        /// ImageSource keeps its own default until a value is set.
        /// </summary>
        public static readonly BindableProperty IconImageSourceProperty =
            BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(GradientImageButton), default(ImageSource),
                propertyChanged: (bindable, oldValue, newValue) => ((GradientImageButton)bindable).ImageSource = (ImageSource)newValue);

        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);
            set => SetValue(ClickCommandProperty, value);
        }

        public ImageSource IconImageSource
        {
            get => (ImageSource)GetValue(IconImageSourceProperty);
            set => SetValue(IconImageSourceProperty, value);
        }

        public GradientImageButton()
        {
            BorderWidth = 1;
        }
    }
}
