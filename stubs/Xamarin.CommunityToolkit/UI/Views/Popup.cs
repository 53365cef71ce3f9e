// Stands in for Xamarin.CommunityToolkit's Popup: a view shown over the app by ShowPopupAsync until Dismiss gives its result.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Popup : ContentView
    {
        /// <summary>
        /// The size the popup asks for; it becomes its width and height request.
        /// </summary>
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(Size), typeof(Popup), default(Size),
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var popup = (Popup)bindable;
                    var size = (Size)newValue;
                    popup.WidthRequest = size.Width;
                    popup.HeightRequest = size.Height;
                });

        /// <summary>
        /// The colour of the page around the popup while it is shown.
        /// </summary>
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(Popup), Color.Default);

        private TaskCompletionSource<object> _result;

        public Size Size
        {
            get => (Size)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        /// <summary>
        /// Closes the popup; the ShowPopupAsync that showed it completes with the result.
        /// </summary>
        public void Dismiss(object result)
        {
            _result?.TrySetResult(result);
        }

        /// <summary>
        /// Starts a showing of the popup; the task completes at the next Dismiss.
        /// </summary>
        internal Task<object> Showing()
        {
            _result = new TaskCompletionSource<object>();
            return _result.Task;
        }
    }
}
