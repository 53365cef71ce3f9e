/*
 * A change of LoadingIndicator sets the overlay's visibility and the indicator's running state to
 * the new value together, so the spinner never runs while hidden.
 */
using Xamarin.Forms;

namespace MobileAlarmCentral
{
    /// <summary>
    /// A busy overlay: placed over a page's content, it shows a running activity indicator on a
    /// dimmed background while LoadingIndicator is true, and is hidden otherwise.
    /// </summary>
    public class Loading : ContentView
    {
        public static readonly BindableProperty LoadingIndicatorProperty =
            BindableProperty.Create(nameof(LoadingIndicator), typeof(bool), typeof(Loading), false,
                propertyChanged: OnLoadingIndicatorChanged);

        public bool LoadingIndicator
        {
            get => (bool)GetValue(LoadingIndicatorProperty);
            set => SetValue(LoadingIndicatorProperty, value);
        }

        private readonly ActivityIndicator _activityIndicator;

        public Loading()
        {
            // Hidden from the start to match the false default, since the change callback does not
            // run for the default value.
            IsVisible = false;
            // Black at 30 percent opacity dims what lies beneath.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.3);

            _activityIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // A dynamic resource, so the colour follows the MainBlueColor entry if that entry is
            // replaced at run time.
            _activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "MainBlueColor");

            Content = _activityIndicator;
        }

        private static void OnLoadingIndicatorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var loading = (Loading)bindable;
            var isLoading = (bool)newValue;

            loading.IsVisible = isLoading;
            loading._activityIndicator.IsRunning = isLoading;
        }
    }
}
