// Stands in for Syncfusion's SfTextInputLayout: an input view with its hint above it, an error text below it and, for a password, a show/hide toggle.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    /// <summary>
    /// Stacks the hint label, a row holding the input view and the password toggle, and the error
    /// label. Each bindable property's change handler copies its new value straight onto one of
    /// these children. The toggle flips IsPassword only when the input view is an Entry.
    /// </summary>
    [ContentProperty(nameof(InputView))]
    public class SfTextInputLayout : ContentView
    {
        public static readonly BindableProperty InputViewProperty =
            BindableProperty.Create(nameof(InputView), typeof(View), typeof(SfTextInputLayout),
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._inputHolder.Content = (View)newValue);

        public static readonly BindableProperty HintProperty =
            BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout),
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._hintLabel.Text = (string)newValue);

        /// <summary>
        /// A style for the hint's label.
        /// </summary>
        public static readonly BindableProperty HintLabelStyleProperty =
            BindableProperty.Create(nameof(HintLabelStyle), typeof(Style), typeof(SfTextInputLayout),
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._hintLabel.Style = (Style)newValue);

        public static readonly BindableProperty ErrorTextProperty =
            BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(SfTextInputLayout),
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._errorLabel.Text = (string)newValue);

        /// <summary>
        /// The error text shows only while this is set.
        /// </summary>
        public static readonly BindableProperty HasErrorProperty =
            BindableProperty.Create(nameof(HasError), typeof(bool), typeof(SfTextInputLayout), false,
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._errorLabel.IsVisible = (bool)newValue);

        /// <summary>
        /// Shows a toggle that turns the password of an Entry input view into plain text and back.
        /// </summary>
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty =
            BindableProperty.Create(nameof(EnablePasswordVisibilityToggle), typeof(bool), typeof(SfTextInputLayout), false,
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._passwordToggle.IsVisible = (bool)newValue);

        /// <summary>
        /// The hint's colour while the input has no focus.
        /// </summary>
        public static readonly BindableProperty UnfocusedColorProperty =
            BindableProperty.Create(nameof(UnfocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._hintLabel.TextColor = (Color)newValue);

        public static readonly BindableProperty ContainerBackgroundColorProperty =
            BindableProperty.Create(nameof(ContainerBackgroundColor), typeof(Color), typeof(SfTextInputLayout), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._inputHolder.BackgroundColor = (Color)newValue);

        public static readonly BindableProperty ErrorColorProperty =
            BindableProperty.Create(nameof(ErrorColor), typeof(Color), typeof(SfTextInputLayout), Color.Red,
                propertyChanged: (bindable, oldValue, newValue) => ((SfTextInputLayout)bindable)._errorLabel.TextColor = (Color)newValue);

        /// <summary>
        /// Nothing here watches focus, so the hint keeps UnfocusedColor at all times, whereas
        /// Syncfusion's control recolours the hint with its FocusedColor while the input has focus.
        /// </summary>
        private readonly Label _hintLabel = new Label();
        private readonly ContentView _inputHolder = new ContentView { HorizontalOptions = LayoutOptions.FillAndExpand };
        private readonly Button _passwordToggle = new Button { Text = "👁", IsVisible = false };
        private readonly Label _errorLabel = new Label { TextColor = Color.Red, IsVisible = false };

        public SfTextInputLayout()
        {
            _passwordToggle.Clicked += (sender, e) =>
            {
                if (InputView is Entry entry)
                    entry.IsPassword = !entry.IsPassword;
            };
            Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    _hintLabel,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { _inputHolder, _passwordToggle } },
                    _errorLabel,
                },
            };
        }

        public View InputView
        {
            get => (View)GetValue(InputViewProperty);
            set => SetValue(InputViewProperty, value);
        }

        public string Hint
        {
            get => (string)GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }

        public Style HintLabelStyle
        {
            get => (Style)GetValue(HintLabelStyleProperty);
            set => SetValue(HintLabelStyleProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        public Color UnfocusedColor
        {
            get => (Color)GetValue(UnfocusedColorProperty);
            set => SetValue(UnfocusedColorProperty, value);
        }

        public Color ContainerBackgroundColor
        {
            get => (Color)GetValue(ContainerBackgroundColorProperty);
            set => SetValue(ContainerBackgroundColorProperty, value);
        }

        public Color ErrorColor
        {
            get => (Color)GetValue(ErrorColorProperty);
            set => SetValue(ErrorColorProperty, value);
        }

        public bool EnablePasswordVisibilityToggle
        {
            get => (bool)GetValue(EnablePasswordVisibilityToggleProperty);
            set => SetValue(EnablePasswordVisibilityToggleProperty, value);
        }
    }
}
