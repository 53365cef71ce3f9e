// Stands in for Rg.Plugins.Popup's PopupPage: a page that PopupNavigation shows over the app through its modal navigation.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(ScaleAnimation), typeof(PopupPage));

        /// <summary>
        /// The popup fills its modal page, so this host has no background beside it to click; the
        /// value is kept for the pages that set it.
        /// </summary>
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public ScaleAnimation Animation
        {
            get => (ScaleAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>
        /// Called once the page is shown and its appearing animation has run.
        /// </summary>
        protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;

        /// <summary>
        /// Called before the disappearing animation, while the page is still shown.
        /// </summary>
        protected virtual Task OnDisappearingAnimationBeginAsync() => Task.CompletedTask;

        internal Task AppearingAnimationEndAsync() => OnAppearingAnimationEndAsync();

        internal Task DisappearingAnimationBeginAsync() => OnDisappearingAnimationBeginAsync();

        /// <summary>
        /// The back button takes the popup off through the popup navigation, so that Popped is
        /// raised for it.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            PopupNavigation.Instance.PopAsync();
            return true;
        }
    }
}
